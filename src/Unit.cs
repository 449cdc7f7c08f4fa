using Game.Effects;
using NPC.Character;
using NPC.Character.AI;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Root of one NPC. Awake joins its parts in order: skin, material switcher (over the skin's
/// renderers), animator (with the skin's avatar), AI, damage. Must sit before the
/// BoosterFXMaterialSwitcher on the GameObject, whose OnEnable needs its Init. The spawner's pool
/// reuses a unit after DeactivateUnit; re-enabling calls ActivateUnit through NPCCharacterDamage.
/// </summary>
public class Unit : MonoBehaviour
{
    public UnitSkinList skinList;
    [HideInInspector]
    public BoosterFXMaterialSwitcher boosterFxSwitcher;

    private SkinController _skin;
    private AnimationController _anim;
    private NavMeshAgent _agent;
    private Collider[] _colliders;

    private void Awake()
    {
        boosterFxSwitcher = GetComponent<BoosterFXMaterialSwitcher>();
        _skin = GetComponent<SkinController>();
        _anim = GetComponent<AnimationController>();
        _agent = GetComponent<NavMeshAgent>();

        _skin.Init(this, skinList);
        boosterFxSwitcher.Init();
        _anim.SetupAnimator();
        GetComponent<BasicAI>().Init();
        GetComponent<CharacterDamage>().Init(this);
        // Taken while the ragdoll is still hidden, so these are the living body's colliders.
        _colliders = GetComponentsInChildren<Collider>();
    }

    public void ActivateUnit()
    {
        _skin.ResetRagdoll();
        _anim.EnableAnimator();
        SetColliders(true);
        _agent.isStopped = false;
    }

    /// <summary>
    /// The body turns into the ragdoll and stays where it fell; it no longer blocks bullets or
    /// the AI's view rays.
    /// </summary>
    public void KillUnit(Vector3 velocity, Vector3 hitPos)
    {
        _skin.ActivateRagdoll(velocity, hitPos);
        _anim.DisableAnimator();
        SetColliders(false);
        _agent.isStopped = true;
    }

    /// <summary>
    /// The ragdoll stops colliding and sinks.
    /// </summary>
    public void BuryUnit()
    {
        _skin.DisableRagdollColliders();
    }

    public void DeactivateUnit()
    {
        // The health view that listened is destroyed with it; a reused unit gets a new one.
        var damage = GetComponent<CharacterDamage>();
        damage.currentHealth.RemoveAllListeners();
        damage.currentDamage.RemoveAllListeners();
        gameObject.SetActive(false);
    }

    private void SetColliders(bool enable)
    {
        foreach (var col in _colliders)
        {
            col.enabled = enable;
        }
    }
}
