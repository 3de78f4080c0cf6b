// The engine's part that the Unity editor holds: the two scenes and the prefabs that the game loads by
// name, built in code from the game's classes with blank placeholder art, sounds and skins.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example {
	/// <summary>
	/// Builds in code what the editor would hold: Register maps each scene name to a builder
	/// method, and each prefab name to a lambda that takes the spawn position. Engine.Load runs a
	/// scene builder; Object.Instantiate runs a prefab lambda with the given position, taking what
	/// Resources.Load returns.
	/// </summary>
	public static class Scenes {
		/// <summary>
		/// Indexed by backdrop % 5, in the same order as BackdropManager's checks, so backdrop 7
		/// gives Calcutta; PlayScene names its picture and pit materials from it, and Program
		/// prints it.
		/// </summary>
		public static readonly string[] Backdrops = { "Moscow", "Cairo", "Calcutta", "Odawara", "SpaceStation" };
		public static readonly string[] Attacks = { "KnifeAttack", "SwarmAttack", "EngulfInFlamesAttack", "GunAttackLeft",
			"GunAttackRight", "MoscowCrushAttack", "Naginata-Attack", "ShurikenAttack", "TankAttack", "AlienAttack" };

		/// <summary>
		/// Must run before the first Engine.Load; the engine keys scenes and prefabs by name, so
		/// registering a name again replaces the first builder.
		/// </summary>
		public static void Register() {
			Engine.RegisterScene("TitleScreen", TitleScreen);
			Engine.RegisterScene("PlayScene", PlayScene);
			Engine.RegisterPrefab("Heart", p => Script<Heart>(Sprite("Heart", p)).gameObject);
			Engine.RegisterPrefab("KnifeAttack", p => Script<ThugLeftAttack>(Sprite("KnifeAttack", p, 25)).gameObject);
			Engine.RegisterPrefab("SwarmAttack", p => {
				// The extra parts are separate objects at the same spawn point, not children, and
				// are reached only through the script's fields.
				ThugLeftAttackCairo a = Script<ThugLeftAttackCairo>(Sprite("SwarmAttack", p));
				a.swarm = Sprite("Swarm", p);
				a.couple = Sprite("Couple", p);
				return a.gameObject;
			});
			Engine.RegisterPrefab("EngulfInFlamesAttack", p => Script<ThugRightAttackCairo>(Sprite("EngulfInFlamesAttack", p)).gameObject);
			Engine.RegisterPrefab("GunAttackLeft", p => Script<ThugLeftAttackCalcutta>(Sprite("GunAttackLeft", p)).gameObject);
			Engine.RegisterPrefab("GunAttackRight", p => Script<ThugLeftAttackCalcutta>(Sprite("GunAttackRight", p)).gameObject);
			Engine.RegisterPrefab("MoscowCrushAttack", p => {
				ThugMoscowCrushAttack a = Script<ThugMoscowCrushAttack>(Sprite("MoscowCrushAttack", p));
				a.couple = Sprite("Couple", p);
				a.crush = Sprite("Crush", p);
				a.thug = Sprite("Thug", p + new Vector3(0, 3.5f, 0));
				return a.gameObject;
			});
			Engine.RegisterPrefab("Naginata-Attack", p => {
				ThreatOdawaraNaginataAttack a = Script<ThreatOdawaraNaginataAttack>(Sprite("Naginata-Attack", p));
				a.couple = Sprite("Couple", p);
				a.ninja = Sprite("Ninja", p);
				a.attack = Sprite("Naginata", p, 16, 16);
				return a.gameObject;
			});
			Engine.RegisterPrefab("ShurikenAttack", p => Script<ThugShurikenAttack>(Sprite("ShurikenAttack", p)).gameObject);
			Engine.RegisterPrefab("TankAttack", p => Script<TankAttack>(Sprite("TankAttack", p)).gameObject);
			Engine.RegisterPrefab("AlienAttack", p => {
				ThreatAlienAttack a = Script<ThreatAlienAttack>(Sprite("AlienAttack", p));
				a.couple = Sprite("Couple", p);
				a.alien = Sprite("Alien", p);
				a.attack = Sprite("Splat", p);
				return a.gameObject;
			});
		}

		static void TitleScreen() {
			MainCamera();
			Script<ScrollingPicture>(Sprite("Backdrop", At(0, 0))).flowSpeed = 1;
			// The C# string holds a backslash followed by n, not a line break; TitleTop drops from
			// y 8 to 2.5 at once, and TitleBottom rises from -8 to -0.5 after half a second.
			Title("TitleTop", "DANCE\\nON THE BEAT", 0, 8, 2.5f);
			Title("TitleBottom", "TAP TO START", 0.5f, -8, -0.5f);
			TestAnim dancer = Script<TestAnim>(Sprite("Dancer", At(2, -1)));
			dancer.textures = new[] { Blank("Dancer0"), Blank("Dancer1"), Blank("Dancer2"), Blank("Dancer3") };
			TitleScreenManager manager = Script<TitleScreenManager>(new GameObject("TitleScreenManager"));
			manager.drawRelativeTo = new GameObject("StartButton");
			manager.drawRelativeTo.transform.position = At(-1, -2);
		}

		static void PlayScene() {
			MainCamera();
			// Read when the scene is built, so each load shows the current stage's backdrop:
			// backdrop 3 gives the object name BackdropOdawara.
			Script<ScrollingPicture>(Sprite("Backdrop" + Backdrops[BackdropManager.backdrop % Backdrops.Length], At(0, 1))).flowSpeed = 0.5f;
			Script<StartMusicSooner>(new GameObject("Music"));

			// Starts at x = -3, left of the outer tile -2; the tests expect it on tile 0 after 91
			// frames.
			GameObject tango = Sprite("Tango", At(-3, 0));
			TangoMover mover = Script<TangoMover>(tango);
			// Every dance move sits on the couple's object because DanceMove.Awake looks up
			// TangoMover and FrameRenderer on its own object; rows 0 to 3 fill the default
			// four-row sheet.
			mover.defaultDanceMove = Script<DanceMove>(tango);
			DanceMoveSpinRight spinRight = Script<DanceMoveSpinRight>(tango);
			spinRight.row = 1;
			Script<DanceMoveSpinLeft>(tango).row = 2;
			DanceMoveKiss kiss = Script<DanceMoveKiss>(tango);
			kiss.row = 3;
			mover.buttonManager = Script<ButtonManager>(new GameObject("ButtonManager"));
			// ButtonManager splits Screen.width among the names, so two names give two 512-pixel
			// buttons; the names match the spins' keyToActivate values.
			mover.buttonManager.buttonNames = new[] { "left", "right" };

			HeartCounter counter = Script<HeartCounter>(new GameObject("HeartCounter"));
			counter.digits = new NumberDisplay[5];
			for (int i = 0; i < 5; i ++) {
				// Digit i sits at x = 4 - 0.5i, so digit 0, the least significant, is rightmost;
				// the 11 columns hold 0 to 9 and a blank at column 10, which Program.Digits reads
				// back as a space.
				counter.digits[i] = Script<NumberDisplay>(Sprite("Digit" + i, At(4 - i * 0.5f, 3.5f), 11, 1));
				counter.digits[i].GetComponent<FrameRenderer>().SetFrame(10, 0);
			}

			ThreatManager threatManager = Script<ThreatManager>(new GameObject("ThreatManager"));
			List<Threat> threats = new List<Threat>();
			// Side enemies at ±2.5 stand 0.5 from an outer tile, within the reach of
			// DanceMoveSpinRight.EndDanceMove's check; those at 3.5 are 1.5 from tile 2.
			Enemy<ThreatThugLeft>(threats, -2.5f, 0);
			Enemy<ThreatMoscowRight>(threats, 2.5f, 0);
			Enemy<ThreatCairoThugLeft>(threats, -2.5f, 0);
			Enemy<ThreatCairoThugRight>(threats, 2.5f, 0);
			Enemy<ThreatCalcuttaThugLeft>(threats, -2.5f, 0);
			Enemy<ThreatCalcuttaThugRight>(threats, 3.5f, 0);
			Enemy<ThreatThugOdawaraLeft>(threats, -2.5f, 0);
			Enemy<ThreatOdawaraThugRight>(threats, 2.5f, 0);
			Enemy<ThreatAlien>(threats, -2.5f, 0);
			Enemy<ThreatTank>(threats, 3.5f, 0).tankBlast = Sprite("TankBlast", At(0, -1000));
			// One material per backdrop, in Backdrops order, so index 3 is PitOdawara; every pit
			// trap gets the whole array.
			Material[] pits = new Material[Backdrops.Length];
			for (int b = 0; b < Backdrops.Length; b ++) {
				pits[b] = new Material { name = "Pit" + Backdrops[b], mainTexture = Blank("Pit" + Backdrops[b]) };
			}
			// Each of the five tiles gets one overhead enemy of every kind at y = 3.5 and a pit
			// trap at y = -1: 30 objects, 40 threats with the side ones.
			for (int tile = -2; tile <= 2; tile ++) {
				Enemy<ThreatMoscowTop>(threats, tile, 3.5f);
				Enemy<ThreatScarab>(threats, tile, 3.5f);
				Enemy<ThreatBox>(threats, tile, 3.5f);
				Enemy<ThreatNinja>(threats, tile, 3.5f);
				Enemy<ThreatSpaceStationTop>(threats, tile, 3.5f);
				Enemy<ThreatPitTrap>(threats, tile, -1).materials = pits;
			}
			threatManager.threats = threats.ToArray();

			GameManager game = Script<GameManager>(new GameObject("GameManager"));
			game.threatManager = threatManager;
			game.tangoMover = mover;
			game.heartCounter = counter;
			game.danceMoveSpinRight = spinRight;
			game.danceMoveKiss = kiss;
			// Both messages start at y = 6, where Program.Status leaves them out; one
			// ContinueButton object serves both GameManager and GameOverMessage.
			game.stageClearMessage = Script<StageClearMessage>(Text("StageClearMessage", "STAGE CLEAR", At(-2, 6)));
			game.continueButton = Script<ContinueButton>(new GameObject("ContinueButton"));
			GameOverMessage gameOver = Script<GameOverMessage>(Text("GameOverMessage", "GAME OVER", At(-2, 6)));
			gameOver.tango = mover;
			gameOver.continueButton = game.continueButton;
		}

		static Vector3 At(float x, float y) {
			return new Vector3(x, y, 0);
		}

		static Texture2D Blank(string name) {
			return new Texture2D { name = name };
		}

		static void MainCamera() {
			new GameObject("Main Camera").AddComponent<Camera>();
		}

		/// <summary>A blank picture whose sheet is columns by rows cells.</summary>
		static GameObject Sprite(string name, Vector3 position, int columns = 16, int rows = 4) {
			// Each sprite gets its own blank texture named after the object, and its own material,
			// since Renderer.material makes one per renderer.
			GameObject o = new GameObject(name);
			o.transform.position = position;
			o.AddComponent<MeshRenderer>().material.mainTexture = Blank(name);
			FrameRenderer frames = o.AddComponent<FrameRenderer>();
			frames.columns = columns;
			frames.rows = rows;
			return o;
		}

		static GameObject Text(string name, string text, Vector3 position) {
			GameObject o = new GameObject(name);
			o.transform.position = position;
			TextRenderer t = o.AddComponent<TextRenderer>();
			t.scaleReduction = 8;
			t.defaultText = text;
			return o;
		}

		static void Title(string name, string text, float delay, float fromY, float toY) {
			TitleScreenFlyIn flyIn = Script<TitleScreenFlyIn>(Text(name, text, At(-3, fromY)));
			flyIn.delay = delay;
			flyIn.speed = 4;
			flyIn.targetY = toY;
		}

		static T Enemy<T>(List<Threat> threats, float x, float y) where T : Threat {
			T threat = Script<T>(Sprite(typeof(T).Name, At(x, y)));
			threats.Add(threat);
			return threat;
		}

		/// <summary>Adds a script with an AudioSource beside it, and fills its sound and skin fields with blank placeholders.</summary>
		static T Script<T>(GameObject o) where T : MonoBehaviour {
			// GetFields without flags lists public fields only. Each AudioClip field gets a clip
			// named after the field, which is why sounds print as fireSound or knifeSound1. One
			// AudioSource per object is enough; without it, Component.audio gives null.
			T script = o.AddComponent<T>();
			foreach (FieldInfo field in typeof(T).GetFields()) {
				if (field.FieldType == typeof(AudioClip)) {
					field.SetValue(script, new AudioClip { name = field.Name });
				} else if (field.FieldType == typeof(GUISkin)) {
					field.SetValue(script, new GUISkin());
				}
			}
			if (o.GetComponent<AudioSource>() == null) { o.AddComponent<AudioSource>(); }
			return script;
		}
	}
}
