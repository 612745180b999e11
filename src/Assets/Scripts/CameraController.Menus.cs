/*
 * Drives the overlay menus (user info with avatar picker, settings, rewards, shop and the top main
 * menu) by fading NGUI widgets in and out through their alpha. The Show methods read small text
 * files from persistent storage, set up icons and indices, flip the matching in-flag, and then
 * call an Update method. Each Update method clears every highlight in its panel and then lights
 * only the one that its index field selects. The shared flags inUserInfo, inSelectAvatar,
 * inSetting, inShop, inReward and inMainMenu also gate ResumeArmAsc, which restarts the paused
 * armASC tween only once no overlay is open.
 */
using UnityEngine;

public partial class CameraController : MonoBehaviour
{
    /// <summary>
    /// Opens or closes the user info panel, toggling on each call. Before it does, the labels are
    /// refreshed, both cursors are set to their first entries, and the avatar and sex icons are
    /// loaded from avatar.txt and sex.txt, so the panel never opens showing stale values.
    /// </summary>
    public virtual void ShowUserInfoContainer()
    {
    	UpdateRoundLabel();
    	UpdateHScoreLabel();
    	UpdateHFlowLabel();
    	// Both cursors start at 1 so the first button and the first avatar tile are highlighted
    	// when the panel next renders.
    	userInfoContainerIndex = 1;
    	selecteAvatarIndex = 1;
    	// Both files hold a number as text, and it is compared after Trim. Trailing whitespace or
    	// a newline in the file therefore still matches.
    	string avatarfilePath = Application.persistentDataPath + "/avatar.txt";
    	string avatarcontents = ReadTXTFile(avatarfilePath);
    	string sexfilePath = Application.persistentDataPath + "/sex.txt";
    	string sexcontents = ReadTXTFile(sexfilePath);

    	UpdateNicknameLabel();

    	UISprite sexIcon = userInfoContainer.transform.FindChild("BG/SexIcon").gameObject.GetComponent<UISprite>();
    	UISprite avatarImgIcon = userInfoContainer.transform.FindChild("BG/AvatarImage").gameObject.GetComponent<UISprite>();

    	// A value other than "1" or "2" leaves the sprite it already had.
    	if (sexcontents.Trim() == "1") sexIcon.spriteName = "iconSex1";
    	if (sexcontents.Trim() == "2") sexIcon.spriteName = "iconSex2";

    	if (avatarcontents.Trim() == "1") avatarImgIcon.spriteName = "avatarSex1_1";
    	if (avatarcontents.Trim() == "2") avatarImgIcon.spriteName = "avatarSex1_2";
    	if (avatarcontents.Trim() == "3") avatarImgIcon.spriteName = "avatarSex1_3";
    	if (avatarcontents.Trim() == "4") avatarImgIcon.spriteName = "avatarSex1_4";
    	if (avatarcontents.Trim() == "5") avatarImgIcon.spriteName = "avatarSex2_1";
    	if (avatarcontents.Trim() == "6") avatarImgIcon.spriteName = "avatarSex2_2";
    	if (avatarcontents.Trim() == "7") avatarImgIcon.spriteName = "avatarSex2_3";
    	if (avatarcontents.Trim() == "8") avatarImgIcon.spriteName = "avatarSex2_4";
    	if (avatarcontents.Trim() == "9") avatarImgIcon.spriteName = "avatarSex1_5";
    	if (avatarcontents.Trim() == "10") avatarImgIcon.spriteName = "avatarSex1_6";
    	if (avatarcontents.Trim() == "11") avatarImgIcon.spriteName = "avatarSex2_5";
    	if (avatarcontents.Trim() == "12") avatarImgIcon.spriteName = "avatarSex2_6";

    	// Toggles the panel. Both branches clear inSelectAvatar, so the picker is always closed
    	// whether the panel is being opened or shut.
    	if (inUserInfo) {
    		inUserInfo = false;
    		inSelectAvatar = false;
    	} else {
    		inUserInfo = true;
    		inSelectAvatar = false;
    	}
    	// Applies the flags and cursors set above to the widgets' alpha.
    	UpdateUserInfoStatus();	
    }

