using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game.Effects;
using Game.Missions;
using NPC;
using NPC.Character;
using NPC.Character.AI;
using NPC.Vehicle;
using UI;
using UI.GameScene;
using UI.Player;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Host.Inspector;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// A location: the start cut-scene, the mission, the NPC spawner, barrels, the player with
        /// the guns, the survival vehicle, booster effects and the HUD.
        /// </summary>
        public static void Location(int n)
        {
            var player = Player(new Vector3(0, 0, 0));
            var playerCam = player.GetComponent<FP_CameraLook>().cameraTransform.GetComponent<Camera>();
            var damage = player.GetComponent<PlayerDamage>();

            var cutscene = Camera("StartCutsceneCamera", null, false).gameObject.AddComponent<StartCutsceneCamera>();
            cutscene.transform.position = new Vector3(0, 3, -5);
            cutscene.playerMainCamera = playerCam;
            cutscene.playerGunCamera = player.GetComponentsInChildren<Camera>()[1];
            cutscene.forward = 3;
            cutscene.up = 2;

            // The walkable ground, with the zombies' spawn points at its far edge, 45 m ahead of the player.
            Engine.NavMeshBounds = new Bounds(new Vector3(0, 0, 17.5f), new Vector3(50, 10, 65));
            var spawner = Spawner(new Vector3(0, 0, 45), 12, 5, 1);
            var mission = new GameObject("Mission").AddComponent<MissionController>();
            mission.npcSpawner = spawner;
            mission.playerDamage = damage;

            for (int i = 0; i < 2; i++)
            {
                var barrel = Obj3("Barrel" + (i + 1), null, new Vector3(6 * i - 3, 0.5f, 15), typeof(BoxCollider), typeof(Hit_Barrel), typeof(BarrelExplosion));
                barrel.GetComponent<Hit_Barrel>().explosion = barrel.GetComponent<BarrelExplosion>();
            }
            City(n);
            Effects(playerCam);

            var hud = Hud(playerCam, damage);
            // After the HUD, whose NPC health bars it joins on enable; parented, as BasicAI aims only at a parented target.
            var vehicle = Obj3("Vehicle", new GameObject("Vehicles").transform, new Vector3(2, 0.5f, 0), typeof(BoxCollider), typeof(VehicleDamage));
            vehicle.tag = NPCRace.Civilian.ToString();
            cutscene.canvasGroup = hud.gameObject.AddComponent<CanvasGroup>();
            cutscene.logoCG = Group("Logo", hud);
            var vehicleHealth = Add<VehicleHealthViewController>(hud, "VehicleHealth");
            vehicleHealth.characterDamage = vehicle.GetComponent<VehicleDamage>();
            vehicleHealth.healthImage = Bar(vehicleHealth.transform, "VehicleHealthLine");
            FillScene();
        }

        /// <summary>
        /// The player: body with the look and health, camera (aiming, with the guns), gun camera,
        /// and the tagged collider NPCs attack.
        /// </summary>
        static GameObject Player(Vector3 position)
        {
            var player = Obj3("Player", null, position, typeof(PlayerObject), typeof(Rigidbody), typeof(FP_CameraLook), typeof(PlayerDamage));
            var cam = Camera("PlayerCamera", player.transform);
            cam.transform.localPosition = new Vector3(0, 1.7f, 0);
            player.GetComponent<FP_CameraLook>().cameraTransform = cam.transform;
            Camera("GunCamera", cam.transform, false);
            var guns = Obj3("Guns", cam.transform, Vector3.zero, typeof(GunHandle));
            guns.GetComponent<GunHandle>().aimCamera = cam;
            Gun(guns.transform, WeaponType.MSR, 5, 50, 1f);
            Gun(guns.transform, WeaponType.SVD, 10, 40, 0.5f);
            Gun(guns.transform, WeaponType.M200, 5, 100, 1.5f);
            var target = Obj3("PlayerTarget", player.transform, new Vector3(0, 0.7f, 0), typeof(CapsuleCollider));
            target.tag = NPCRace.Civilian.ToString();
            // Around the camera (a ray starting inside a collider does not hit it), so the
            // player's own shots leave it behind.
            var body = target.GetComponent<CapsuleCollider>();
            body.center = new Vector3(0, 0.55f, 0);
            body.height = 2.5f;
            body.radius = 0.3f;
            return player;
        }

        static void Gun(Transform parent, WeaponType type, int clip, float damage, float delay)
        {
            var gun = Obj3(type.ToString(), parent, Vector3.zero, typeof(Gun)).GetComponent<Gun>();
            gun.type = type;
            gun.ClipSize = clip;
            gun.Damage = damage;
            gun.FireDelay = delay;
        }

        /// <summary>
        /// The spawner with zombie and civilian prefabs and spawn points on an arc distance ahead.
        /// </summary>
        static NPCSpawner Spawner(Vector3 centre, float spread, int zombies, int civilians)
        {
            var spawner = new GameObject("NPCSpawner").AddComponent<NPCSpawner>();
            spawner.zombiePrefabs.Add(Resources.Load<GameObject>("Units/Zombie").GetComponent<Unit>());
            spawner.civilianPrefabs.Add(Resources.Load<GameObject>("Units/Civilian").GetComponent<Unit>());
            spawner.spawnPoints = Points("SpawnPoint", spawner.transform, 8, centre, spread / 4);
            spawner.zombiesInWave = zombies;
            spawner.civiliansCount = civilians;
            return spawner;
        }

        /// <summary>
        /// The location's buildings under the x-ray root, whose materials the x-ray booster swaps.
        /// </summary>
        static void City(int n)
        {
            var city = new GameObject("Location" + n, typeof(XRayRootObject));
            for (int i = 0; i < 3; i++)
                Obj3("Building" + i, city.transform, new Vector3(10 * i - 10, 5, 40), typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        }

        /// <summary>
        /// The in-game booster effects and their sounds.
        /// </summary>
        static void Effects(Camera playerCam)
        {
            new GameObject("BoosterFXController", typeof(BoosterFXController), typeof(DoubleBonusController), typeof(RageController),
                typeof(InfinitAmmoController), typeof(XRayMapMaterialSwitcher), typeof(SoundBooster));
            var scan = playerCam.gameObject.AddComponent<ZombieDetectorScanLine>();
            scan.camera = playerCam;
            scan.scanner = playerCam.gameObject.AddComponent<ScannerCameraEffect>();
            scan.emitter = Obj3("ScanLineEmitter", playerCam.transform, Vector3.zero, typeof(ZombieDetectorScanLineEmitter)).transform;
            var killCam = Camera("KillCam", null, false).gameObject.AddComponent<ActionCamera>();
            killCam.actionTime = 1.5f;
            Audio();
        }

        /// <summary>
        /// The HUD: controls sliding in at the mission start (timer, counters, clip, pause, aim and
        /// zoom, shoot, reload, voice), scope, health, NPC health bars, boosters, pause and result
        /// popups. Returns the canvas.
        /// </summary>
        static Transform Hud(Camera playerCam, CharacterDamage damage)
        {
            var canvas = Canvas(playerCam, "GameCanvas").transform;
            canvas.gameObject.AddComponent<UIGameCanvas>();
            var popups = canvas.gameObject.AddComponent<PopupWindowsViewController>();
            var hud = canvas.gameObject.AddComponent<MainScreenViewController>();

            hud.topBar = Slide("TopBar", canvas, new Vector2(0, 3000));
            var top = hud.topBar.rectTransform;
            Add<TimeViewController>(top, "Timer");
            Add<ProgressParamViewController>(top, "Progress");
            Add<RewardedParamViewController>(top, "Rewarded");
            Add<WeaponClipViewController>(top, "Clip");
            But<GamePauseButClick>(top);

            hud.aimBar = Slide("AimBar", canvas, new Vector2(3000, 0));
            var aim = hud.aimBar.rectTransform.gameObject.AddComponent<AimController>();
            aim.aimSlider = Obj("AimSlider", aim.transform, typeof(Slider), typeof(HintDisabler)).GetComponent<Slider>();
            aim.aimSlider.wholeNumbers = true;
            aim.aimSlider.onValueChanged.AddListener(v => aim.OnSliderChanged(aim.aimSlider));
            But<ZoomPlusButClick>(aim.transform).gameObject.AddComponent<HintDisabler>().hintType = HintType.Zooming;
            But<ZoomMinusButClick>(aim.transform);

            hud.shotButton = Slide("ShotButton", canvas, new Vector2(0, -3000));
            Shot(hud.shotButton.rectTransform, "ShootBut", GunButton.Action.Shoot, HintType.Shooting);
            hud.reloadButton = Slide("ReloadButton", canvas, new Vector2(0, -3000));
            Shot(hud.reloadButton.rectTransform, "ReloadBut", GunButton.Action.Reload, HintType.Reloading);
            hud.lookPad = Slide("LookPad", canvas, new Vector2(-3000, 0));
            hud.voiceBar = Slide("VoiceBar", canvas, new Vector2(-3000, 0));
            var voice = Add<VoiceTextViewController>(hud.voiceBar.rectTransform, "Voice");
            voice.text = voice.gameObject.AddComponent<Text>();
            hud.voiceText = new MainScreenViewController.UITextItem { text = voice.text, rectTransform = (RectTransform)voice.transform };

            var scope = Obj("Scope", canvas, typeof(Image), typeof(UIScope), typeof(ScopeViewController));
            scope.GetComponent<ScopeViewController>().scopeImage = scope.GetComponent<Image>();
            scope.GetComponent<Image>().enabled = false;

            var health = View<HealthViewController>(canvas, "Health");
            health.characterDamage = damage;
            health.healthImage = Bar(health.transform, "HealthLine");
            health.playerDamageView = Add<PlayerDamageViewController>(canvas, "PlayerDamage");
            health.playerDamageView.mainCamera = playerCam;
            var bars = Add<NPCHealthViewController>(canvas, "NPCHealthBars");
            bars.npcDonor = HealthBar("NPCHealthBar", bars.transform);
            bars.vehicleDonor = HealthBar("VehicleHealthBar", bars.transform);
            Add<BoostersUIFXController>(canvas, "Boosters");

            var pause = Shaded(View<GamePauseViewController>(canvas, "GamePause"));
            pause.popupWindowsViewController = popups;
            Label<PauseText>(pause.transform);
            But<GamePauseResumeButClick>(pause.transform, null, typeof(ResumeText));
            But<GamePauseMenuButClick>(pause.transform, null, typeof(MenuText));

            var result = Shaded(View<GameResultViewController>(canvas, "GameResult"));
            result.popupWindowsViewController = popups;
            result.adsButton = But<Button>(result.transform, "DoubleRewardBut");
            But<GameResultOkButClick>(result.transform).viewController = result;
            Add<GoldViewController>(result.transform, "Gold");
            Add<MoneyViewController>(result.transform, "Money");
            OfferPopup(canvas);
            return canvas;
        }

        /// <summary>
        /// A popup with its shade: a screen-wide Image on the panel that catches the taps meant for what lies under it.
        /// </summary>
        static T Shaded<T>(T popup) where T : Component
        {
            popup.gameObject.AddComponent<Image>();
            ((RectTransform)popup.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            return popup;
        }

        /// <summary>
        /// A HUD control group that slides in from its hidden place off screen to the middle.
        /// </summary>
        static MainScreenViewController.UIItem Slide(string name, Transform canvas, Vector2 hidden)
        {
            var go = Panel(name, canvas);
            return new MainScreenViewController.UIItem
            {
                rectTransform = (RectTransform)go.transform, canvasGroup = go.GetComponent<CanvasGroup>(),
                hiddenAnchoredPositionLeft = hidden, hiddenAnchoredPositionRight = hidden,
            };
        }

        /// <summary>
        /// A filled image: a health or progress bar.
        /// </summary>
        static Image Bar(Transform parent, string name)
        {
            var image = Add<Image>(parent, name);
            image.type = Image.Type.Filled;
            return image;
        }

        static void Shot(Transform parent, string name, GunButton.Action action, HintType hint)
        {
            var button = But<GunButton>(parent, name);
            button.action = action;
            button.gameObject.AddComponent<HintDisabler>().hintType = hint;
        }

        static NPCHealthView HealthBar(string name, Transform parent)
        {
            var view = View<NPCHealthView>(parent, name);
            view.healthLine = Bar(view.transform, "HealthLine");
            view.damageText = Add<Text>(view.transform, "DamageText");
            return view;
        }

        /// <summary>
        /// The offer popup with its manager, which shows the offers due on the scene's load.
        /// </summary>
        static void OfferPopup(Transform canvas)
        {
            var offer = Shaded(View<OfferViewController>(canvas, "Offer"));
            var ot = offer.transform;
            var title = Group("OfferTitle", ot);
            offer.offerTitle = new OfferViewController.CgTextItem { canvasGroup = title, text = Add<Text>(title.transform, "Title") };
            var getFree = But<OfferGetFreeButClick>(ot, null, typeof(GetFreeText));
            offer.getFreeButton = getFree.gameObject.AddComponent<Button>();
            offer.getFreeButtonCG = getFree.gameObject.AddComponent<CanvasGroup>();
            offer.okButton = But<Button>(ot, "OfferOkBut");
            offer.okButtonCG = offer.okButton.gameObject.AddComponent<CanvasGroup>();
            offer.closeButClick = But<OfferCloseButClick>(ot);
            offer.closeButtonCG = offer.closeButClick.gameObject.AddComponent<CanvasGroup>();
            offer.adText = Label<AdvertisementText>(ot, "AdText");
            canvas.gameObject.AddComponent<OfferManager>().offerViewController = offer;
        }

        /// <summary>
        /// The NPC prefabs the spawners use, with their skins and ragdolls.
        /// </summary>
        static void RegisterUnitPrefabs()
        {
            foreach (var race in new[] { NPCRace.Zombie, NPCRace.Civilian })
            {
                string name = race.ToString();
                Engine.RegisterPrefab("Units/" + name + "Ragdoll", () =>
                {
                    var ragdoll = new GameObject(name + "Ragdoll");
                    Bones(ragdoll.transform, typeof(Rigidbody));
                    return FillPrefab(ragdoll);
                });
                Engine.RegisterPrefab("Units/" + name + "Skin", () =>
                {
                    var skin = new GameObject(name + "Skin", typeof(UnitSkin), typeof(RagdollController), typeof(Animator));
                    skin.GetComponent<UnitSkin>().skinName = name;
                    skin.GetComponent<UnitSkin>().skinMaterials.Add(new Material(Shader.Find("Standard")) { name = name + "Skin" });
                    skin.GetComponent<RagdollController>().ragdollPrefab = Resources.Load<GameObject>("Units/" + name + "Ragdoll");
                    Bones(skin.transform);
                    return FillPrefab(skin);
                });
                Engine.RegisterPrefab("Units/" + name, () => Unit(race));
            }
        }

        /// <summary>
        /// The body's bones, named as the animator finds them: hips, spine and head.
        /// </summary>
        static void Bones(Transform body, params Type[] components)
        {
            var hips = Obj3("Hips", body, new Vector3(0, 1, 0), components.Concat(new[] { typeof(MeshRenderer) }).ToArray());
            Obj3("Head", Obj3("Spine", hips.transform, new Vector3(0, 0.3f, 0), components).transform, new Vector3(0, 0.4f, 0), components);
        }

        /// <summary>
        /// One NPC, tagged with its race: the unit's parts in the order Unit needs, the body hit
        /// zone on the root (so the AI's view rays meet the tagged object) and the head zone.
        /// </summary>
        static GameObject Unit(NPCRace race)
        {
            string name = race.ToString();
            var go = new GameObject(name, typeof(Unit), typeof(BoosterFXMaterialSwitcher), typeof(SkinController), typeof(Animator),
                typeof(AnimationController), typeof(NavMeshAgent), typeof(MovingController), typeof(BasicAI), typeof(NPCCharacterDamage),
                typeof(CapsuleCollider), typeof(Hit_Body), typeof(AttackClip));
            go.tag = name;
            var skins = ScriptableObject.CreateInstance<UnitSkinList>();
            skins.skins.Add(Resources.Load<GameObject>("Units/" + name + "Skin").GetComponent<UnitSkin>());
            go.GetComponent<Unit>().skinList = skins;
            go.GetComponent<SkinController>().skinName = name;
            var collider = go.GetComponent<CapsuleCollider>();
            collider.center = new Vector3(0, 0.8f, 0);
            collider.height = 1.6f;
            collider.radius = 0.3f;
            var ai = go.GetComponent<BasicAI>();
            ai.type = race;
            ai.aiType = race == NPCRace.Zombie ? AIType.Aggressive : AIType.Apathetic;
            ai.enemyRaces = new List<NPCRace> { race == NPCRace.Zombie ? NPCRace.Civilian : NPCRace.Zombie };
            // Across the whole walkable ground of a location.
            ai.viewDistance = 60f;
            ai.attackDistance = 2.5f;
            var head = Obj3("Head", go.transform, new Vector3(0, 1.75f, 0), typeof(SphereCollider), typeof(Hit_Head));
            head.GetComponent<SphereCollider>().radius = 0.15f;
            return FillPrefab(go);
        }

        /// <summary>
        /// Plays the animator controller's attack clip: a swing after the Attack trigger, whose
        /// event calls Hit on the NPC, as the clip's animation event does.
        /// </summary>
        public class AttackClip : MonoBehaviour
        {
            public float swingTime = 0.6f;
            private Animator _animator;

            private void Start()
            {
                _animator = GetComponent<Animator>();
            }

            private void Update()
            {
                if (_animator.GetBool("Attack"))
                {
                    _animator.ResetTrigger("Attack");
                    StartCoroutine(IESwing());
                }
            }

            private IEnumerator IESwing()
            {
                yield return new WaitForSeconds(swingTime);
                SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
