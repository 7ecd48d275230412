using UnityEngine;

/// <summary>
/// Shakes the object it sits on (the camera) around its local position for a moment, then puts it
/// back; under a follow rig the rig keeps moving it along its path meanwhile.
/// </summary>
public class _CameraShake : MonoBehaviour
{
    public Vector3 RotationAmount;
    public float GuiShakeModifier = 1f;

    private Vector3 _origin;
    private Vector3 _amount;
    private float _shakesLeft;
    private float _shakeDuration;
    private float _shakeTime;
    private float _decay;
    private bool _shaking;

    /// <summary>
    /// count shakes, each lasting 1/speed seconds, with offsets within shakeAmount * distance
    /// that shrink by decay after each shake.
    /// </summary>
    public void DoShake(float count, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float guiShakeModifier)
    {
        if (!_shaking)
        {
            _origin = transform.localPosition;
        }

        _amount = shakeAmount * distance;
        _shakesLeft = count;
        _shakeDuration = speed > 0f ? 1f / speed : 0f;
        _shakeTime = _shakeDuration;
        _decay = decay;
        RotationAmount = rotationAmount;
        GuiShakeModifier = guiShakeModifier;
        _shaking = count > 0f;
    }

    void Update()
    {
        if (!_shaking)
            return;

        _shakeTime -= Time.deltaTime;
        if (_shakeTime <= 0f)
        {
            _shakesLeft -= 1f;
            _amount = _amount * (1f - _decay);
            _shakeTime = _shakeDuration;

            if (_shakesLeft <= 0f)
            {
                _shaking = false;
                transform.localPosition = _origin;
                return;
            }
        }

        transform.localPosition = _origin + new Vector3(
            _amount.x * UnityEngine.Random.Range(-1f, 1f),
            _amount.y * UnityEngine.Random.Range(-1f, 1f),
            _amount.z * UnityEngine.Random.Range(-1f, 1f));
    }
}
