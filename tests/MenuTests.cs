// The menus and screens, and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Reward file names carry the day as yyyyMMdd, so the tests build the same stamp.
	/// </summary>
	static readonly string Today = DateTime.Now.ToString("yyyyMMdd");
	/// <summary>
	/// Local y of the first object with that name, used to check how far a menu has slid.
	/// </summary>
	static float Y(string name) => GameObject.Find(name).transform.localPosition.y;
	/// <summary>
	/// Sends to the Camera object the messages the Android side would send, because the activity
	/// sends nothing back on its own.
	/// </summary>
	static void Send(string message, string value) => GameObject.Find("Camera").SendMessage(message, value);

	[Fact]
	public void TheMainMenuSlidesDownLightsAnItemAndStopsTheArm()
	{
		using Play play = new Play();
		play.ToStartScreen();
		// M slides the main menu down: TopHelp goes from 150 to 18, a Mask shows, and the
		// user-info item is lit first.
		play.Do("M", "wait 0.5");
		Assert.Equal(18, Y("TopHelp"));
		Assert.NotNull(play.Seen("Mask"));
		Assert.Equal("[]", play.Seen("TopUserInfo/BG"));
		// Left and right move the light one item: LeftArrow from user info reaches help, and two
		// RightArrows then reach the job item.
		play.Do("LeftArrow");
		Assert.Equal("[]", play.Seen("TopHelp/BG"));
		Assert.Null(play.Seen("TopUserInfo/BG"));
		play.Do("RightArrow", "RightArrow");
		Assert.Equal("[]", play.Seen("TopJob/BG"));
		// B slides the menu back up to 150 and removes the Mask.
		play.Do("B", "wait 0.5");
		Assert.Equal(150, Y("TopHelp"));
		Assert.Null(play.Seen("Mask"));
		// From the start screen, UpArrow opens the user page; after Escape and Menu, RightArrow
		// opens the rewards and LeftArrow opens the shop.
		play.Do("UpArrow", "wait 0.5");
		Assert.NotNull(play.Seen("UserInfoContainer/BG/RoundLabel"));
		play.Do("Escape", "Menu", "wait 0.5", "RightArrow", "wait 0.5");
		Assert.NotNull(play.Seen("RewardInfoItem01/ReceiveButton"));
		play.Do("Escape", "Menu", "wait 0.5", "LeftArrow", "wait 0.5");
		Assert.NotNull(play.Seen("ShopStep0/item01/BG"));
		// This Space leads into a round, as the boxes read next show.
		play.Do("Escape", "Menu", "wait 0.5", "Space", "wait 1.5", "wait 2");
		// While the menu is open, the last box's x holds still for a second; closing it with Menu
		// lets the box move again.
		play.Do("M");
		float x = play.Boxes.Last().x;
		play.Do("wait 1");
		Assert.Equal(x, play.Boxes.Last().x);
		play.Do("Menu", "wait 1");
		Assert.NotEqual(x, play.Boxes.Last().x);
		// Five steps right from user info reach the last item. Inside a round, Space there empties
		// the boxes and does not quit; used again from outside the round, it quits.
		play.Do("M", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Space", "wait 3");
		Assert.Empty(play.Boxes);
		Assert.False(play.game.Quit);
		play.Do("M", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Space");
		Assert.True(play.game.Quit);
	}

	[Fact]
	public void DownArrowOnTheStartScreenQuits()
	{
		using Play play = new Play();
		play.ToStartScreen();
		play.Do("DownArrow");
		Assert.True(play.game.Quit);
	}

	[Fact]
	public void TheManualTurnsItsThreePages()
	{
		using Play play = new Play();
		play.ToStartScreen();
		// LeftArrow and Space pick help, which opens the manual at page 1 of 3.
		play.Do("M", "wait 0.5", "LeftArrow", "Space");
		Assert.Equal("1/3", play.Seen("PageLabel"));
		Assert.NotNull(play.Seen("Man01"));
		play.Do("RightArrow");
		Assert.Equal("2/3", play.Seen("PageLabel"));
		Assert.NotNull(play.Seen("Man02"));
		Assert.Null(play.Seen("Man01"));
		// Space followed by 10 returns to page 1, and LeftArrow from page 1 wraps around to 3/3.
		play.Do("Space", "10");
		Assert.Equal("1/3", play.Seen("PageLabel"));
		play.Do("LeftArrow");
		Assert.Equal("3/3", play.Seen("PageLabel"));
		Assert.NotNull(play.Seen("Man03"));
		play.Do("Escape");
		Assert.Null(play.Seen("PageLabel"));
	}

	[Fact]
	public void SettingsTurnMusicAndSoundOffAndKeepThemAcrossLaunches()
	{
		using Play play = new Play();
		play.ToStartScreen();
		// Three steps right pick settings, and the cursor starts on the music row.
		play.Do("M", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "Space");
		Assert.NotNull(play.Seen("MusicConfirmIcon"));
		// Turning music off moves the switch dot to x 15 and saves "off", but UIMusic keeps
		// playing in a loop at volume 0.
		play.Do("Space", "wait 0.5");
		Assert.Equal(15, GameObject.Find("SettingContainer").transform.Find("BG/SettingBg/MusicOnOffBg/Dot").localPosition.x);
		Assert.Equal("off", play.Saved("music.txt"));
		Assert.Contains("audio Camera#2: UIMusic playing loop volume 0", play.Show());
		// DownArrow moves to the mute row. Each Space flips mute.txt between off and on, and the
		// listener volume between 0 and 1.
		play.Do("DownArrow");
		Assert.NotNull(play.Seen("MuteConfirmIcon"));
		Assert.Null(play.Seen("MusicConfirmIcon"));
		play.Do("Space", "wait 0.5");
		Assert.Equal("off", play.Saved("mute.txt"));
		Assert.Contains("listener volume 0", play.Show());
		play.Do("Space", "wait 0.5");
		Assert.Equal("on", play.Saved("mute.txt"));
		Assert.Contains("listener volume 1", play.Show());
		// The third Space leaves the listener at 0, so after a relaunch both the music and the
		// listener read 0.
		play.Do("Space", "wait 0.5", "Escape");
		Assert.Null(play.Seen("MuteConfirmIcon"));
		play.Launch();
		play.Do("wait 1");
		Assert.Contains("audio Camera#2: UIMusic playing loop volume 0", play.Show());
		Assert.Contains("listener volume 0", play.Show());
	}

	[Fact]
	public void TheUserPageShowsTheRecordsAndChangesAvatarAndSex()
	{
		using Play play = new Play();
		// Records saved before a relaunch show on the user page.
		play.Save("round.txt", "4");
		play.Save("hScore.txt", "120");
		play.Save("flow.txt", "9");
		play.Launch();
		play.ToStartScreen();
		play.Do("UpArrow", "wait 0.5");
		Assert.Equal("4", play.Seen("RoundLabel"));
		Assert.Equal("120", play.Seen("BG/ScoreLabel"));
		Assert.Equal("9", play.Seen("FlowLabel"));
		Assert.NotNull(play.Seen("AvatarButton/ButtonBorder"));
		// Space on the avatar button opens the picker. Choosing item 2 saves avatar 2 and a
		// nickname, and both images and both name labels change to match.
		play.Do("Space");
		Assert.NotNull(play.Seen("SelectAvatarContainer/item01/BG"));
		play.Do("RightArrow", "Space");
		Assert.Equal("2", play.Saved("avatar.txt"));
		Assert.Equal("史蒂芬·呆萌", play.Saved("nickname.txt"));
		Assert.Equal("[avatarSex1_2]", play.Seen("BG/AvatarImage"));
		Assert.Equal("[avatarSex1_2]", play.Seen("LeftAvatarImage"));
		Assert.Equal("史蒂芬·呆萌", play.Seen("NicknameLabel"));
		Assert.Equal("史蒂芬·呆萌", play.Seen("UserNameLabel"));
		// The next row sets sex 2, which changes both sex icons.
		play.Do("DownArrow", "Space");
		Assert.Equal("2", play.Saved("sex.txt"));
		Assert.Equal("[iconSex2]", play.Seen("BG/SexIcon"));
		Assert.Equal("[iconSex2]", play.Seen("LeftSexIcon"));
		// One more row down, Space leaves the user page for the shop.
		play.Do("DownArrow", "Space");
		Assert.Null(play.Seen("RoundLabel"));
		Assert.NotNull(play.Seen("ShopStep0/item01/BG"));
		play.Launch();
		play.Do("wait 1");
		Assert.Equal("[avatarSex1_2]", play.Seen("LeftAvatarImage"));
		Assert.Equal("[iconSex2]", play.Seen("LeftSexIcon"));
		Assert.Equal("史蒂芬·呆萌", play.Seen("UserNameLabel"));
		// A stored avatar of 10 shows as picture 6.
		play.Save("avatar.txt", "10");
		play.Launch();
		play.ToStartScreen();
		play.Do("UpArrow", "wait 0.5");
		Assert.Equal("[avatarSex1_6]", play.Seen("BG/AvatarImage"));
	}

	[Fact]
	public void TheShopSellsAHeartForFiveHundredGoldAndNotWithout()
	{
		using Play play = new Play();
		// 600 gold pays for one heart at 500: 100 gold is left, hearts go from 5 to 6, and today's
		// buySkill task reads 1.
		play.Save("gold.txt", "600");
		play.Launch();
		play.ToStartScreen();
		play.Do("LeftArrow", "wait 0.5");
		// Opening the shop asks the activity for recharges with the device id, after the version
		// call made at launch.
		Assert.Equal(new[] { "activity GetNewVersion()", "activity ReferRecharge(" + SystemInfo.deviceUniqueIdentifier + ")" }, play.Calls);
		play.Do("RightArrow", "RightArrow", "Space", "Space");
		Assert.Equal("100", play.Seen("UserInfo/GoldLabel"));
		Assert.Equal("6", play.Seen("RightHeart/Label"));
		Assert.Equal("buySuccess", play.Sound(1));
		Assert.Equal("1", play.Saved("reward/buySkill_" + Today + ".txt"));
		// A second heart with only 100 gold fails with the error sound and changes neither file.
		play.Do("Space");
		Assert.Equal("error", play.Sound(1));
		Assert.Equal("100", play.Saved("gold.txt"));
		Assert.Equal("6", play.Saved("skillHeart.txt"));
		// The first Escape steps back from the skill list to the shop's first page, and the second
		// leaves the shop.
		play.Do("Escape");
		Assert.NotNull(play.Seen("ShopStep0/item03/BG"));
		play.Do("Escape");
		Assert.Null(play.Seen("ShopStep0/item03/BG"));
	}

	[Fact]
	public void TheShopsSkillsAndPacksCostWhatTheySayAndGiveWhatTheySay()
	{
		using Play play = new Play();
		// 6000 gold buys each skill once, for 500+200+300+200 = 1200, which leaves 4800; each
		// skill count goes from 5 to 6.
		play.Save("gold.txt", "6000");
		play.Launch();
		play.ToStartScreen();
		play.Do("LeftArrow", "wait 0.5", "RightArrow", "RightArrow", "Space");
		string[] skills = { "skillHeart", "skillCoordinator", "skillDellast", "skillAnybox" };
		int gold = 6000;
		int[] prices = { 500, 200, 300, 200 };
		for (int i = 0; i < 4; i++)
		{
			play.Do("Space", "RightArrow");
			gold -= prices[i];
			Assert.Equal(gold.ToString(), play.Saved("gold.txt"));
			Assert.Equal("6", play.Saved(skills[i] + ".txt"));
		}
		// The packs cost 2000+800+1200+800 = 4800, so gold ends at exactly 0, and each pack adds 5
		// to its skill, from 6 to 11.
		play.Do("Escape", "RightArrow", "Space");
		int[] packs = { 2000, 800, 1200, 800 };
		for (int i = 0; i < 4; i++)
		{
			play.Do("Space", "RightArrow");
			gold -= packs[i];
			Assert.Equal(gold.ToString(), play.Saved("gold.txt"));
			Assert.Equal("11", play.Saved(skills[i] + ".txt"));
		}
		Assert.Equal("0", play.Seen("UserInfo/GoldLabel"));
		// With 0 gold, stepping back to the third pack and buying it fails.
		play.Do("LeftArrow", "Space");
		Assert.Equal("error", play.Sound(1));
		Assert.Equal("11", play.Saved("skillDellast.txt"));
	}

	[Fact]
	public void TheExchangeTurnsPandoraCoinsIntoGoldAtItsRates()
	{
		using Play play = new Play();
		play.Save("pandoeb.txt", "34");
		play.Launch();
		play.ToStartScreen();
		play.Do("LeftArrow", "wait 0.5", "RightArrow", "Space");
		int gold = 0, pb = 34;
		// The costs add up to 1+3+5+10+15 = 34, all the coins held, and the gold adds up to 37590.
		foreach ((int cost, int gives) in new[] { (1, 1000), (3, 3090), (5, 5250), (10, 11000), (15, 17250) })
		{
			play.Do("Space", "RightArrow");
			gold += gives;
			pb -= cost;
			Assert.Equal(gold.ToString(), play.Seen("UserInfo/GoldLabel"));
			Assert.Equal(pb.ToString(), play.Seen("UserInfo/PBLabel"));
		}
		// Four steps left return to the 1-coin rate, which now fails with no coins left.
		play.Do("LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "Space");
		Assert.Equal("error", play.Sound(1));
		Assert.Equal("0", play.Saved("pandoeb.txt"));
		Assert.Equal(gold.ToString(), play.Saved("gold.txt"));
	}

	[Fact]
	public void RechargeCallsTheActivityWithTheAmountAndDeviceIdAndNothingIsPaid()
	{
		using Play play = new Play();
		play.ToStartScreen();
		// Space on the first shop item opens recharge. Each amount then calls ActionRecharge with
		// the amount and the device id.
		play.Do("LeftArrow", "wait 0.5", "Space");
		foreach (string amount in new[] { "10", "50", "100", "300", "500" })
		{
			play.Do("Space", "RightArrow");
			Assert.Equal("activity ActionRecharge(" + amount + ", " + SystemInfo.deviceUniqueIdentifier + ")", play.Calls.Last());
		}
		// Nothing is paid back, so after 2 s both the coins and today's recharge task stay at 0.
		play.Do("wait 2");
		Assert.Equal("0", play.Saved("pandoeb.txt"));
		Assert.Equal("0", play.Saved("reward/recharge_" + Today + ".txt"));
		play.Do("Escape");
		Assert.NotNull(play.Seen("ShopStep0/item01/BG"));
	}

	[Fact]
	public void TheLoginRewardGivesTenGoldOnceADay()
	{
		using Play play = new Play();
		play.ToStartScreen();
		// RightArrow on the start screen opens the rewards, with the login row lit and ready to
		// take.
		play.Do("RightArrow", "wait 0.5");
		Assert.NotNull(play.Seen("RewardInfoItem01/ReceiveButton"));
		Assert.NotNull(play.Seen("RewardInfoItem01/ButtonBorder"));
		play.Do("Space");
		Assert.Equal("10", play.Seen("UserInfo/GoldLabel"));
		Assert.Equal("奖励10金币", play.Seen("MessageBoxLabel"));
		// Escape closes the message, and row 1 then shows as taken.
		play.Do("Escape");
		Assert.Null(play.Seen("MessageBoxLabel"));
		Assert.NotNull(play.Seen("RewardInfoItem01/SuccessButton"));
		// Back in the rewards a second time, Space on row 1 gives nothing more and the gold stays
		// at 10.
		play.Do("Escape", "wait 0.5", "Space");
		Assert.Equal("10", play.Saved("gold.txt"));
		Assert.NotNull(play.Seen("RewardInfoItem01/SuccessButton"));
	}

	[Fact]
	public void TheLoginRewardGrowsWithTheDaysPlayedInARow()
	{
		// Each case writes login files for the given run of days before today. Runs of 1 to 6 days
		// then pay 20, 50 or 100 gold, one coordinator, 10 coins or one heart.
		foreach ((int days, string gold, string pb, string guide, string heart) in new[] { (1, "20", "0", "5", "5"), (2, "50", "0", "5", "5"), (3, "100", "0", "5", "5"), (4, "0", "0", "6", "5"), (5, "0", "10", "5", "5"), (6, "0", "0", "5", "6") })
		{
			using Play play = new Play();
			play.Do("wait 0.1");
			for (int day = 1; day <= days; day++)
				File.WriteAllText(Path.Combine(play.saveDir, "reward/login_" + DateTime.Now.AddDays(-day).ToString("yyyyMMdd") + ".txt"), "");
			play.ToStartScreen();
			play.Do("RightArrow", "wait 0.5", "Space");
			Assert.Equal(gold, play.Saved("gold.txt"));
			Assert.Equal(pb, play.Saved("pandoeb.txt"));
			Assert.Equal(guide, play.Saved("skillCoordinator.txt"));
			Assert.Equal(heart, play.Saved("skillHeart.txt"));
		}
	}

	[Fact]
	public void EachDoneTaskMayBeTakenOnceForItsReward()
	{
		using Play play = new Play();
		play.Do("wait 0.1");
		// Each task file holds its goal for today and the login reward is marked taken, so row 1
		// shows done and has no border.
		foreach ((string task, string value) in new[] { ("playThree", "3"), ("oneHeart", "1"), ("threeBox", "3"), ("twentyFlow", "20"), ("fiftyFlow", "50"), ("buySkill", "1"), ("recharge", "1") })
			play.Save("reward/" + task + "_" + Today + ".txt", value);
		play.Save("reward/login_Rec_" + Today + ".txt", "1");
		play.ToStartScreen();
		play.Do("RightArrow", "wait 0.5");
		Assert.NotNull(play.Seen("RewardInfoItem01/SuccessButton"));
		Assert.Null(play.Seen("RewardInfoItem01/ButtonBorder"));
		string[] messages = { "奖励20金币", "奖励生命之心", "奖励10金币", "奖励20金币", "奖励坐标仪", "奖励吊臂", "奖励吊臂 百货箱 坐标仪" };
		// Rows 2 to 8 each pay once with the reward sound, and a second Space closes the message
		// and marks the row done.
		for (int row = 2; row <= 8; row++)
		{
			play.Do("DownArrow");
			Assert.NotNull(play.Seen("RewardInfoItem0" + row + "/ButtonBorder"));
			play.Do("Space");
			Assert.Equal(messages[row - 2], play.Seen("MessageBoxLabel"));
			Assert.Equal("reward", play.Sound(1));
			play.Do("Space");
			Assert.NotNull(play.Seen("RewardInfoItem0" + row + "/SuccessButton"));
			Assert.Equal("1", play.Saved("reward/" + new[] { "playThree", "oneHeart", "threeBox", "twentyFlow", "fiftyFlow", "buySkill", "recharge" }[row - 2] + "_Rec_" + Today + ".txt"));
		}
		// Gold is 20+10+20 = 50 from rows 2, 4 and 5. The heart comes from row 3, coordinator is
		// 5+1+1 from rows 6 and 8, dellast is 5+1+1 from rows 7 and 8, and anybox gets 1 from row
		// 8.
		Assert.Equal("50", play.Saved("gold.txt"));
		Assert.Equal("6", play.Saved("skillHeart.txt"));
		Assert.Equal("7", play.Saved("skillCoordinator.txt"));
		Assert.Equal("7", play.Saved("skillDellast.txt"));
		Assert.Equal("6", play.Saved("skillAnybox.txt"));
	}

	[Fact]
	public void TasksNotDoneShowFailAndCannotBeTaken()
	{
		using Play play = new Play();
		play.ToStartScreen();
		play.Do("RightArrow", "wait 0.5");
		// With no task files, rows 2 to 8 show Fail.
		for (int row = 2; row <= 8; row++)
		{
			Assert.NotNull(play.Seen("RewardInfoItem0" + row + "/FailButton"));
			Assert.Null(play.Seen("RewardInfoItem0" + row + "/ReceiveButton"));
		}
		// Space takes the login's 10 gold and Space closes the message; Space on row 2 then pays
		// nothing and opens no message.
		play.Do("Space", "Space", "DownArrow", "Space");
		Assert.Equal("10", play.Saved("gold.txt"));
		Assert.Null(play.Seen("MessageBoxLabel"));
	}

	[Fact]
	public void EscapeAsksBeforeExitAndStopsTheArmUntilAnswered()
	{
		using Play play = new Play();
		play.StartRound();
		// Escape in a round asks to confirm and freezes the last box. Escape again closes the
		// question and the box moves on; Escape then Space quits.
		play.Do("wait 2", "Escape");
		Assert.NotNull(play.Seen("ConfirmExit"));
		float x = play.Boxes.Last().x;
		play.Do("wait 1");
		Assert.Equal(x, play.Boxes.Last().x);
		play.Do("Escape", "wait 1");
		Assert.Null(play.Seen("ConfirmExit"));
		Assert.NotEqual(x, play.Boxes.Last().x);
		play.Do("Escape", "Space");
		Assert.True(play.game.Quit);
	}

	[Fact]
	public void WhatTheAndroidSideSendsIsTaken()
	{
		using Play play = new Play();
		play.Do("wait 6");
		// An AddPB of 1000 shows as 10 coins.
		Send("AddPB", "1000");
		Assert.Equal("10", play.Seen("UserInfo/PBLabel"));
		// An empty list adds nothing and leaves the recharge task at 0.
		Send("DecodeRechargeJson", "[]");
		Assert.Equal("10", play.Saved("pandoeb.txt"));
		Assert.Equal("0", play.Saved("reward/recharge_" + Today + ".txt"));
		// Two records add 5+3 to the 10 coins, making 18, and mark today's recharge task.
		Send("DecodeRechargeJson", "[{\"amount\":\"5\"},{\"amount\":\"3\"}]");
		Assert.Equal("18", play.Seen("UserInfo/PBLabel"));
		Assert.Equal("18", play.Saved("pandoeb.txt"));
		Assert.Equal("1", play.Saved("reward/recharge_" + Today + ".txt"));
		// The message sets both the name label and the user page's nickname label.
		Send("message", "小明");
		Assert.Equal("小明", play.Seen("UserNameLabel"));
		Assert.Equal("小明", ((UILabel)GameObject.Find("NicknameLabel").GetComponent(typeof(UILabel))).text);
		// After pause and resume, no call comes within 0.5 s; by 1.1 s, two ReferRecharge calls
		// have been made.
		play.Do("pause", "resume", "wait 0.5");
		Assert.Single(play.Calls);
		play.Do("wait 0.6");
		Assert.Equal(new[] { "activity GetNewVersion()", "activity ReferRecharge(" + SystemInfo.deviceUniqueIdentifier + ")", "activity ReferRecharge(" + SystemInfo.deviceUniqueIdentifier + ")" }, play.Calls);
	}
}
