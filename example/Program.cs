// The start: plays the engine's part for the game on the stand-in engine. Each line of standard input
// is one beat and names the buttons to tap in it (left, right, Continue, and start for the title's
// unlabelled button); after each beat one status line is printed. An argument seeds Random.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Example {
	public static class Program {
		static readonly string[] States = { "docile", "threatening", "activated", "defeated" };

		public static void Main(string[] args) {
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Scenes.Register();
			if (args.Length > 0) { UnityEngine.Random.seed = int.Parse(args[0]); }
			Engine.Load("TitleScreen");
			string line;
			while ((line = Console.ReadLine()) != null) {
				Engine.sounds.Clear();
				Beat(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
				Console.WriteLine(Status());
			}
		}

		/// <summary>
		/// Runs frames up to one frame before the next whole beat of level time, or until a level is
		/// loaded, tapping each named button at its first chance on screen; so the next beat's taps fall
		/// in this beat's last frame and are taken on the beat.
		/// </summary>
		public static void Beat(params string[] buttons) {
			List<string> taps = new List<string>(buttons);
			do {
				int i = taps.FindIndex(name => Engine.Tap(name == "start" ? string.Empty : name));
				if (i >= 0) { taps.RemoveAt(i); }
				Engine.Frame();
			} while (Engine.frame != 0 && Engine.frame % Engine.FramesPerSecond != Engine.FramesPerSecond - 1);
		}

		/// <summary>The score's five digits as shown, most significant first; a blank digit is a space.</summary>
		public static string Digits(HeartCounter counter) {
			StringBuilder shown = new StringBuilder();
			for (int i = counter.digits.Length - 1; i >= 0; i --) {
				int frame = (int)MathF.Round(counter.digits[i].renderer.material.mainTextureOffset.x * 11);
				shown.Append(frame == 10 ? ' ' : (char)('0' + frame));
			}
			return shown.ToString();
		}

		static string Status() {
			StringBuilder s = new StringBuilder($"t={Time.timeSinceLevelLoad:0.##} {Engine.loadedLevel}");
			if (Engine.loadedLevel == "PlayScene") {
				s.Append($" backdrop={Scenes.Backdrops[BackdropManager.backdrop % Scenes.Backdrops.Length]} difficulty={ThreatManager.difficulty}");
				if (GameObject.Find("Tango") == null) { s.Append(" couple=gone"); }
			}
			foreach (GameObject o in Engine.gameObjects) {
				TangoMover tango = o.GetComponent<TangoMover>();
				HeartCounter counter = o.GetComponent<HeartCounter>();
				Threat threat = o.GetComponent<Threat>();
				if (tango != null) {
					s.Append($" couple x={o.transform.position.x:0.##} {tango.currentDanceMove?.GetType().Name}");
				} else if (counter != null) {
					s.Append($" hearts={counter.hearts} score={HeartCounter.globalScore} [{Digits(counter)}]");
				} else if (threat != null && threat.state > 0) {
					s.Append($" {threat.GetType().Name} x={o.transform.position.x:0.##} {States[threat.state]}");
				} else if (Array.IndexOf(Scenes.Attacks, o.name) >= 0) {
					bool playing = Array.Exists(o.GetComponents<MonoBehaviour>(), b => !(b is FrameRenderer));
					s.Append(playing ? $" {o.name}" : $" {o.name}(ended)");
				} else if ((o.GetComponent<StageClearMessage>() != null || o.GetComponent<GameOverMessage>() != null) && o.transform.position.y < 6) {
					s.Append($" {o.name} y={o.transform.position.y:0.##}");
				}
			}
			s.Append(" buttons=[");
			foreach ((Rect _, string text) in Engine.buttons) { s.Append(text == string.Empty ? "start " : text + " "); }
			s.Append("] sounds=[" + string.Join(" ", Engine.sounds) + "]");
			return s.ToString();
		}
	}
}
