/*
 * Two-value enum that maps Yes to 0 and No to 1, so a zero value means Yes.
 */
using UnityEngine;

[System.Serializable]
public class AlphaSettings
{
	/// <summary>
	/// Has no initializer, so it starts at 0 unless set elsewhere.
	/// </summary>
	public float nullAlpha;
	public OnHit onHit;
	public float defaultAlpha = 0.7f;
	public float defaultFadeSpeed = 0.1f;
	public float fullAplpha = 1.0f;
	public float fullFadeSpeed = 0.1f;
	public float nullFadeSpeed = 0.1f;
}

[System.Serializable]
public class OnHit
{
	public float fadeSpeed = 0.1f;
	public float onHitAlpha = 1.0f;
	public float duration = 1.0f;
}