    /// <summary>
    /// Opens or closes the settings panel. First it places each switch dot from music.txt and
    /// mute.txt: "on" moves the dot to local x = -15, and any other content, including an empty
    /// file, moves it to x = 15.
    /// </summary>
    public virtual void ShowSetting()
    {
    	Transform musicOnOffBtn = settingContainer.transform.FindChild("BG/SettingBg/MusicOnOffBg/Dot");
    	Transform muteOnOffBtn = settingContainer.transform.FindChild("BG/SettingBg/MuteOnOffBg/Dot");
    	string musicfilePath = Application.persistentDataPath + "/music.txt";
    	string mutefilePath = Application.persistentDataPath + "/mute.txt";
    	string musiccontents = ReadTXTFile(musicfilePath);
    	string mutecontents = ReadTXTFile(mutefilePath);

    	if (musiccontents.Trim() == "on") {
    		// localPosition is a struct value, so it is copied, edited and assigned back. Changing
    		// only x keeps the dot's y and z.
    		Vector3 v = musicOnOffBtn.localPosition;
    		v.x = -15;
    		musicOnOffBtn.localPosition = v;
    	} else {
    		Vector3 v = musicOnOffBtn.localPosition;
    		v.x = 15;
    		musicOnOffBtn.localPosition = v;
    	}

    	if (mutecontents.Trim() == "on") {
    		Vector3 v = muteOnOffBtn.localPosition;
    		v.x = -15;
    		muteOnOffBtn.localPosition = v;
    	} else {
    		Vector3 v = muteOnOffBtn.localPosition;
    		v.x = 15;
    		muteOnOffBtn.localPosition = v;
    	}
    	// The cursor always restarts on the first row (music) when the panel is toggled.
    	settingContainerIndex = 1;
    	if (inSetting) inSetting = false; else inSetting = true;
    	// UpdateSetting shows or hides the container based on the inSetting value just flipped.
    	UpdateSetting();
    }

