/*
 * Connects the game to a native Android plugin reached through AndroidJavaClass, and turns its
 * replies into ads, paused time and reward buttons. Outgoing calls use three paths: U3dCallSDK
 * asks the plugin to act, U3dCallSDKReturnString asks synchronously for a comma-separated state,
 * and SendQueryStateID asks asynchronously, with the answer coming back as JSON through
 * ThreadGetState. Most features follow one pattern: query a state, then on "1"/"3" (ads) or
 * "2"/"3" (reward buttons) show the ad or reveal a button. A later XxxCallBack stores an Action
 * and asks the plugin to play, and SDKCallU3D's matching "id|param" message runs that stored
 * Action. The plugin class, the async callback table and the Invoke timers are shared by all these
 * paths, so a CallBack must run before its reply arrives.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

/// <summary>
/// One instance, reached through Instance. When isADsOpen is false, the guarded methods return
/// early and QuitGame quits directly. The reward-button methods do not check that flag.
/// </summary>
public class UnityCallSDK : Singleton<UnityCallSDK>
{
    //是否广告开启
    [HideInInspector]
    public readonly bool isADsOpen = true;

    public void Init()
    {
        Debug.Log("初始化完成");
    }

    /// <summary>
    /// Created lazily by whichever sender runs first, then reused by all three senders.
    /// </summary>
    private static AndroidJavaClass U3dPlugin;

    private const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin";

    //广告加载中 为了让加载界面显示
    [HideInInspector]
    public bool loadingDoing = false;

    /// <summary>
    /// Asks the plugin's static U3dCallIOS to act on funcName, passing at most two argument
    /// strings. With no arguments, or with more than two, both slots hold "strNull". For example,
    /// U3dCallSDK("104") sends ("104","strNull","strNull"), and U3dCallSDK(id, 5, "a") sends
    /// (id,"5","a"). Any exception is caught and logged, so without the Android class the call only
    /// logs.
    /// </summary>
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        // loadingDoing is set here for the Loading id, and nothing in this class resets it.
        if (funcName == ADsID.Loading)
        {
            Instance.loadingDoing = true;
        }

        Debug.Log(funcName + "         检查");

        try
        {
            // Used only for the log line; arguments 5 and "a" give "5,a,".
            string str = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    str += obj[i].ToString() + ",";
                }
            }

            Debug.Log(funcName + ":" + str);

            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }

            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            // "strNull" is the literal placeholder the Java side receives for a missing argument.
            string objStr1 = "strNull";
            string objStr2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                objStr1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                objStr1 = obj[0].ToString();
                objStr2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallIOS", funcName, objStr1, objStr2);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    static void test()
    {
        Debug.Log(" 测试");
    }

    /// <summary>
    /// 与SDK调用
    /// </summary>
    public static string[] U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        // Uses the same argument packing, but calls U3dCallIOSBackString and splits the returned
        // text on commas into fields. Callers read field 0 as a state code, and OpenBanner also
        // reads fields 1 and 3. Any exception returns {"0"}, so callers see state "0". Most of
        // them then do nothing, but GameFailedIsResurgence and GetGlodsBagsOne have their own "0"
        // branch.
        try
        {
            Debug.Log("abc + 查询 " + funcName);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }

            string objStr1 = "strNull";
            string objStr2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                objStr1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                objStr1 = obj[0].ToString();
                objStr2 = obj[1].ToString();
            }

            string s = U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, objStr1, objStr2);
            Debug.Log("转换后的字符串" + s);

            // A reply "1,30,x,60" becomes {"1","30","x","60"}.
            return s.Split(',');
        }
        catch (Exception)
        {
            Debug.Log("not find func");
            return "0".Split(',');
        }
    }

    #region 退出游戏
    //退出游戏
    public void QuitGame()
    {
        // With ads on, the plugin is asked to handle the exit; otherwise the application quits
        // here.
        if (isADsOpen)
        {
            U3dCallSDK(ADsID.QuitGame);
        }
        else
        {
            Application.Quit();
        }
    }
    #endregion

    #region Banner

    //定义计数 判断是是否广告 开启
    bool opened = false;

    //广告更新时间
    private float updateTime;

    //广告关闭后调用广告时间
    private float closedUpdateTime;

    //Banner 广告初始化  记录文件位置 读取记录文件
    public int index = -1;

    //是否第一次给广告
    [HideInInspector]
    public bool isOnce = true;

    //开具 Banner
    public void OpenBanner()
    {
        // opened is only ever assigned false within this class, so each call queries the four
        // banner slots again.
        if (!isADsOpen)
        {
            return;
        }
        // Index starts at -1, so no refresh loop runs until index becomes 2. It reaches 2 either
        // through a call made while index is 0, which also cancels both pending refresh timers, or
        // through SDK message 150.
        if (index == 0)
        {
            CancelInvoke("UpdateBanner");
            CancelInvoke("UpdateBannerTwo");
            index = 2;
        }
        if (opened == false)
        {
            Debug.Log("打开了 Banner");
            
            string[] state;

            // The four slots are queried in this order. Each slot in state "1" or "3" is shown and
            // overwrites updateTime and closedUpdateTime from fields 1 and 3, so the last shown
            // slot wins. If the top slot replies "1,30,x,60" and the bottom slot replies
            // "3,20,x,45", both are shown, updateTime becomes 20 and closedUpdateTime becomes 45.
            // A shown slot's reply needs at least four fields, with fields 1 and 3 numeric, or
            // float.Parse or the index throws.
            state = U3dCallSDKReturnString(ADsID.OpenBannerTop);
            if (state[0] == "1" || state[0] == "3")
            {
                U3dCallSDK(ADsID.OpenBannerTop);
                updateTime = float.Parse(state[1]);
                closedUpdateTime = float.Parse(state[3]);
            }

            state = U3dCallSDKReturnString(ADsID.OpenBannerBottom);
            if (state[0] == "1" || state[0] == "3")
            {
                
                U3dCallSDK(ADsID.OpenBannerBottom);
                updateTime = float.Parse(state[1]);
                closedUpdateTime = float.Parse(state[3]);
            }

            state = U3dCallSDKReturnString(ADsID.OpenOriginateBannerTop);
            if (state[0] == "1" || state[0] == "3")
            {

                U3dCallSDK(ADsID.OpenOriginateBannerTop);
                updateTime = float.Parse(state[1]);
                closedUpdateTime = float.Parse(state[3]);
            }
            state = U3dCallSDKReturnString(ADsID.OpenOriginateBannerBottom);
            if (state[0] == "1" || state[0] == "3")
            {
                U3dCallSDK(ADsID.OpenOriginateBannerBottom);
                updateTime = float.Parse(state[1]);
                closedUpdateTime = float.Parse(state[3]);
            }

            
        }

        if (index != 2)
        {
            return;
        }

        // An updateTime of 0 means no refresh. Otherwise UpdateBanner calls OpenBanner again after
        // that many seconds, which queries again and reschedules, so the period can change with
        // each reply.
        if (updateTime != 0)
        {
            // A refresh still pending is replaced, so only one refresh loop runs.
            CancelInvoke("UpdateBanner");
            Invoke("UpdateBanner", updateTime);
        }
    }

    //更新广告
    void UpdateBanner()
    {
        // Invoke and CancelInvoke refer to this method by name, so renaming it breaks the refresh
        // loop.
        OpenBanner();
    }

    //关闭 Banner后60秒后打开
    void UpdateBannerTwo()
    {
        // Scheduled by the 150 message after closedUpdateTime. It has its own name so OpenBanner
        // can cancel it apart from UpdateBanner.
        Debug.Log("关闭后再次调用60秒bannner");
        OpenBanner();
    }

    //关闭 Banner
    public void CloseBanner()
    {
        if (!isADsOpen)
        {
            return;
        }

        // Only tells the plugin to close. A pending UpdateBanner timer is not cancelled here, so a
        // scheduled refresh still calls OpenBanner.
        opened = false;
        Debug.Log("关闭  Banner");
        U3dCallSDK(ADsID.CloseBanner);
    }

    #endregion

    #region Loading
    //加载完成回调
    System.Action LoadingSuccess;

    /// <summary>
    /// Static flag marking that the 10-second fallback in LoadSuccessed has already run the loading
    /// action.
    /// </summary>
    public static bool isLoadingFinish;

    //Loading调用
    public void Loading(System.Action _LoadingSuccess)
    {
        // The action is stored before the query so the fallback timer and message 113 can both
        // reach it. If no ad is shown, the action runs at once and isLoadingFinish stays false.
        LoadingSuccess = _LoadingSuccess;
        isLoadingFinish = false;
        string[] state;

        state = U3dCallSDKReturnString(ADsID.Loading);
        if (state[0] == "1" || state[0] == "3")
        {
            U3dCallSDK(ADsID.Loading);
            // Fallback in case message 113 never arrives. Case 113 cancels this timer.
            Invoke("LoadSuccessed", 10f);
        }
        else
        {
            LoadingSuccess();
        }

        // Stops the repeating InsertAD_01 timer during loading. Case 113 restarts it.
        CancelInvoke("InsertAD_01");

    }

    //加载完成
    public void LoadSuccessed()
    {
        // Sets the flag before running the action, so a 113 message arriving later skips a second
        // call.
        isLoadingFinish = true;
        LoadingSuccess();
    }
    #endregion

    #region 发送异步请求 查询广告状态

    //如果该消息需要立即执行  那么不同消息id 就会有相应的回调函数 但是 利用字典与协程会有卡顿
    //所以 我直接在方法中更新状态
    //异步查询广告是否开关发生冲突
    public delegate void GetStateFunc(Data _message); //委托 得到当前得到当前状态

    //消息处理字典
    static Dictionary<string, GetStateFunc> listEvent = new Dictionary<string, GetStateFunc>();

    private static Dictionary<string, int> cb;

    /// <summary>
    /// 发送异步请求 查询广告状态
    /// </summary>
    /// <param name="_id">查询广告状态Id</param>
    /// <param name="_callBackEvent">委托Id ,与委托</param>
    public static void SendQueryStateID(string _id, GetStateFunc _callBackEvent)
    {
        // Keeps one callback per id, and a newer request for the same id replaces the older one,
        // so only the latest caller gets the answer. The reply does not come back from this call.
        // It arrives later through ThreadGetState, and if the send throws, the callback stays
        // registered.
        if (listEvent.ContainsKey(_id))
        {
            listEvent[_id] = _callBackEvent;
        }
        else
        {
            listEvent.Add(_id, _callBackEvent);
        }

        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }

            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            // The array has a fixed length of 2, so both slots are sent as empty strings and
            // "strNull" is never sent from here.
            string[] obj = new string[] { string.Empty, string.Empty };
            string objStr1 = "strNull";
            string objStr2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                objStr1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                objStr1 = obj[0].ToString();
                objStr2 = obj[1].ToString();
            }

            U3dPlugin.CallStatic<string>("getAndRe", _id, objStr1, objStr2);
        }
        catch (Exception)
        {
            Debug.LogError("发送查询状态id 出错");
        }

    }

    //异步查询 状态回调 让对应ID 在字典中取出 委托，传入参数类型由json转化得到
    public void ThreadGetState(string message)
    {
        // Parses the JSON into Data, which is read here by id and elsewhere by state and
        // timeInterval. The callback for the id runs once and is then removed. A callback that
        // calls SendQueryStateID for its own id therefore loses that new entry to the Remove that
        // follows. A reply with no registered id is only logged.
        dataMessage = JsonUtility.FromJson<Data>(message);
        if (listEvent.ContainsKey(dataMessage.id))
        {
            listEvent[dataMessage.id](dataMessage);
            //移除该ID
            listEvent.Remove(dataMessage.id);
        }
        else
        {
            Debug.LogError("异步查询状态 出错");
        }
    }

    #endregion

    #region 50秒 advertisment

    //广告内部调用时间
    private float waiteTime;

    //是否开始计数
    public bool isStart = false;


    /// <summary>
    /// 50秒调用广告
    /// </summary>
    public void InsertAD_01()
    {
        // Starts the repeating interstitial cycle. Fifty shows the ad and pauses time, message 106
        // resumes time and schedules this method again after waiteTime, and the cycle repeats.
        SendQueryStateID(ADsID.InsertAD_01, Fifty);
    }

    /// <summary>
    /// Last parsed async reply; only ThreadGetState writes it.
    /// </summary>
    private Data dataMessage;

    //异步查询广告是否开关发生冲突 查询查询完成状态 打开完成状态
    void Fifty(Data message)
    {
        // For state "1" or "3", a timeInterval of "50" sets waiteTime to 50, so the next query
        // runs 50 seconds after the ad-ended message. waiteTime stays 0 until a reply is shown, so
        // a 113 message before then reschedules InsertAD_01 with no delay.
        String state = message.state;
        Debug.Log("50秒状态" + state);
        if (state == "1" || state == "3")
        {
            waiteTime = float.Parse(message.timeInterval);
            Debug.Log("50秒时间" + waiteTime);
            U3dCallSDK(ADsID.InsertAD_01);
            // Scaled game time stays frozen until message 106 or 113 sets it back to 1.
            Time.timeScale = 0f;
        }
    }
    #endregion

    #region 进入游戏暂停暂停广告

    //进入游戏暂停广告
    public void PushGame()
    {
        if (!isADsOpen)
        {
            return;
        }
        Debug.Log("游戏暂停");

        // The same query-then-show pattern is used by OpenMap and GameSuccessed: the plugin plays
        // the ad only when field 0 is "1" or "3".
        string[] state = U3dCallSDKReturnString(ADsID.Push);
        if (state[0] == "1" || state[0] == "3")
        {
            U3dCallSDK(ADsID.Push);
        }
    }

    #endregion

    #region 进入关卡重新开局

    //随机跳转
    public void OpenMap()
    {
        if (!isADsOpen)
        {
            return;
        }

        string[] state;

        state = U3dCallSDKReturnString(ADsID.OpenMap);
        Debug.Log("OpenMap");
        if (state[0] == "1" || state[0] == "3")
        {
            U3dCallSDK(ADsID.OpenMap);
        }
        

    }
    #endregion

    #region 进入关卡游戏通关
    //通关成功
    public void GameSuccessed()
    {
        if (!isADsOpen)
        {
            return;
        }

        Debug.Log("闯关成功");

        string[] state;

        state = U3dCallSDKReturnString(ADsID.GameSuccesed);
        if (state[0] == "1" || state[0] == "3")
        {
            U3dCallSDK(ADsID.GameSuccesed);
        }

        
    }
    #endregion

    #region 通关界面，点击翻倍
    public void DoubleClick()
    {
        // Does not play an ad. It only reveals DoubleIcon on the object tagged "Double". The ad is
        // requested later by DoubleCallBack, and message 56 runs the stored action.
        if (!isADsOpen)
        {
            return;
        }
        string[] state;

        state = U3dCallSDKReturnString(ADsID.DoubleGlods);
        if (state[0] == "1" || state[0] == "3")
        {
            GameObject doubleGlods = GameObject.FindGameObjectWithTag("Double");

            if (doubleGlods != null)
            {
                doubleGlods.GetComponent<RewardCashDisplay>().DoubleIcon.SetActive(true);
            }
        }

    }

    //翻倍回调 SDK 回调的
    public System.Action DoubleAction;
    /// <summary>
    /// The action is stored before the request, so a 56 reply always finds it set.
    /// </summary>
    public void DoubleCallBack(System.Action _DoubleSucced)
    {
        DoubleAction = _DoubleSucced;
        U3dCallSDK(ADsID.DoubleGlods);
    }

    #endregion

    #region 通关界面，点击复活按钮
    public void GameFailedIsResurgence()
    {
        Debug.Log("闯关失败");

        // Branches on the state code. "2" or "3" shows the revive panel without an ad, "1" also
        // hides spris, and "0" tries a second query for the ad-based revive. Any other value does
        // nothing. For example, Resurgence "0" with ResurgenceAdvertising "3" sets isAdvertising
        // to true, so the later callback sends "55".
        String state = U3dCallSDKReturnString(ADsID.Resurgence)[0];
        var Mission_Controller = GameObject.Find("Mission Controller");

        if (state == "2" || state == "3")
        {
            
            if (Mission_Controller != null)
            {
                isAdvertising = false;
                Mission_Controller.GetComponent<MissionManager>().resurgence.SetActive(true);
            }
        }

        else if (state == "1")
        {
            
            if (Mission_Controller != null)
            {
                isAdvertising = false;
                Mission_Controller.GetComponent<MissionManager>().resurgence.SetActive(true);
                Mission_Controller.GetComponent<MissionManager>().spris.SetActive(false);
            }
        }

        else if (state == "0")
        {
            state = U3dCallSDKReturnString(ADsID.ResurgenceAdvertising)[0];
            Mission_Controller = GameObject.Find("Mission Controller");
            if (state == "1" || state == "3")
            {
                if (Mission_Controller != null)
                {
                    isAdvertising = true;
                    Mission_Controller.GetComponent<MissionManager>().resurgence.SetActive(true);
                    Mission_Controller.GetComponent<MissionManager>().spris.SetActive(false);
                }
            }
        }

        
    }

    /// <summary>
    /// Runs 120 seconds after a free-gold reward (messages 50 and 0) and writes 0 to the
    /// "isWhiteOrBlack" preference.
    /// </summary>
    private void ReStart()
    {
        PlayerPrefs.SetInt("isWhiteOrBlack", 0);
    }

    /// <summary>
    /// Set by GameFailedIsResurgence, and read by GameFailedIsResurgenceCallBack to choose which id
    /// to send.
    /// </summary>
    public bool isAdvertising;		//是否为广告复活
    public bool isAdvertising2;		//是否为广告复活

    //复活 回调 
    System.Action GameFailedIsResurgenceAction;

    /// <summary>
    /// Must follow GameFailedIsResurgence so isAdvertising matches the panel shown. Replies 5 and
    /// 55 both run the action stored here.
    /// </summary>
    public void GameFailedIsResurgenceCallBack(System.Action _GameFailedIsResurgenceAction)
    {
        Debug.Log("继续游戏");

        if (!isAdvertising)
        {
            U3dCallSDK(ADsID.Resurgence);
        }
        else
        {
            U3dCallSDK(ADsID.ResurgenceAdvertising);
        }

        GameFailedIsResurgenceAction = _GameFailedIsResurgenceAction;
        
    }
    #endregion

    #region 商店页面，点击免费金币按钮
    public void GetGlodsBagsFree()
    {
        // Tries the video offer first, and the no-video offer only if the video offer is not in
        // state "1" or "3". isGetGlodsFreeSucce records which offer was shown. isWhiteOrBlackTwo
        // is set when either manager is found, and it is shared with GetGlodsBagsTwo.
        String state = U3dCallSDKReturnString(ADsID.GlodsBagsFree)[0];

        if (state == "1" || state == "3")
        {
            isGetGlodsFreeSucce = false;
            GameObject UImanager = GameObject.Find("MenuManager");

            if (UImanager != null)
            {
                isWhiteOrBlackTwo = true;
                UImanager.GetComponent<MenuManager_2>().GlodsBagsFreeIco.SetActive(true);
                UImanager.GetComponent<MenuManager_2>().GlodsBagsFreeIco1.SetActive(true);
            }

            GameObject UImanager2 = GameObject.Find("MissionSelectionManager");
            if (UImanager2 != null)
            {
                isWhiteOrBlackTwo = true;
                UImanager2.GetComponent<GetGlods>().FreeGlodsIco.SetActive(true);
            }

        }
        else
        {
            state = U3dCallSDKReturnString(ADsID.GlodsBagsFreeNoAdvertising)[0];

            if (state == "1" || state == "3")
            {
                isGetGlodsFreeSucce = true;
                GameObject UImanager = GameObject.Find("MenuManager");

                 if (UImanager != null)
                {
                    isWhiteOrBlackTwo = true;
                    UImanager.GetComponent<MenuManager_2>().GlodsBagsFreeIco.SetActive(true);
                    UImanager.GetComponent<MenuManager_2>().GlodsBagsFreeIco1.SetActive(true);
                }

                GameObject UImanager2 = GameObject.Find("MissionSelectionManager");
                if (UImanager2 != null)
                {
                    isWhiteOrBlackTwo = true;
                    UImanager2.GetComponent<GetGlods>().FreeGlodsIco.SetActive(true);
                }

            }
        }
        
    }

    //获取2000金币通知
    System.Action GetGlodsBagsFreeActon;
    //是否成功看完广告
    public bool isGetGlodsFreeSucce = false;
    /// <summary>
    /// Picks the video or the no-video id from isGetGlodsFreeSucce. Reply 50 or 0 runs the stored
    /// action and then schedules ReStart.
    /// </summary>
    public void GetGlodsBagsFreeCallBack(System.Action _GetGlodsBagsFreeActon)
    {
        
        Debug.Log("金币礼包2");
        if (isGetGlodsFreeSucce == false)
        {
            U3dCallSDK(ADsID.GlodsBagsFree);
        }
        else
        {
            U3dCallSDK(ADsID.GlodsBagsFreeNoAdvertising);
        }
        
        GetGlodsBagsFreeActon = _GetGlodsBagsFreeActon;
    }
    #endregion

    #region 排行榜第一名
    public void GetGlodsBagsOne()
    {
        // Stores the state as an int only when a branch applies, and for "0", "2" and "3" only
        // when MenuManager is found. "0" shows GlodsBagsOne and hides ico; the {"0"} returned by a
        // failed query also lands in that branch. "1" shows nothing, and other values leave
        // isWhiteOrBlack unchanged.
        String state = U3dCallSDKReturnString(ADsID.GlodsBagsOne)[0];

        if (state == "2" || state == "3")
        {

            GameObject UImanager = GameObject.Find("MenuManager");
            if (UImanager != null)
            {
                isWhiteOrBlack = int.Parse(state);
                UImanager.GetComponent<MenuManager_2>().GlodsBagsOne.SetActive(true);
            }
        }
        else if (state == "0")
        {
            GameObject UImanager = GameObject.Find("MenuManager");

            if (UImanager != null)
            {
                isWhiteOrBlack = int.Parse(state);
                UImanager.GetComponent<MenuManager_2>().GlodsBagsOne.SetActive(true);
                UImanager.GetComponent<MenuManager_2>().ico.SetActive(false);
            }
        }

        else if (state == "1")
        {
            isWhiteOrBlack = int.Parse(state);

        }
        
    }

    //是否符合领取获取200000金币领取条件  0 可以领取 1不可领取
    public int isWhiteOrBlack;
    System.Action GetGlodsBagsOneActon;
    /// <summary>
    /// Reply 3 runs the stored action.
    /// </summary>
    public void GetGlodsBagsOneCallBack(System.Action _GetGlodsBagsOneActon)
    {
        Debug.Log("金币礼包2");
        U3dCallSDK(ADsID.GlodsBagsOne);

        GetGlodsBagsOneActon = _GetGlodsBagsOneActon;
    }
    #endregion

    #region 排行榜第二名
    public void GetGlodsBagsTwo()
    {
        Debug.Log("金币礼包2");

        // Only "2" or "3" reveal the button, and isWhiteOrBlackTwo is set only when MenuManager
        // exists.
        String state = U3dCallSDKReturnString(ADsID.GlodsBagsTwo)[0];
        if (state == "2" || state == "3")
        {

            GameObject UImanager = GameObject.Find("MenuManager");
            if (UImanager != null)
            {
                isWhiteOrBlackTwo = true;
                UImanager.GetComponent<MenuManager_2>().GlodsBagsTwo.SetActive(true);
            }
        }

    }

    //是否符合领取获取20000金币领取条件 0 可以领取 1不可领取
    public bool isWhiteOrBlackTwo;
    System.Action GetGlodsBagsTwoActon;
    /// <summary>
    /// Reply 4 runs the stored action.
    /// </summary>
    public void GetGlodsBagsTwoCallBack(System.Action _GetGlodsBagsTwoActon)
    {
        Debug.Log("金币礼包2");
        U3dCallSDK(ADsID.GlodsBagsTwo);

        GetGlodsBagsTwoActon = _GetGlodsBagsTwoActon;
    }
    #endregion

    #region 开启全部图
    public void IsOpenAllMap()
    {

        // Reveals openAllMaps only on the mission-selection scene's GetGlods for "2" or "3". Reply
        // 1 later runs the action stored by OpenAllMapCallBack.
        String state = U3dCallSDKReturnString(ADsID.OpenAllMap)[0];
        if (state == "2" || state == "3")
        {

            GameObject UImanager = GameObject.Find("MissionSelectionManager");
            if (UImanager != null)
            {
                UImanager.GetComponent<GetGlods>().openAllMaps.SetActive(true);
            }
        }
    }

    System.Action OpenAllMaps;
    public void OpenAllMapCallBack(System.Action _OpenAllMaps)
    {

        U3dCallSDK(ADsID.OpenAllMap);

        OpenAllMaps = _OpenAllMaps;
    }
    #endregion

    #region 幸运礼包 在排行榜  在闯关界面
    public void LuckyBags()
    {
        // Reveals the lucky-bag button on whichever of the two scene objects exists. Reply 2 runs
        // the action stored by LuckyBagCallBack.
        String state = U3dCallSDKReturnString(ADsID.LuckyBags)[0];
        if (state == "2" || state == "3")
        {
            GameObject UImanager2 = GameObject.Find("MissionSelectionManager");
            if (UImanager2 != null)
            {
                UImanager2.GetComponent<GetGlods>().luckyBags.SetActive(true);
            }

            GameObject UImanager = GameObject.Find("Mission Controller");
            if (UImanager != null)
            {
                UImanager.GetComponent<MissionManager>().luckyBags.SetActive(true);
            }
        }


    }

    System.Action LuckyBag;
    public void LuckyBagCallBack(System.Action _LuckyBag)
    {

        U3dCallSDK(ADsID.LuckyBags);

        LuckyBag = _LuckyBag;
    }
    #endregion

    #region 暂停界面加血按钮
    public void AddBlood()
    {
        if (!isADsOpen)
        {
            return;
        }
        string[] state;

        // Reveals bloodWindows on the object tagged "Blood". The ad is requested by
        // AddBloodCallBack, and reply 57 runs its stored action.
        state = U3dCallSDKReturnString(ADsID.AddBlood);
        if (state[0] == "1" || state[0] == "3")
        {
            GameObject addBlood = GameObject.FindGameObjectWithTag("Blood");

            if (addBlood != null)
            {
                addBlood.GetComponent<AddBlood>().bloodWindows.SetActive(true);

            }
        }
    }

    public System.Action AddBloodAction;
    public void AddBloodCallBack(System.Action _AddBlood)
    {
        AddBloodAction = _AddBlood;
        U3dCallSDK(ADsID.AddBlood);
    }
    #endregion

    #region 该时间为本地调用10秒 

    public bool isStartTime;

    //开启时间
    public void StartTime()
    {
        //定义一个线程 开启计数
        Thread m_thread = new Thread(ThreadTime);
        // Counts num down once per second on a background thread. With num 10, it reaches 0 after
        // 10 seconds and the thread ends one second later. num must start at 0 or above for the
        // loop to end.
        m_thread.Start();
    }

    //线程 计数 
    void ThreadTime()
    {
        while (true)
        {
            Thread.Sleep(1000);//主线程停留一秒钟
            if (num == 0)
            {
                //关闭这个线程
                Thread.CurrentThread.Abort();
                return;
            }
            num -= 1;
        }
    }
    #endregion

    #region SDK Call U3D 判断调用对应的方法

    //委托
    public Action action;

    private string temp;

    /// <summary>
    /// Decremented by the thread that StartTime starts.
    /// </summary>
    public int num;

    /// <summary>
    /// The case is chosen by the text before the first '|'. "113|0" selects 113, a bare "150"
    /// selects 150, and "56|a|b" still selects 56. Empty, null and unknown ids do nothing. Each
    /// reward case runs an action stored by its CallBack method, so that method must have run
    /// first.
    /// </summary>
    public void SDKCallU3D(string s)
    {
        Debug.Log("ABCDE  收到消息：" + s);

        if (!string.IsNullOrEmpty(s))
        {
            string[] strs = s.Split('|');
            string param = string.Empty;
            if (strs.Length == 2)
            {
                param = strs[1];
            }
            else
            {
                param = string.Empty;
            }

            Debug.Log("SDKCallU3D.strs[0]:" + strs[0]);

            switch (strs[0])
            {
                //解锁
                case "1":
                    OpenAllMaps();
                    break;
                //排行榜重复点击礼包
                case "2":
                    LuckyBag();
                    break;

                case "3":

                    GetGlodsBagsOneActon();
                    break;
                //排行榜第二名

                case "4":
                    GetGlodsBagsTwoActon();
                    break;

                case "5":
                    GameFailedIsResurgenceAction();
                    break;

                case "55":

                    GameFailedIsResurgenceAction();
                    break;

                // 50 and 0 both reward free gold. ReStart runs 120 seconds after either.
                case "50":

                    GetGlodsBagsFreeActon();
                    Invoke("ReStart", 120f);
                    break;

                case "0":

                    GetGlodsBagsFreeActon();
                    Invoke("ReStart", 120f);
                    break;


                //广告结束
                case "106":
                    // The interstitial has ended: resume time and queue the next query after
                    // waiteTime seconds.
                    Time.timeScale = 1f;
                    Invoke("InsertAD_01", waiteTime);
                    break;

                //加载开始   加载界面
                case "113":
                    Debug.Log("loading");
                    Time.timeScale = 1f;
                    // This stops the 10-second fallback from Loading, and skips LoadingSuccess when
                    // the fallback has already run it, so it runs once for this load. Loading must
                    // have stored the action before 113 arrives.
                    CancelInvoke("LoadSuccessed");
                    Invoke("InsertAD_01", waiteTime);

                    if (!isLoadingFinish)
                    {
                        LoadingSuccess();
                    }

                    break;
                //翻倍成功
                case "56":
                    DoubleAction();
                    break;

                case "57":
                    AddBloodAction();
                    break;
                case "150":
                    // The banner was closed: stop the refresh, and reopen after closedUpdateTime
                    // seconds, where 0 means no reopen. For example, 60 calls OpenBanner 60
                    // seconds later. Setting index to 2 lets that call restart the refresh loop.
                    CancelInvoke("UpdateBanner");
                    if (closedUpdateTime != 0)
                    {
                        Debug.Log("关闭60秒bannner");
                        Invoke("UpdateBannerTwo", closedUpdateTime);
                    }

                    index = 2;
                    break;

                default:
                    break;

            }

        }

    }
    #endregion

    //是否 有加载界面
    [HideInInspector]
    public bool isLoading;

    /// <summary>
    /// Keys inject "id|0" messages into SDKCallU3D so each reply path can run without the plugin: C
    /// gives 113, M gives 1, N gives 2, B gives 3, V gives 4, X gives 50, L gives 57 and K gives
    /// 56.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            Debug.Log("aaa");
            SDKCallU3D(ADsID.Loading + "|" + 0);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {

        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            SDKCallU3D(ADsID.OpenAllMap + "|" + 0);
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            SDKCallU3D(ADsID.LuckyBags + "|" + 0);
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            SDKCallU3D(ADsID.GlodsBagsOne + "|" + 0);
        }

        if (Input.GetKeyDown(KeyCode.V))
        {
            SDKCallU3D(ADsID.GlodsBagsTwo + "|" + 0);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            SDKCallU3D(ADsID.GlodsBagsFree + "|" + 0);
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            SDKCallU3D(ADsID.AddBlood + "|" + 0);
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            SDKCallU3D(ADsID.DoubleGlods + "|" + 0);
        }
    }
}
