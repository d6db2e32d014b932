// The build list and the menu scenes, built in code as a scene would hold them: only the objects,
// names, tags and inspector fields that the game's scripts look up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>
		/// The order of adds fixes each scene's build index: Splash 0, MainMenu 1, SelectionMenu 2,
		/// LevelCompleteMenu 3, LevelFailMenu 4, then Level_n at index n + 4, up to
		/// GlobalVars.iMaxLevel.
		/// </summary>
		public static void Register()
		{
			Engine.buildList.Add(new KeyValuePair<string, Action>("Splash", Splash));
			Engine.buildList.Add(new KeyValuePair<string, Action>("MainMenu", MainMenu));
			Engine.buildList.Add(new KeyValuePair<string, Action>("SelectionMenu", SelectionMenu));
			Engine.buildList.Add(new KeyValuePair<string, Action>("LevelCompleteMenu", () => LevelEnd(true)));
			Engine.buildList.Add(new KeyValuePair<string, Action>("LevelFailMenu", () => LevelEnd(false)));
			for (int level = 1; level <= GlobalVars.iMaxLevel; level++)
			{
				// A for loop shares one variable across iterations, so each lambda captures this
				// copy; capturing level would leave every entry building level iMaxLevel + 1.
				int number = level;
				Engine.buildList.Add(new KeyValuePair<string, Action>("Level_" + number, () => Levels.Build(number)));
			}
		}

		/// <summary>
		/// The parent is set before localPosition so the coordinates are relative to it; the tag is
		/// set only when given, and the active state is applied last, after name, parent and tag.
		/// </summary>
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			if (tag != null)
				go.tag = tag;
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// Generic wrapper on AddComponent as an extension method, so that Obj(...).Add&lt;T&gt;()
		/// chains in one expression.
		/// </summary>
		public static T Add<T>(this GameObject go) where T : Component, new()
		{
			return go.AddComponent<T>();
		}

		public static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
		{
			// Each label gets its own child object under parent, named as given.
			UILabel label = Obj(name, parent, active: active).Add<UILabel>();
			label.text = text;
			return label;
		}

		public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger, float cy = 0)
		{
			// The box is offset on y only, by cy; x and z stay centred.
			BoxCollider box = go.Add<BoxCollider>();
			box.size = new Vector3(sx, sy, sz);
			box.center = new Vector3(0, cy, 0);
			box.isTrigger = trigger;
			return box;
		}

		static AudioSource[] Sources(GameObject go, int count)
		{
			// The sources sit on the one object in the order made, so callers address them by
			// index.
			AudioSource[] sources = new AudioSource[count];
			for (int i = 0; i < count; i++)
				sources[i] = go.Add<AudioSource>();
			return sources;
		}

		/// <summary>
		/// What every scene starts with: CheckOneInstancePrefabs (first, so that the Cake and Sound
		/// objects exist before any other script wakes) with its two prefabs, and the UI Root.
		/// </summary>
		public static GameObject Common()
		{
			CheckOneInstancePrefabs check = Obj("Prefabs").Add<CheckOneInstancePrefabs>();

			// The banner with its 15 labels, Achievement1 to Achievement15, becomes the prefab
			// AchievementsManager is given as unlockPrefab.
			GameObject banner = Obj("AchievementUnlock");
			GameObject holder = Obj("AchievementHolder", banner);
			for (int i = 1; i <= 15; i++)
				Label("Achievement" + i, holder, "Achievement " + i + " unlocked");
			banner.Add<AchievementUnlock>().achievementHolder = holder;

			// Cake carries GlobalVars, PlayerPrefsData and AchievementsManager together, and
			// scripts find it through the Cake tag.
			GameObject cake = Obj("Cake", tag: "Cake");
			cake.Add<GlobalVars>();
			cake.Add<PlayerPrefsData>();
			cake.Add<AchievementsManager>().unlockPrefab = Engine.Prefab(banner);
			check.globalVars = Engine.Prefab(cake);

			GameObject soundObject = Obj("Sound", tag: "Sound");
			SoundEffects sound = soundObject.Add<SoundEffects>();
			sound.menuBGM = soundObject.Add<AudioSource>();
			sound.gameBGM = soundObject.Add<AudioSource>();
			sound.oneShot_Coin = soundObject.Add<AudioSource>();
			sound.oneShot_Others = soundObject.Add<AudioSource>();
			// Four menu, seven other and five bike sources; VehicleController stops bike sounds 0,
			// 1 and 3, all within these five.
			sound.menuSounds = Sources(soundObject, 4);
			sound.otherSounds = Sources(soundObject, 7);
			sound.bikeSounds = Sources(soundObject, 5);
			// Order matters to callers passing an index: VehicleController plays 0 on a coin and 1
			// on a crash.
			sound.oneShots = new AudioClip[] { new AudioClip { name = "Coin" }, new AudioClip { name = "Crash" } };
			check.sound = Engine.Prefab(soundObject);

			// Each scene hangs its UI under this root.
			return Obj("UI Root");
		}

		static void Splash()
		{
			Common();
			Obj("Loader").Add<LoadSceneOnStart>();
		}

		static void MainMenu()
		{
			GameObject ui = Common();
			// Tagged GameController so scripts looking it up by tag find both menu scripts on it.
			GameObject controller = Obj("MenuController", ui, tag: "GameController");
			MainMenuScript menu = controller.Add<MainMenuScript>();
			SettingsMenuScript settings = controller.Add<SettingsMenuScript>();

			GameObject main = Obj("MainMenu", ui);
			string[] buttons = { "Play", "Instructions", "Settings", "Achievements", "Rate", "MoreGames" };
			menu.menuObjects = new GameObject[buttons.Length];
			for (int i = 0; i < buttons.Length; i++)
			{
				// Buttons stack 60 apart from y 150 at x -200: Play at 150, MoreGames at -150.
				// Each tween starts at x -800 on the same row and is built disabled.
				GameObject button = Obj(buttons[i], main, -200, 150 - 60 * i);
				button.Add<UIButton>();
				TweenPosition tween = button.Add<TweenPosition>();
				tween.from = new Vector3(-800, 150 - 60 * i, 0);
				tween.enabled = false;
				menu.menuObjects[i] = button;
			}
			menu.mainMenu = main.transform;

			// Instructions, Settings and Achievements start inactive; the exit menu and daily
			// bonus are built active.
			GameObject instructions = Obj("Instructions", ui, active: false);
			InstructionsScript pages = instructions.Add<InstructionsScript>();
			pages.instructions1 = Label("Page1", instructions, "Accelerate, brake, boost and flip; hold a stunt in the air and let go before landing.").gameObject;
			pages.instructions2 = Label("Page2", instructions, "Finish in the first three to win; each level has three star tasks.").gameObject;
			pages.left = Obj("LeftArrow", instructions);
			pages.right = Obj("RightArrow", instructions);
			menu.instructionsMenu = instructions.transform;

			GameObject settingsPanel = Obj("Settings", ui, active: false);
			settings.musicSlider = Obj("MusicSlider", settingsPanel).Add<UISlider>();
			settings.soundSlider = Obj("SoundSlider", settingsPanel).Add<UISlider>();
			menu.settingsMenu = settingsPanel.transform;

			GameObject achievements = Obj("Achievements", ui, active: false);
			for (int i = 1; i <= 15; i++)
			{
				GameObject item = Obj("Achievement" + i, achievements);
				// Each item holds both an Unlocked and a Locked label under it, beside its
				// AchievementMenuObject.
				Label("Unlocked", item, "Achievement " + i);
				Label("Locked", item, "Locked");
				item.Add<AchievementMenuObject>();
			}
			menu.achievementsMenu = achievements.transform;

			GameObject exit = Obj("ExitMenu", ui);
			Label("Question", exit, "Quit the game?");
			menu.exitMenu = exit.transform;

			GameObject bonus = Obj("DailyBonus", ui);
			DailyBonus daily = bonus.Add<DailyBonus>();
			GameObject board = Obj("Board", bonus);
			// One panel per streak day, Bonus1 to Bonus5 with iMaxBonusDays at 5, each with Locked
			// and Claimed labels.
			for (int day = 1; day <= PlayerPrefsData.iMaxBonusDays; day++)
			{
				GameObject panel = Obj("Bonus" + day, board);
				Label("Locked", panel, "Day " + day);
				Label("Claimed", panel, "Day " + day + " claimed");
				panel.Add<DailyBonusPanel>();
			}
			Obj("Claim", board).Add<UIButton>();
			// The Claim button lives on the board, but only ClaimDouble is handed to DailyBonus.
			daily.ClaimDoubleBtn = Obj("ClaimDouble", board);
		}

		static void SelectionMenu()
		{
			GameObject ui = Common();
			SelectionMenuScript menu = Obj("SelectionController", ui).Add<SelectionMenuScript>();
			menu.playerSelectionMenu = Obj("RiderPanel", ui);
			GameObject garage = Obj("Garage", menu.playerSelectionMenu);
			GarageBlink blink = garage.Add<GarageBlink>();
			// The selection menu's garage is always built with levelFail set.
			blink.levelFail = true;
			blink.normal = Obj("Normal", garage);
			blink.blink = Obj("Blink", garage);
			blink.bikeReady = Obj("BikeReady", garage, active: false);

			menu.levelSelectMenu = Obj("LevelPanel", ui, active: false);
			menu.leftArrow = Obj("LeftArrow", menu.levelSelectMenu);
			menu.rightArrow = Obj("RightArrow", menu.levelSelectMenu);
			// Pages of 5, 6, 6, 6 and 7 levels, so that each page begins where Start looks for it.
			int[] firstLevel = { 1, 6, 12, 18, 24, 31 };
			// The last entry, 31, only closes page 5, which spans levels 24 to 30; 30 level
			// buttons are built in all, Level_1 to Level_30.
			menu.levelSet = new GameObject[5];
			for (int page = 0; page < 5; page++)
			{
				menu.levelSet[page] = Obj("Page" + (page + 1), menu.levelSelectMenu);
				for (int level = firstLevel[page]; level < firstLevel[page + 1]; level++)
					LevelButton(menu.levelSet[page], level, level - firstLevel[page]);
			}
		}

		/// <summary>
		/// Child 0 holds the stars, child 1 is the icon that LevelLockSwitch shows on an open level and
		/// child 2 the lock that its own LevelLockSwitch shows on a locked level.
		/// </summary>
		static void LevelButton(GameObject page, int level, int index)
		{
			GameObject button = Obj("Level_" + level, page, -300 + 100 * index);
			GameObject stars = Obj("Stars", button);
			for (int star = 1; star <= 3; star++)
			{
				GameObject starObject = Obj("Star" + star, stars);
				starObject.Add<UITexture>();
				starObject.Add<LevelStarStatus>().starNumber = star;
			}
			Obj("Icon", button);
			GameObject lockIcon = Obj("Level_Lock", button);
			// The lock has its own faster LevelLockStatus, 0.2 s against the button's 0.3 s, and a
			// LevelLockSwitch marked as the lock.
			lockIcon.Add<LevelLockStatus>().scaleTime = 0.2f;
			lockIcon.Add<LevelLockSwitch>().isLock = true;
			LockBlink lockBlink = lockIcon.Add<LockBlink>();
			lockBlink.tweenColor = lockIcon.Add<TweenColor>();
			lockBlink.tweenScale = lockIcon.Add<TweenScale>();
			// Both tweens start disabled; the scale tween runs from 1.3 in x and y.
			lockBlink.tweenColor.enabled = lockBlink.tweenScale.enabled = false;
			lockBlink.tweenScale.from = new Vector3(1.3f, 1.3f, 1);
			button.Add<UIButton>();
			LevelLockStatus status = button.Add<LevelLockStatus>();
			status.scaleTime = 0.3f;
			// Delays stagger along the page by 0.05 s per slot: slot 4 starts 0.2 s after slot 0.
			status.scaleDelay = 0.05f * index;
			button.Add<LevelLockSwitch>();
		}

		/// <summary>LevelCompleteMenu (isWin, with the slot machine) or LevelFailMenu.</summary>
		static void LevelEnd(bool isWin)
		{
			GameObject ui = Common();
			LevelEndMenuScript end = Obj("LevelEndController", ui).Add<LevelEndMenuScript>();
			end.isWin = isWin;
			GameObject menu = Obj("LevelEndMenu", ui);
			end.position = Label("Position", menu);
			end.prizeMoney = Label("Prize", menu);
			end.levelMoney = Label("LevelMoney", menu);
			end.totalMoney = Label("TotalMoney", menu);
			end.raceEnd = Label("RaceEnd", menu, isWin ? "Race won" : "Race lost").gameObject;
			end.crushEnd = Obj("CrushEnd", menu);
			end.crushCurrent = Label("CrushCurrent", end.crushEnd);
			end.crushTarget = Label("CrushTarget", end.crushEnd);
			end.jumpEnd = Obj("JumpEnd", menu);
			end.jumpCurrent = Label("JumpCurrent", end.jumpEnd);
			end.jumpTarget = Label("JumpTarget", end.jumpEnd);
			end.ClaimDoubleBtn = Obj("ClaimDouble", menu);
			foreach (string button in new[] { "Restart", "Next", "Home" })
				Obj(button, menu).Add<UIButton>();
			GameObject garage = Obj("Garage", menu);
			garage.Add<UIButton>();
			GarageBlink blink = garage.Add<GarageBlink>();
			blink.levelFail = !isWin;
			blink.normal = Obj("Normal", garage);
			blink.blink = Obj("Blink", garage, active: false);
			blink.bikeReady = Label("BikeReady", garage, "New bike ready!", false).gameObject;
			DisableButton garageShown = Obj("GarageHolder", menu).Add<DisableButton>();
			garageShown.button = garage;
			garageShown.level = 1;
			// The fail menu stops here, without the prize flash, next arrow, stars or slot
			// machine.
			if (!isWin)
				return;

			GameObject prizeFlash = Label("PrizeFlash", menu, "Prize!").gameObject;
			prizeFlash.Add<TweenScale>().from = Vector3.zero;
			prizeFlash.Add<AutoScaleDisappear>();
			Obj("NextArrow", menu).Add<UITexture>().gameObject.Add<BlinkUITexture>();
			StarAnim stars = Obj("Stars", menu).Add<StarAnim>();
			stars.stars = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				stars.stars[i] = Obj("Star" + (i + 1), stars.gameObject);
				PlaySoundWithDelay sound = stars.stars[i].Add<PlaySoundWithDelay>();
				sound.audioSource = stars.stars[i].Add<AudioSource>();
				sound.particles = Obj("Sparkle", stars.stars[i], active: false);
				// Star sounds follow at 0.5, 1.0 and 1.5 s, one per star.
				sound.delay = 0.5f * (i + 1);
			}

			GameObject slotObject = Obj("SlotMachine", ui);
			SlotMachine slot = slotObject.Add<SlotMachine>();
			slot.levelCompleteMenu = menu;
			slot.spinMenu = Obj("SpinMenu", ui);
			slot.spinPrizeUI = Obj("SpinPrizeUI", ui);
			for (int i = 0; i < 3; i++)
				slot.rolls[i] = Obj("Roll" + (i + 1), slot.spinMenu).transform;
			slot.handle = Obj("Handle", slot.spinMenu).Add<Animation>();
			string[] prizes = { "CoinPrize", "MagnetPrize", "BoostPrize", "UpgradePrize", "SuperTruck1Prize", "SuperTruck2Prize" };
			for (int i = 0; i < prizes.Length; i++)
				slot.prizeDisplay[i] = i == 0 ? Label(prizes[i], slot.spinPrizeUI).gameObject : Obj(prizes[i], slot.spinPrizeUI);
			slot.noPrize = Label("NoPrize", slot.spinPrizeUI, "No prize").gameObject;
		}
	}
}
