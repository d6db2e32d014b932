// The level scenes Level_1 to Level_30, built in code by one builder: the level number chooses a
// race (AI riders, drops for stunts), a crush challenge (cars along a long flat road) or a long jump
// (a runway whose edge is Levels/JumpStartPos above a landing ground).
using System;
using UnityEngine;
using static Host.Scenes;

namespace Host
{
	/// <summary>
	/// Builds each level scene in code from its number alone; one call to Build creates every
	/// object the level's scripts look up by tag or name.
	/// </summary>
	public static class Levels
	{
		/// <summary>
		/// Race geometry: each ground segment is 160 long and 5 below the one before, and the race
		/// finish line is at x 800.
		/// </summary>
		const float DropLength = 160, DropHeight = 5, Finish = 800;
		/// <summary>
		/// One long-jump target per jump level, picked by index / 6; jump levels 6, 12, 18, 24 and
		/// 30 give 0 to 4.
		/// </summary>
		static readonly int[] jumpTargets = { 135, 200, 350, 500, 700 };

		/// <summary>
		/// Creates the controller components first, because Hud, Shop and the rider setup all write
		/// into them; then the camera and start objects, the course, the finish line and the
		/// scenery.
		/// </summary>
		public static void Build(int level)
		{
			int index = level - 1;
			// The mode repeats every six levels: levels 5, 11, 17, 23 and 29 are crush levels, 6,
			// 12, 18, 24 and 30 are jumps, and the rest are races. For example, level 11 gives
			// index 10, and 10 % 6 == 4, so it is a crush level.
			bool crush = index % 6 == 4, jump = index % 6 == 5;
			// The rider's top speed rises with the AI riders' speeds, so that holding the accelerator
			// from Go finishes in the first three whatever speeds LevelManager draws.
			float speed = 34 + 1.8f * index;
			GameObject ui = Common();
			GameObject controller = Obj("GameController", tag: "GameController");
			InGameScript game = controller.Add<InGameScript>();
			TaskManager tasks = controller.Add<TaskManager>();
			LevelManager manager = controller.Add<LevelManager>();
			InGameUIEffects effects = controller.Add<InGameUIEffects>();
			PowerupShop shop = controller.Add<PowerupShop>();

			Hud(ui, game, tasks, manager, effects, crush);
			Shop(ui, game, shop);

			// Every player slot gets the same rider prefab, so no slot is left empty.
			GameObject rider = Engine.Prefab(Rider(speed));
			for (int i = 0; i < manager.Player.Length; i++)
				manager.Player[i] = rider;
			// Four AI riders, numbered 1 to 4, to match the four progress sliders AI1 to AI4 that
			// Hud creates.
			manager.AIVehicles = new GameObject[4];
			for (int i = 0; i < 4; i++)
				manager.AIVehicles[i] = Engine.Prefab(AIRider(i + 1));
			GameObject star = Obj("StarParticle");
			// The ParticleSystem stops once this half second has passed, because it does not loop.
			star.Add<ParticleSystem>().duration = 0.5f;
			star.Add<DestroyParticles>();
			game.StarParticle = Engine.Prefab(star);

			GameObject camera = Obj("Main Camera", x: -10, y: 5, z: -7, tag: "MainCamera");
			camera.Add<Camera>();
			camera.Add<SmoothFollow>();
			GameObject inner = Obj("Camera", camera);
			inner.Add<Camera>();
			inner.Add<HideCamera>();
			Obj("SkyCamera").Add<CameraFollow2D>().target = camera.transform;

			Obj("PlayerStartPos", tag: "PlayerStartPos");
			GameObject smoke = Obj("StartSmoke");
			smoke.Add<ParticleSystem>().duration = 1;
			smoke.Add<DestroyParticles>();
			GameObject levels = Obj("Levels");
			// The builder for the level's mode places the ground and returns the x of the finish
			// line; jumpTargets is read only on jump levels.
			float end = crush ? Crush(levels, speed) : jump ? Jump(levels, speed, jumpTargets[index / 6]) : Race(levels);
			FinishPoint(end);
			Scenery();
		}

