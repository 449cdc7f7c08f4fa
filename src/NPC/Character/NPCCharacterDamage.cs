/*
 * Health handling for NPCs. Init reads the attached BasicAI, sets maxHealth from civilian or
 * zombie settings by the AI's race and id, and then defers to CharacterDamage. Enabling registers
 * with the health view controller and re-initialises and activates a unit it already holds, and
 * disabling unregisters. On death the AI is switched off, a kill event may be raised, and the unit
 * is killed, buried and deactivated.
 */
using UnityEngine;
using System.Collections;
using NPC.Character.AI;
using Game;

namespace NPC.Character
{
	public class NPCCharacterDamage : CharacterDamage 
	{
		public AnimationController animController { get; private set; }

		BasicAI _basicAI;
		
		void OnEnable()
		{
			if (UI.GameScene.NPCHealthViewController.instance != null)
			{
				UI.GameScene.NPCHealthViewController.instance.Add (this);
			}
			
			// Init runs again with the held unit, so maxHealth is recomputed from current settings
			// before the unit is activated.
			if (_unit != null) {
				Init (_unit);
				_unit.ActivateUnit ();
			}
		}
		
		void OnDisable()
		{
			if (UI.GameScene.NPCHealthViewController.instance != null)
			{
				UI.GameScene.NPCHealthViewController.instance.Remove (this);
			}
		}

		public override void Init (Unit unit)
		{
			animController = GetComponent<AnimationController>();

			_basicAI = GetComponent<BasicAI> ();
			_basicAI.enabled = true;

			// Races other than Civilian and Zombie leave maxHealth unchanged.
			switch (_basicAI.type) 
			{
			case NPCRace.Civilian:
                maxHealth = AppData.GetCivilianSettings((CivilianType)_basicAI.id).health;
                break;
			case NPCRace.Zombie:
                bool isGameStartScenario = AppData.IsOnStartScenario() && AppData.IsTutorialCompleted();
                var settings = AppData.settings;
                var zombieSettings = AppData.GetZombieSettings((ZombieType)_basicAI.id);
                // Take a zombie with health 100. In the start scenario with multiplier 1.5 it gets
                // 150. Otherwise, at saved level 3 it gets 100 + 30 = 130.
                maxHealth = isGameStartScenario ? 
                    (int)(zombieSettings.health * settings.missionSettings.gameStartScenario.zombieHealthMultiplier) : 
                    (zombieSettings.health + AppData.GetSavedPlayerLevel() * 10); // Зомби с каждым уровнем становится сильнее
                break;
			}

			base.Init (unit);
        }
        
        protected override void Kill(Vector3 velocity, Vector3 hitPos, int suffix)
        {
            base.Kill(velocity, hitPos, suffix); // Обработка события смерти в родительском классе
            _basicAI.enabled = false; // Отключение ИИ при смерти

            // Positive suffixes come from weapon hits; BasicAI.Hit passes 0, so zombie melee kills
            // raise no event.
            if (suffix > 0) // Если смерть НЕ от окружения (например, от регенирации здоровья NPC)
            {
                switch (_basicAI.type)
                {
                    case NPCRace.Civilian:
                        Game.EventManager.SendCivilianKillAlert();
                        break;
                    case NPCRace.Zombie:
                        Game.EventManager.SendZombieKillObject(this.gameObject);
                        break;
                }
            }

            _unit.KillUnit(velocity, hitPos);
        }

        protected override System.Collections.IEnumerator IEKill(Vector3 hitPos)
        {
            // The body stays for 4 seconds before burial, and 2 seconds later the unit is
            // deactivated.
            yield return new WaitForSeconds(4f);
            _unit.BuryUnit();

            yield return new WaitForSeconds(2f);

            _unit.DeactivateUnit();
        }
    }
}
