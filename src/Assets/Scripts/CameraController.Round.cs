/*
 * Runs the start of a round and the menu panels for the camera controller. HideLogoEndAndGameStart
 * deactivates leftover boxes, sets showCoordinator and then calls CreateFirstBox, which reads that
 * flag. CreateFirstBox marks the coordinator as the first one, so ShowCoordinator fades in the
 * free sprite instead of spending a stored charge. Later coordinator uses are paid from a count
 * kept as text in skillCoordinator.txt. The shop and manual toggles refresh their panels, and two
 * helpers convert between DateTime and seconds from a local 1970 epoch.
 */
using UnityEngine;
using System;
       
public partial class CameraController  : MonoBehaviour{
    
public virtual void HideLogoEndAndGameStart()
{
    currentStep= "GameScene" ;
    canControl= true ;
    handASCSprite.spriteName = "ArmHand1" ;
    // Boxes left from an earlier round are deactivated, not destroyed.
    GameObject[] boxArray=     GameObject.FindGameObjectsWithTag ("Box");
    foreach (GameObject box in boxArray) {
        box.active=false;
    }      
    showCoordinator= true ;
    lastShowCoordinatorIndex = 1;
                        
    CreateFirstBox();
}

public virtual void HideCoordinator()
{
    // A sprite fades from 1 to 0 over 1.2 seconds only if it is still visible, so a hidden sprite
    // does not flash back.
    if ((coordinator.GetComponent(typeof(UISprite )) as UISprite ).alpha != 0) {
        var t= TweenAlpha.Begin(coordinator , 1.2f, 0);
        t.from = 1;
    }
    
    if ((coordinator2.GetComponent(typeof(UISprite )) as UISprite ).alpha != 0) {
        var t2= TweenAlpha.Begin(coordinator2 , 1.2f, 0);
        t2.from = 1;
    }
            
    // Clearing isFirstCoordinator sends the next ShowCoordinator call down the paid path.
    showCoordinator= false;
    alreadyShowCoordinator = false;
    isFirstCoordinator = false;
}

public virtual void ShowCoordinator()
{
    if (isFirstCoordinator==false) {
                       
        var skillCoordinatorFile = Application.persistentDataPath+ "/skillCoordinator.txt";
        var skillCoordinatorStr= ReadTXTFile(skillCoordinatorFile).Trim();
        
        // The trimmed file text holds the remaining charges. At zero or below, only an error sound
        // plays and nothing is shown.
        var c = UnityScript.Lang.UnityBuiltins.parseInt(skillCoordinatorStr);
       
                         
        if (c<=0) {
            var errorClip= Resources.Load("Sound/error")as AudioClip;
            audioSource1.clip= errorClip;
            audioSource1.Play();
        } else {
                          
            // For example, a file holding "3" is rewritten as "2" before UpdateSkillCoordinator is
            // called.
            c--;
            WriteTXTFile(skillCoordinatorFile, (c+""));
            UpdateSkillCoordinator();
            
            var coorShowClip= Resources.Load("Sound/coorShow")as AudioClip;
            audioSource1.clip= coorShowClip;
            audioSource1.Play();
            var t= TweenAlpha.Begin(coordinator2 , 1.2f, 1);
            t.from = 0;
            alreadyShowCoordinator = true;
        }
    } else {

        // The first coordinator of a round uses the other sprite and spends no charge.
        var t = TweenAlpha.Begin(coordinator , 1.2f, 1);
        t.from = 0;
        alreadyShowCoordinator = true;
        
    }
}

public virtual void CreateFirstBox()
{
           
    if (showCoordinator) {
        isFirstCoordinator = true;
        // The flags are set after the call so the coordinator is not offered again until they are
        // reset.
        ShowCoordinator();
        
        showCoordinator= false;
        alreadyShowCoordinator = true;
    }
   

    // The integer Range excludes its maximum, so this yields 8 through 15, and each value picks
    // Prefabs/box08 to box15.
    var box = UnityEngine.Random.Range(8, 16);
    var boxName= "Prefabs/box01";
    if (box==8) {
        boxName= "Prefabs/box08";
    }
    if (box==9) {
        boxName= "Prefabs/box09";
    }
    if (box==10) {
        boxName= "Prefabs/box10";
    }
    if (box==11) {
        boxName= "Prefabs/box11";
    }
    if (box==12) {
        boxName= "Prefabs/box12";
    }
    if (box==13) {
        boxName= "Prefabs/box13";
    }
    if (box==14) {
        boxName= "Prefabs/box14";
    }
    if (box==15) {
        boxName= "Prefabs/box15";
    }
    
               
    // The box spawns at world x = -160 times root's x scale. After parenting it gets local z 272,
    // scale 150, and y 280 above the camera's local y.
    var newBox= Instantiate(Resources.Load(boxName), new Vector3(160*-1*root.transform.localScale.x, 0, 0), new Quaternion(0, 0, 0, 0))as GameObject;
    
    newBox.transform.parent = root.transform;
    var boxPosition = newBox.transform.localPosition;
    boxPosition.z = 272;
    newBox.transform.localPosition = boxPosition;
    newBox.transform.localScale = new Vector3(150, 150, 150);
    boxPosition = newBox.transform.localPosition;
    boxPosition.y = ( camera.transform.localPosition.y+280);
    newBox.transform.localPosition = boxPosition;
    (newBox.GetComponent(typeof(BoxController )) as BoxController ).boxTypeIndex=box;
}

public virtual void ShowShop()
{
    shopContainerIndex = 0;
    string deviceId = null;
    string[] data = null;
    
    // Only opening passes the device id to the activity's ReferRecharge; closing passes null data.
    if (inShop) {
        inShop= false;
        inShopStep0= false;
    } else {
        inShop= true;
        inShopStep0= true;
        inReferRecharge= true;
                    
        deviceId= SystemInfo.deviceUniqueIdentifier;
        data= new string[] { deviceId };
    }
    UpdateShopStatus();
    debugInfo("deviceId >>> "+deviceId);
    activity.Call("ReferRecharge", new object[] { data });
}

public virtual void ShowMan()
{
    // Both branches reset to page 1, so the manual always opens on its first page.
    inManIndex = 1;
    
    if (inMan) {
        inMan= false;
        inManIndex= 1;
    } else {
        inMan= true;
        inManIndex= 1;
    }
    UpdateManStatus();
}

public virtual void UpdateManStatus()
{
    if (inMan) (manContainer.GetComponent(typeof(UIWidget )) as UIWidget ).alpha = 1; else (manContainer.GetComponent(typeof(UIWidget )) as UIWidget ).alpha = 0;
            
    var man1= (GameObject.Find("Man01").GetComponent(typeof(UISprite )) as UISprite );
    var man2= (GameObject.Find("Man02").GetComponent(typeof(UISprite )) as UISprite );
    var man3= (GameObject.Find("Man03").GetComponent(typeof(UISprite )) as UISprite );
        
    // An index outside 1 to 3 leaves all three alphas unchanged, but the label still shows it, for
    // example "4/3".
    if (inManIndex==1) {
        man1.alpha= 1;
        man2.alpha= 0;
        man3.alpha= 0;
    }
        
    if (inManIndex==2) {
        man1.alpha= 0;
        man2.alpha= 1;
        man3.alpha= 0;
    }
        
    if (inManIndex==3) {
        man1.alpha= 0;
        man2.alpha= 0;
        man3.alpha= 1;
    }
        
        
    var manIndexStr= inManIndex+"/3";
    var pageLabel= (GameObject.Find("PageLabel").GetComponent(typeof(UILabel )) as UILabel );
    pageLabel.text= manIndexStr;
                
}

public virtual double dateToUnixTime( DateTime date)
{
    // The epoch is converted by the current time zone's ToLocalTime, so a date equal to it returns
    // 0 and one day later returns 86400.
    DateTime unixStartTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));
    TimeSpan interval = date - unixStartTime;
    return interval.TotalSeconds;
}

public virtual DateTime unixTimeToDate(  double unixTime)
{
    DateTime timeResult = DateTime.MinValue;
    // This is the inverse of dateToUnixTime: 86400 gives that local epoch plus one day.
    timeResult = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime (1970,1,1)).AddSeconds(unixTime);
    return timeResult;
}
}
