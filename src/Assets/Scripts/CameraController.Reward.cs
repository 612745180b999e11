public partial class CameraController : UnityEngine.MonoBehaviour
{
	public virtual void ShowRewardContainer()
	{
		rewardIndex = 1;
		System.DateTime dt = nowTime;
		string path = UnityEngine.Application.persistentDataPath + "/reward/login_" + nowDate + ".txt";
		double unixTime = dateToUnixTime( dt );
		int missLogin = 7;
		for (int i = 1; i < 7; i++)
		{
			string tempPath = UnityEngine.Application.persistentDataPath + "/reward/login_" + unixTimeToDate( unixTime - 86400 * i ).ToString( "yyyyMMdd" ) + ".txt";
			System.IO.FileInfo fileInfo = new System.IO.FileInfo( tempPath );
			if( fileInfo.Exists == false )
			{
				missLogin = i;
				break;
			}
		}

		string loginRecPath = UnityEngine.Application.persistentDataPath + "/reward/login_Rec_" + nowDate + ".txt";
		int loginRec = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( loginRecPath ) );
		string playThreePath = UnityEngine.Application.persistentDataPath + "/reward/playThree_" + nowDate + ".txt";
		int playThree = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( playThreePath ) );
		string playThreeRecPath = UnityEngine.Application.persistentDataPath + "/reward/playThree_Rec_" + nowDate + ".txt";
		int playThreeRec = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( playThreeRecPath ) );
		string oneHeartPath = UnityEngine.Application.persistentDataPath + "/reward/oneHeart_" + nowDate + ".txt";
		int oneHeart = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( oneHeartPath ) );
		string oneHeartRecPath = UnityEngine.Application.persistentDataPath + "/reward/oneHeart_Rec_" + nowDate + ".txt";
		int oneHeartRec = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( oneHeartRecPath ) );
		string threeBoxPath = UnityEngine.Application.persistentDataPath + "/reward/threeBox_" + nowDate + ".txt";
		int threeBox = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( threeBoxPath ) );
		string threeBoxRecPath = UnityEngine.Application.persistentDataPath + "/reward/threeBox_Rec_" + nowDate + ".txt";
		int threeBoxRec = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( threeBoxRecPath ) );
		string twentyFlowPath = UnityEngine.Application.persistentDataPath + "/reward/twentyFlow_" + nowDate + ".txt";
		int twentyFlow = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( twentyFlowPath ) );
		string twentyFlowRecPath = UnityEngine.Application.persistentDataPath + "/reward/twentyFlow_Rec_" + nowDate + ".txt";
		int twentyFlowRec = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( twentyFlowRecPath ) );
		string fiftyFlowPath = UnityEngine.Application.persistentDataPath + "/reward/fiftyFlow_" + nowDate + ".txt";
		int fiftyFlow = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( fiftyFlowPath ) );
		string fiftyFlowRecPath = UnityEngine.Application.persistentDataPath + "/reward/fiftyFlow_Rec_" + nowDate + ".txt";
		int fiftyFlowRec = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( fiftyFlowRecPath ) );
		string buySkillPath = UnityEngine.Application.persistentDataPath + "/reward/buySkill_" + nowDate + ".txt";
		int buySkill = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( buySkillPath ) );
		string buySkillRecPath = UnityEngine.Application.persistentDataPath + "/reward/buySkill_Rec_" + nowDate + ".txt";
		int buySkillRec = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( buySkillRecPath ) );
		string rechargePath = UnityEngine.Application.persistentDataPath + "/reward/recharge_" + nowDate + ".txt";
		int recharge = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( rechargePath ) );
		string rechargeRecPath = UnityEngine.Application.persistentDataPath + "/reward/recharge_Rec_" + nowDate + ".txt";
		int rechargeRec = UnityScript.Lang.UnityBuiltins.parseInt( ReadTXTFile( rechargeRecPath ) );
		for (int i = 1; i <= 8; i++)
		{
			( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
			( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
			( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
			( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ButtonBorder" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
			if( i == 1 )
				if( loginRec == 0 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
				}

				else
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

			if( i == 2 )
				if( playThree < 3 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

				else if( playThreeRec == 0 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
				}

				else
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

			if( i == 3 )
				if( oneHeart < 1 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

				else if( oneHeartRec == 0 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
				}

				else
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

			if( i == 4 )
				if( threeBox < 3 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

				else if( threeBoxRec == 0 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
				}

				else
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

			if( i == 5 )
				if( twentyFlow < 20 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

				else if( twentyFlowRec == 0 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
				}

				else
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

			if( i == 6 )
				if( fiftyFlow < 50 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

				else if( fiftyFlowRec == 0 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
				}

				else
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

			if( i == 7 )
				if( buySkill < 1 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

				else if( buySkillRec == 0 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
				}

				else
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

			if( i == 8 )
				if( recharge < 1 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

				else if( rechargeRec == 0 )
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
				}

				else
				{
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/SuccessButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 1;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/FailButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
					( ( UISprite )rewardContainer.transform.Find( "BG/RewardInfoItem0" + i + "/ReceiveButton" ).gameObject.GetComponent( typeof( UISprite ) ) ).alpha = 0;
				}

		}

		if( inReward == true )
			inReward = false;
		else
			inReward = true;

		UpdateRewardStatus();
	}
}
