using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
	/// <summary>Builds a scene as the example does and runs its frames.</summary>
	static class Play {
		public static void Load(string scene, int backdrop = 0, int difficulty = 1) {
			Scenes.Register();
			UnityEngine.Random.seed = 1;
			HeartCounter.globalScore = 0;
			BackdropManager.backdrop = backdrop;
			ThreatManager.difficulty = difficulty;
			Engine.Load(scene);
		}

		/// <summary>The stage after the waltz-in, at the status edge t = 3.97, with no threat emitted but those a test sets threatening.</summary>
		public static void Fight(int backdrop = 0, int difficulty = 1) {
			Load("PlayScene", backdrop, difficulty);
			Frames(91);
			Find<ThreatManager>().shouldEmitThreats = false;
			Program.Beat();
		}

		public static void Frames(int n) {
			for (int i = 0; i < n; i ++) { Engine.Frame(); }
		}

		public static void Beats(int n) {
			for (int i = 0; i < n; i ++) { Program.Beat(); }
		}

		public static T Find<T>() {
			return All<T>().FirstOrDefault();
		}

		public static T[] All<T>() {
			return Engine.gameObjects.SelectMany(o => o.GetComponents<T>()).ToArray();
		}

		public static T Threaten<T>(float x) where T : Threat {
			T threat = All<T>().First(t => t.transform.position.x == x);
			threat.newState = Threat.STATE_THREATENING;
			return threat;
		}

		public static TangoMover Couple => Find<TangoMover>();
	}
}
