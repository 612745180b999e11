/*
 * Builds the daily reward panel from small text files under the persistent data path's reward
 * folder, each named with the current nowDate. ShowRewardContainer reads a progress counter and a
 * matching "_Rec" value for seven tasks, plus the "_Rec" value for login. It then sets sprite
 * alpha so each of the eight RewardInfoItem rows shows exactly one of its success, fail or receive
 * sprites. It also looks back up to six days for earlier login files, flips the inReward flag, and
 * ends by calling UpdateRewardStatus, so that method runs against the freshly set sprites and
 * flag.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class CameraController : MonoBehaviour
{
	/// <summary>
	/// Recomputes every row from the files on each call rather than keeping a cached state, so
	/// calling it again after a file changes redraws the panel to match. Since DateTime is a
	/// struct, dt holds its own value, and later changes to nowTime do not affect this call.
	/// </summary>
	public virtual void ShowRewardContainer()
	{
		// rewardIndex is reset to 1 at the start of every call, before any file is read.
		rewardIndex = 1;
		System.DateTime dt = nowTime;
		string path = Application.persistentDataPath + "/reward/login_" + nowDate + ".txt";
		// The date goes through Unix seconds so whole days can be stepped back by plain
		// subtraction in the loop below.
		double unixTime = dateToUnixTime(dt);
		// Starts at 7, the value kept when none of the six earlier days is found missing.
		int missLogin = 7;
		// Walks backward from yesterday (i = 1) to six days ago (i = 6) and stops at the first day
		// whose login file does not exist. For example, if yesterday's file exists but the one
		// from two days ago does not, missLogin ends as 2. If all six exist, it stays 7.
		for (int i = 1; i < 7; i++)
		{
			// Subtracting 86400 × i seconds steps back i whole days. The result is formatted as
			// yyyyMMdd so the name matches the one built from nowDate for today's files.
			string tempPath = Application.persistentDataPath + "/reward/login_" + unixTimeToDate(unixTime - 86400 * i).ToString("yyyyMMdd") + ".txt";
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(tempPath);
			// Only whether the file exists is checked here; its contents are not read.
			if(fileInfo.Exists == false)
			{
				missLogin = i;
				break;
			}
		}

		// Each task has a pair of files for the current date: the plain one holds a progress
		// count, and the "_Rec" one is compared with zero to tell whether the reward has been
		// taken. Every value passes through ReadTXTFile and then UnityBuiltins.parseInt before the
		// comparisons below use it as an int.
		string loginRecPath = Application.persistentDataPath + "/reward/login_Rec_" + nowDate + ".txt";
		int loginRec = UnityBuiltins.parseInt(ReadTXTFile(loginRecPath));
		string playThreePath = Application.persistentDataPath + "/reward/playThree_" + nowDate + ".txt";
		int playThree = UnityBuiltins.parseInt(ReadTXTFile(playThreePath));
		string playThreeRecPath = Application.persistentDataPath + "/reward/playThree_Rec_" + nowDate + ".txt";
		int playThreeRec = UnityBuiltins.parseInt(ReadTXTFile(playThreeRecPath));
		string oneHeartPath = Application.persistentDataPath + "/reward/oneHeart_" + nowDate + ".txt";
		int oneHeart = UnityBuiltins.parseInt(ReadTXTFile(oneHeartPath));
		string oneHeartRecPath = Application.persistentDataPath + "/reward/oneHeart_Rec_" + nowDate + ".txt";
		int oneHeartRec = UnityBuiltins.parseInt(ReadTXTFile(oneHeartRecPath));
		string threeBoxPath = Application.persistentDataPath + "/reward/threeBox_" + nowDate + ".txt";
		int threeBox = UnityBuiltins.parseInt(ReadTXTFile(threeBoxPath));
		string threeBoxRecPath = Application.persistentDataPath + "/reward/threeBox_Rec_" + nowDate + ".txt";
		int threeBoxRec = UnityBuiltins.parseInt(ReadTXTFile(threeBoxRecPath));
		string twentyFlowPath = Application.persistentDataPath + "/reward/twentyFlow_" + nowDate + ".txt";
		int twentyFlow = UnityBuiltins.parseInt(ReadTXTFile(twentyFlowPath));
		string twentyFlowRecPath = Application.persistentDataPath + "/reward/twentyFlow_Rec_" + nowDate + ".txt";
		int twentyFlowRec = UnityBuiltins.parseInt(ReadTXTFile(twentyFlowRecPath));
		string fiftyFlowPath = Application.persistentDataPath + "/reward/fiftyFlow_" + nowDate + ".txt";
		int fiftyFlow = UnityBuiltins.parseInt(ReadTXTFile(fiftyFlowPath));
		string fiftyFlowRecPath = Application.persistentDataPath + "/reward/fiftyFlow_Rec_" + nowDate + ".txt";
		int fiftyFlowRec = UnityBuiltins.parseInt(ReadTXTFile(fiftyFlowRecPath));
		string buySkillPath = Application.persistentDataPath + "/reward/buySkill_" + nowDate + ".txt";
		int buySkill = UnityBuiltins.parseInt(ReadTXTFile(buySkillPath));
		string buySkillRecPath = Application.persistentDataPath + "/reward/buySkill_Rec_" + nowDate + ".txt";
		int buySkillRec = UnityBuiltins.parseInt(ReadTXTFile(buySkillRecPath));
		string rechargePath = Application.persistentDataPath + "/reward/recharge_" + nowDate + ".txt";
		int recharge = UnityBuiltins.parseInt(ReadTXTFile(rechargePath));
		string rechargeRecPath = Application.persistentDataPath + "/reward/recharge_Rec_" + nowDate + ".txt";
		int rechargeRec = UnityBuiltins.parseInt(ReadTXTFile(rechargeRecPath));
		// i runs from 1 to 8 and is appended after a literal "0", giving the child names
		// RewardInfoItem01 through RewardInfoItem08. A Transform.Find that matches nothing returns
		// null, and the following .gameObject access would then throw. All four sprites of the row
		// are hidden first, so each branch below only has to turn one on. ButtonBorder is never
		// set back to 1 in this method, so it stays hidden afterwards.
		for (int i = 1; i <= 8; i++)
		{
			((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
			((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
			((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
			((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ButtonBorder").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
			// Login is the only row with no progress threshold and so no fail state. A loginRec of
			// 0 shows the receive sprite, and any other value shows success.
			if(i == 1)
				if(loginRec == 0)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
				}
				else
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}

			// Rows 2 to 8 share one three-way rule, checked in this order: if progress is below
			// the threshold, show fail; otherwise, if the "_Rec" value is 0, show receive;
			// otherwise show success. Because the threshold is tested first, a nonzero "_Rec"
			// value cannot show success while progress is short. Here the threshold is 3:
			// playThree = 2 gives fail; playThree = 3 with playThreeRec = 0 gives receive;
			// playThree = 3 with playThreeRec = 1 gives success.
			if(i == 2)
				if(playThree < 3)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}
				else if(playThreeRec == 0)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
				}
				else
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}

			// Threshold 1, so any oneHeart value of 1 or more passes. A value of 0, or a negative
			// one, shows fail.
			if(i == 3)
				if(oneHeart < 1)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}
				else if(oneHeartRec == 0)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
				}
				else
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}

			// Threshold 3 on threeBox. For example, 4 with threeBoxRec = 0 shows the receive
			// sprite.
			if(i == 4)
				if(threeBox < 3)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}
				else if(threeBoxRec == 0)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
				}
				else
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}

			// Threshold 20 on twentyFlow. For example, 19 shows fail no matter what twentyFlowRec
			// holds.
			if(i == 5)
				if(twentyFlow < 20)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}
				else if(twentyFlowRec == 0)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
				}
				else
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}

			// Threshold 50 on fiftyFlow. For example, 50 with fiftyFlowRec = 2 passes the
			// threshold and shows success, because any nonzero "_Rec" value counts as taken.
			if(i == 6)
				if(fiftyFlow < 50)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}
				else if(fiftyFlowRec == 0)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
				}
				else
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}

			// Threshold 1 on buySkill, with the same order of checks as the rows above.
			if(i == 7)
				if(buySkill < 1)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}
				else if(buySkillRec == 0)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
				}
				else
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}

			// Threshold 1 on recharge. This is the last row the loop reaches, since i stops at 8.
			if(i == 8)
				if(recharge < 1)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}
				else if(rechargeRec == 0)
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
				}
				else
				{
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/SuccessButton").gameObject.GetComponent(typeof(UISprite))).alpha = 1;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/FailButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
					((UISprite)rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite))).alpha = 0;
				}

		}

		// Flips the flag on every call, which has the same effect as inReward = !inReward. Two
		// calls in a row return it to where it started.
		if(inReward == true)
			inReward = false;
		else
			inReward = true;

		// Runs last, so it sees the inReward value just flipped and the sprite alphas just set
		// above.
		UpdateRewardStatus();
	}
}
