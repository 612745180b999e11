// A round of the game, and the rules it rests on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own Play, so it gets a fresh save folder under the temp path, and the using
/// statement deletes that folder at the end. Objects are looked up by name through the static
/// GameObject.Find, which is why the assembly turns off parallel test runs.
/// </summary>
public class RoundTests
{
	static float X(GameObject go) => go.transform.localPosition.x;
	/// <summary>
	/// Both helpers read the local position, so the numbers are relative to the object's parent,
	/// the same frame as the positions Show reports for boxes.
	/// </summary>
	static float Y(string name) => GameObject.Find(name).transform.localPosition.y;

	[Fact]
	public void OkOnTheStartScreenStartsARoundAndTheThirdMarksItsReward()
	{
		using Play play = new Play();
		// This does the same as StartRound, spelled out so the checks below run just after the
		// first round begins.
		play.ToStartScreen();
		play.Do("Space", "wait 1.5");
		Assert.Equal("1", play.Saved("round.txt"));
		Assert.Equal(460, Y("LogoContainer"));
		Assert.Equal(480, X(GameObject.Find("RightContainer")));
		Assert.Equal("MainMusic", play.Sound(2));
		Assert.NotNull(play.Seen("Coordinator"));
		Assert.Equal("box__1", play.Boxes.Single().name);
		// The first box's y must fall within a second of the round starting.
		float high = play.Boxes.Single().y;
		play.Do("wait 1");
		Assert.True(play.Boxes.Single().y < high);
		// Each pass opens the menu with M, walks four items right to restart, waits on the start
		// screen, then starts again with Space. The playThree file, named by today's date, reads 0
		// before rounds two and three and 3 after the third round starts.
		for (int round = 2; round <= 3; round++)
		{
			Assert.Equal("0", play.Saved("reward/playThree_" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt"));
			play.Do("M", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Space", "wait 2.5", "Space", "wait 1.5");
		}
		Assert.Equal("3", play.Saved("reward/playThree_" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt"));
	}

	[Fact]
	public void DroppedBoxesLandAndStackAndTheScoreGrows()
	{
		using Play play = new Play();
		play.StartRound();
		// Space drops a box just as DownArrow does; the key "10" below does too.
		play.DropAt(-40, "Space");
		// The first box lands on the ground at -381.
		Assert.Equal(-381, play.Boxes[0].y);
		Assert.Equal("[1]", play.Seen("FlowNumber0"));
		play.Do("wait 2");
		// This score is read only after the wait, once the pop-ups have hidden.
		Assert.Equal("3", play.Seen("GetScoreLabel"));
		Assert.Equal(169, Y("Camera"));
		Assert.Equal("box__2", play.Boxes.Last().name);
		play.DropAt(-40, "10");
		// The second box sits one box height higher, at -381 + 76 = -305, because a box is 76
		// units tall.
		Assert.Equal(-305, play.Boxes[1].y);
		Assert.Equal("[2]", play.Seen("FlowNumber0"));
		Assert.Equal("[accurate]", play.Seen("AmazingSprite01"));
		play.Do("wait 3");
		// The score is 3 + 3 for two boxes plus 5 for the accurate bonus, which gives 11.
		Assert.Equal("11", play.Seen("GetScoreLabel"));
		Assert.Equal("2", play.Saved("flow.txt"));
		// The files keep the flow count and the y of the top landed box.
		Assert.Equal("-305", play.Saved("height.txt"));
		Assert.Equal(X(GameObject.Find("box__1")), X(GameObject.Find("Coordinator2")), 0);
	}

	[Fact]
	public void ABoxOffTheTowerEndsTheRoundAndTheBalanceKeepsTheGold()
	{
		using Play play = new Play();
		// The save is written before Launch, so the new game reads 100 gold when it starts.
		play.Save("gold.txt", "100");
		play.Launch();
		play.StartRound();
		play.DropAt(0);
		play.DropAt(0);
		play.DropAt(0);
		// A box dropped 60 to the side misses the tower and ends the round.
		play.DropAt(60);
		play.Do("wait 1.5");
		// The Timer shows only while the game-over panel is up; after a few seconds it gives way
		// to the balance.
		Assert.NotNull(play.Seen("GameOverContainer/Timer"));
		string score = play.Seen("GetScoreLabel");
		play.Do("wait 4");
		Assert.Null(play.Seen("GameOverContainer/Timer"));
		Assert.Equal(score, play.Seen("SuccessGetStarLabel"));
		// This score is too low to earn gold under the ten-per-fifty rule, so gold stays at 100.
		Assert.Equal("0", play.Seen("SuccessGetGoldLabel"));
		Assert.Equal("[3]", play.Seen("SuccessFlowNumber0"));
		Assert.Equal("100", play.Saved("gold.txt"));
		Assert.Equal(score, play.Saved("hScore.txt"));
		play.Do("wait 2");
		// The fresh save folder had no high score, so this round sets a record and the success
		// logo shows.
		Assert.Equal("[]", play.Seen("LogoSuccessSprite"));
		Assert.Equal("success", play.Sound(3));
		Assert.Empty(play.Boxes);
	}

	[Fact]
	public void TheBalanceAddsTenGoldForEachFiftyPointsAndShowsTheFailLogoWhenNoRecordFalls()
	{
		using Play play = new Play();
		// Records of 1000 make sure this round beats neither record.
		play.Save("gold.txt", "100");
		play.Save("hScore.txt", "1000");
		play.Save("flow.txt", "1000");
		play.Launch();
		play.StartRound();
		for (int box = 0; box < 7; box++) play.DropAt(0);
		play.Do("wait 2");
		int score = int.Parse(play.Seen("GetScoreLabel"));
		// A score of at least 50 is needed so the gold check below tests a real gain.
		Assert.True(score >= 50);
		play.DropAt(80);
		play.Do("wait 7");
		// Integer division applies here: a score of 73 gives 73 / 50 = 1, so 100 + 10 = 110.
		Assert.Equal((100 + score / 50 * 10).ToString(), play.Saved("gold.txt"));
		Assert.Equal("1000", play.Saved("hScore.txt"));
		Assert.Equal("[]", play.Seen("LogoFailSprite"));
		Assert.Equal(score.ToString(), play.Seen("FailGetStarLabel"));
		Assert.Equal("fail", play.Sound(3));
	}

	[Fact]
	public void TheFirstBoxMustLandOnTheGroundRightOfMinus75()
	{
		using Play play = new Play();
		play.StartRound();
		// -80 is left of the -75 limit, so the first box's landing ends the round.
		play.DropAt(-80);
		play.Do("wait 1");
		Assert.NotNull(play.Seen("GameOverContainer/Timer"));
	}

	[Fact]
	public void ANextBoxMustLandNearTheBoxBelowTheBoxTwoBelowAndTheFirstBox()
	{
		// In each case only the last drop breaks a rule. With 0 then 36, it is 36 off the box
		// below. With 0, 20, 42, it is 22 off the box below but 42 off the box two below. With 0,
		// 26, 26, 52, it is 26 off each of the two boxes below but 52 off the first box.
		foreach (float[] drops in new[] { new float[] { 0, 36 }, new float[] { 0, 20, 42 }, new float[] { 0, 26, 26, 52 } })
		{
			using Play play = new Play();
			play.StartRound();
			foreach (float x in drops) play.DropAt(x);
			play.Do("wait 1");
			// No new box comes once the round is over.
			Assert.Equal(drops.Length, play.Boxes.Length);
			Assert.NotNull(play.Seen("GameOverContainer/Timer"));
		}
	}

	[Fact]
	public void BonusesShowAndAddTheirScoreWhenTheyHide()
	{
		using Play play = new Play();
		play.StartRound();
		play.DropAt(0);
		// RightArrow recolours the hanging box so that it matches the box below, which sets up the
		// same-colour bonus.
		play.Do("wait 4", "RightArrow");
		play.DropAt(25);
		Assert.Equal("[careful]", play.Seen("AmazingSprite01"));
		play.Do("wait 4", "RightArrow");
		play.DropAt(25);
		Assert.Equal("[accurate]", play.Seen("AmazingSprite01"));
		Assert.Equal("[same3]", play.Seen("AmazingSprite02"));
		// The threeBox reward file counts the three same-coloured boxes.
		Assert.Equal("3", play.Saved("reward/threeBox_" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt"));
		play.Do("wait 4");
		// The total is three boxes at 3 each, plus careful 5, accurate 5 and same3 10, which gives
		// 29.
		Assert.Equal(3 * 3 + 5 + 5 + 10, int.Parse(play.Seen("GetScoreLabel")));
		play.Do("RightArrow");
		play.DropAt(25);
		Assert.Equal("[accurate]", play.Seen("AmazingSprite01"));
		Assert.Equal("[same3]", play.Seen("AmazingSprite02"));
		play.Do("wait 4");
		// A fourth matching box earns accurate and same3 again: 4 * 3 + 5 + 5 + 10 + 5 + 10 = 47.
		Assert.Equal(4 * 3 + 5 + 5 + 10 + 5 + 10, int.Parse(play.Seen("GetScoreLabel")));
	}

	[Fact]
	public void OkOnTheGameOverPanelSpendsAHeartReplaysAndGoesOn()
	{
		using Play play = new Play();
		play.StartRound();
		play.DropAt(0);
		play.DropAt(60);
		// Space pressed while the game-over panel is up is the OK on that panel.
		play.Do("wait 1.2", "Space");
		Assert.Equal("4", play.Saved("skillHeart.txt"));
		Assert.Equal("4", play.Seen("RightHeart/Label"));
		Assert.Equal("1", play.Saved("reward/oneHeart_" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt"));
		Assert.Equal("playRecord", play.Sound(3));
		play.Do("wait 6");
		Assert.Null(play.Seen("GameOverContainer/Timer"));
		// The replay brings back a new box with the same name in place of the one that fell.
		Assert.Equal("box__2", play.Boxes.Last().name);
		play.DropAt(0);
		Assert.Equal(-305, play.Boxes.Last().y);
		play.Do("wait 1");
		Assert.Equal("[2]", play.Seen("FlowNumber0"));
	}

	[Fact]
	public void WithoutHeartsOkOnTheGameOverPanelPlaysTheErrorAndTheBalanceComes()
	{
		using Play play = new Play();
		// With no hearts saved, OK cannot replay the round.
		play.Save("skillHeart.txt", "0");
		play.Launch();
		play.StartRound();
		play.DropAt(-80);
		play.Do("wait 1.2", "Space");
		Assert.Equal("error", play.Sound(1));
		Assert.Equal("0", play.Saved("skillHeart.txt"));
		play.Do("wait 6");
		Assert.Null(play.Seen("GameOverContainer/Timer"));
		Assert.Empty(play.Boxes);
	}

	[Fact]
	public void LeftArrowLiftsTheLastBoxAwayAndANewOneComes()
	{
		using Play play = new Play();
		play.StartRound();
		play.DropAt(0);
		play.DropAt(0);
		// LeftArrow spends one use of the lift skill and removes the last landed box.
		play.Do("wait 4", "LeftArrow");
		Assert.Equal("4", play.Saved("skillDellast.txt"));
		Assert.Equal("4", play.Seen("RightDellast/Label"));
		play.Do("wait 6");
		Assert.Equal(new[] { "box__1", "box__2" }, play.Boxes.Select(b => b.name));
		// The new box still hangs above where the lifted one lay.
		Assert.True(play.Boxes.Last().y > -305);
		play.DropAt(0);
		Assert.Equal(-305, play.Boxes.Last().y);
		// A restart before or while the arm goes for the box ends the lift and leaves the skill free for the next round.
		foreach (string lift in new[] { "0", "1.2" })
		{
			// The restart comes either at once or 1.2 seconds into the lift. Afterwards the arm
			// shows its first frame again.
			play.Do("wait 4", "LeftArrow", "wait " + lift, "M", "wait 0.3", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Space", "wait 3");
			Assert.Equal("[ArmHand1]", play.Seen("HandASC"));
			play.Do("Space", "wait 1.5");
			play.DropAt(0);
		}
		play.Do("wait 4", "LeftArrow", "wait 6");
		// The count falls 4, 3, 2, 1: each press spends one use, even when a restart cuts the lift
		// short.
		Assert.Equal("1", play.Saved("skillDellast.txt"));
		// The only box landed this round was lifted away, so a new box__1 hangs above the ground.
		Assert.Equal("box__1", play.Boxes.Single().name);
		Assert.True(play.Boxes.Single().y > -381);
	}

	[Fact]
	public void RightArrowTurnsTheHangingBoxIntoTheColourOfTheBoxBelow()
	{
		using Play play = new Play();
		play.StartRound();
		play.DropAt(0);
		play.Do("wait 4", "RightArrow", "wait 0.5");
		Assert.Equal("4", play.Saved("skillAnybox.txt"));
		Assert.Equal("4", play.Seen("RightAnybox/Label"));
		Assert.Equal("MaterialBox7", play.Boxes.Last().colour);
		// The box already has the colour of the box below, so a second press only plays the error
		// and spends nothing.
		play.Do("RightArrow");
		Assert.Equal("error", play.Sound(1));
		Assert.Equal("4", play.Saved("skillAnybox.txt"));
		play.DropAt(0);
		Assert.Equal(play.Boxes[0].colour, play.Boxes[1].colour);
	}

	[Fact]
	public void UpArrowShowsTheGuideOverTheTowerUntilFiveBoxesLater()
	{
		using Play play = new Play();
		play.StartRound();
		play.DropAt(20);
		play.Do("wait 4");
		// The guide is off once the first box has landed, until UpArrow turns it back on.
		Assert.Null(play.Seen("Coordinator"));
		play.Do("UpArrow", "wait 1.5");
		Assert.Equal("4", play.Saved("skillCoordinator.txt"));
		Assert.Equal("4", play.Seen("RightCoordinator/Label"));
		Assert.NotNull(play.Seen("Coordinator2"));
		// Pressing UpArrow while the guide shows spends nothing.
		play.Do("UpArrow");
		Assert.Equal("4", play.Saved("skillCoordinator.txt"));
		// The guide stays on through five more boxes and goes off with the seventh.
		for (int box = 2; box <= 6; box++) play.DropAt(20);
		Assert.NotNull(play.Seen("Coordinator2"));
		Assert.True(System.Math.Abs(X(GameObject.Find("Coordinator2")) - 20) < 10);
		play.DropAt(20);
		Assert.Null(play.Seen("Coordinator2"));
	}

	[Fact]
	public void EachSkillWithNoneLeftPlaysTheErrorAndSpendsNothing()
	{
		using Play play = new Play();
		// The saves are written before Launch so the new game starts with no skills left.
		foreach (string skill in new[] { "skillAnybox", "skillCoordinator", "skillDellast" }) play.Save(skill + ".txt", "0");
		play.Launch();
		play.StartRound();
		play.DropAt(0);
		play.DropAt(0);
		play.Do("wait 4");
		foreach (string key in new[] { "UpArrow", "RightArrow", "LeftArrow" })
		{
			play.Do(key);
			Assert.Equal("error", play.Sound(1));
			// M opens the menu, LeftArrow moves between items, which plays itemMove, and Escape
			// closes it.
			play.Do("M", "wait 0.3", "LeftArrow", "Escape", "wait 0.3");
			Assert.Equal("itemMove", play.Sound(1));
		}
		play.Do("wait 2");
		// Nothing was lifted, so there are the two landed boxes and the hanging one.
		Assert.Equal(3, play.Boxes.Length);
		foreach (string skill in new[] { "skillAnybox", "skillCoordinator", "skillDellast" }) Assert.Equal("0", play.Saved(skill + ".txt"));
	}

	[Fact]
	public void RestartFromTheMenuClearsTheRoundWithoutABalance()
	{
		using Play play = new Play();
		play.StartRound();
		play.DropAt(0);
		play.Do("M", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Space", "wait 3");
		Assert.Empty(play.Boxes);
		// A restart from the menu runs no balance, so no high score is written.
		Assert.Equal("0", play.Saved("hScore.txt"));
		Assert.Equal("[]", play.Seen("LogoContainer/Logo"));
		Assert.Equal("UIMusic", play.Sound(2));
		play.Do("Space", "wait 1.5");
		Assert.Equal("box__1", play.Boxes.Single().name);
	}

	[Fact]
	public void TheOlderBoxScriptsRunThroughTheController()
	{
		foreach (System.Type script in new[] { typeof(BoxMove), typeof(BoxMove2) })
		{
			using Play play = new Play();
			play.Do("wait 0.1");
			// The box is built by hand with the Box tag, a scale of 150 and a collider 76/150
			// high, so it is 76 units tall like the game's own boxes.
			GameObject box = new GameObject("old") { tag = "Box" };
			box.transform.parent = GameObject.Find("UIRoot").transform;
			box.transform.localPosition = new Vector3(-40, 280, 272);
			box.transform.localScale = new Vector3(150, 150, 150);
			((Rigidbody)box.AddComponent(typeof(Rigidbody))).constraints = RigidbodyConstraints.FreezeAll;
			((Collider)box.AddComponent(typeof(Collider))).size = new Vector3(1, 76f / 150, 1);
			MonoBehaviour old = (MonoBehaviour)box.AddComponent(script);
			play.Do("wait 2", "DownArrow", "wait 1");
			// The precision argument compares the values to one decimal place.
			Assert.Equal(-381, box.transform.localPosition.y, 1);
			play.Do("wait 5");
			// The script is turned off once its box has landed, and the camera controller takes
			// the box as its last drop.
			Assert.False(old.enabled);
			Assert.Equal(box, ((CameraController)GameObject.Find("Camera").GetComponent(typeof(CameraController))).lastDropBox);
			Assert.Contains(play.Boxes, b => b.name == "box01(Clone)" || b.name == "box__2");
		}
	}
}
