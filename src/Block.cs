using UnityEngine;

/// <summary>
/// Empty placeholder behaviour; Start does nothing, so attaching it has no runtime effect.
/// </summary>
public class Block : MonoBehaviour
{
    void Start()
    {
    }
}
