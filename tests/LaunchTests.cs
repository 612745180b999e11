// Launch, help, save files and the background.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own Play, disposed by using, and drives it with host commands such as "wait
/// S" and key names; the asserts read widgets, saved files, sounds and activity calls back through
/// Seen, Saved, Sound and Calls.
/// </summary>
public class LaunchTests
{
	[Fact]
	public void AFirstLaunchCreatesTheSaveFilesAndShowsThem()
	{
		using Play play = new Play();
		play.Do("wait 1");
		Assert.Equal("0", play.Seen("UserInfo/GoldLabel"));
		Assert.Equal("0", play.Seen("UserInfo/PBLabel"));
		foreach (string skill in new[] { "RightAnybox", "RightCoordinator", "RightDellast", "RightHeart" })
			Assert.Equal("5", play.Seen(skill + "/Label"));
		Assert.Equal("本杰明·龅牙", play.Seen("UserInfo/UserNameLabel"));
		Assert.Equal("[avatarSex1_1]", play.Seen("UserInfo/LeftAvatarImage"));
		Assert.Equal("[iconSex1]", play.Seen("UserInfo/LeftSexIcon"));
		Assert.Equal("[]", play.Seen("Help"));
		Assert.Equal("UIMusic", play.Sound(2));
		Assert.Equal("on", play.Saved("music.txt"));
		Assert.Equal("1", play.Saved("avatar.txt"));
		// The first launch also fills the reward folder with at least 16 files.
		Assert.True(Directory.GetFiles(Path.Combine(play.saveDir, "reward")).Length >= 16);
		// At 3.6 s, init02 is gone and init03 shows, and the activity has not been called yet.
		play.Do("wait 2.6");
		Assert.Null(play.Seen("init02"));
		Assert.NotNull(play.Seen("init03"));
		Assert.Empty(play.Calls);
		// By 5.6 s, init03 has gone and GetNewVersion is the only call made.
		play.Do("wait 2");
		Assert.Null(play.Seen("init03"));
		Assert.Equal(new[] { "activity GetNewVersion()" }, play.Calls);
	}

	[Fact]
	public void ASecondLaunchShowsWhatTheFirstSaved()
	{
		using Play play = new Play();
		play.Do("wait 1");
		// Values saved between launches are what the next launch shows: 120 gold and 2 hearts.
		play.Save("gold.txt", "120");
		play.Save("skillHeart.txt", "2");
		play.Launch();
		play.Do("wait 1");
		Assert.Equal("120", play.Seen("UserInfo/GoldLabel"));
		Assert.Equal("2", play.Seen("RightHeart/Label"));
	}

	[Fact]
	public void HelpTakesOkOnlyAfterTheLaunchThenCMessageTakesTheNext()
	{
		using Play play = new Play();
		// Space at 5 s is still inside the launch, so Help stays up; Escape at 6 s closes it, and
		// CMessage stands at y -300 until the command 10 closes it.
		play.Do("wait 5", "Space", "wait 1");
		Assert.NotNull(play.Seen("Help"));
		play.Do("Escape", "wait 1");
		Assert.Null(play.Seen("Help"));
		Assert.Equal(-300, GameObject.Find("CMessage").transform.localPosition.y);
		Assert.NotNull(play.Seen("CMessage"));
		play.Do("10", "wait 1");
		Assert.Null(play.Seen("CMessage"));
	}

	[Fact]
	public void SaveFilesHoldTheValueEncodedWithTheDeviceKeyAndAMissingOneIsMade()
	{
		using Play play = new Play();
		play.Do("wait 1");
		// The file does not hold the plain "0", but Saved reads it as 0, and decoding it with
		// another key does not give "0".
		string text = File.ReadAllText(Path.Combine(play.saveDir, "gold.txt")).Trim();
		Assert.NotEqual("0", text);
		Assert.Equal("0", play.Saved("gold.txt"));
		Assert.NotEqual("0", Common.Decode(text, "zzzz"));
		// With round.txt deleted, the user page shows an empty round and the file is back with an
		// empty value.
		File.Delete(Path.Combine(play.saveDir, "round.txt"));
		play.ToStartScreen();
		play.Do("UpArrow", "wait 0.5");
		Assert.Equal("", play.Seen("RoundLabel"));
		Assert.Equal("", play.Saved("round.txt"));
	}

	[Fact]
	public void TheBackgroundMoves()
	{
		using Play play = new Play();
		UISprite crane = (UISprite)GameObject.Find("Crane").GetComponent(typeof(UISprite));
		UIWidget light = (UIWidget)GameObject.Find("CarLight").GetComponent(typeof(UIWidget));
		Transform bird = GameObject.Find("Bird").transform;
		Transform boat = GameObject.Find("Boat").transform;
		Transform car = GameObject.Find("Car2").transform;
		play.Do("wait 0.1");
		Assert.Equal("crane01 CraneAtlas", crane.spriteName + " " + crane.atlas.name);
		bool dim = false, lit = false, carDown = false;
		// Sixty frames of 1/60 s sample about one second: within it the car light must dim below
		// 0.2 and light above 0.9, and the car must dip under -417.5.
		for (int i = 0; i < 60; i++)
		{
			play.Do("wait 0.0167");
			dim |= light.alpha < 0.2f;
			lit |= light.alpha > 0.9f;
			carDown |= car.localPosition.y < -417.5f;
		}
		Assert.True(dim && lit && carDown);
		// At 6.6 s the boat stands at x -596. A rotation about z keeps sin(half angle) in z, so
		// z·360/π reads close to degrees for small turns, here about 2.
		play.Do("wait 5.5");
		Assert.Equal(-596, boat.localPosition.x, 1);
		Assert.Equal(2, boat.localRotation.z * 360 / System.Math.PI, 1);
		// By 7.6 s the crane has changed to its other atlas.
		play.Do("wait 1");
		Assert.Equal("crane001 CraneDescAtlas", crane.spriteName + " " + crane.atlas.name);
		// At 15.6 s the bird waits at -780, and by 21.1 s it is crossing between -780 and 750.
		play.Do("wait 8");
		Assert.Equal(-780, bird.localPosition.x);
		play.Do("wait 5.5");
		Assert.True(bird.localPosition.x > -780 && bird.localPosition.x < 750);
	}
}
