/*
 * Shows a player's health on a slider and, when a Multiplayer object exists in the scene, labels
 * it with the Photon player name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthbar : MonoBehaviour
{
	public Text PlayerName;

	public Slider Healthbar;

	public Image SliderImage;

	private Color DefaultColor;

	private void Awake()
	{
		DefaultColor = SliderImage.color;
		Multiplayer multiplayer = UnityEngine.Object.FindObjectOfType<Multiplayer>();
		if (multiplayer != null)
		{
			PlayerName.text = PhotonNetwork.playerName;
		}
	}

	/// <summary>
	/// Sets the slider to health as a fraction of healthMax: 30 of 120 gives 0.25. A healthMax of 0
	/// is a float division by zero, not an exception.
	/// </summary>
	public void OnHealthChanged(int health, int healthMax)
	{
		Healthbar.value = 1f / healthMax * health;
	}
}
