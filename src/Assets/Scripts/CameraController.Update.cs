/*
 * Runs the game's per-frame keyboard and joystick input as one else-if chain of mode flags, so
 * only the first flag that is set gets a frame's keys: help pages, manual, message box, game over,
 * user info, rewards, settings, recharge picker, shop, main menu, exit confirmation, and finally
 * free play. Most screens move an index with the arrow keys, either clamped or wrapping, act on
 * confirm (Space, joystick button 0 or code 10), and close on Escape or B, usually calling
 * ResumeArmAsc. Gold, skill counts, the pandoeb currency, sound settings and dated task markers
 * are plain text files under Application.persistentDataPath. Each change reads a file with
 * ReadTXTFile, parses it, changes the value, writes it back with WriteTXTFile and then calls the
 * matching Update… method to refresh the UI. Free play alone also records the arm, the hand sprite
 * and up to seven boxes every third frame, and while isPlayRecord is set it pops those samples
 * back in reverse before rebuilding the box joints.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

public partial class CameraController : MonoBehaviour
{
    /// <summary>
    /// KeyCode has no named member for 10, the ASCII line-feed code, so the number is cast. This
    /// lets a key event with that code count as confirm next to Space and joystick button 0 in each
    /// branch below.
    /// </summary>
    public const KeyCode LineFeedKey = (KeyCode)10;

    /// <summary>
    /// Unity calls this once per frame. The flags are tested in a fixed priority order, so a key
    /// press reaches only one screen. For example, while inHelp is true, Escape closes help and
    /// never reaches the exit-confirm branch at the bottom. Some branches end the frame with
    /// return, which also skips the recording block at the end.
    /// </summary>
    public void Update()
    {
		// While initialisation is running, all input is ignored, and so are the recording and
		// playback work in the last branch.
		if(inInit) return;

        // Confirm or Escape closes the first help page: inHelp is cleared, the Help panel fades
        // out and the CMessage object slides away.
        if (inHelp)
        {
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey) || Input.GetKeyDown(KeyCode.Escape))
            {
				// from is set to 1 right after Begin, so the 0.3 second fade runs from fully
				// opaque down to alpha 0 whatever the current alpha was.
				TweenAlpha ta = TweenAlpha.Begin(GameObject.Find("Help"), 0.3f, 0);
				ta.from = 1;
				inHelp = false;
				// CMessage moves to local y -300 with an ease-out bounce over one second, starting
				// at once because the delay is 0.
				iTween.MoveTo(GameObject.Find("CMessage"), iTween.Hash("delay", 0f, "time", 1f, "y", -300, "islocal", true, "easeType",iTween.EaseType.easeOutBounce));
            }
        }
        else if (inHelp2)
        {
            // On the second help page the same keys clear inHelp2 and fade CMessage itself to
            // alpha 0 instead of moving it.
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey) || Input.GetKeyDown(KeyCode.Escape))
            {
                inHelp2 = false;
                TweenAlpha ta = TweenAlpha.Begin(GameObject.Find("CMessage"), 0.3f, 0);
				ta.from = 1;
            }
        }
        else if (inMan)
        {
            // Escape or B closes the manual, redraws it through UpdateManStatus and calls
            // ResumeArmAsc. The paging checks below still run in the same frame, because they are
            // separate ifs and not else branches.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
            {
                inMan = false;
                UpdateManStatus();
                ResumeArmAsc();
            }

            // Pages wrap within 1..3. From page 3, confirm or Right goes to page 1, and from page
            // 1, Left goes to page 3. UpdateManStatus redraws after each change.
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                inManIndex ++;
                if(inManIndex > 3) inManIndex = 1;
                UpdateManStatus();
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                inManIndex --;
                if(inManIndex < 1) inManIndex = 3;
                UpdateManStatus();
            }
        }
        else if (inMessageBox)
        {
            // Confirm or Escape hides the message box by setting its sprite alpha to 0 and clears
            // inMessageBox. The reward grants below call MessageBox with the reward text.
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey) || Input.GetKeyDown(KeyCode.Escape))
            {
				UISprite sprite = (UISprite)GameObject.Find("MessageBox").GetComponent(typeof(UISprite));
				sprite.alpha = 0;
                inMessageBox = false;
            }
        }
        else if (inGameOver)
        {
            // Continuing after game over costs one heart from skillHeart.txt. The text is trimmed
            // and parsed with int.Parse, so the file must hold a plain integer or the parse
            // throws. With 0 or fewer hearts the error sound plays and the screen stays. Otherwise
            // the game-over panel is hidden, the count drops by one (3 becomes 2) and the heart
            // counter is refreshed.
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey))
			{
				string heartFile = Application.persistentDataPath + "/skillHeart.txt";
				string heartStr = ReadTXTFile(heartFile).Trim();
				int heartNum = int.Parse(heartStr);
				if(heartNum <= 0)
				{
					AudioClip clip = (AudioClip)Resources.Load("Sound/error");
					audioSource1.clip = clip;
					audioSource1.Play();
				}
				else
				{
					inGameOver = false;
					UIWidget widget = gameOverContainer.GetComponent(typeof(UIWidget)) as UIWidget;
					widget.alpha = 0;

					heartNum = heartNum - 1;
					WriteTXTFile(heartFile, heartNum + "");
					UpdateSkillHeart();

					// oneHeart_<nowDate>.txt records that a heart was spent on that date. Reward
					// item 3 writes the matching oneHeart_Rec_<nowDate>.txt when its reward is
					// claimed.
					string recFile = Application.persistentDataPath + "/reward/oneHeart_" + nowDate + ".txt";
					WriteTXTFile(recFile, "1");
					PlayRecord();
				}
			}
        }
        else if (inUserInfo)
        {
            // In avatar picker mode, Left and Right move selecteAvatarIndex within 1..12 without
            // wrapping, so Right at 12 stays at 12. Each press plays the move sound.
            if (inSelectAvatar)
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    selecteAvatarIndex -- ;
                    if (selecteAvatarIndex < 1) selecteAvatarIndex = 1;
                    audioSource1.clip = moveClip;
                    audioSource1.Play();
                }

                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    selecteAvatarIndex ++;
                    if (selecteAvatarIndex > 12) selecteAvatarIndex = 12;
                    audioSource1.clip = moveClip;
                    audioSource1.Play();
                }

                // Escape or B leaves only the picker. The user info cursor goes back to row 1, and
                // inUserInfo stays set, so the panel remains open.
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
                {
                    userInfoContainerIndex = 1;
                    inSelectAvatar = false;
                    audioSource1.clip = windowCloseClip;
                    audioSource1.Play();
                }

                // Confirm saves the chosen index to avatar.txt and then maps it to a sprite and a
                // nickname. Indices 1–4 use avatarSex1_1..4 and 5–8 use avatarSex2_1..4. Indices
                // 9–12 alternate: 9 gives avatarSex1_5, 10 gives avatarSex1_6, 11 gives
                // avatarSex2_5 and 12 gives avatarSex2_6.
                if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey))
                {
			        //Change avatar

			        string avatarFile = Application.persistentDataPath + "/avatar.txt";
			        WriteTXTFile(avatarFile, string.Empty + selecteAvatarIndex);
			        UISprite avatarSprite = userInfoContainer.transform.Find("BG/AvatarImage").gameObject.GetComponent(typeof(UISprite)) as UISprite;
			        UISprite avatarSprite2 = userInfoGroup.transform.Find("UserInfo/LeftAvatarImage").gameObject.GetComponent(typeof(UISprite)) as UISprite;

			        // The nickname starts empty, and the matching index block below sets it along
			        // with the sprite name. It is saved to nickname.txt after the mapping.
			        string nickname = string.Empty;

			        if(selecteAvatarIndex == 1)
			        {
				        avatarSprite.spriteName = "avatarSex1_1";
				        nickname = "本杰明·龅牙";
			        }
			        if(selecteAvatarIndex == 2)
			        {
				        avatarSprite.spriteName = "avatarSex1_2";
				        nickname = "史蒂芬·呆萌";
			        }
			        if(selecteAvatarIndex == 3)
			        {
				        avatarSprite.spriteName = "avatarSex1_3";
				        nickname = "凯文·花菜";
			        }
			        if(selecteAvatarIndex == 4)
			        {
				        avatarSprite.spriteName = "avatarSex1_4";
				        nickname = "迈克·冲头";
			        }
			        if(selecteAvatarIndex == 5)
			        {
				        avatarSprite.spriteName = "avatarSex2_1";
				        nickname = "芭芭拉·芭拉";
			        }
			        if(selecteAvatarIndex == 6)
			        {
				        avatarSprite.spriteName = "avatarSex2_2";
				        nickname = "艾米·宅女";
			        }
			        if(selecteAvatarIndex == 7)
			        {
				        avatarSprite.spriteName = "avatarSex2_3";
				        nickname = "帕丽斯·芭比";
			        }
			        if(selecteAvatarIndex == 8)
			        {
				        avatarSprite.spriteName = "avatarSex2_4";
				        nickname = "艾薇儿·傲骄";
			        }
			        if(selecteAvatarIndex == 9)
			        {
				        avatarSprite.spriteName = "avatarSex1_5";
				        nickname = "山姆蜀黍";
			        }
			        if(selecteAvatarIndex == 10)
			        {
				        avatarSprite.spriteName = "avatarSex1_6";
				        nickname = "皮德潘";
			        }
			        if(selecteAvatarIndex == 11)
			        {
				        avatarSprite.spriteName = "avatarSex2_5";
				        nickname = "奎恩·爱丝";
			        }
			        if(selecteAvatarIndex == 12)
			        {
				        avatarSprite.spriteName = "avatarSex2_6";
				        nickname = "匹诺曹";
			        }

			        // The left-side avatar copies the panel's sprite name, so both places show the
			        // same picture. UpdateNicknameLabel then refreshes the shown name, and the
			        // picker closes.
			        avatarSprite2.spriteName = avatarSprite.spriteName;
					string nicknameFile = Application.persistentDataPath + "/nickname.txt";
					WriteTXTFile(nicknameFile, nickname);
					UpdateNicknameLabel();

                    inSelectAvatar = false;
                }

                // This runs on each frame of picker mode, whether or not a key was pressed, so the
                // panel is redrawn from the current index and flags.
                UpdateUserInfoStatus();
            }
            else
            {
                // Panel rows 1..3 are clamped, not wrapped: Up at row 1 stays at 1, and Down at
                // row 3 stays at 3.
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    userInfoContainerIndex --;
                    if (userInfoContainerIndex < 1) userInfoContainerIndex = 1;
                }

                if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    userInfoContainerIndex ++;
                    if (userInfoContainerIndex > 3) userInfoContainerIndex = 3;
                }

                if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey))
                {
                    // Row 1 opens the avatar picker at index 1. The picker starts reading keys on
                    // the next frame, because this frame is already in the non-picker part.
                    if (userInfoContainerIndex == 1)
                    {
                        audioSource1.clip = windowOpenClip;
                        audioSource1.Play();
                        selecteAvatarIndex = 1;
                        inSelectAvatar = true;
                    }

                    // Row 2 toggles sex.txt between "1" and "2". A trimmed "1" becomes "2", and
                    // anything else, including empty content, becomes "1". sex is then reassigned
                    // to the exact new value, so the icon check that follows needs no Trim.
                    if (userInfoContainerIndex == 2)
                    {
                        UISprite sexIcon = userInfoContainer.transform.Find("BG/SexIcon").gameObject.GetComponent(typeof(UISprite)) as UISprite;
                        UISprite leftSexIcon = userInfoGroup.transform.Find("UserInfo/LeftSexIcon").gameObject.GetComponent(typeof(UISprite)) as UISprite;

                        string sexFile = Application.persistentDataPath + "/sex.txt";
                        string sex = ReadTXTFile(sexFile);
    				    if(sex.Trim() == "1")
    				    {
        				    sex = "2";
        				    WriteTXTFile(sexFile, "2");
                            
    				    }
                        else
                        {
        				    sex = "1";
        				    WriteTXTFile(sexFile, "1");                                
                        }

                        if (sex == "1") sexIcon.spriteName = "iconSex1";
                        else sexIcon.spriteName = "iconSex2";

                        // The left-side sex icon copies the panel icon so that both match, and the
                        // click sound confirms the toggle.
                        leftSexIcon.spriteName = sexIcon.spriteName;

						audioSource1.clip = clickClip;
						audioSource1.Play();

                    }

                    // Row 3 goes from user info straight to the shop root. The user info flags and
                    // indices are reset, inShop and inShopStep0 are set, shopContainerIndex is set
                    // to 0, and UpdateShopStatus draws the shop.
                    if (userInfoContainerIndex == 3)
                    {
                        inUserInfo = false;
                        userInfoContainerIndex = 1;
                        inSelectAvatar = false;
                        selecteAvatarIndex = 1;
                        shopContainerIndex = 0;

                        inShop = true;
                        inShopStep0 = true;

                        UpdateShopStatus();
						audioSource1.clip = windowOpenClip;
						audioSource1.Play();

                    }

                }

                // Escape or B closes the panel, puts the row back to 1 and calls ResumeArmAsc.
                // This check comes after confirm, so pressing both keys in one frame acts on the
                // row first.
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
                {
                    userInfoContainerIndex = 1;
                    inUserInfo = false;
                    inSelectAvatar = false;
					audioSource1.clip = windowCloseClip;
					audioSource1.Play();
                    ResumeArmAsc();

                }

                // The panel is redrawn from the current row on each frame, including the frame
                // that closed it.
                UpdateUserInfoStatus();
            }
        }
        else if (inReward)
        {
            // Up searches from the item above rewardIndex down to item 1 for one whose
            // ReceiveButton has alpha 1, which is the only state the confirm handler will claim.
            // It shows that item's border and moves rewardIndex there. If no such item is found,
            // rewardIndex stays. Example: at item 5, with items 4 and 3 hidden and item 2 visible,
            // the cursor goes to 2.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
				for(int i = rewardIndex - 1; i >= 1; i --)
				{
				// Item objects are named RewardInfoItem0 followed by the index, so indices 1..8
				// give RewardInfoItem01 through RewardInfoItem08.
				UISprite spriteStatus = rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite)) as UISprite;
					if(spriteStatus.alpha == 1)
					{
						UISprite spriteTarget = rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ButtonBorder").gameObject.GetComponent(typeof(UISprite)) as UISprite;
						spriteTarget.alpha = 1;
						rewardIndex = i;
						break;
					}
				}
            }

            // Down runs the same search upward from rewardIndex + 1 to item 8.
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
				for(int i = rewardIndex + 1; i <= 8; i ++)
				{
					UISprite spriteStatus = rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite)) as UISprite;
					if(spriteStatus.alpha == 1)
					{

						UISprite spriteTarget = rewardContainer.transform.Find("BG/RewardInfoItem0" + i + "/ButtonBorder").gameObject.GetComponent(typeof(UISprite)) as UISprite;
						spriteTarget.alpha = 1;
						rewardIndex = i;
						break;
					}
				}
            }

            // Escape or B closes the reward panel, resets the cursor to item 1 and calls
            // ResumeArmAsc.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
            {
                rewardIndex = 1;
                inReward = false;
				audioSource1.clip = windowCloseClip;
				audioSource1.Play();
                ResumeArmAsc();
            }

            // Confirm acts only when the selected item's ReceiveButton is visible. It then hides
            // ReceiveButton and shows SuccessButton, writes "1" to a <task>_Rec_<nowDate>.txt
            // marker for that item, grants the reward, plays the reward sound and moves the cursor
            // back to item 1.
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey))
            {
				UISprite spriteStatus = rewardContainer.transform.Find("BG/RewardInfoItem0" + rewardIndex + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite)) as UISprite;
				if(spriteStatus.alpha == 1)
				{
					UISprite spriteTarget1 = rewardContainer.transform.Find("BG/RewardInfoItem0" + rewardIndex + "/ReceiveButton").gameObject.GetComponent(typeof(UISprite)) as UISprite;
					spriteTarget1.alpha = 0;
					UISprite spriteTarget2 = rewardContainer.transform.Find("BG/RewardInfoItem0" + rewardIndex + "/SuccessButton").gameObject.GetComponent(typeof(UISprite)) as UISprite;
					spriteTarget2.alpha = 1;

					if(rewardIndex == 1)
					{
						// Item 1 is the login streak. The loop looks back one day at a time for
						// login_<yyyyMMdd>.txt and stops at the first missing day. num becomes
						// that day's distance, and if days 1 to 6 back all exist, num stays 7.
						// Example: yesterday present and two days ago missing gives num 2, which
						// grants 20 gold.
						string nFile = Application.persistentDataPath + "/reward/login_Rec_" + nowDate + ".txt";
						WriteTXTFile(nFile, "1");

						System.DateTime nTime = nowTime;
						string file1 = Application.persistentDataPath + "/reward/login_" + nowDate + ".txt";

						// The date is turned into Unix seconds, so each step back subtracts i *
						// 86400 seconds (24*60*60) before converting back and formatting as
						// yyyyMMdd.
						double d1 = dateToUnixTime(nTime);
						int num = 7;
						for(int i = 1; i < 7; i ++)
						{
							string file2 = Application.persistentDataPath + "/reward/login_" + unixTimeToDate(d1 - i * 24 * 60 * 60).ToString("yyyyMMdd") + ".txt";
							System.IO.FileInfo f2 = new System.IO.FileInfo(file2);
							if(!f2.Exists)
							{
								num = i;
								break;
							}
						}

						// Streak rewards are: 1 day gives 10 gold, 2 days 20 gold, 3 days 50, 4
						// days 100, 5 days one skillCoordinator, 6 days 10 pandoeb, and 7 or more
						// one skillHeart. Each grant reads, parses, increments and rewrites its
						// file, refreshes the matching labels and shows a message naming the
						// reward.
						if(num == 1)
						{
							string file = Application.persistentDataPath + "/gold.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 10) + "");
							UpdateGoldLabel();
							MessageBox("奖励10金币");
						}
						if(num == 2)
						{
							string file = Application.persistentDataPath + "/gold.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 20) + "");
							UpdateGoldLabel();
							MessageBox("奖励20金币");
						}
						if(num == 3)
						{
							string file = Application.persistentDataPath + "/gold.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 50) + "");
							UpdateGoldLabel();
							MessageBox("奖励50金币");
						}
						if(num == 4)
						{
							string file = Application.persistentDataPath + "/gold.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 100) + "");
							UpdateGoldLabel();
							MessageBox("奖励100金币");
						}
						if(num == 5)
						{
							string file = Application.persistentDataPath + "/skillCoordinator.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 1) + "");
							// Skill rewards refresh all four skill counters, not only the one that
							// changed.
							UpdateSkillAnybox();
							UpdateSkillCoordinator();
							UpdateSkillDellast();
							UpdateSkillHeart();
							MessageBox("奖励坐标仪");
						}
						if(num == 6)
						{
							string file = Application.persistentDataPath + "/pandoeb.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 10) + "");
							UpdatePBLabel();
							MessageBox("奖励10潘多币");
						}
						if(num >= 7)
						{
							string file = Application.persistentDataPath + "/skillHeart.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 1) + "");
							UpdateSkillAnybox();
							UpdateSkillCoordinator();
							UpdateSkillDellast();
							UpdateSkillHeart();
							MessageBox("奖励生命之心");
						}
					}

					// Items 2 to 8 grant fixed rewards: item 2 gives 20 gold, item 3 one heart,
					// item 4 10 gold, item 5 20 gold, item 6 one skillCoordinator, item 7 one
					// skillDellast, and item 8 one each of skillDellast, skillAnybox and
					// skillCoordinator.
					if(rewardIndex == 2)
					{
						string nFile = Application.persistentDataPath + "/reward/playThree_Rec_" + nowDate + ".txt";
						WriteTXTFile(nFile, "1");

					
							string file = Application.persistentDataPath + "/gold.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 20) + "");
							UpdateGoldLabel();
							MessageBox("奖励20金币");
					}

					if(rewardIndex == 3)
					{
						string nFile = Application.persistentDataPath + "/reward/oneHeart_Rec_" + nowDate + ".txt";
						WriteTXTFile(nFile, "1");

						
							string file = Application.persistentDataPath + "/skillHeart.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 1) + "");
							UpdateSkillAnybox();
							UpdateSkillCoordinator();
							UpdateSkillDellast();
							UpdateSkillHeart();
							MessageBox("奖励生命之心");
					}

					if(rewardIndex == 4)
					{
						string nFile = Application.persistentDataPath + "/reward/threeBox_Rec_" + nowDate + ".txt";
						WriteTXTFile(nFile, "1");

						
							string file = Application.persistentDataPath + "/gold.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 10) + "");
							UpdateGoldLabel();
							MessageBox("奖励10金币");
					}

					if(rewardIndex == 5)
					{
						string nFile = Application.persistentDataPath + "/reward/twentyFlow_Rec_" + nowDate + ".txt";
						WriteTXTFile(nFile, "1");

						
							string file = Application.persistentDataPath + "/gold.txt";
							string text = ReadTXTFile(file).Trim();
							int num1 = int.Parse(text);
							WriteTXTFile(file, (num1 + 20) + "");
							UpdateGoldLabel();
							MessageBox("奖励20金币");
					}

					if(rewardIndex == 6)
					{
						string nFile = Application.persistentDataPath + "/reward/fiftyFlow_Rec_" + nowDate + ".txt";
						WriteTXTFile(nFile, "1");

						

						string file = Application.persistentDataPath + "/skillCoordinator.txt";
						string text = ReadTXTFile(file).Trim();
						int num1 = int.Parse(text);
						WriteTXTFile(file, (num1 + 1) + "");
						UpdateSkillAnybox();
						UpdateSkillCoordinator();
						UpdateSkillDellast();
						UpdateSkillHeart();
						MessageBox("奖励坐标仪");
					}

					if(rewardIndex == 7)
					{
						string nFile = Application.persistentDataPath + "/reward/buySkill_Rec_" + nowDate + ".txt";
						WriteTXTFile(nFile, "1");

						

						string file = Application.persistentDataPath + "/skillDellast.txt";
						string text = ReadTXTFile(file).Trim();
						int num1 = int.Parse(text);
						WriteTXTFile(file, (num1 + 1) + "");
						UpdateSkillAnybox();
						UpdateSkillCoordinator();
						UpdateSkillDellast();
						UpdateSkillHeart();
						MessageBox("奖励吊臂");
					}

					if(rewardIndex == 8)
					{
						// Item 8 writes three files one after another before a single refresh of
						// the four counters. If a later file fails to parse, the increments
						// already written stay saved.
						string nFile = Application.persistentDataPath + "/reward/recharge_Rec_" + nowDate + ".txt";
						WriteTXTFile(nFile, "1");


						string file = Application.persistentDataPath + "/skillDellast.txt";
						string text = ReadTXTFile(file).Trim();
						int num1 = int.Parse(text);
						WriteTXTFile(file, (num1 + 1) + "");

						string file2 = Application.persistentDataPath + "/skillAnybox.txt";
						string text2 = ReadTXTFile(file2).Trim();
						int num2 = int.Parse(text2);
						WriteTXTFile(file2, (num2 + 1) + "");

						string file3 = Application.persistentDataPath + "/skillCoordinator.txt";
						string text3 = ReadTXTFile(file3).Trim();
						int num3 = int.Parse(text3);
						WriteTXTFile(file3, (num3 + 1) + "");


						UpdateSkillAnybox();
						UpdateSkillCoordinator();
						UpdateSkillDellast();
						UpdateSkillHeart();
						MessageBox("奖励吊臂 百货箱 坐标仪");
					}

					// The reward sound and the cursor reset happen only after a successful claim.
					// UpdateRewardStatus then redraws starting from item 1.
					audioSource1.clip = rewardClip;
					audioSource1.Play();
					rewardIndex = 1;

				}
            }

            // The reward panel is redrawn on each frame it is open, after any move or claim.
            UpdateRewardStatus();
            
        }
        else if (inSetting)
        {
            // Settings has two rows clamped to 1..2: row 1 is the music switch and row 2 is the
            // mute switch. UpdateSetting redraws after each move.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                settingContainerIndex --;
                if (settingContainerIndex < 1) settingContainerIndex = 1;
                UpdateSetting();
            }

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                settingContainerIndex ++;
                if (settingContainerIndex > 2) settingContainerIndex = 2;
                UpdateSetting();
            }

            // Escape or B resets the row to 1, calls ShowSetting (the same call the main menu uses
            // to open this panel), calls ResumeArmAsc and plays the close sound.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
            {
                settingContainerIndex = 1;
                ShowSetting();
                ResumeArmAsc();
				audioSource1.clip = windowCloseClip;
				audioSource1.Play();

            }

            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(LineFeedKey))
            {
                // Row 1 toggles music on audioSource2, and the switch dot's local x holds the
                // state. At -15, a press silences audioSource2, saves "off" to music.txt and
                // tweens the dot to 15; at 15 it does the reverse and saves "on". The tween moves
                // the dot over later frames, so the second check still sees the old x and does not
                // undo the first. If the dot is mid-tween at neither value, only the click plays.
                if (settingContainerIndex == 1)
                {
                    Transform t = settingContainer.transform.Find("BG/SettingBg/MusicOnOffBg/Dot"); ;
                    string file = Application.persistentDataPath + "/music.txt";
                    if (t.localPosition.x == -15)
                    {
                        audioSource2.volume = 0;
                        WriteTXTFile(file, "off");
                        iTween.MoveTo(t.gameObject, iTween.Hash("time", 0.3f, "x", 15, "islocal", true, "easeType",iTween.EaseType.spring));
                    }

                    if (t.localPosition.x == 15)
                    {
                        audioSource2.volume = 1;
                        WriteTXTFile(file, "on");
                        iTween.MoveTo(t.gameObject, iTween.Hash("time", 0.3f, "x", -15, "islocal", true, "easeType",iTween.EaseType.spring));
                    }
					audioSource1.clip = clickClip;
					audioSource1.Play();
                }

                // Row 2 uses the same dot pattern on AudioListener.volume, which silences all
                // audio, and stores the state in mute.txt.
                if (settingContainerIndex == 2)
                {
                    Transform t = settingContainer.transform.Find("BG/SettingBg/MuteOnOffBg/Dot");
                    string file = Application.persistentDataPath + "/mute.txt";
                    if (t.localPosition.x == -15)
                    {
                        AudioListener.volume = 0;
                        WriteTXTFile(file, "off");
                        iTween.MoveTo(t.gameObject, iTween.Hash("time", 0.3f, "x", 15, "islocal", true, "easeType",iTween.EaseType.spring));
                    }

                    if (t.localPosition.x == 15)
                    {
                        AudioListener.volume = 1;
                        WriteTXTFile(file, "on");
                        iTween.MoveTo(t.gameObject, iTween.Hash("time", 0.3f, "x", -15, "islocal", true, "easeType",iTween.EaseType.spring));
                    }
					audioSource1.clip = clickClip;
					audioSource1.Play();
                }
            }
        }
        else if (inShopStepRechargeSub)
        {
            // The recharge picker comes before the general shop branch, so it takes the keys while
            // inShop is also set. Confirm passes the selected slot's amount (1 gives "10", 2 "50",
            // 3 "100", 4 "300", 5 "500") and the device's unique identifier to ActionRecharge
            // through activity. No gold file changes here.
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey))
            {
				string devid = SystemInfo.deviceUniqueIdentifier;
                if(shopStepRechargeSubIndex == 1)
                {
                    //Call Android for ActionRecharge
					string[] args= new string[]{"10",devid};
                    // The string array is placed inside an object array, so it reaches Call as a
                    // single argument.
                    activity.Call("ActionRecharge", new object[]{args});

                }
                if(shopStepRechargeSubIndex == 2)
                {
                    //Call Android for ActionRecharge
					string[] args= new string[]{"50",devid};
                    activity.Call("ActionRecharge", new object[]{args});

                }
                if(shopStepRechargeSubIndex == 3)
                {
                    //Call Android for ActionRecharge
					string[] args= new string[]{"100",devid};
                    activity.Call("ActionRecharge", new object[]{args});

                }
                if(shopStepRechargeSubIndex == 4)
                {
                    //Call Android for ActionRecharge
					string[] args= new string[]{"300",devid};
					activity.Call("ActionRecharge", new object[]{args});

                }
                if(shopStepRechargeSubIndex == 5)
                {
                    //Call Android for ActionRecharge
					string[] args= new string[]{"500",devid};
					activity.Call("ActionRecharge", new object[]{args});

                }
            }

            // Escape or B returns to the shop root, not out of the shop, so inShop stays set.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
            {
                inShopStepRechargeSub = false;
                inShopStep0 = true;
                UpdateShopStatus();
				audioSource1.clip = windowCloseClip;
				audioSource1.Play();
            }

            // The five amount slots are clamped to 1..5, and each move plays the move sound and
            // redraws the shop.
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                shopStepRechargeSubIndex --;
                if (shopStepRechargeSubIndex < 1) shopStepRechargeSubIndex = 1;
				audioSource1.clip = moveClip;
				audioSource1.Play();
                UpdateShopStatus();

            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                shopStepRechargeSubIndex ++;
                if (shopStepRechargeSubIndex > 5) shopStepRechargeSubIndex = 5;
				audioSource1.clip = moveClip;
				audioSource1.Play();
                UpdateShopStatus();
            }
        }
        else if (inShop)
        {
            
            // From the shop root (inShopStep0), confirm opens a sub-screen chosen by
            // shopStep0Index: 1 is the recharge picker, 2 exchange, 3 skills and 4 packs. Each
            // starts at index 1.
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey))
            {
                if (inShopStep0)
                {
                    inShopStep0 = false;

                    if (shopStep0Index == 1)
                    {
                        shopStepRechargeSubIndex = 1;
                        inShopStepRechargeSub = true;
                    }

                    if (shopStep0Index == 2)
                    {
                        inShopStepExchange = true;
                        shopStepExchangeIndex = 1;
                    }

                    if (shopStep0Index == 3)
                    {
                        inShopStepSkill = true;
                        shopStepSkillIndex = 1;
                    }

                    if (shopStep0Index == 4)
                    {
                        inShopStepPack = true;
                        shopStepPackIndex = 1;
                    }
					
					audioSource1.clip = windowOpenClip;
					audioSource1.Play();
					
                    UpdateShopStatus();
                    
                }
                else if (inShopStepRecharge)
                {
                    if (shopStepRechargeIndex == 1)
                    {
                        inShopStepRecharge = false;
                        shopStepRechargeSubIndex = 1;
						inShopStepRechargeSub = true;
						
						audioSource1.clip = windowOpenClip;
						audioSource1.Play();
						
						UpdateShopStatus();
                        
                    }
                }
                else if (!inShopStepRechargeSub)
                {
                    // Skill purchases spend gold, and each adds 1: index 1 is a heart for 500, 2 a
                    // skillCoordinator for 200, 3 a skillDellast for 300 and 4 a skillAnybox for
                    // 200. With too little gold the error sound plays and return ends Update for
                    // this frame, so no marker is written and no label is refreshed. Example: 450
                    // gold for a heart plays the error, while 600 gold leaves 100 and adds one
                    // heart.
                    if (inShopStepSkill)
                    {
string file1 = Application.persistentDataPath + "/gold.txt";
string text1 = ReadTXTFile(file1).Trim();
int num1 = int.Parse(text1);

AudioClip clip = (AudioClip)Resources.Load("Sound/error");

                        if (shopStepSkillIndex == 1)
                        {
if(num1 < 500)
{
audioSource1.clip = clip;
audioSource1.Play();
return;
}

WriteTXTFile(file1, (num1 - 500) + "");

string file = Application.persistentDataPath + "/skillHeart.txt";
// The skill file is parsed without Trim, unlike the gold file. int.Parse accepts leading and
// trailing whitespace, including line breaks.
string text = ReadTXTFile(file);
int num = int.Parse(text);
WriteTXTFile(file, (num + 1) + "");

audioSource1.clip = buyClip;
audioSource1.Play();

                        }
                        
                        if (shopStepSkillIndex == 2)
                        {
if(num1 < 200)
{
audioSource1.clip = clip;
audioSource1.Play();
return;
}

WriteTXTFile(file1, (num1 - 200) + "");

string file = Application.persistentDataPath + "/skillCoordinator.txt";
string text = ReadTXTFile(file);
int num = int.Parse(text);
WriteTXTFile(file, (num + 1) + "");

audioSource1.clip = buyClip;
audioSource1.Play();
                        }
                        
                        if (shopStepSkillIndex == 3)
                        {
if(num1 < 300)
{
audioSource1.clip = clip;
audioSource1.Play();
return;
}

WriteTXTFile(file1, (num1 - 300) + "");

string file = Application.persistentDataPath + "/skillDellast.txt";
string text = ReadTXTFile(file);
int num = int.Parse(text);
WriteTXTFile(file, (num + 1) + "");

audioSource1.clip = buyClip;
audioSource1.Play();
                        }
                        
                        if (shopStepSkillIndex == 4)
                        {
if(num1 < 200)
{
audioSource1.clip = clip;
audioSource1.Play();
return;
}

WriteTXTFile(file1, (num1 - 200) + "");

string file = Application.persistentDataPath + "/skillAnybox.txt";
string text = ReadTXTFile(file);
int num = int.Parse(text);
WriteTXTFile(file, (num + 1) + "");

audioSource1.clip = buyClip;
audioSource1.Play();
                        }

                        // After a successful purchase, buySkill_<nowDate>.txt is written. It
                        // shares its name stem with the buySkill_Rec_ marker that reward item 7
                        // writes.
                        string nFile = Application.persistentDataPath + "/reward/buySkill_" + nowDate + ".txt";
                        WriteTXTFile(nFile, "1");

                        UpdateGoldLabel();
						UpdatePBLabel();
						UpdateSkillAnybox();
						UpdateSkillCoordinator();
						UpdateSkillDellast();
						UpdateSkillHeart();

                    }
                    else if (inShopStepPack)
                    {
// Packs work the same way but add 5 units per purchase: hearts for 2000 gold, skillCoordinator for
// 800, skillDellast for 1200 and skillAnybox for 800. Packs also write the buySkill_ marker.
string file1 = Application.persistentDataPath + "/gold.txt";
string text1 = ReadTXTFile(file1).Trim();
int num1 = int.Parse(text1);

AudioClip clip = (AudioClip)Resources.Load("Sound/error");

                        if (shopStepPackIndex == 1)
                        {
if(num1 < 2000)
{
audioSource1.clip = clip;
audioSource1.Play();
return;
}

WriteTXTFile(file1, (num1 - 2000) + "");

string file = Application.persistentDataPath + "/skillHeart.txt";
string text = ReadTXTFile(file);
int num = int.Parse(text);
WriteTXTFile(file, (num + 5) + "");

audioSource1.clip = buyClip;
audioSource1.Play();
                        }
                        
                        if (shopStepPackIndex == 2)
                        {
if(num1 < 800)
{
audioSource1.clip = clip;
audioSource1.Play();
return;
}

WriteTXTFile(file1, (num1 - 800) + "");

string file = Application.persistentDataPath + "/skillCoordinator.txt";
string text = ReadTXTFile(file);
int num = int.Parse(text);
WriteTXTFile(file, (num + 5) + "");

audioSource1.clip = buyClip;
audioSource1.Play();
                        }
                        
                        if (shopStepPackIndex == 3)
                        {
if(num1 < 1200)
{
audioSource1.clip = clip;
audioSource1.Play();
return;
}

WriteTXTFile(file1, (num1 - 1200) + "");

string file = Application.persistentDataPath + "/skillDellast.txt";
string text = ReadTXTFile(file);
int num = int.Parse(text);
WriteTXTFile(file, (num + 5) + "");

audioSource1.clip = buyClip;
audioSource1.Play();
                        }
                        
                        if (shopStepPackIndex == 4)
                        {
if(num1 < 800)
{
audioSource1.clip = clip;
audioSource1.Play();
return;
}

WriteTXTFile(file1, (num1 - 800) + "");

string file = Application.persistentDataPath + "/skillAnybox.txt";
string text = ReadTXTFile(file);
int num = int.Parse(text);
WriteTXTFile(file, (num + 5) + "");

audioSource1.clip = buyClip;
audioSource1.Play();
                        }

                        string nFile = Application.persistentDataPath + "/reward/buySkill_" + nowDate + ".txt";
                        WriteTXTFile(nFile, "1");

                        UpdateGoldLabel();
						UpdatePBLabel();
						UpdateSkillAnybox();
						UpdateSkillCoordinator();
						UpdateSkillDellast();
						UpdateSkillHeart();

                    }
                    else if (inShopStepExchange)
                    {

// Exchange turns pandoeb into gold at rising rates: 1 gives 1000, 3 give 3090, 5 give 5250, 10
// give 11000 and 15 give 17250. A shortfall only plays the error sound, with no return, so the
// rest of the frame still runs. Both files are written only after the balance check passes.
string file1 = Application.persistentDataPath + "/gold.txt";
string text1 = ReadTXTFile(file1).Trim();
int num1 = int.Parse(text1);

string file2 = Application.persistentDataPath + "/pandoeb.txt";
string text2 = ReadTXTFile(file2).Trim();
int num2 = int.Parse(text2);

AudioClip clip = (AudioClip)Resources.Load("Sound/error");

if(shopStepExchangeIndex == 1)
{
if(num2 < 1)
{
audioSource1.clip = clip;
audioSource1.Play();
}
else
{
WriteTXTFile(file1, (num1 + 1000) + "");
WriteTXTFile(file2, (num2 - 1) + "");
audioSource1.clip = buyClip;
audioSource1.Play();
UpdateGoldLabel();
UpdatePBLabel();
}
}
else if(shopStepExchangeIndex == 2)
{
if(num2 < 3)
{
audioSource1.clip = clip;
audioSource1.Play();
}
else
{
WriteTXTFile(file1, (num1 + 3090) + "");
WriteTXTFile(file2, (num2 - 3) + "");
audioSource1.clip = buyClip;
audioSource1.Play();
UpdateGoldLabel();
UpdatePBLabel();
}
}
else if(shopStepExchangeIndex == 3)
{
if(num2 < 5)
{
audioSource1.clip = clip;
audioSource1.Play();
}
else
{
WriteTXTFile(file1, (num1 + 5250) + "");
WriteTXTFile(file2, (num2 - 5) + "");
audioSource1.clip = buyClip;
audioSource1.Play();
UpdateGoldLabel();
UpdatePBLabel();
}
}
else if(shopStepExchangeIndex == 4)
{
if(num2 < 10)
{
audioSource1.clip = clip;
audioSource1.Play();
}
else
{
WriteTXTFile(file1, (num1 + 11000) + "");
WriteTXTFile(file2, (num2 - 10) + "");
audioSource1.clip = buyClip;
audioSource1.Play();
UpdateGoldLabel();
UpdatePBLabel();
}
}
else if(shopStepExchangeIndex == 5)
{
if(num2 < 15)
{
audioSource1.clip = clip;
audioSource1.Play();
}
else
{
WriteTXTFile(file1, (num1 + 17250) + "");
WriteTXTFile(file2, (num2 - 15) + "");
audioSource1.clip = buyClip;
audioSource1.Play();
UpdateGoldLabel();
UpdatePBLabel();
}
}

                    }
                }
            }

            // From the root, Escape or B closes the shop and resets its indices. From a sub-screen
            // it clears all four sub-screen flags and returns to the root. Both paths call
            // ResumeArmAsc.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
            {
                if (inShopStep0)
                {
                    inShop = false;
                    inShopStep0 = false;
                    shopContainerIndex = 0;
                    shopStep0Index = 1;
                    UpdateShopStatus();
                    ResumeArmAsc();

					audioSource1.clip = windowCloseClip;
					audioSource1.Play();

                }
                else if (inShopStepRecharge || inShopStepExchange || inShopStepSkill || inShopStepPack)
                {
                    inShopStepRecharge = false;
                    inShopStepExchange = false;
                    inShopStepSkill = false;
                    inShopStepPack = false;
                    inShopStep0 = true;
                    UpdateShopStatus();
                    ResumeArmAsc();

					audioSource1.clip = windowCloseClip;
					audioSource1.Play();

                }
            }

            // Each sub-screen moves its own index with Left and Right and clamps it: recharge
            // 1..4, exchange 1..5, skills 1..4, packs 1..4 and root 1..4. These checks run after
            // confirm, so a sub-screen opened by this frame's confirm can already take this
            // frame's arrow keys.
            if (inShopStepRecharge)
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    shopStepRechargeIndex --;
                    if (shopStepRechargeIndex < 1) shopStepRechargeIndex = 1;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }

                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    shopStepRechargeIndex ++;
                    if (shopStepRechargeIndex > 4) shopStepRechargeIndex = 4;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }
               
            }

            if (inShopStepExchange)
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    shopStepExchangeIndex --;
                    if (shopStepExchangeIndex < 1) shopStepExchangeIndex = 1;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }

                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    shopStepExchangeIndex ++;
                    if (shopStepExchangeIndex > 5) shopStepExchangeIndex = 5;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }
               
            }

           
            if (inShopStepSkill)
            {
                
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    shopStepSkillIndex --;
                    if (shopStepSkillIndex < 1) shopStepSkillIndex = 1;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }

                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    shopStepSkillIndex ++;
                    if (shopStepSkillIndex > 4) shopStepSkillIndex = 4;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }

            }

            if (inShopStepPack)
            {

                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    shopStepPackIndex --;
                    if (shopStepPackIndex < 1) shopStepPackIndex = 1;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }

                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    shopStepPackIndex ++;
                    if (shopStepPackIndex > 4) shopStepPackIndex = 4;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }
               

            }

            if (inShopStep0)
            {
                
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    shopStep0Index --;
                    if (shopStep0Index < 1) shopStep0Index = 1;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }

                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    shopStep0Index ++;
                    if (shopStep0Index > 4) shopStep0Index = 4;
					audioSource1.clip = moveClip;
					audioSource1.Play();
                    UpdateShopStatus();
                }

            }
        }
        else if (inMainMenu)
        {
            // Escape, B or the Menu key call ShowMainMenu, the same call that opens the menu from
            // free play, and no other menu keys are read that frame.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.Menu))
            {
                ShowMainMenu();
            }
            else
            {
        
        // Menu items 0..6 wrap. Left raises the index and Right lowers it, so Left at 6 goes to 0
        // and Right at 0 goes to 6.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            inMainMenuIndex ++;
            if (inMainMenuIndex > 6) inMainMenuIndex = 0;
			audioSource1.clip = moveClip;
			audioSource1.Play();
            UpdateMainMenuStatus();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            inMainMenuIndex --;
            if (inMainMenuIndex < 0) inMainMenuIndex = 6;
			audioSource1.clip = moveClip;
			audioSource1.Play();
            UpdateMainMenuStatus();
        }

        // Menu actions by index: 0 is the manual, 1 quits on MainScene or restarts on GameScene, 2
        // restarts outside MainScene, 3 settings, 4 shop, 5 rewards and 6 user info. A restart
        // clears balanceResult, calls RestartGame2 and ShowMainMenu, then returns from Update.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(LineFeedKey))
        {
            if (inMainMenuIndex == 0)
            {
                ShowMan();
            }

            if (inMainMenuIndex == 1)
            {
                // currentStep holds the scene name as a string. For any other value, item 1 does
                // nothing.
                if (currentStep == "MainScene")
                {
                    Application.Quit();
                }
                else if (currentStep == "GameScene")
                {
                    balanceResult = 0;
                    RestartGame2();
                    ShowMainMenu();
                    return;
                }
            }

            if (inMainMenuIndex == 2)
            {
                if (currentStep != "MainScene")
                {
                    balanceResult = 0;
                    RestartGame2();
                    ShowMainMenu();
                    return;
                }
            }

            if (inMainMenuIndex == 3)
            {
                //Show Setting
                settingContainerIndex = 1;
                ShowSetting();
				audioSource1.clip = windowOpenClip;
				audioSource1.Play();
                
            }

            if (inMainMenuIndex == 4)
            {
                shopStep0Index = 1;
                ShowShop();
				audioSource1.clip = windowOpenClip;
				audioSource1.Play();
                
            }

            if (inMainMenuIndex == 5)
            {
                //Show RewardWindow
                rewardIndex = 1;
                ShowRewardContainer();
				audioSource1.clip = windowOpenClip;
				audioSource1.Play();
            }

            if (inMainMenuIndex == 6)
            {
                userInfoContainerIndex = 1;
                ShowUserInfoContainer();
				audioSource1.clip = windowOpenClip;
				audioSource1.Play();
            }
        }
            }
        }
        else if (inConfirmExit)
        {
            // On exit confirmation, confirm calls Application.Quit, which does not stop the code
            // that follows, so the dialog is still hidden and the arm tween resumed. In the Unity
            // editor, Quit is ignored and play continues.
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(LineFeedKey))
            {
                Debug.Log("EXIT!!!!");
                Application.Quit();
                UISprite sprite = (UISprite)GameObject.Find("ConfirmExit").GetComponent(typeof(UISprite));
                sprite.alpha = 0;
                inConfirmExit = false;
                ResumeArmAsc();
            }
            else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
            {
                UISprite sprite = (UISprite)GameObject.Find("ConfirmExit").GetComponent(typeof(UISprite));
                sprite.alpha = 0;
                inConfirmExit = false;
                ResumeArmAsc();
            }
        }
        else
        {

            // In free play with no dialog open, Escape or B shows the exit confirmation and pauses
            // the armASC tween. Nothing else runs that frame, recording included, and ResumeArmAsc
            // in the exit branch undoes the pause.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.B))
            {
                UISprite sprite = (UISprite)GameObject.Find("ConfirmExit").GetComponent(typeof(UISprite));
                sprite.alpha = 1;
                inConfirmExit = true;
                iTween.Pause(armASC);
            }
            else
            {
        
        // Menu or M opens the main menu but does not end the frame, so the canControl keys,
        // playback and recording still run.
        if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.M))
        {
            ShowMainMenu();
        }
        
        // canControl gates the scene shortcuts. On MainScene, confirm starts the game, Up opens
        // the menu straight into user info (item 6), Left into the shop (item 4), Right into
        // rewards (item 5), and Down quits.
        if(canControl)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(LineFeedKey))
            {
                if (currentStep == "MainScene")
                {
                    GameStart();
                }
            }

            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (currentStep == "MainScene")
                {
                    ShowMainMenu();
                    inMainMenuIndex = 6;
                    // The index is set before UpdateMainMenuStatus, so the highlighted item
                    // matches the panel that opens.
                    UpdateMainMenuStatus();
                    ShowUserInfoContainer();
                }
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (currentStep == "MainScene")
                {
                    ShowMainMenu();
                    inMainMenuIndex = 4;
                    UpdateMainMenuStatus();
                    ShowShop();
                }
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (currentStep == "MainScene")
                {
                    ShowMainMenu();
                    inMainMenuIndex = 5;
                    UpdateMainMenuStatus();
                    ShowRewardContainer();
                }
            }

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (currentStep == "MainScene")
                {
                    Application.Quit();
                }
            }

        }

        // This is rewind playback. The isRecord block pushes samples in time order, so popping
        // from the end replays them backwards. While more than one arm sample remains, each frame
        // pops one arm pose, one hand sprite name and one pose for each tracked box.
        if(isPlayRecord)
        {
            GameObject box = GameObject.Find("ArmASC");
            // pIndex 0 means only the oldest arm sample is left. That sample is not applied, and
            // playback ends here. An empty list gives -1, which skips both the end step and the
            // arm pop.
            int pIndex = pArm.length - 1;
            if(pIndex == 0)
            {
                // At the end of rewind, audioSource3 stops and the boxes are rejoined. For k from
                // 0 to 6, while lastBoxIndex - k is above 0, recordObject(k+1) gets a new
                // ConfigurableJoint to recordObject(k+2) and becomes a physics body under gravity.
                // recordObject7 has no partner, so it never gets a joint.
                isPlayRecord = false;
                audioSource3.Stop();
                GameObject nextBox = null;
                for(int k = 0; k < 7; k++)
                {
                    // Example: lastBoxIndex 2 runs k = 0 and k = 1, joining recordObject1 to
                    // recordObject2 and, if recordObject3 is not null, recordObject2 to
                    // recordObject3. At k = 2 the index is 0, and the loop stops.
                    int nextBoxIndex = lastBoxIndex - k;
                    if(nextBoxIndex <= 0){
                        break;
                    }
                    GameObject mBox = GameObject.Find("box__" + nextBoxIndex);
                    GameObject mBox2 = GameObject.Find("box__" + (nextBoxIndex - 1));

                    if(k == 0)
                    {
                        mBox = recordObject1;
                        mBox2 = recordObject2;
                    }

                    if(k == 1)
                    {
                        mBox = recordObject2;
                        mBox2 = recordObject3;
                    }

                    if(k == 2)
                    {
                        mBox = recordObject3;
                        mBox2 = recordObject4;
                    }

                    if(k == 3)
                    {
                        mBox = recordObject4;
                        mBox2 = recordObject5;
                    }

                    if(k == 4)
                    {
                        mBox = recordObject5;
                        mBox2 = recordObject6;
                    }

                    if(k == 5)
                    {
                        mBox = recordObject6;
                        mBox2 = recordObject7;
                    }

                    if(k == 6)
                    {
                        mBox = recordObject7;
                    }

                    if(mBox2 != null)
                    {
                        ConfigurableJoint mJ = null;

                        // Any joint already on the box is destroyed before the new one is added,
                        // so each rebuild leaves one fresh joint to the partner box.
                        mJ = mBox.GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;
                        if(mJ != null) Destroy(mJ);

                        mJ = (ConfigurableJoint)mBox.AddComponent(typeof(ConfigurableJoint));
                        mJ.connectedBody = mBox2.rigidbody;
                        mJ.enableCollision = true;
                        mJ.xMotion = ConfigurableJointMotion.Locked;
                        mJ.yMotion = ConfigurableJointMotion.Locked;
                        mJ.zMotion = ConfigurableJointMotion.Locked;
                        mJ.angularXMotion = ConfigurableJointMotion.Locked;
                        mJ.angularYMotion = ConfigurableJointMotion.Locked;
                        mJ.angularZMotion = ConfigurableJointMotion.Locked;
                        // All six motions are locked, and projection with distance and angle 0
                        // pulls the box back whenever the solver lets it drift, so each pair stays
                        // rigid.
                        mJ.projectionMode = JointProjectionMode.PositionAndRotation;
                        mJ.projectionDistance = 0;
                        mJ.projectionAngle = 0;

                        // Z position and X and Y rotation are frozen, so the box moves only in the
                        // XY plane and turns only around Z.
                        mBox.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                        mBox.rigidbody.isKinematic = false;
                        mBox.rigidbody.useGravity = true;
                    }

                    // nextBox ends up as the partner from the last pass of the loop, or the box
                    // itself when it has no partner. After the loop it is made kinematic, which
                    // anchors that end of the rebuilt chain.
                    if(nextBoxIndex > 0)
                    {
                        nextBox = mBox2;
                        if (nextBox == null) nextBox = mBox;
                    }
                }
                nextBox.rigidbody.isKinematic = true;
                // lastBox is deactivated and destroyed, then CreateFirstBox is called. return
                // skips the rest of this frame.
                lastBox.active = false;
                Destroy(lastBox);
                CreateFirstBox();
                return;
            }

            if(pIndex >= 0)
            {
                // Each stored entry is a UnityScript Array holding [Vector3 position, Quaternion
                // rotation]. pop removes the entry that was just read.
                Array pArray = (Array)pArm[(pIndex)];
                pArm.pop();

                Vector3 p1 = (Vector3)pArray[0];
                Quaternion p2 = (Quaternion)pArray[1];
                box.transform.position = p1;
                box.transform.rotation = p2;
            }

            // Hand samples are popped separately from arm samples. Both are pushed together during
            // recording, so their counts match if recording ran uninterrupted.
            int pIndex2 = pHand.length - 1;
            if(pIndex2 >= 0)
            {
                Array pHandInfo = (Array)pHand[(pIndex2)];
                pHand.pop();
                string imgName = (string)pHandInfo[0];
                handASCSprite.spriteName = imgName;
            }
            
            // Box j (0..6) maps to recordObject(j+1) and its history p0(j+1). During rewind, each
            // existing box is frozen, kinematic and without gravity, so physics does not fight the
            // poses taken from its history. A box whose history is already empty keeps its last
            // pose.
            for(int j = 0; j < 7; j ++)
            {
                int pBoxIndex = lastBoxIndex - j;
                if(pBoxIndex <= 0)
                {
                    break;
                }
                GameObject pBox = GameObject.Find("box__" + pBoxIndex);
                
                if(j == 0) pBox = recordObject1;
                if(j == 1) pBox = recordObject2;
                if(j == 2) pBox = recordObject3;
                if(j == 3) pBox = recordObject4;
                if(j == 4) pBox = recordObject5;
                if(j == 5) pBox = recordObject6;
                if(j == 6) pBox = recordObject7;

                if(pBox != null)
                {
                    Array pBoxArray = null;

                    pBox.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                    pBox.rigidbody.isKinematic = true;
                    pBox.rigidbody.useGravity = false;

                    if(j == 0) pBoxArray = p01;
                    if(j == 1) pBoxArray = p02;
                    if(j == 2) pBoxArray = p03;
                    if(j == 3) pBoxArray = p04;
                    if(j == 4) pBoxArray = p05;
                    if(j == 5) pBoxArray = p06;
                    if(j == 6) pBoxArray = p07;

                    int pBoxPIndex = pBoxArray.length - 1;
                    if(pBoxPIndex >= 0)
                    {
                        Array mBoxPos = (Array)pBoxArray[(pBoxPIndex)];
                        pBoxArray.pop();

                        Vector3 boxP1 = (Vector3)mBoxPos[0];
                        Quaternion boxP2 = (Quaternion)mBoxPos[1];
                        pBox.transform.position = boxP1;
                        pBox.transform.rotation = boxP2;
                    }
                }
            }
        }

		// Recording samples every third frame: recordFrame counts 1, 2, 3 and resets to 0 on the
		// third. The arm pose, the hand sprite name and the pose of each non-null recordObject are
		// pushed, so a box that was null at some samples has fewer entries than the arm and runs
		// out earlier during rewind.
		if (isRecord)
        {
            recordFrame ++;
            if(recordFrame == 3)
            {    
                Vector3 vp1 = armASC.transform.position;
                Quaternion vp2 = armASC.transform.rotation;

                Array varray = new Array();
                varray.push(vp1, vp2);
                pArm.push(varray);


                Array varray2 = new Array();
                varray2.push(handASCSprite.spriteName);
                pHand.push(varray2);

                if(recordObject1 != null)
                {
                    Vector3 t1 = recordObject1.transform.position;
                    Quaternion t2 = recordObject1.transform.rotation;
                    Array vObject1 = new Array();
                    vObject1.push(t1, t2);
                    p01.push(vObject1);
                }

                if(recordObject2 != null)
                {
                    Vector3 t1 = recordObject2.transform.position;
                    Quaternion t2 = recordObject2.transform.rotation;
                    Array vObject1 = new Array();
                    vObject1.push(t1, t2);
                    p02.push(vObject1);
                }

                if(recordObject3 != null)
                {
                    Vector3 t1 = recordObject3.transform.position;
                    Quaternion t2 = recordObject3.transform.rotation;
                    Array vObject1 = new Array();
                    vObject1.push(t1, t2);
                    p03.push(vObject1);
                }

                if(recordObject4 != null)
                {
                    Vector3 t1 = recordObject4.transform.position;
                    Quaternion t2 = recordObject4.transform.rotation;
                    Array vObject1 = new Array();
                    vObject1.push(t1, t2);
                    p04.push(vObject1);
                }

                if(recordObject5 != null)
                {
                    Vector3 t1 = recordObject5.transform.position;
                    Quaternion t2 = recordObject5.transform.rotation;
                    Array vObject1 = new Array();
                    vObject1.push(t1, t2);
                    p05.push(vObject1);
                }

                if(recordObject6 != null)
                {
                    Vector3 t1 = recordObject6.transform.position;
                    Quaternion t2 = recordObject6.transform.rotation;
                    Array vObject1 = new Array();
                    vObject1.push(t1, t2);
                    p06.push(vObject1);
                }

                if(recordObject7 != null)
                {
                    Vector3 t1 = recordObject7.transform.position;
                    Quaternion t2 = recordObject7.transform.rotation;
                    Array vObject1 = new Array();
                    vObject1.push(t1, t2);
                    p07.push(vObject1);
                }
                recordFrame = 0;
            }
        }

            }
        }

    }
}
