using UnityEngine;

/// <summary>
/// Backup aircraft: flies from where it was placed towards StartPosition and removes itself when
/// LifeTimer runs out. Only one is meant to be alive at a time.
/// </summary>
public class AircraftAI : Vehicle_AI_Base
{
    /// <summary>
    /// True while an aircraft is alive.
    /// </summary>
    public static bool AirAlready { get; private set; }

    /// <summary>
    /// Seconds left, in scaled time.
    /// </summary>
    public float LifeTimer = 30f;

    public Vector3 StartPosition;
    public float Speed = 10f;

    public override void Awake()
    {
        base.Awake();
        AirAlready = true;
    }

    public override void Update()
    {
        base.Update();

        transform.position = Vector3.MoveTowards(transform.position, StartPosition, Speed * Time.deltaTime);

        LifeTimer -= Time.deltaTime;
        if (LifeTimer <= 0f)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        AirAlready = false;
    }
}
