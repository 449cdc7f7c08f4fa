using UnityEngine;

/// <summary>
/// The player's health from the balance settings. NPCs reach it through a tagged collider on a
/// child of the player; HealthViewController shows it.
/// </summary>
public class PlayerDamage : CharacterDamage
{
    private void Start()
    {
        maxHealth = AppData.settings.playerSettings.startPlayerHealth;
        Init(null);
    }
}
