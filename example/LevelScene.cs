/*
 * Assembles the level scene in code, in a fixed order where each builder returns the component the
 * next one needs. Sound comes first, then the HUD that takes the sound manager, then the track and
 * train that take the HUD. Next come the guns and enemies, hung under the train's player object.
 * Last is the objective screen, which reads the guns and the enemy manager back from that player.
 * Components are cross-wired by assigning fields directly. Enemies are placed relative to the
 * start node of GameConstants.levelNo, which must already be set.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The "Level_1" scene, the scene of every level. The HUD sits far below the world, seen by its
/// orthographic camera; the world holds the track, the train with the turret rig on its engine,
/// the enemies ahead of the level's start, and the paratroopers with their trigger on the track.
/// </summary>
public static class LevelScene
{
	// The nodes where each level starts, as TrainController reads them; the start locations lie there.
	static readonly int[] startNodes = { 0, 0, 41, 41, 124, 44, 162, 271, 0, 41 };
	/// <summary>
	/// Distance along z between consecutive track nodes: node i lies at z = i * 10, so start node
	/// 41 is at z 410.
	/// </summary>
	const float nodeSpacing = 10;

	/// <summary>
	/// The order matters. BuildObjectiveScreen reads player.enemyManager, which BuildTurret sets by
	/// calling BuildEnemies.
	/// </summary>
	public static void Build()
	{
		var sound = BuildSound();
		HudCameraScript hud = BuildHud(sound);
		JoyStickFPSController player = BuildTrain(hud);
		BuildTurret(player, hud, sound);
		BuildObjectiveScreen(hud, player, sound);
	}

	static SoundManager BuildSound()
	{
		GameObject go = Make("Sound Manager", null, Vector3.zero);
		SoundManager sound = go.AddComponent<SoundManager>();
		// An extra audio source on the manager object itself, assigned to no SoundManager field.
		Audio(go);
		// The background, movement and train sources get their clips here; the effects source gets
		// none.
		sound.bgSource = Audio(Make("Background sound", go.transform, Vector3.zero), "ambience");
		sound.effectsSource = Audio(Make("Effects sound", go.transform, Vector3.zero));
		sound.movementSource = Audio(Make("Movement sound", go.transform, Vector3.zero), "turret movement");
		sound.trainSound = Audio(Make("Train sound", go.transform, Vector3.zero), "train");
		sound.targetHitSound = Clip("target hit");
		return sound;
	}

	static HudCameraScript BuildHud(SoundManager sound)
	{
		Transform root = Make("HUD", null, new Vector3(0, -1000, 0)).transform;
		// Depth 1 puts the HUD camera above the depth-0 scope camera, so the HUD draws on top.
		// Program.Point also tries this camera first when turning a name into a tap point.
		Camera camera = Camera("HUD Camera", root, new Vector3(0, 0, -10), true, 1);
		HudCameraScript hud = camera.gameObject.AddComponent<HudCameraScript>();
		hud.HudCamera = camera;
		// The audio listener goes on the HUD camera, not on the train.
		hud.audioListener = camera.gameObject.AddComponent<AudioListener>();
		hud.soundManager = sound;
		hud.hudObj = Make("HUD buttons", root, Vector3.zero);
		Transform buttons = hud.hudObj.transform;
		hud.pauseButton = Box("Pause", buttons, new Vector3(8, 4.2f, 0), Vector3.one);
		hud.helpButton = Box("Help", buttons, new Vector3(6.5f, 4.2f, 0), Vector3.one);
		// The button named "Fire" goes into raceButton and "Brake" into breakButton; only these
		// two get sprite renderers besides their colliders.
		hud.raceButton = Box("Fire", buttons, new Vector3(7.5f, -3.5f, 0), new Vector3(1.5f, 1.5f, 1));
		hud.raceButton.AddComponent<SpriteRenderer>();
		hud.breakButton = Box("Brake", buttons, new Vector3(5, -3.8f, 0), Vector3.one);
		hud.breakButton.AddComponent<SpriteRenderer>();
		hud.switchButton = Box("Switch weapon", buttons, new Vector3(7.5f, -1.5f, 0), Vector3.one);
		hud.switchButton.AddComponent<Image>();
		// Switch weapon alone among these buttons gets a UI Image and Button, with onClick wired
		// to hud.SwitchWeapon; Pause and Help have only colliders.
		hud.switchButton.AddComponent<Button>().onClick = hud.SwitchWeapon;
		hud.healthBar = Make("Health bar", buttons, new Vector3(-6, 4.2f, 0));
		hud.lifesNumber = Make("Lifes", buttons, new Vector3(-8.3f, 4.2f, 0));
		GameObject lifeAndTime = Make("life and time", root, new Vector3(0, 4.6f, 0));
		hud.timeBar = Make("Time bar", lifeAndTime.transform, Vector3.zero);
		hud.levelStrip = Make("Level strip", root, new Vector3(12, 2, 0));
		hud.levelStrip.AddComponent<SpriteRenderer>();
		// The progress bar starts hidden. It carries both the Animation and the event receiver,
		// since animation events reach only components on the animated object.
		hud.progressBar = Make("Progress bar", root, new Vector3(0, 3, 0), false);
		hud.progressBar.AddComponent<Animation>();
		hud.progressBar.AddComponent<AnimationEventsScript>();
		// The objective and check-list dialogs are placed 8 units below the HUD's centre.
		hud.objectiveDialog = Make("Objective dialog", root, new Vector3(0, -8, 0));
		hud.objectiveDialog.AddComponent<SpriteRenderer>();
		hud.objectiveText = Text("Objective dialog text", hud.objectiveDialog.transform, Vector3.zero).gameObject;
		hud.objectiveCheck = Make("Objective check", hud.objectiveDialog.transform, new Vector3(2, 0, 0), false);
		hud.checkListDialog = Make("Check list dialog", root, new Vector3(-6, -8, 0));
		hud.pauseMenu = Make("Pause menu", root, Vector3.zero, false);
		hud.pauseResumeButton = Box("Resume", hud.pauseMenu.transform, new Vector3(0, 1, 0), new Vector3(3, 1, 1));
		// Resume is the only pause-menu button wired here; Restart and Pause main menu get just
		// colliders.
		hud.pauseResumeButton.AddComponent<Button>().onClick = hud.resumeFunction;
		hud.pauseRestartButton = Box("Restart", hud.pauseMenu.transform, new Vector3(0, 0, 0), new Vector3(3, 1, 1));
		hud.pauseMainMenuButton = Box("Pause main menu", hud.pauseMenu.transform, new Vector3(0, -1, 0), new Vector3(3, 1, 1));
		hud.helpScreen = Make("Help screen", root, new Vector3(0, 0, -1), false);
		hud.blood = Make("Blood", root, new Vector3(0, 0, -1), false);
		hud.insideView = Make("Inside view", root, Vector3.zero);
		hud.outsideView = Make("Outside view", root, Vector3.zero);
		// Three separate Timer instances, so the HUD's timers exist before any of its code runs.
		hud.startTimer = new Timer();
		hud.endTimer = new Timer();
		hud.hornTimer = new Timer();
		hud.hornClip = Clip("horn");
		hud.breakClip = Clip("brake");
		hud.crashSoundClip = Clip("crash");
		return hud;
	}

	static JoyStickFPSController BuildTrain(HudCameraScript hud)
	{
		Transform track = Make("Track", null, Vector3.zero).transform;
		// 400 nodes run along +z at y 1, 10 units apart, spanning z 0 to 3990. Every entry in
		// startNodes must therefore be below 400.
		var nodes = new Transform[400];
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i] = new GameObject("Node " + i).transform;
			nodes[i].parent = track;
			nodes[i].localPosition = new Vector3(0, 1, i * nodeSpacing);
		}
		GameObject train = Make("Train", null, Vector3.zero);
		TrainController controller = train.AddComponent<TrainController>();
		controller.speed = 20;
		controller.turnSpeed = 2;
		controller.isStoped = true;
		// One start marker per level, made a child of the track at its start node. For example,
		// level index 4 uses node 124, so its marker lands at z 1240.
		controller.startLocations = new Transform[startNodes.Length];
		for (int level = 0; level < startNodes.Length; level++)
			controller.startLocations[level] = Make("Start " + level, track, nodes[startNodes[level]].localPosition).transform;
		GameObject engine = Box("Engine", train.transform, Vector3.zero, new Vector3(3, 3, 10));
		// Lowers the collider's centre by half a unit inside the 3x3x10 engine box.
		engine.GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
		controller.engineWayPoint = engine.AddComponent<Way_Points>();
		// The bogies trail the engine by 12 and 24 units.
		controller.bogie1WayPoint = Make("Bogie 1", train.transform, new Vector3(0, 0, -12)).AddComponent<Way_Points>();
		controller.bogie2WayPoint = Make("Bogie 2", train.transform, new Vector3(0, 0, -24)).AddComponent<Way_Points>();
		// All three waypoint followers share one node array, so they run on the same track.
		controller.engineWayPoint.nodes = controller.bogie1WayPoint.nodes = controller.bogie2WayPoint.nodes = nodes;
		controller.lastBogie = controller.bogie2WayPoint.gameObject;
		controller.playerPosition = Make("Player position", engine.transform, Vector3.zero);
		// The chain engine > Player position > Rig > Turret > Player makes the player object move
		// with the engine.
		GameObject rig = Make("Rig", controller.playerPosition.transform, Vector3.zero);
		GameObject turret = Make("Turret", rig.transform, Vector3.zero);
		turret.AddComponent<Animation>();
		JoyStickFPSController player = Make("Player", turret.transform, Vector3.zero).AddComponent<JoyStickFPSController>();
		player.trainController = controller;
		player.hudCameraScript = hud;
		// The HUD and player link to each other, and so do the train controller and player.
		hud.jSFpsController = player;
		controller.joyStickFpsController = player;
		return player;
	}

	static void BuildTurret(JoyStickFPSController player, HudCameraScript hud, SoundManager sound)
	{
		// hud sits on the HUD camera, whose parent is the HUD root, so the scope made there is
		// seen by the HUD camera rather than in the world.
		Transform hudRoot = hud.transform.parent;
		// Guns is made first, so it is the player's first child, and it starts inactive.
		// BuildObjectiveScreen depends on GetChild(0) being this object.
		GameObject guns = Make("Guns", player.transform, Vector3.zero, false);
		GunsManager manager = guns.AddComponent<GunsManager>();
		guns.AddComponent<WeaponsController>();
		// Both guns share one local position. Gun.Update looks up GunsManager on its parent, so
		// each gun must stay a direct child of Guns.
		Gun gatling = Make("Gatling", guns.transform, new Vector3(0, -0.3f, 1)).AddComponent<Gun>();
		Make("Gatling barrel", gatling.transform, Vector3.zero);
		gatling.muzzlePosition = Make("Gatling muzzle", gatling.transform, new Vector3(0, 0, 1)).transform;
		gatling.shotSound = Clip("gatling shot");
		player.fireGatling = gatling.gameObject.AddComponent<simpleFireGatling>();
		// The barrel made just above is the gatling's first child, which is why GetChild(0)
		// returns it.
		player.fireGatling.barrel = gatling.transform.GetChild(0);
		player.fireGatling.muzzleFlash = Make("Muzzle flash", gatling.transform, new Vector3(0, 0, 1.2f), false);
		Gun antiAircraft = Make("Anti-aircraft gun", guns.transform, new Vector3(0, -0.3f, 1)).AddComponent<Gun>();
		Make("Anti-aircraft barrel", antiAircraft.transform, Vector3.zero);
		antiAircraft.muzzlePosition = Make("Anti-aircraft muzzle", antiAircraft.transform, new Vector3(0, 0, 1.5f)).transform;
		antiAircraft.shotSound = Clip("missile launch");
		// Only the anti-aircraft gun is scoped: scope power 20 and 0.5 s between shots, against
		// the gatling's default 0.1 s.
		antiAircraft.isScoped = true;
		antiAircraft.scopePower = 20;
		antiAircraft.interval = 0.5f;
		player.grenadeLauncher = antiAircraft.gameObject.AddComponent<GrenadeLauncher>();
		player.grenadeLauncher.fireFlash = Make("Launcher flash", antiAircraft.transform, new Vector3(0, 0, 1.7f), false);
		player.crossHair = Make("Cross hair", player.transform, new Vector3(0, 0, 2));
		Camera scopeCamera = Camera("Scope Camera", player.transform, Vector3.zero, false, 0);
		// A perspective camera at depth 0 under the player, also tagged MainCamera. Since the HUD
		// camera is at depth 1, the HUD draws over what this camera sees.
		scopeCamera.tag = "MainCamera";
		// The gatling is the starting gun.
		player.gun = gatling.gameObject;
		player.scope = Make("Scope", hudRoot, Vector3.zero, false);
		player.joyStickObject = Box("Joystick", hud.hudObj.transform, new Vector3(-6.5f, -3, 0), Vector3.one);
		player.joyStickObject.AddComponent<JoyStick>().cameraObject = hud.HudCamera.gameObject;
		// The missile object is turned into a prefab, and MissileScript is added to what
		// MakePrefab returns; Enemy copies its missile with Instantiate.
		player.playerMissile = Engine.MakePrefab(Make("Player missile", null, Vector3.zero));
		player.playerMissile.AddComponent<MissileScript>();

		manager.joyStickFpsController = player;
		manager.sManager = sound;
		manager.crossHair = player.crossHair;
		manager.scope = player.scope;
		manager.crossHairCamera = scopeCamera;
		manager.scopeButton = Box("Scope button", hud.hudObj.transform, new Vector3(5.5f, -1.5f, 0), Vector3.one);
		manager.bulletShots = Text("Shots", hud.hudObj.transform, new Vector3(-3, 4.2f, 0)).gameObject;
		// The zoom lever sits on the scope one unit toward the camera; leverMinY 0 and leverMaxY 1
		// bound its travel.
		manager.zoomLever = Box("Zoom lever", player.scope.transform, new Vector3(-8, 0, -1), Vector3.one);
		ScopeZoomHandler zoom = player.scope.AddComponent<ScopeZoomHandler>();
		zoom.Lever = manager.zoomLever.transform;
		zoom.HudCamera = hud.HudCamera;
		zoom.scopeCam = scopeCamera;
		zoom.leverMinY = 0;
		zoom.leverMaxY = 1;
		zoom.gManager = manager;
		// Calling BuildEnemies here sets player.enemyManager before BuildObjectiveScreen reads it.
		BuildEnemies(player);
	}

	static void BuildEnemies(JoyStickFPSController player)
	{
		// The enemy root sits on the chosen level's start node. levelNo must lie in 0 to 9, or the
		// array index throws. For example, levelNo 3 gives node 41, so the root is at z 410.
		Vector3 start = new Vector3(0, 1, startNodes[GameConstants.levelNo] * nodeSpacing);
		// The root starts inactive, so no enemy's Start runs, and no fire timer begins, until the
		// root is activated.
		GameObject root = Make("Enemies", null, start, false);
		player.enemyManager = root.AddComponent<EnemyManager>();
		player.enemyManager.joyStickFpsController = player;
		GameObject missile = Engine.MakePrefab(Make("Enemy missile", null, Vector3.zero));
		// Enemy missiles fly at 60 instead of MissileScript's default 100.
		missile.AddComponent<MissileScript>().speed = 60;
		Enemy(root, "Troop 1", "EnemyTroop", new Vector3(0, 0, 40), new Vector3(1, 2, 1), missile);
		Enemy(root, "Car 1", "EnemyCar", new Vector3(0, 0, 70), new Vector3(3, 2, 4), missile);
		Enemy(root, "Helicopter 1", "EnemyHeli", new Vector3(0, 20, 50), new Vector3(4, 3, 4), missile);
		var troops = new GameObject[3];
		for (int i = 0; i < troops.Length; i++)
		{
			// Landing points alternate sides and step forward: i 0 gives (-8, 0, 30), i 1 gives
			// (8, 0, 40) and i 2 gives (-8, 0, 50).
			Vector3 landing = new Vector3(-8 + 16 * (i % 2), 0, 30 + 10 * i);
			Enemy trooper = Enemy(root, "Paratrooper " + (i + 1), "EnemyParatroop", landing, new Vector3(1, 2, 1), missile);
			trooper.shootingNotAllowed = true;
			// Paratroopers start inactive with shooting disabled, waiting for the trigger to
			// enable them.
			trooper.gameObject.SetActive(false);
			Box("Parachute " + (i + 1), trooper.transform, new Vector3(0, 3, 0), new Vector3(3, 1, 3)).tag = "EnemyParachute";
			Make("Trooper gun " + (i + 1), trooper.transform, new Vector3(0.5f, 0, 0), false);
			hoMove mover = trooper.gameObject.AddComponent<hoMove>();
			// Waypoints are world positions, so start is added: first 40 units above the landing
			// spot, then the spot itself.
			mover.waypoints = new[] { start + landing + new Vector3(0, 40, 0), start + landing };
			mover.speed = 10;
			trooper.gameObject.AddComponent<paratroops>();
			troops[i] = trooper.gameObject;
		}
		// The trigger has no parent, so its position is in world space: 50 units past the start
		// along z, at y 1 - 0.75 = 0.25, a thin slab on the track.
		GameObject trigger = Box("Troops trigger", null, start + new Vector3(0, -0.75f, 50), new Vector3(6, 0.5f, 2));
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent<TroopsEnabler>().troops = troops;
	}

	/// <summary>
	/// Every enemy is a tagged box collider with hit power 10 and a 5 s fire interval, overriding
	/// Enemy's defaults of 20 and 3.
	/// </summary>
	static Enemy Enemy(GameObject root, string name, string tag, Vector3 position, Vector3 size, GameObject missile)
	{
		GameObject go = Box(name, root.transform, position, size);
		go.tag = tag;
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.missile = missile;
		enemy.hitPower = 10;
		enemy.fireInterval = 5;
		return enemy;
	}

	static void BuildObjectiveScreen(HudCameraScript hud, JoyStickFPSController player, SoundManager sound)
	{
		// Under the HUD root at z -2, nearer the HUD camera than the help screen and blood overlay
		// at z -1.
		GameObject go = Make("Objective", hud.transform.parent, new Vector3(0, 0, -2));
		ObjectiveScreenScript objective = go.AddComponent<ObjectiveScreenScript>();
		objective.ObjectiveScreen = Make("Objective screen", go.transform, Vector3.zero, false);
		Transform screen = objective.ObjectiveScreen.transform;
		objective.objectiveText = Text("Objective text", screen, new Vector3(0, 1, 0));
		objective.bulletCount = Text("Bullet count", screen, new Vector3(0, 0, 0));
		objective.gunImage = Make("Gun image", screen, new Vector3(-4, 0, 0)).AddComponent<SpriteRenderer>();
		objective.playButton = Box("Begin", screen, new Vector3(3, -2, 0), new Vector3(3, 1, 1));
		objective.playButton.AddComponent<DialogButton>();
		objective.backButton = Box("Back", screen, new Vector3(-3, -2, 0), new Vector3(3, 1, 1));
		objective.backButton.AddComponent<DialogButton>();
		// Depends on Guns being the player's first child.
		objective.guns = player.transform.GetChild(0).gameObject;
		objective.enemy = player.enemyManager.gameObject;
		// Scenery is a separate top-level object that starts inactive.
		objective.enviroment2d = Make("Scenery", null, Vector3.zero, false);
		objective.audioSource = Audio(go);
		objective.clickSound = Clip("click");
		objective.trainHorn = Clip("train horn");
		objective.soundManager = sound;
	}
}
