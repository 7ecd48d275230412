using UnityEngine;
using UnityEngine.UI;

public class LifeBar : MonoBehaviour
{
	public Image[] lifeImages;

	public void ResetLives()
	{
		Image[] array = lifeImages;
		foreach (Image image in array)
		{
			image.enabled = true;
		}
	}

	/// <summary>
	/// Hides every image from index restLifes to the end. E.g. with 5 images and restLifes 2,
	/// images 2 to 4 are hidden; negative values are ignored.
	/// </summary>
	public void HideLife(int restLifes)
	{
		if (restLifes < 0)
		{
			return;
		}
		for (int num = lifeImages.Length - 1; num >= restLifes; num--)
		{
			if (lifeImages[num] != null)
			{
				lifeImages[num].enabled = false;
			}
		}
	}
}