    /// <summary>
    /// Renders the user info panel from inUserInfo, inSelectAvatar, userInfoContainerIndex and
    /// selecteAvatarIndex. It is called after any change to these fields.
    /// </summary>
    public virtual void UpdateUserInfoStatus()
    {
    	UIWidget userInfoContainerBg = userInfoContainer.GetComponent<UIWidget>();
    	UISprite userInfoContainerMask = userInfoContainer.transform.FindChild("ContainerMask").gameObject.GetComponent<UISprite>();
    	UIWidget userInfoContainerSelectAvatarContainer = userInfoContainer.transform.FindChild("SelectAvatarContainer").gameObject.GetComponent<UIWidget>();
    	UISprite avatarBtn = userInfoContainer.transform.FindChild("BG/AvatarButton/ButtonBorder").gameObject.GetComponent<UISprite>();
    	UISprite sexBtn = userInfoContainer.transform.FindChild("BG/SexButton/ButtonBorder").gameObject.GetComponent<UISprite>();
    	UISprite buyBtn = userInfoContainer.transform.FindChild("BG/BuyButton/ButtonBorder").gameObject.GetComponent<UISprite>();
    	// Every highlight is cleared first, so exactly one can be lit below. A cursor outside its
    	// range (1 to 3 for buttons, 1 to 12 for avatars) leaves nothing highlighted.
    	avatarBtn.alpha = 0;
    	sexBtn.alpha = 0;
    	buyBtn.alpha = 0;
    	UISprite selecteAvatarItem01 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item01/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem02 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item02/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem03 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item03/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem04 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item04/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem05 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item05/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem06 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item06/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem07 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item07/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem08 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item08/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem09 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item09/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem10 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item10/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem11 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item11/BG").gameObject.GetComponent<UISprite>();
    	UISprite selecteAvatarItem12 = userInfoContainer.transform.FindChild("SelectAvatarContainer/item12/BG").gameObject.GetComponent<UISprite>();
    	selecteAvatarItem01.alpha = 0;
    	selecteAvatarItem02.alpha = 0;
    	selecteAvatarItem03.alpha = 0;
    	selecteAvatarItem04.alpha = 0;
    	selecteAvatarItem05.alpha = 0;
    	selecteAvatarItem06.alpha = 0;
    	selecteAvatarItem07.alpha = 0;
    	selecteAvatarItem08.alpha = 0;
    	selecteAvatarItem09.alpha = 0;
    	selecteAvatarItem10.alpha = 0;
    	selecteAvatarItem11.alpha = 0;
    	selecteAvatarItem12.alpha = 0;
    	// The button cursor maps 1 to the avatar button, 2 to the sex button and 3 to the buy
    	// button.
    	if (inUserInfo) {
    		userInfoContainerBg.alpha = 1f;
    		if (userInfoContainerIndex == 1) avatarBtn.alpha = 1f;
    		if (userInfoContainerIndex == 2) sexBtn.alpha = 1f;
    		if (userInfoContainerIndex == 3) buyBtn.alpha = 1f;
    		// The picker is drawn over the panel. The mask is dimmed to 0.8 so the buttons behind
    		// it are still faintly visible.
    		if (inSelectAvatar) {
    			userInfoContainerMask.alpha = 0.8f;
    			userInfoContainerSelectAvatarContainer.alpha = 1f;
    			if (selecteAvatarIndex == 1) selecteAvatarItem01.alpha = 1f;
    			if (selecteAvatarIndex == 2) selecteAvatarItem02.alpha = 1f;
    			if (selecteAvatarIndex == 3) selecteAvatarItem03.alpha = 1f;
    			if (selecteAvatarIndex == 4) selecteAvatarItem04.alpha = 1f;
    			if (selecteAvatarIndex == 5) selecteAvatarItem05.alpha = 1f;
    			if (selecteAvatarIndex == 6) selecteAvatarItem06.alpha = 1f;
    			if (selecteAvatarIndex == 7) selecteAvatarItem07.alpha = 1f;
    			if (selecteAvatarIndex == 8) selecteAvatarItem08.alpha = 1f;
    			if (selecteAvatarIndex == 9) selecteAvatarItem09.alpha = 1f;
    			if (selecteAvatarIndex == 10) selecteAvatarItem10.alpha = 1f;
    			if (selecteAvatarIndex == 11) selecteAvatarItem11.alpha = 1f;
    			if (selecteAvatarIndex == 12) selecteAvatarItem12.alpha = 1f;
    		} else {
    			userInfoContainerMask.alpha = 0f;
    			userInfoContainerSelectAvatarContainer.alpha = 0f;
    		}
    	} else {
    		userInfoContainerBg.alpha = 0f;
    		userInfoContainerMask.alpha = 0f;
    		userInfoContainerSelectAvatarContainer.alpha = 0f;
    		inSelectAvatar = false;
    		userInfoContainerIndex = 1;
    		selecteAvatarIndex = 1;
    		
    	}
    }