		static void Hud(GameObject ui, InGameScript game, TaskManager tasks, LevelManager manager, InGameUIEffects effects, bool crush)
		{
			GameObject hud = Obj("InGame", ui);
			game.inGame = hud.transform;
			game.currentMoneyDisplay = Label("Money", hud);
			game.currentLevelDisplay = Label("Level", hud);
			game.boostBar = Obj("BoostBar", hud, 300).Add<UISlider>();
			effects.boostBar = game.boostBar.transform;
			effects.boostIcon = Obj("BoostIcon", hud, -300);
			manager.levelProg = Obj("LevelProgress", hud).Add<UISlider>();
			manager.levelCheckpoint = Obj("LevelCheckpoint", hud).Add<UISlider>();
			manager.levelProgAIParent = Obj("AIProgress", hud);
			// One slider for each AI rider, in the same order as AIVehicles.
			for (int i = 1; i <= 4; i++)
				Obj("AI" + i, manager.levelProgAIParent).Add<UISlider>();
			manager.timerText = Label("Timer", hud);
			manager.crushText = Label("Crush", hud);
			manager.distanceText = Label("Distance", hud);
			// The TempTimer label exists only on crush levels.
			if (crush)
				Obj("TempTimer", hud).Add<UILabel>().gameObject.Add<TempTimer>();
			// Only fills taskDisplayer, so TaskManager must already hold an array of at least
			// three; slot i is the task index that the stars are saved under.
			for (int i = 0; i < 3; i++)
			{
				tasks.taskDisplayer[i] = Label("Task" + (i + 1), hud).gameObject.Add<TaskDisplayer>();
				tasks.taskDisplayer[i].taskNum = i;
			}
			// Popup i is the one that ActivatePopup(i) shows when VehicleController counts stunt
			// i, for stunts 0 to 2.
			game.popups = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject popup = Label("StuntPopup" + (i + 1), hud, "Stunt " + (i + 1) + "!", false).gameObject;
				popup.Add<Popup>();
				popup.Add<TweenScale>().from = Vector3.zero;
				TweenPosition move = popup.Add<TweenPosition>();
				// The popup grows from zero scale and rises 100 units; when the move ends, the
				// tween sends DisableGameObject to the popup itself.
				move.to = new Vector3(0, 100, 0);
				move.eventReceiver = popup;
				move.callWhenFinished = "DisableGameObject";
				game.popups[i] = popup;
			}

			game.countdownMenu = Obj("Countdown", ui);
			// Each countdown label is named after the text it shows.
			foreach (string count in new[] { "3", "2", "1", "Go" })
				Label(count, game.countdownMenu, count);
			game.pauseMenu = Obj("PauseMenu", ui, active: false).transform;
			GameObject settings = Obj("SettingsMenu", ui, active: false);
			SettingsMenuScript sliders = settings.Add<SettingsMenuScript>();
			sliders.musicSlider = Obj("MusicSlider", settings).Add<UISlider>();
			sliders.soundSlider = Obj("SoundSlider", settings).Add<UISlider>();
			game.settingsMenu = settings.transform;
			game.instructionsMenu = Obj("InGameInstructions", ui, active: false).transform;
			// VehicleController.Crash sets this label active.
			game.crashed = Label("Crashed", ui, "Crashed!", false).gameObject;
		}

		static void Shop(GameObject ui, InGameScript game, PowerupShop shop)
		{
			shop.powerupMenu = Obj("PowerupMenu", ui);
			shop.txtMoney = Label("ShopMoney", shop.powerupMenu);
			Label("MoneyText (1)", shop.powerupMenu);
			shop.buyBoost = Obj("BuyBoost", shop.powerupMenu).Add<UIButton>();
			shop.buyMagnet = Obj("BuyMagnet", shop.powerupMenu).Add<UIButton>();
			// The free-boost and free-magnet buttons are single objects shared by the shop and
			// InGameScript.
			shop.FreeBoostBtn = game.FreeBoostBtn = Obj("FreeBoost", shop.powerupMenu);
			shop.FreeMagnetBtn = game.FreeMagnetBtn = Obj("FreeMagnet", shop.powerupMenu);
			game.PlayBtn = Obj("Play", shop.powerupMenu);
		}

