/*
 * Each test builds a scene through the Play helpers, drives it with frames, beats and named
 * inputs, then checks positions, threat states or static values.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>The rules and branches the jobs rest on.</summary>
	public class RuleTests {
		[Fact]
		public void APitTrapIsNeverDefeatedByASpinEndingOnIt() {
			// Difficulty 2 has a pit trap at x = -1, which the test sets threatening before the
			// left spin lands the couple on it.
			Play.Fight(difficulty: 2);
			ThreatPitTrap trap = Play.Threaten<ThreatPitTrap>(-1);
			Program.Beat("left");
			Play.Beats(1);
			Assert.Equal(-1, Play.Couple.transform.position.x);
			Assert.Equal(Threat.STATE_THREATENING, trap.state);
		}

		[Fact]
		public void AnActivatedEnemyBlocksEveryNewThreat() {
			Play.Fight(difficulty: 4);
			Play.Find<ThreatThugLeft>().newState = Threat.STATE_ACTIVATED;
			// One frame lets the activated state take hold before emission is turned back on.
			Play.Frames(1);
			Play.Find<ThreatManager>().shouldEmitThreats = true;
			Play.Beats(5);
			Assert.DoesNotContain(Play.All<Threat>(), t => t.state == Threat.STATE_THREATENING);
		}

		[Fact]
		public void AfterTheFifthBackdropDifficultyStaysFourAndMoscowComesAgain() {
			Play.Fight(backdrop: 4, difficulty: 4);
			for (int i = 0; i < 51; i ++) { Play.Find<HeartCounter>().AddHeart(); }
			Play.Beats(3);
			// The Continue input is followed by one frame so the next stage is loaded before the
			// asserts.
			Program.Beat("Continue");
			Play.Frames(1);
			Assert.Equal(4, ThreatManager.difficulty);
			Assert.True(BackdropManager.isMoscow());
			Assert.Equal(5, Play.All<ThreatMoscowTop>().Length);
		}

		[Fact]
		public void MoscowsOverheadEnemiesRemoveThemselvesElsewhere() {
			Play.Load("PlayScene", backdrop: 1);
			Play.Frames(1);
			Assert.Empty(Play.All<ThreatMoscowTop>());
		}

		[Fact]
		public void ATapIsConsumedOnce() {
			// No waltz-in frames run here, so the right tap meets a fresh scene; x = 1 after two
			// more beats shows one move.
			Play.Load("PlayScene");
			Play.Beats(4);
			Program.Beat("right");
			Play.Beats(2);
			Assert.Equal(1, Play.Couple.transform.position.x);
		}

		[Fact]
		public void TextStartsANewLineAtANewlineAndSkipsCharactersOutsidePrintableAscii() {
			Play.Load("PlayScene");
			Play.Frames(1);
			TextRenderer text = Play.Find<TextRenderer>();
			// The é is outside printable ASCII; the asserted vertices put B nine units below A at
			// x = 0.
			text.SetText("A\nB\u00e9C");
			Vector3[] v = text.GetComponent<MeshFilter>().mesh.vertices;
			Assert.Equal(new Vector3(0, 0, 0), v[0]);
			Assert.Equal(new Vector3(0, -9, 0), v[8]);
			Assert.Equal(new Vector3(0, 0, 0), v[13]);
			Assert.Equal(new Vector3(5, -9, 0), v[16]);
		}
	}
}
