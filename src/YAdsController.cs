/*
 * Connects a Unity scene to Android ad calls made through the current activity. Start picks a
 * channel from the package name and starts GetOpen, which fetches five comma-separated values into
 * the static rate fields. The static Show methods check those rates through Rate before calling
 * Java methods on the activity. Update drives the timed inserts and banners. Banner state is
 * shared by ShowBanner, Update and AndroidSdkResult, and the last of these clears it when a
 * closed-banner result arrives.
 */
using UnityEngine;
using System.Collections;

public enum AnimType
{
    VAULT,
    LANDING,
    CLIMBING,
    CROUCH,
    RUNNING,
    JUMPING,
    SLIDING
}


public class YAdsController : MonoBehaviour
{

    /// <summary>
    /// Every value starts at 100, so each Rate check passes until GetOpen replaces them. Update
    /// also compares bannerRate and rewardInsertRate against elapsed seconds.
    /// </summary>
    static int insertRate = 100;
    static int videoRate = 100;
    static int bannerRate = 100;

    static int rewardInsertRate = 100;
    static int rewardVideoRate = 100;

    string GameID;
    string ChannelID;

    // Use this for initialization
    void Start()
    {

        Debug.Log("yyy YAdsController  " + gameObject.name);
        // The object survives scene loads only when a GameObject named AndroidCallUnity exists at
        // Start.
        if (GameObject.Find("AndroidCallUnity"))
        {
            DontDestroyOnLoad(transform.gameObject);

        }


		Debug.Log (GetPackageName());
		// Both checks run, so a name containing both substrings ends with 1003. If neither
		// matches, ChannelID stays null and adds nothing to the URL.
		if (GetPackageName ().Contains (".vivo")) {
			ChannelID = "1001";
		}
		if (GetPackageName ().Contains (".nearme.gamecenter")) {
			ChannelID = "1003";
		}
        GameID = "YOUR_GAME_ID";




        StartCoroutine(GetOpen());

    }


    IEnumerator GetOpen()
    {
		string url = "http://gameapi.example/ChinaMoreGame/getAdPercent.htm?gameId="+GameID+"&channel="+ChannelID;
        WWW wwwNor = new WWW(url);
        yield return wwwNor;
        while (!wwwNor.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        Debug.Log(wwwNor.text);
        // A network error or a body of -1 resets all five rates to 100.
        if (wwwNor.error != null||wwwNor.text=="-1")
        {
            insertRate = 100;
            videoRate = 100;
            bannerRate = 100;
            rewardInsertRate = 100;
            rewardVideoRate = 100;
        }
        else
        {
            // The body must hold at least five comma-separated integers in this order: insert,
            // video, banner, reward insert, reward video. For example, "50,30,100,60,60" lets
            // inserts pass about half of their checks and videos 30 in 100.
            string[] contents = wwwNor.text.Split(',');

            insertRate = int.Parse(contents[0]);
            videoRate = int.Parse(contents[1]);
            bannerRate = int.Parse(contents[2]);

            rewardInsertRate = int.Parse(contents[3]);
            rewardVideoRate = int.Parse(contents[4]);
        }
    }


    public static void ShowToast(string message)
    {
        AndroidJavaObject jo = new AndroidJavaObject("com.yy.yy.UnityActivity");
        jo.Call("ShowToast", message);
        Debug.Log("YAdsController ShowToast " + message);
    }
    public static void Exit()
    {
        Debug.Log("YAdsController Exit ");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("logout");

    }



    public static void ShowInsert(int type,string desc)
    {
        if (!Rate(insertRate))
        {
            Debug.Log("insert not show");
            return;
        }

        Debug.Log("YAdsController ShowInsert" + type);
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("showInteractionAD" ,type,desc);
    }



    /// <summary>
    /// Returns false when the draw fails and true once the Java call is made, so callers can tell
    /// whether a video was requested.
    /// </summary>
    public static bool ShowVideo(int type, string desc)
    {
        if (!Rate(videoRate))
        {
            Debug.Log("video not show");
            return false;
        }
        Debug.Log("YAdsController ShowVideo" + type);
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("showRewardVideo",type, desc);
        return true;
    }

    static float bannerTime = 0;
    static bool bannerIsShow = false;
    /// <summary>
    /// The flag is set before the Java call, which stops Update from requesting another banner
    /// until AndroidSdkResult clears it.
    /// </summary>
    public static void ShowBanner()
    {
        bannerIsShow = true;
        Debug.Log("YAdsController ShowBanner");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("showBannerAD", "TOP");

    }

    /// <summary>
    /// Leaves bannerIsShow set, so the automatic banner waits for a closed-banner result.
    /// </summary>
    public static void CloseBanner()
    {
        Debug.Log("YAdsController CloseBanner");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("closeBannerAD");

    }


    public void RoleRevival(string msg)
    {
        if (msg == "success")
            Debug.Log("激励视频成功");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }

        // Time.deltaTime adds seconds, so with rewardInsertRate at 100 an insert is attempted
        // about every 100 seconds. That attempt still has to pass insertRate inside ShowInsert.
        insertTime += Time.deltaTime;
        if (insertTime >= rewardInsertRate)
        {
            insertTime = 0;
            ShowInsert(1, "插屏_1分钟游戏");
        }
        bannerTime += Time.deltaTime;
        // bannerTime keeps counting while a banner shows. After a closed result it restarts from
        // 0, so the next banner comes bannerRate seconds later.
        if (bannerTime >= bannerRate&&!bannerIsShow)
        {
            ShowBanner();
        }
    }

    float insertTime;

    public void AndroidSdkResult(string str)
    {
        Debug.Log("AndroidSdkResult======>  " + str);
        // Only a result containing both BANNER and closed resets the banner timer and flag; any
        // other result is just logged.
        if (str.Contains("BANNER") && str.Contains("closed"))
        {
            bannerTime = 0;
            bannerIsShow = false;
        }

    }


	public static string GetPackageName(){
		string packName = "";   
		//获取当前APP的packageName  
		using (AndroidJavaClass jcActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject joActivity = jcActivity.GetStatic<AndroidJavaObject> ("currentActivity")) {
				using (AndroidJavaObject bundle = joActivity.Call<AndroidJavaObject> ("getApplicationContext")) {
					packName = bundle.Call<string> ("getPackageName");
				}
			}
		}
		return packName;
	}

 
    public static bool Rate(int rate)
    {
        // Random.Range with ints returns 0 to 99, so a rate of 100 or more always passes, 0 never
        // passes, and 30 passes 30 times in 100.
        return rate > UnityEngine.Random.Range(0, 100);

    }
}