		/// <summary>
		/// The rider: the body on the root, child 0 "Body" with the camera target and the parts
		/// that break apart, the ground check, the coin magnet (a body of its own, so that its
		/// trigger only pulls coins), dust and the race position display.
		/// </summary>
		static GameObject Rider(float speed)
		{
			GameObject root = Obj("Stigma", tag: "Player");
			VehicleController vehicle = root.Add<VehicleController>();
			vehicle.maxSpeed = speed;
			vehicle.body = root.Add<Rigidbody>();
			Box(root, 2, 1, 0.5f, false, 0.5f);
			GameObject body = Obj("Body", root);
			vehicle.cameraTarget = Obj("CameraTarget", body, y: 1).Add<CameraTarget>();
			vehicle.model = Obj("Model", body);
			BreakBike breakBike = body.Add<BreakBike>();
			vehicle.breakBike = breakBike;
			breakBike.bikeParts = new GameObject[3];
			string[] parts = { "Frame", "FrontWheel", "BackWheel" };
			for (int i = 0; i < 3; i++)
			{
				// The front wheel sits at x 0.8, the back wheel at x -0.8 and the frame at 0, all
				// at a height of 0.4. The parts at indices 1 and 2 are passed to FakeWheels below.
				breakBike.bikeParts[i] = Obj(parts[i], vehicle.model, i == 1 ? 0.8f : i == 2 ? -0.8f : 0, 0.4f);
				breakBike.bikeParts[i].Add<AddExplosionForce>();
			}
			Obj("HeadLight", vehicle.model, 1, 0.6f).Add<DisableHeadLight>();
			GameObject realWheel = Obj("RealWheel", vehicle.model);
			// VehicleController turns this kinematic wheel about z at -speed each physics step;
			// FakeWheels is given it together with the two visible wheels.
			vehicle.wheel = realWheel.Add<Rigidbody>();
			vehicle.wheel.isKinematic = true;
			FakeWheels fake = vehicle.model.Add<FakeWheels>();
			fake.realWheel = realWheel.transform;
			fake.wheels = new[] { breakBike.bikeParts[1].transform, breakBike.bikeParts[2].transform };

			// StuntCheck's trigger is what VehicleController reads through bStuntCrash to tell the
			// ground from the air.
			GameObject check = Obj("StuntCheck", root);
			check.Add<StuntCheck>();
			Box(check, 1.6f, 0.4f, 0.4f, true);
			// Starts inactive; VehicleController.Update switches it on or off every frame from
			// PowerupShop.GetMagnetStatus.
			vehicle.magnet = Obj("Magnet", root, active: false);
			vehicle.magnet.Add<Rigidbody>().isKinematic = true;
			Box(vehicle.magnet, 24, 10, 4, true);
			GameObject dust = Obj("Dust", root);
			Box(dust, 1, 0.4f, 0.4f, true);
			// Set to loop so the ParticleSystem never stops itself after its duration.
			Obj("Particles", dust).Add<ParticleSystem>().loop = true;
			dust.Add<DustEmitter>();
			GameObject position = Obj("Position", root, y: 2);
			// Five places: the player and the four AI riders.
			foreach (string place in new[] { "1st", "2nd", "3rd", "4th", "5th" })
				Label(place, position, place);
			root.Add<RacePositionManager>().positionDisplayParent = position.transform;
			return root;
		}

		/// <summary>Narrow in z, so that the AI riders' lanes (z 0.4 to 0.7) miss the player's coins.</summary>
		static GameObject AIRider(int number)
		{
			GameObject root = Obj("AIRider" + number);
			AIVehicleController ai = root.Add<AIVehicleController>();
			ai.body = root.Add<Rigidbody>();
			Box(root, 2, 1, 0.2f, false, 0.5f);
			Obj("Model", root);
			GameObject trigger = Obj("Trigger", root);
			Box(trigger, 2, 1, 0.2f, true, 0.5f);
			trigger.Add<AITrigger>();
			return root;
		}

		static GameObject Ground(GameObject levels, string name, float from, float to, float top)
		{
			// Centred between from and to, and set half a unit below top so that the unit-high box
			// has its upper face at top. For example, from -40 to 160 at top 0 gives a 200-wide
			// box at x 60, y -0.5.
			GameObject ground = Obj(name, levels, (from + to) / 2, top - 0.5f, tag: "Obstacle");
			Box(ground, to - from, 1, 6, false);
			return ground;
		}

		static GameObject Pickup(GameObject levels, string name, string tag, float x, float top, float height = 1, float z = 0, float depth = 0.4f)
		{
			// Raised by half its height so its base rests on a ground whose top is at top.
			GameObject pickup = Obj(name, levels, x, top + height / 2, z, tag);
			Box(pickup, 1, height, depth, true);
			return pickup;
		}

