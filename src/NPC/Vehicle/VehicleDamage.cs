using UI.GameScene;

namespace NPC.Vehicle
{
    /// <summary>
    /// Health of a vehicle that NPCs attack (the survival vehicle): full again on every enable,
    /// with a floating health bar while enabled.
    /// </summary>
    public class VehicleDamage : CharacterDamage
    {
        private void OnEnable()
        {
            Init(null);
            if (NPCHealthViewController.instance != null)
            {
                NPCHealthViewController.instance.Add(this);
            }
        }

        private void OnDisable()
        {
            if (NPCHealthViewController.instance != null)
            {
                NPCHealthViewController.instance.Remove(this);
            }
        }
    }
}