    /// <summary>
    /// Renders the rewards panel. It clears the border of reward items 1 to 8, then borders only
    /// the item at rewardIndex, and only when that item's receive button is fully visible.
    /// </summary>
    public virtual void UpdateRewardStatus()
    {
    	UIWidget rewardContainerBg = rewardContainer.GetComponent<UIWidget>();

    	for (int i = 1 ; i <= 8 ; i ++) {
    		// Child names are built by appending the number to "RewardInfoItem0". For example, i =
    		// 3 gives "BG/RewardInfoItem03/ButtonBorder".
    		UISprite itemBtn = rewardContainer.transform.FindChild("BG/RewardInfoItem0" + i + "/ButtonBorder").gameObject.GetComponent<UISprite>();
			itemBtn.alpha = 0;
    	}

    	if (inReward) {
    		rewardContainerBg.alpha = 1f;
    		UISprite itemBtn = rewardContainer.transform.FindChild("BG/RewardInfoItem0" + rewardIndex + "/ReceiveButton").gameObject.GetComponent<UISprite>();
    		// The receive button's alpha is the test of whether the item can be claimed. An item
    		// whose button is hidden or partly faded gets no border, even when rewardIndex points
    		// at it.
    		if (itemBtn.alpha == 1) {
    			UISprite itemBtnB = rewardContainer.transform.FindChild("BG/RewardInfoItem0" + rewardIndex + "/ButtonBorder").gameObject.GetComponent<UISprite>();	
    			itemBtnB.alpha = 1f;
    		}
    	} else rewardContainerBg.alpha = 0f;
    }

    /// <summary>
    /// Renders the settings panel. Row 1 lights the music confirm icon and moves the selection bar
    /// to local y = 182. Row 2 lights the mute icon and moves the bar to y = 118. Any other index
    /// leaves both the icons and the bar as they were.
    /// </summary>
    public virtual void UpdateSetting()
    {
    	UIWidget settingContainerBg = settingContainer.GetComponent<UIWidget>();
    	Transform barbg = settingContainer.transform.FindChild("BG/SettingBg/barBg");
    	// These icons are found by global name with GameObject.Find, not under settingContainer. A
    	// second object with the same name in the scene could be picked instead.
    	GameObject musicBtn = GameObject.Find("MusicConfirmIcon");
    	GameObject muteBtn = GameObject.Find("MuteConfirmIcon");
    	if (inSetting) {
    		settingContainerBg.alpha = 1f;
    		if (settingContainerIndex == 1) {
    			musicBtn.GetComponent<UISprite>().alpha = 1f;
    			muteBtn.GetComponent<UISprite>().alpha = 0f;
    			Vector3 v = barbg.localPosition;
    			v.y = 182;
    			barbg.localPosition = v;
    		}
    		if (settingContainerIndex == 2) {
    			musicBtn.GetComponent<UISprite>().alpha = 0f;
    			muteBtn.GetComponent<UISprite>().alpha = 1f;
    			Vector3 v = barbg.localPosition;
    			v.y = 118;
    			barbg.localPosition = v;
    		}
    	} else {
    		// Closing resets the cursor to the music row but leaves the confirm icons' alpha
    		// unchanged. The container fade hides them.
    		settingContainerIndex = 1;
    		settingContainerBg.alpha = 0f;
    	}
    }



