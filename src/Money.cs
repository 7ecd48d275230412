/*
 * Keeps the player's money in obscured preferences under the "Money" key, refreshes every
 * MoneyLabel in the scene on each write, and checks and deducts item prices against that stored
 * balance.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

public class Money
{
	private static ObscuredInt moneyValue = 0;

	public static ObscuredInt MoneyValue
	{
		// Reads the stored preference rather than the static field, so a missing key reads as 0.
		get
		{
			if (ObscuredPrefs.HasKey("Money"))
			{
				return ObscuredPrefs.GetInt("Money");
			}
			return 0;
		}
		set
		{
			moneyValue = value;
			ObscuredPrefs.SetInt("Money", moneyValue);
			foreach (MoneyLabel moneyLabel in UnityEngine.Object.FindObjectsOfType<MoneyLabel>())
			{
				moneyLabel.UpdateMoneyLabel();
			}
		}
	}

	public static bool CanBuyItem(int intePrice)
	{
		if (MoneyValue >= intePrice)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Subtracts the price, and the last write clamps the result to zero or more: a balance of 50
	/// and a price of 80 leaves 0.
	/// </summary>
	public static void SpendItem(int price)
	{
		ObscuredInt income = MoneyValue - price;
		MoneyValue = income;
		MoneyValue = Mathf.Clamp(income, 0, int.MaxValue);
	}
}
