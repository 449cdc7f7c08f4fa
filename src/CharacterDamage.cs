using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Health of anything that can be hurt. Each hit reports its damage (currentDamage), the attack
/// (currentAttacker) and the health left as 0..1 (currentHealth); at zero health Kill runs once.
/// Damage is ignored until Init has set the health.
/// </summary>
public class CharacterDamage : MonoBehaviour
{
    public int maxHealth = 100;

    public UnityEvent<float> currentHealth = new UnityEvent<float>();
    public UnityEvent<int> currentDamage = new UnityEvent<int>();
    public UnityEvent currentAttacker = new UnityEvent();

    protected Unit _unit;

    /// <summary>
    /// Health in points; hit zones compare a hit's damage with it to tell a kill shot.
    /// </summary>
    public int currentHealthValue { get; protected set; }

    public virtual void Init(Unit unit)
    {
        _unit = unit;
        currentHealthValue = maxHealth;
    }

    public bool IsKilled()
    {
        return currentHealthValue <= 0;
    }

    /// <summary>
    /// suffix above 0 means the player dealt it, 0 an NPC.
    /// </summary>
    public void ApplyDamage(int damage, Vector3 force, Vector3 hitPos, int suffix)
    {
        if (IsKilled())
        {
            return;
        }

        currentHealthValue = Mathf.Max(currentHealthValue - damage, 0);
        currentDamage.Invoke(damage);
        currentAttacker.Invoke();
        currentHealth.Invoke((float)currentHealthValue / maxHealth);

        if (IsKilled())
        {
            Kill(force, hitPos, suffix);
        }
    }

    protected virtual void Kill(Vector3 velocity, Vector3 hitPos, int suffix)
    {
        StartCoroutine(IEKill(hitPos));
    }

    protected virtual IEnumerator IEKill(Vector3 hitPos)
    {
        yield break;
    }
}
