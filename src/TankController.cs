using UnityEngine;

/// <summary>
/// The player's tank: health, and a switch that blocks its controls while the game is paused.
/// </summary>
public class TankController : Photon.MonoBehaviour
{
    public int MaxHealth = 100;
    public int Health = 100;

    /// <summary>
    /// Set by Gameplay while paused.
    /// </summary>
    public bool BlockedControl;

    /// <summary>
    /// Restores full health and shows it on the scene's health bar, if there is one.
    /// </summary>
    public void RepairTank()
    {
        Health = MaxHealth;

        PlayerHealthbar healthbar = FindObjectOfType<PlayerHealthbar>();
        if (healthbar != null)
        {
            healthbar.OnHealthChanged(Health, MaxHealth);
        }
    }
}