    /// <summary>
    /// Renders the shop. It has six step panels (start, recharge, recharge sub, exchange, skill,
    /// pack) with 4, 4, 5, 5, 4 and 4 items. Each call clears every item background, lights the one
    /// selected in each active step, and then shows only the step panels whose flags are set.
    /// </summary>
    public virtual void UpdateShopStatus()
    {
    	// Each lookup uses GameObject.Find by name, so the step objects must exist in the scene
    	// under exactly these names.
    	UIWidget shopStepVisible0 = GameObject.Find("ShopStep0").GetComponent<UIWidget>();
    	UIWidget shopStepVisibleRecharge = GameObject.Find("ShopStepRecharge").GetComponent<UIWidget>();
    	UIWidget shopStepVisibleRechargeSub = GameObject.Find("ShopStepRechargeSub").GetComponent<UIWidget>();
        UIWidget shopStepVisibleExchange = GameObject.Find("ShopStepExchange").GetComponent<UIWidget>();
        UIWidget shopStepVisibleSkill = GameObject.Find("ShopStepSkill").GetComponent<UIWidget>();
        UIWidget shopStepVisiblePack = GameObject.Find("ShopStepPack").GetComponent<UIWidget>();

        // The repeated clears below reset all 26 item backgrounds. This means moving the cursor
        // within a step never leaves the old item lit.
        Transform shopItem01_s0 = GameObject.Find("ShopStep0").transform.FindChild("item01");
        Transform shopItem02_s0 = GameObject.Find("ShopStep0").transform.FindChild("item02");
        Transform shopItem03_s0 = GameObject.Find("ShopStep0").transform.FindChild("item03");
        Transform shopItem04_s0 = GameObject.Find("ShopStep0").transform.FindChild("item04");
        shopItem01_s0.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem02_s0.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem03_s0.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem04_s0.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        Transform shopItem01_sr = GameObject.Find("ShopStepRecharge").transform.FindChild("item01");
        Transform shopItem02_sr = GameObject.Find("ShopStepRecharge").transform.FindChild("item02");
        Transform shopItem03_sr = GameObject.Find("ShopStepRecharge").transform.FindChild("item03");
        Transform shopItem04_sr = GameObject.Find("ShopStepRecharge").transform.FindChild("item04");
        shopItem01_sr.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem02_sr.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem03_sr.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem04_sr.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        Transform shopItem01_sre = GameObject.Find("ShopStepRechargeSub").transform.FindChild("item01");
        Transform shopItem02_sre = GameObject.Find("ShopStepRechargeSub").transform.FindChild("item02");
        Transform shopItem03_sre = GameObject.Find("ShopStepRechargeSub").transform.FindChild("item03");
        Transform shopItem04_sre = GameObject.Find("ShopStepRechargeSub").transform.FindChild("item04");
        Transform shopItem05_sre = GameObject.Find("ShopStepRechargeSub").transform.FindChild("item05");
        shopItem01_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem02_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem03_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem04_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem05_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        Transform shopItem01_se = GameObject.Find("ShopStepExchange").transform.FindChild("item01");
        Transform shopItem02_se = GameObject.Find("ShopStepExchange").transform.FindChild("item02");
        Transform shopItem03_se = GameObject.Find("ShopStepExchange").transform.FindChild("item03");
        Transform shopItem04_se = GameObject.Find("ShopStepExchange").transform.FindChild("item04");
        Transform shopItem05_se = GameObject.Find("ShopStepExchange").transform.FindChild("item05");
        shopItem01_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem02_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem03_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem04_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem05_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;

        Transform shopItem01_ss = GameObject.Find("ShopStepSkill").transform.FindChild("item01");
        Transform shopItem02_ss = GameObject.Find("ShopStepSkill").transform.FindChild("item02");
        Transform shopItem03_ss = GameObject.Find("ShopStepSkill").transform.FindChild("item03");
        Transform shopItem04_ss = GameObject.Find("ShopStepSkill").transform.FindChild("item04");
        shopItem01_ss.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem02_ss.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem03_ss.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem04_ss.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        Transform shopItem01_sp = GameObject.Find("ShopStepPack").transform.FindChild("item01");
        Transform shopItem02_sp = GameObject.Find("ShopStepPack").transform.FindChild("item02");
        Transform shopItem03_sp = GameObject.Find("ShopStepPack").transform.FindChild("item03");
        Transform shopItem04_sp = GameObject.Find("ShopStepPack").transform.FindChild("item04");
        shopItem01_sp.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem02_sp.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem03_sp.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;
        shopItem04_sp.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 0f;     	
    	UIWidget shopContainerVisible = shopContainer.GetComponent<UIWidget>();
    	// Item highlights are applied only while the shop is open. Each step flag is checked on
    	// its own, so two flags set at once would light an item in each of those steps.
    	if (inShop) {
    		shopContainerVisible.alpha = 1f;
    		// For example, inShopStep0 with shopStep0Index = 3 lights only ShopStep0/item03/BG. An
    		// index of 0 or 5 in this step lights nothing.
    		if (inShopStep0) {
    			if (shopStep0Index == 1) shopItem01_s0.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStep0Index == 2) shopItem02_s0.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStep0Index == 3) shopItem03_s0.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStep0Index == 4) shopItem04_s0.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
    		}
    		if (inShopStepRecharge) {
    			if (shopStepRechargeIndex == 1) shopItem01_sr.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStepRechargeIndex == 2) shopItem02_sr.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStepRechargeIndex == 3) shopItem03_sr.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStepRechargeIndex == 4) shopItem04_sr.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
			}    		
    		// The recharge sub and exchange steps accept indices 1 to 5, because they have a fifth
    		// item. The other steps stop at 4.
    		if (inShopStepRechargeSub) {
    			if (shopStepRechargeSubIndex == 1) shopItem01_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStepRechargeSubIndex == 2) shopItem02_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStepRechargeSubIndex == 3) shopItem03_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
				if (shopStepRechargeSubIndex == 4) shopItem04_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;   
				if (shopStepRechargeSubIndex == 5) shopItem05_sre.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;   			
    		}   
            if (inShopStepExchange) {
                if (shopStepExchangeIndex == 1) shopItem01_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepExchangeIndex == 2) shopItem02_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepExchangeIndex == 3) shopItem03_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepExchangeIndex == 4) shopItem04_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;   
                if (shopStepExchangeIndex == 5) shopItem05_se.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;             
            }  
            if (inShopStepSkill) {
                if (shopStepSkillIndex == 1) shopItem01_ss.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepSkillIndex == 2) shopItem02_ss.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepSkillIndex == 3) shopItem03_ss.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepSkillIndex == 4) shopItem04_ss.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;              
            }  
            if (inShopStepPack) {
                if (shopStepPackIndex == 1) shopItem01_sp.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepPackIndex == 2) shopItem02_sp.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepPackIndex == 3) shopItem03_sp.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;
                if (shopStepPackIndex == 4) shopItem04_sp.FindChild("BG").gameObject.GetComponent<UISprite>().alpha = 1f;             
            }
    	} else shopContainerVisible.alpha = 0f;

    	// Step panel visibility is set whether or not inShop is true. A step flag left set while
    	// the shop is closed still gets alpha 1 on its panel, and the shop container's alpha
    	// governs what is shown.
    	shopStepVisible0.alpha = 0f;
    	shopStepVisibleRecharge.alpha = 0f;
    	shopStepVisibleRechargeSub.alpha = 0f;
        shopStepVisibleExchange.alpha = 0f;
        shopStepVisibleSkill.alpha = 0f;
        shopStepVisiblePack.alpha = 0f;
    	if (inShopStep0) shopStepVisible0.alpha = 1f;
    	if (inShopStepRecharge) shopStepVisibleRecharge.alpha = 1f;
    	if (inShopStepRechargeSub) shopStepVisibleRechargeSub.alpha = 1f;
        if (inShopStepExchange) shopStepVisibleExchange.alpha = 1f;
        if (inShopStepSkill) shopStepVisibleSkill.alpha = 1f;
        if (inShopStepPack) shopStepVisiblePack.alpha = 1f;
    }

    /// <summary>
    /// Toggles the top main menu, but only in the MainScene, GameScene or None steps. The mask
    /// sprite's current alpha decides the direction.
    /// </summary>
    public virtual void ShowMainMenu()
    {

    	// A call from any other step does nothing at all, including no change to inMainMenu.
    	if (currentStep == "MainScene" || currentStep == "GameScene" || currentStep == "None") {
    		float duration = 0.2f;
	    	UISprite maskVisible = this.mask.GetComponent<UISprite>();
	    	// The exact alpha checks mean a call made while the mask is mid-fade (for example at
	    	// 0.25) matches neither branch and is ignored. This prevents a second toggle until the
	    	// 0.2 second fade has finished.
	    	if (maskVisible.alpha == 0f) {
	    		GameObject.Find("RightUpMenuIcon").GetComponent<UISprite>().alpha = 0f;
	    		// Index 6 is the starting highlight that UpdateMainMenuStatus is given on both
	    		// opening and closing.
	    		inMainMenuIndex = 6;
	    		UpdateMainMenuStatus();
		    	// TweenAlpha.Begin fades the mask toward 0.5 over duration. Setting from to 0
		    	// makes the fade start from fully transparent.
		    	TweenAlpha t = TweenAlpha.Begin(this.mask, duration, 0.5f);
		    	t.from = 0f;
		    	inMainMenu = true;
		    	// The armASC animation is held still while the menu is open. It is resumed only
		    	// through ResumeArmAsc.
		    	iTween.Pause(armASC);
		        // The seven top buttons slide to local y = 18 over 0.25 s each, with start delays
		        // stepped by 0.02 s from 0 to 0.12. The last button therefore finishes 0.37 s
		        // after the call, and easeOutBack gives each a small overshoot.
		        iTween.MoveTo(this.topHelp,iTween.Hash("delay",0f,"time", 0.25f,"y",18,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topExit,iTween.Hash("delay",0.02f,"time", 0.25f,"y",18,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topRestart,iTween.Hash("delay",0.04f,"time", 0.25f,"y",18,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topSetting,iTween.Hash("delay",0.06f,"time", 0.25f,"y",18,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topShop,iTween.Hash("delay",0.08f,"time", 0.25f,"y",18,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topJob,iTween.Hash("delay",0.1f,"time", 0.25f,"y",18,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topUserInfo,iTween.Hash("delay",0.12f,"time", 0.25f,"y",18,"islocal",true,"easeType","easeOutBack"));
		    }
		    // This is an if, not an else. It is only reachable when the mask was already at 0.5,
		    // since the opening branch leaves the mask still at 0 when the fade begins.
		    if (maskVisible.alpha == 0.5f) {
		    	GameObject.Find("RightUpMenuIcon").GetComponent<UISprite>().alpha = 1f;
		    	UpdateMainMenuStatus();
		    	TweenAlpha t = TweenAlpha.Begin(this.mask, duration, 0f);
		    	t.from = 0.5f;
		    	// inMainMenu must be false before ResumeArmAsc runs, because that method refuses
		    	// to resume while the menu flag is set.
		    	inMainMenu = false;
	    		inMainMenuIndex = 6;
	    		ResumeArmAsc();
		        // Closing replays the same staggered slide back up to local y = 150, with the same
		        // delays and timing as opening.
		        iTween.MoveTo(this.topHelp,iTween.Hash("delay",0f,"time", 0.25f,"y",150,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topExit,iTween.Hash("delay",0.02f,"time", 0.25f,"y",150,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topRestart,iTween.Hash("delay",0.04f,"time", 0.25f,"y",150,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topSetting,iTween.Hash("delay",0.06f,"time", 0.25f,"y",150,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topShop,iTween.Hash("delay",0.08f,"time", 0.25f,"y",150,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topJob,iTween.Hash("delay",0.1f,"time", 0.25f,"y",150,"islocal",true,"easeType","easeOutBack"));
		        iTween.MoveTo(this.topUserInfo,iTween.Hash("delay",0.12f,"time", 0.25f,"y",150,"islocal",true,"easeType","easeOutBack"));
		    }
    	}
    }

    /// <summary>
    /// Restarts the armASC tween only when no shop, settings, user info or main menu overlay is
    /// open. Closing one overlay while another stays open keeps the animation paused until the last
    /// one closes.
    /// </summary>
    public virtual void ResumeArmAsc()
    {
    	if (!inShop && !inSetting && !inMainMenu && !inUserInfo) iTween.Resume(armASC);
    }
}