		/// <summary>Four drops of 5 give a second in the air each; the course ends at the finish line.</summary>
		static float Race(GameObject levels)
		{
			// The loop runs for i = 0 to 4, giving five segments and four drops, with the last
			// segment at top -20.
			for (int i = 0; i * DropLength < Finish; i++)
			{
				float top = -DropHeight * i;
				// The first segment starts at -40, behind the start. The last one runs from 640 to
				// 1000, past the finish line at 800.
				Ground(levels, "Ground" + (i + 1), i == 0 ? -40 : i * DropLength, (i + 1) * DropLength + (i == 4 ? 200 : 0), top);
				// Coins are placed 45 to 145 units into each segment, 20 apart, so six per segment
				// and 30 in total. Each coin has a crate 10 units after it.
				for (float x = i * DropLength + 45; x < (i + 1) * DropLength; x += 20)
				{
					GameObject coin = Pickup(levels, "Coin", "Coin", x, top);
					Box(Obj("Magnetism", coin), 1, 1, 0.4f, true);
					// GetChild(0) is the Magnetism object made on the line above, because it is
					// the coin's only child.
					coin.transform.GetChild(0).gameObject.Add<CoinMagnetism>();
					Pickup(levels, "Crate", "Breakable", x + 10, top, 1.5f);
				}
			}
			foreach (float x in new[] { 100f, 300f, 580f })
				Pickup(levels, "BoostPickup", "Boost", x, -DropHeight * (int)(x / DropLength), 2);
			// It spans z 0.3 to 1.0, covering the AI lanes. The player's trigger ignores any Boost
			// object whose name contains AutoBoost.
			Pickup(levels, "AutoBoost", "Boost", 250, -DropHeight, 2, 0.65f, 0.7f).Add<AutoBoost>();
			Pickup(levels, "AIStatusChange", "AIStatusChange", 450, -DropHeight * 2, 2, 0.65f, 0.7f);
			// Hitting this makes VehicleController call LevelManager.SetRespawn; at x 400 it lies
			// on segment 2, at top -10.
			Pickup(levels, "Checkpoint", "Checkpoint", 400, -DropHeight * 2, 4, 0, 2);
			return Finish;
		}

		/// <summary>
		/// A flat road with cars to crush as far as top speed reaches in a minute; the finish
		/// line lies beyond what the longest timer lets the rider reach.
		/// </summary>
		static float Crush(GameObject levels, float speed)
		{
			// Example for level 5 (speed 41.2): reach is 2101.2, the road ends at 5768 and the
			// finish is at 5356. The cars are about 12.8 apart, and the last one, i = 159, sits
			// near 2089.
			float reach = speed * 51;
			Ground(levels, "GroundRoad", -40, speed * 140, 0);
			for (int i = 0; i < 160; i++)
				Pickup(levels, "Car" + (i + 1), "Car", 50 + i * (reach - 50) / 160, 0, 1.5f, 0, 0.5f);
			return speed * 130;
		}

		/// <summary>
		/// A runway long enough to reach top speed, its edge at JumpStartPos, above a landing ground
		/// deep enough that top speed flies a fifth past the target.
		/// </summary>
		static float Jump(GameObject levels, float speed, int target)
		{
			// Example for level 6 (speed 43, target 135): edge = 1849 / 24 + 60 ≈ 137, flight =
			// 162 / 43 ≈ 3.77 s, and depth = 4.905 × 3.77² ≈ 69.6. Falling that far at top speed
			// carries the rider 162 units, which is 1.2 × target.
			float edge = speed * speed / 24 + 60;
			float flight = 1.2f * target / speed;
			float depth = 0.5f * 9.81f * flight * flight;
			Ground(levels, "GroundRunway", -40, edge, 0);
			Obj("JumpStartPos", levels, edge);
			Ground(levels, "GroundLanding", edge, edge + 4 * target, -depth);
			// The landing ground runs four targets past the edge, and the finish line lies three
			// targets past it.
			return edge + 3 * target;
		}

		static void FinishPoint(float x)
		{
			// VehicleController sets the finish status when its trigger meets an object with the
			// Finish tag. FinishLevel then finds FinishPoint and its child FireworksParent by
			// name, so these names must stay.
			GameObject finish = Obj("FinishPoint", x: x, tag: "Finish");
			Box(finish, 2, 2000, 6, true);
			GameObject fireworks = Obj("FireworksParent", finish, y: 10);
			FireworksStarter starter = fireworks.Add<FireworksStarter>();
			starter.leftFireworks = new ParticleEmitter[2];
			starter.rightFireworks = new ParticleEmitter[2];
			for (int i = 0; i < 2; i++)
			{
				starter.leftFireworks[i] = Obj("Left" + (i + 1), fireworks, -5).Add<ParticleEmitter>();
				starter.rightFireworks[i] = Obj("Right" + (i + 1), fireworks, 5).Add<ParticleEmitter>();
			}
		}

		static void Scenery()
		{
			GameObject clouds = Obj("Clouds", y: 40);
			for (int i = 0; i < 3; i++)
				Obj("Cloud" + (i + 1), clouds, 150 * i).Add<Cloud>();
			clouds.Add<CloudControl>();
			Obj("Boat", Obj("Sea", y: -60, z: 200)).Add<Boat>();
			PingPongAxis flag = Obj("Flag", y: 8, z: 3).Add<PingPongAxis>();
			flag.iAxis = 1;
			flag.pingPongLength = 2;
		}
	}
}
