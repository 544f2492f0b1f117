// Stand-in for the publisher's ad SDK bridge (UnityCallSDK, ADsID). It shows no ad and logs each
// call; a rewarded video counts as watched and runs its callback. The doubling video adds the
// reward kept in m_RewardCount to the saved coins (the game's PlayerPrefsIDS.GoldCount) before its
// callback, as the SDK side does. U3dCallSDKReturnString answers what a run has set with
// SetReturnString, "0" otherwise. The static flags are plain fields.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ADsID
{
    public const string kefu = "kefu";
}

public class UnityCallSDK
{
    static UnityCallSDK instance;
    static readonly Dictionary<string, string> returnStrings = new Dictionary<string, string>();

    public static UnityCallSDK Instance => instance ??= new UnityCallSDK();

    public static bool bShowMask;
    public static bool bTryMode;
    public static bool backFromGame;
    public static int m_RewardCount;

    /// <summary>The publisher's name, which the SDK reports; none here.</summary>
    public string companyName;

    internal static void Reset()
    {
        instance = null;
        returnStrings.Clear();
        bShowMask = bTryMode = backFromGame = false;
        m_RewardCount = 0;
    }

    public static void SetReturnString(string id, string value) => returnStrings[id] = value;

    public static void U3dCallSDK(string id) => Log("U3dCallSDK " + id);

    public static void U3dCallSDKGameProgress(string progress, string detail = "") => Log("U3dCallSDKGameProgress " + progress + " " + detail);

    public static string[] U3dCallSDKReturnString(string id) =>
        new[] { returnStrings.TryGetValue(id, out string value) ? value : "0" };

    static void Log(string call) => Debug.Log("SDK " + call);

    static void Rewarded(string call, Action onWatched)
    {
        Log(call + " (video watched)");
        onWatched();
    }

    public void CloseBanner() => Log("CloseBanner");
    public void ReOpenBanner() => Log("ReOpenBanner");
    public void SpsIconAd1() => Log("SpsIconAd1");
    public void SpsIconAd2() => Log("SpsIconAd2");
    public void StartADsTimer() => Log("StartADsTimer");
    public void OpenSelectLevelPanel() => Log("OpenSelectLevelPanel");
    public void Pause() => Log("Pause");
    public void GameFailed() => Log("GameFailed");
    public void GameSucces() => Log("GameSucces");
    public void TipsAd() => Log("TipsAd");
    public void HelpAd() => Log("HelpAd");
    public void TraficPageAd() => Log("TraficPageAd");
    public void SkipPageAd() => Log("SkipPageAd");
    public void CityPageAd() => Log("CityPageAd");
    public void GoldSkipPageAd() => Log("GoldSkipPageAd");

    public void TryNextLevel(Action onWatched) => Rewarded("TryNextLevel", onWatched);
    public void UnLockBonusLevel(Action onWatched) => Rewarded("UnLockBonusLevel", onWatched);
    public void UnlockNextLevel(Action onWatched) => Rewarded("UnlockNextLevel", onWatched);
    public void VideoDoubleCoin(Action onWatched) => Rewarded("VideoDoubleCoin", () =>
    {
        PlayerPrefs.SetInt("GoldCount", PlayerPrefs.GetInt("GoldCount") + m_RewardCount);
        onWatched();
    });
    public void VideoGetCityResource(Action onWatched) => Rewarded("VideoGetCityResource", onWatched);
    public void VideoUnlockMap(Action onWatched) => Rewarded("VideoUnlockMap", onWatched);
}
