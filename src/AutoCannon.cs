using UnityEngine;

/// <summary>
/// A cannon that shoots its Projectile and then reloads for ReloadTime seconds of scaled time.
/// </summary>
public class AutoCannon : MonoBehaviour
{
    /// <summary>
    /// The tank that owns this cannon's shots.
    /// </summary>
    public TankController mainTank;

    public GameObject Projectile;
    public float ReloadTime = 2f;

    private float _reloadLeft;

    void Update()
    {
        if (_reloadLeft > 0f)
        {
            _reloadLeft -= Time.deltaTime;
        }
    }

    public bool IsReloading()
    {
        return _reloadLeft > 0f;
    }

    /// <summary>
    /// Shoots with the given velocity unless reloading; a shot kicks the CannonRotate on this
    /// object and starts the reload.
    /// </summary>
    public void Fire(Vector3 force)
    {
        if (IsReloading())
            return;

        if (Projectile != null)
        {
            GameObject shot = Instantiate(Projectile, transform.position, transform.rotation) as GameObject;
            Rigidbody body = shot != null ? shot.GetComponent<Rigidbody>() : null;
            if (body != null)
            {
                body.velocity = force;
            }
        }

        CannonRotate rotate = GetComponent<CannonRotate>();
        if (rotate != null)
        {
            rotate.Fire();
        }

        _reloadLeft = ReloadTime;
    }
}
