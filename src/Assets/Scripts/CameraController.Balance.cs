/*
 * Runs the end-of-round sequence. GameOver schedules PopupTimer after a delay that depends on
 * lastBoxIndex. PopupTimer shows the game-over container, restarts the timer animation and invokes
 * Balance 3.5 seconds later. Balance compares the round's score and gold labels with records kept
 * in text files under persistentDataPath, updates those files and the running gold total, and
 * fills the result labels. It then picks the success or fail logo and restarts the game, while the
 * remaining methods copy single saved files into HUD labels.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class CameraController  : MonoBehaviour
{
	public virtual  void  PopupTimer ()
	{
		// Balance does nothing unless this flag is true, so it ties the delayed Balance call to
		// this popup.
		inGameOver = true;
		(gameOverContainer.GetComponent(typeof(UIWidget)) as UIWidget).alpha = 1;
		
		// The Timer's sprite animation component is replaced with a new one set to play once at 11
		// frames per second.
		GameObject obj = GameObject.Find("Timer");
		UISpriteAnimation animation = obj.GetComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;

		if (animation != null)
			Object.Destroy(animation);
				
		animation = obj.AddComponent(typeof(UISpriteAnimation)) as UISpriteAnimation;
		animation.framesPerSecond = 11;
		animation.loop = false;
		
		Invoke("Balance", 3.5f);
			
	}
	
	public virtual  void  Balance ()
	{
		// Clearing the flag first means a second Balance call for the same popup falls through
		// without saving or restarting.
		if (inGameOver)
		{
			inGameOver =false;
			(gameOverContainer.GetComponent(typeof(UIWidget)) as UIWidget).alpha = 0;
			string mPath = Application.persistentDataPath +"/hScore.txt";
			string hScore = ReadTXTFile(mPath).Trim();
			
			// The texts are compared as integers, so a score of 120 beats a stored 95 even though
			// "120" sorts before "95" as text. A beaten record is written back and marks the round
			// a success.
			if ((UnityBuiltins.parseInt ((getScoreLabel.GetComponent(typeof(UILabel)) as UILabel).text.Trim())
				> UnityBuiltins.parseInt (hScore.Trim())))
			{
				balanceResult =1;
				WriteTXTFile(mPath, (getScoreLabel.GetComponent(typeof(UILabel)) as UILabel).text.Trim());
			}
		
			getScore = UnityBuiltins.parseInt ((getScoreLabel.GetComponent(typeof(UILabel)) as UILabel).text.Trim());
			mPath = Application.persistentDataPath +"/hGold.txt";
			string hGold = ReadTXTFile(mPath).Trim();
			
			// The gold record works the same way, and beating either record alone is enough for
			// balanceResult 1.
			if ((UnityBuiltins.parseInt ((getGoldLabel.GetComponent(typeof(UILabel)) as UILabel).text.Trim())
				> UnityBuiltins.parseInt (hGold.Trim())))
			{
				balanceResult =1;
				WriteTXTFile(mPath, (getGoldLabel.GetComponent(typeof(UILabel)) as UILabel).text.Trim());
			}
			
			getGold = UnityBuiltins.parseInt ((getGoldLabel.GetComponent(typeof(UILabel)) as UILabel).text.Trim());
			
			// gold.txt holds the running total, and this round's gold is added to it: a stored 300
			// plus 40 earned writes 340.
			mPath = Application.persistentDataPath +"/gold.txt";
			string cStr = ReadTXTFile(mPath).Trim();
			
			int gold = UnityBuiltins.parseInt (cStr) +getGold;
			WriteTXTFile(mPath, gold+"" );
			
			
			// UI.
			UILabel failScoreLabel = GameObject.Find("FailGetStarLabel").GetComponent(typeof(UILabel)) as UILabel;
			UILabel failGoldLabel = GameObject.Find("FailGetGoldLabel").GetComponent(typeof(UILabel)) as UILabel;
			
			// The fail and success panels get the same numbers, so whichever panel shows carries
			// this round's totals.
			failScoreLabel.text = getScore+"";
			failGoldLabel.text = getGold+"";
			
			UILabel successScoreLabel = GameObject.Find("SuccessGetStarLabel").GetComponent(typeof(UILabel)) as UILabel;
			UILabel successGoldLabel = GameObject.Find("SuccessGetGoldLabel").GetComponent(typeof(UILabel)) as UILabel;
			
			successScoreLabel.text = getScore+"";
			successGoldLabel.text = getGold+"";
			

			float posX;
			GameObject obj;
			int count;
			
			// balanceResult is 1 here only through the record checks above or an earlier value;
			// otherwise the round is marked 2 and the fail logo shown.
			if (balanceResult ==1)
			{
				logoSuccessSprite.alpha = 1;
				logoSprite.alpha = 0;
				logoFailSprite.alpha = 0;
				
				
				
				obj = GameObject.Find("SuccessNumberContainer");
				count = 0;
				
				
				// Counts the three fully opaque digit sprites and shifts the container 37.5 units
				// left for each one that isn't: 3 visible gives x 0, 2 gives -37.5 and 1 gives
				// -75. With none visible the position is left as it was.
				if ((GameObject.Find("SuccessFlowNumber000").GetComponent(typeof(UISprite)) as UISprite).alpha == 1)
					count++;
				
				if ((GameObject.Find("SuccessFlowNumber00").GetComponent(typeof(UISprite)) as UISprite).alpha == 1)
					count++;
				
				if ((GameObject.Find("SuccessFlowNumber0").GetComponent(typeof(UISprite)) as UISprite).alpha == 1)
					count++;
				
				if (count == 3)
				{
					posX = 0;
					obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
				}
				
				if (count == 2)
				{
					posX = -75f/2;
					obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
				}
				
				if (count == 1)
				{
					posX = -(75);
					obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
				}
					
			}
			else
			{
				balanceResult = 2;
				logoSuccessSprite.alpha = 0;
				logoSprite.alpha = 0;
				logoFailSprite.alpha = 1;
				
				obj = GameObject.Find("FailNumberContainer");
				count = 0;
				
				// The same centring rule as the success panel, applied to the fail digits.
				if ((GameObject.Find("FailFlowNumber000").GetComponent(typeof(UISprite)) as UISprite).alpha == 1)
					count++;
				
				if ((GameObject.Find("FailFlowNumber00").GetComponent(typeof(UISprite)) as UISprite).alpha == 1)
					count++;
				
				if ((GameObject.Find("FailFlowNumber0").GetComponent(typeof(UISprite)) as UISprite).alpha == 1)
					count++;
				
				if (count == 3)
				{
					posX = 0;
					obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
				}
				
				if (count == 2)
				{
					posX = -75f/2;
					obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
				}
				
				if (count == 1)
				{
					posX = -(75);
					obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
				}
			}
			
			
			
			// Integer division awards 10 gold per full 50 points: a score of 137 gives 137/50 = 2,
			// times 10 = 20, and scores below 50 give nothing.
			int giveGold = getScore/50*10;
			
			// mPath still points at gold.txt, so this replaces the total written above with gold
			// plus the bonus, e.g. 340 + 20 = 360.
			WriteTXTFile(mPath, (gold + giveGold)+ "" );
			
			// The labels are refreshed after the final write, so they show the total including the
			// bonus.
			UpdateGoldLabel();
			UpdatePBLabel();
			
			RestartGame();
		}
	}
	
	/// <summary>
	/// Each of these label methods reads one saved file, trims it and shows the text as it is,
	/// without parsing it as a number.
	/// </summary>
	public virtual  void  UpdateHScoreLabel ()
	{
		string mPath = Application.persistentDataPath +"/hScore.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel scoreLab = GameObject.Find("ScoreLabel").GetComponent(typeof(UILabel)) as UILabel;
		scoreLab.text = ""+cStr ;
	}
	
	public virtual  void  UpdateHFlowLabel ()
	{
		string mPath = Application.persistentDataPath +"/flow.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel flowLab = GameObject.Find("FlowLabel").GetComponent(typeof(UILabel)) as UILabel;
		flowLab.text = ""+cStr ;
	}
	
	public virtual  void  UpdateRoundLabel ()
	{
		string mPath = Application.persistentDataPath +"/round.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel roundLab = GameObject.Find("RoundLabel").GetComponent(typeof(UILabel)) as UILabel;
		roundLab.text = ""+cStr ;
	}
	
	/// <summary>
	/// Gold appears in two places, the user info group and the user info container, and both are
	/// set from the same file text.
	/// </summary>
	public virtual  void  UpdateGoldLabel ()
	{
		string mPath = Application.persistentDataPath +"/gold.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel userInfoGold = userInfoGroup.transform.Find("UserInfo/GoldLabel").gameObject.GetComponent(typeof(UILabel)) as UILabel;
		userInfoGold.text = cStr;
		
		UILabel userInfoContainerGold = userInfoContainer.transform.Find("BG/GoldNumLabel").gameObject.GetComponent(typeof(UILabel)) as UILabel;
		userInfoContainerGold.text = cStr;
	}
	
	public virtual  void  UpdatePBLabel ()
	{
		string mPath = Application.persistentDataPath +"/pandoeb.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel userInfoPb = userInfoGroup.transform.Find("UserInfo/PBLabel").gameObject.GetComponent(typeof(UILabel)) as UILabel;
		userInfoPb.text = cStr;
		
		UILabel userInfoContainerPb = userInfoContainer.transform.Find("BG/PanNumLabel").gameObject.GetComponent(typeof(UILabel)) as UILabel;
		userInfoContainerPb.text = cStr;
		
	}
	
	/// <summary>
	/// The skill counters follow one pattern: each file's text goes to the Label child of its
	/// matching entry under rightContainer.
	/// </summary>
	public virtual  void  UpdateSkillAnybox ()
	{
		string mPath = Application.persistentDataPath +"/skillAnybox.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel rightAnyBox = rightContainer.transform.Find("RightAnybox/Label").gameObject.GetComponent(typeof(UILabel)) as UILabel;
		rightAnyBox.text = cStr;
	}
	
	
	public virtual  void  UpdateSkillCoordinator ()
	{
		string mPath = Application.persistentDataPath +"/skillCoordinator.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel rightCoordinator = rightContainer.transform.Find("RightCoordinator/Label").gameObject.GetComponent(typeof(UILabel)) as UILabel;
		rightCoordinator.text = cStr;
	}
	
	public virtual  void  UpdateSkillDellast ()
	{
		string mPath = Application.persistentDataPath +"/skillDellast.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel rightDellast = rightContainer.transform.Find("RightDellast/Label").gameObject.GetComponent(typeof(UILabel)) as UILabel;
		rightDellast.text = cStr;
	}
	
	public virtual  void  UpdateSkillHeart ()
	{
		string mPath = Application.persistentDataPath +"/skillHeart.txt";
		string cStr = ReadTXTFile(mPath).Trim();
		UILabel rightHeart = rightContainer.transform.Find("RightHeart/Label").gameObject.GetComponent(typeof(UILabel)) as UILabel;
		rightHeart.text = cStr;
	}
	
	public virtual  void  GameOver ( GameObject obj  )
	{
		// previousHeight changes only when a box has been dropped; otherwise it keeps its earlier
		// value.
		if (lastDropBox!=null)
			previousHeight = lastDropBox.transform.localPosition.y;

		iTween.Stop(armASC);
		
		// Fewer than five boxes gives a 1.0 second wait before PopupTimer, and five or more gives
		// 2.2 seconds; Balance follows 3.5 seconds after that either way.
		if (lastBoxIndex < 5)
			Invoke("PopupTimer", 1.0f);	 
		else
			Invoke("PopupTimer", 2.2f);	 
	}
}
