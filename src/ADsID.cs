using UnityEngine;

/// <summary>
/// These are ids shared with the Android service. Each string is both the request id sent to it and
/// the reply code handled in SDKCallU3D, so a value must match the service on both sides. Some
/// replies reuse these values, such as 106 and 113 for ad closed and loading done.
/// </summary>
class ADsID
{
    public static readonly string kefu = "100";
    public static readonly string DontOpen = "暂不开放";

    //退出游戏回调
    public static readonly string QuitGame = "111";

    //Banner 顶部
    public static readonly string OpenBannerTop = "104";
    //Banner 底部
    public static readonly string OpenBannerBottom = "126";

    //原生 横幅 顶部
    public static readonly string OpenOriginateBannerTop = "128";

    //原生 横幅 底部
    public static readonly string OpenOriginateBannerBottom = "129";
    //退出Banner
    public static readonly string CloseBanner = "112";

    public static readonly string GetSth = "101";

    //跳转到下一界面
    public static readonly string OpenMap = "108";

    //50秒广告
    public static readonly string InsertAD_01 = "106";

    //Loading界面
    public static readonly string Loading = "113";

    //游戏成功
    public static readonly string GameSuccesed = "114";

    //进入游戏
    public static readonly string Push = "105";

    //排行榜点击开启所有地图
    public static readonly string OpenAllMap = "1";
    //幸运礼包 幸运大转盘 在道具中
    public static readonly string LuckyBags = "2";
    //金币礼包1 看完视频  200000金币在排行第一的时候礼包
    public static readonly string GlodsBagsOne = "3";

    //金币礼包2 看完视频  20000金币在排行第二的时候礼包
    public static readonly string GlodsBagsTwo = "4";

    //复活 广告或复活不需要广告
    public static readonly string Resurgence = "5";
    //每日 2000金币礼包 视频 
    public static readonly string GlodsBagsFree = "50";
    //不需要看视频 复活繁盛  
    public static readonly string ResurgenceAdvertising = "55";
    //翻倍 
    public static readonly string DoubleGlods = "56";

    //血 加血
    public static readonly string AddBlood = "57";

    //不需要视频的2000金币
    public static readonly string GlodsBagsFreeNoAdvertising = "0";

}
