/*
 * Creates and removes one on-screen health view per tracked NPC or vehicle. Two donor views are
 * hidden in Awake and cloned under this transform on each Add. Each clone is activated, stored
 * against its damage component and initialised with it. Remove destroys the clone and drops the
 * key. Awake also publishes this component as the static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using NPC.Character;
using NPC.Vehicle;

namespace UI.GameScene
{
    public class NPCHealthViewController: MonoBehaviour
    {
        #region Data
        public static NPCHealthViewController instance;
        
        public NPCHealthView npcDonor;
        public NPCHealthView vehicleDonor;
        
        
        private Dictionary<NPCCharacterDamage, NPCHealthView> npcDamageViewDict =
            new Dictionary<NPCCharacterDamage, NPCHealthView>();
        private Dictionary<VehicleDamage, NPCHealthView> vehicleDamageViewDict =
            new Dictionary<VehicleDamage, NPCHealthView>();
        #endregion

        #region Unity_API
        private void Awake()
        {
            npcDonor.gameObject.SetActive(false);
            vehicleDonor.gameObject.SetActive(false);
            instance = this;
        }

        private void Start()
        {
            
        }
        #endregion

        #region API
        public void Add(NPCCharacterDamage npc)
        {
            if (npcDonor == null)
            {
                return;
            }
            
            // The clone becomes a child of this controller, so it is laid out with the other
            // health views.
            GameObject obj = Instantiate(npcDonor.gameObject, transform);
            NPCHealthView view = obj.GetComponent<NPCHealthView>();
            obj.SetActive(true);
            // Dictionary.Add throws for an NPC that is already registered, after the clone has
            // been created.
            npcDamageViewDict.Add(npc, view);
            view.Init(npc);
        }
        
        public void Add(VehicleDamage vehicle)
        {
            if (npcDonor == null)
            {
                return;
            }
            
            GameObject obj = Instantiate(vehicleDonor.gameObject, transform);
            NPCHealthView view = obj.GetComponent<NPCHealthView>();
            obj.SetActive(true);
            vehicleDamageViewDict.Add(vehicle, view);
            view.Init(vehicle);
        }

        public void Remove(NPCCharacterDamage npc)
        {
            NPCHealthView view;
            // Also skips views already destroyed elsewhere, since a destroyed Unity object
            // compares equal to null.
            if (npcDamageViewDict.TryGetValue(npc, out view) && view != null)
            {
                Destroy(view.gameObject);
            }
            
            // Drops the key even when its view is already gone; removing an absent key does
            // nothing.
            npcDamageViewDict.Remove(npc);
        }
        public void Remove(VehicleDamage vehicle)
        {
            NPCHealthView view;
            if (vehicleDamageViewDict.TryGetValue(vehicle, out view) && view != null)
            {
                Destroy(view.gameObject);
            }
            
            vehicleDamageViewDict.Remove(vehicle);
        }
        #endregion
    }
}
