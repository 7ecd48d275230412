/*
 * Shows the current balance followed by "$", refreshing on Start, on each enable, and whenever
 * Money.MoneyValue is assigned.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class MoneyLabel : MonoBehaviour
{
	public Text moneyLText;

	private void Start()
	{
		UpdateMoneyLabel();
	}

	private void OnEnable()
	{
		UpdateMoneyLabel();
	}

	public void UpdateMoneyLabel()
	{
		moneyLText.text = Money.MoneyValue.ToString() + "$";
	}
}
