/*
 * Reset reactivates every non-null listed object. StateObject sets one object by index and hides
 * it by default.
 */
using System.Collections.Generic;
using UnityEngine;

public class CannonVisualObjects : MonoBehaviour 
{
	public List<GameObject> Objects;

	public void Reset()
	{
		foreach (GameObject obj in Objects)
		{
			if (obj != null)
			{
				obj.gameObject.SetActive(true);
			}
		}
	}

	public void StateObject(int index, bool state = false)
	{
		Objects[index].gameObject.SetActive(state);
	}
}
