/*
 * Drives the game frame by frame and beat by beat and checks its rules from outside: the title
 * screen, the couple's entry and spins, which enemies threaten and when they strike, hearts and
 * score, stage clear and game over, and backdrop effects. Each test loads a scene and sets the
 * static fields it needs. It then advances with Engine.Frame, Program.Beat or the beat and frame
 * helpers, and reads components, Engine.buttons and Engine.sounds. HeartCounter.globalScore,
 * ThreatManager.difficulty and BackdropManager.backdrop are static, so they outlast a scene load;
 * that is how the title and stage-clear tests see the next game's values.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>One test a job of the game, through the scenes as the example builds them.</summary>
	public class JobTests {
		[Fact]
		public void TitleFliesInPlaysItsFlipBookAndStartsAFreshGame() {
			// Score 9, difficulty 3 and backdrop 2 are set so that the fresh game's reset to 0, 1
			// and 0 shows.
			Play.Load("TitleScreen", backdrop: 2, difficulty: 3);
			HeartCounter.globalScore = 9;
			Play.Frames(16);
			Material dancer = Play.Find<TestAnim>().renderer.material;
			Assert.Equal(-1, dancer.mainTextureScale.x);
			Assert.Equal(Play.Find<TestAnim>().textures[2], dancer.mainTexture);
			Play.Beats(2);
			Assert.Empty(Engine.buttons);
			Assert.Equal(2.5f, Play.All<TitleScreenFlyIn>().First().transform.position.y);
			Assert.Contains(Play.Find<MeshFilter>().mesh.vertices, v => v.x > 0);

			// Program.Beat retries its tap every frame, so the tap lands once the unlabelled start
			// button is drawn later in this beat.
			Program.Beat("start");

			Assert.Equal("PlayScene", Engine.loadedLevel);
			Assert.Equal(0, HeartCounter.globalScore);
			Assert.Equal(1, ThreatManager.difficulty);
			Assert.Equal(0, BackdropManager.backdrop);
		}

		[Fact]
		public void WaltzInTakesTheCoupleToTileZeroAndHandsOverControl() {
			Play.Load("PlayScene");
			Play.Frames(91);
			Assert.Equal(0, Play.Couple.transform.position.x);
			Assert.True(Play.Couple.shouldLetPlayerControl);
			Assert.True(Play.Find<ThreatManager>().shouldEmitThreats);
		}

		[Fact]
		public void ATappedSpinMovesOneTileInTheNextBeatAndNotPastTileTwo() {
			Play.Load("PlayScene");
			Play.Beats(4);
			Assert.Equal(0, Play.Couple.transform.position.x);
			// From tile 0, two spins reach 1 and 2, and the third fails CanSelect because |2 + 1|
			// > 2, so the plain DanceMove plays; 0.989 is just short of tile 1, before
			// EndDanceMove sets exactly 1.
			Program.Beat("right");
			Assert.Equal(0.989f, Play.Couple.transform.position.x, 3);
			Program.Beat("right");
			Program.Beat("right");
			Assert.Equal(2, Play.Couple.transform.position.x);
			Assert.Equal(typeof(DanceMove), Play.Couple.currentDanceMove.GetType());
		}

		[Fact]
		public void OnlyTheBackdropsEnemiesThreatenOneAtATimeAtDifficultyOne() {
			Play.Load("PlayScene");
			string[] moscow = { "ThreatThugLeft", "ThreatMoscowRight", "ThreatMoscowTop" };
			int seen = 0;
			// 1800 frames, a minute at 30 a second; at most one enemy may be threatening in any
			// frame, and at least one must have appeared.
			for (int frame = 0; frame < 60 * Engine.FramesPerSecond; frame ++) {
				Engine.Frame();
				Threat[] threatening = Play.All<Threat>().Where(t => t.state == Threat.STATE_THREATENING).ToArray();
				Assert.True(threatening.Length <= 1);
				Assert.All(threatening, t => Assert.Contains(t.GetType().Name, moscow));
				seen += threatening.Length;
			}
			Assert.True(seen > 0);
		}

		[Fact]
		public void AnOverheadEnemySpringsOnTheCoupleBelowAfterThreeAndAHalfSeconds() {
			Play.Fight();
			ThreatMoscowTop top = Play.Threaten<ThreatMoscowTop>(0);
			Play.Beats(4);
			Assert.True(Play.Couple);
			Assert.Equal(Threat.STATE_THREATENING, top.state);
			Engine.sounds.Clear();
			Play.Beats(1);
			Assert.Null(GameObject.Find("Tango"));
			Assert.Equal(Threat.STATE_ACTIVATED, top.state);
			// The clip's name is its script's field name, since Scenes.Script names each clip
			// after its field.
			Assert.Equal(new[] { "fireSound" }, Engine.sounds);
		}

		[Fact]
		public void ASideThugSpringsWhereverTheCoupleStandsAndItsAttackRunsToItsEnd() {
			Play.Fight();
			Play.Threaten<ThreatThugLeft>(-2.5f);
			Engine.sounds.Clear();
			Play.Beats(5);
			Assert.Null(GameObject.Find("Tango"));
			GameObject knife = GameObject.Find("KnifeAttack");
			// The attack appears at x = 0, the couple's tile, not at the thug's -2.5; three beats
			// later its script is gone while the object stays.
			Assert.Equal(0, knife.transform.position.x);
			Assert.NotNull(knife.GetComponent<ThugLeftAttack>());
			Play.Beats(3);
			Assert.Null(knife.GetComponent<ThugLeftAttack>());
			Assert.Equal(new[] { "knifeSound1", "knifeSound2" }, Engine.sounds);
		}

		[Fact]
		public void ASpinEndingBesideAThreateningEnemyBeatsItForFourHearts() {
			Play.Fight();
			ThreatThugLeft thug = Play.Threaten<ThreatThugLeft>(-2.5f);
			Program.Beat("left");
			Program.Beat("left");
			Assert.Equal(Threat.STATE_THREATENING, thug.state);
			Play.Frames(2);
			// Two left spins take the couple from 0 to -2, which is 0.5 from the thug at -2.5, so
			// EndDanceMove's check marks it defeated; the hearts follow a frame later.
			Assert.Equal(-2, Play.Couple.transform.position.x);
			Assert.Equal(Threat.STATE_DEFEATED, thug.state);
			Play.Frames(1);
			Assert.Equal(4, Play.Find<HeartCounter>().hearts);
			Assert.Equal(4, Play.All<Heart>().Length);
			Play.Beats(1);
			Assert.Equal(Threat.STATE_DOCILE, thug.state);
			Assert.True(Play.Couple);
		}

		[Fact]
		public void HeartsCountOnceFloatAwayAndShowOnTheDigitsWithLeadingBlanks() {
			Play.Load("PlayScene");
			Play.Frames(1);
			for (int i = 0; i < 12; i ++) {
				Object.Instantiate(Resources.Load("Heart"), new Vector3(0, 0, -1), Quaternion.identity);
			}
			Play.Frames(1);
			// Digits 0 and 1 show 2 and 1; the upper three stay on blank column 10 and read as
			// spaces.
			Assert.Equal("   12", Program.Digits(Play.Find<HeartCounter>()));
			Play.Beats(15);
			Assert.Empty(Play.All<Heart>());
			Assert.Equal(12, HeartCounter.globalScore);
		}

		[Fact]
		public void PastFiftyHeartsAndTwoQuietSecondsTheCoupleKissAndContinueGoesToTheNextStage() {
			Play.Fight();
			// 51 hearts pass fifty; the kiss uses row 3, and FrameRenderer's offset y is 1 - (3 +
			// 1) / 4 = 0.
			for (int i = 0; i < 51; i ++) { Play.Find<HeartCounter>().AddHeart(); }
			Play.Frames(60);
			Assert.True(Play.Couple.shouldLetPlayerControl);
			Play.Beats(5);
			Assert.False(Play.Couple.shouldLetPlayerControl);
			Assert.Equal(0, Play.Couple.renderer.material.mainTextureOffset.y);
			Assert.Equal(1, Play.Find<StageClearMessage>().transform.position.y, 2);

			Program.Beat("Continue");

			Assert.Equal("PlayScene", Engine.loadedLevel);
			Assert.Equal(0, Engine.frame);
			Assert.Equal(2, ThreatManager.difficulty);
			Assert.True(BackdropManager.isCairo());
		}

		[Fact]
		public void TwoSecondsAfterTheCoupleIsLostContinueShowsAndGoesBackToTheTitle() {
			Play.Fight();
			HeartCounter.globalScore = 8;
			Object.Destroy(GameObject.Find("Tango"));
			// Continue is still absent after 61 frames, just over two seconds, and is drawn by 64.
			Play.Frames(61);
			Assert.DoesNotContain(Engine.buttons, b => b.text == "Continue");
			Play.Frames(3);
			Assert.Contains(Engine.buttons, b => b.text == "Continue");
			Play.Beats(5);
			Assert.Equal(1, Play.Find<GameOverMessage>().transform.position.y, 2);

			Program.Beat("Continue");

			Assert.Equal("TitleScreen", Engine.loadedLevel);
			Assert.Equal(0, HeartCounter.globalScore);
		}

		[Fact]
		public void BackdropsScrollMusicSkipsItsFirstThreeSecondsAndPitTrapsTakeTheBackdrop() {
			Play.Load("PlayScene", backdrop: 3);
			Play.Beats(1);
			Material backdrop = Play.Find<ScrollingPicture>().renderer.material;
			float offset = backdrop.mainTextureOffset.x;
			Play.Beats(1);
			// At backdrop 3 the scroll advances 0.0625 of the texture per beat, the pit traps
			// carry pits[3], PitOdawara, and the music source starts at 3 seconds.
			Assert.Equal(offset + 0.0625f, backdrop.mainTextureOffset.x, 4);
			Assert.Equal(3, Play.Find<StartMusicSooner>().audio.time);
			Assert.All(Play.All<ThreatPitTrap>(), t => Assert.Equal("PitOdawara", t.renderer.material.name));
		}
	}
}
