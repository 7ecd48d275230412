/*
 * Shows remaining lives as a row of images, re-enabling all of them on reset and hiding those past
 * the remaining count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeBar : MonoBehaviour
{
	public Image[] lifeImages;

	public void ResetLives()
	{
		foreach (Image image in lifeImages)
		{
			image.enabled = true;
		}
	}

	/// <summary>
	/// Disables images from the last index down to restLifes. With five images and restLifes 2,
	/// indices 4, 3 and 2 are hidden. A count at or above the array length hides nothing.
	/// </summary>
	public void HideLife(int restLifes)
	{
		if (restLifes < 0)
		{
			return;
		}
		for (int i = lifeImages.Length - 1; i >= restLifes; i--)
		{
			if (lifeImages[i] != null)
			{
				lifeImages[i].enabled = false;
			}
		}
	}
}
