/*
 * Forwards calls to the current Android activity, each public method naming the activity method it
 * reaches. The int and string getters go through Ask, which returns the call's result as the
 * requested type; the void notices go through Tell, which passes their arguments along. Both
 * helpers look up UnityPlayer.currentActivity again on every call and dispose the handles at once,
 * so nothing is cached and the class keeps no state.
 */
using UnityEngine;

/// <summary>
/// Asks the Android activity for the publisher's switches; each method calls the activity's
/// method of the same name.
/// </summary>
public class SystemCaller
{
    public string AboutInfo() { return Ask<string>("AboutInfo"); }
    public int MMCertificationCtl() { return Ask<int>("MMCertificationCtl"); }
    public int TouShu_Ctl() { return Ask<int>("TouShu_Ctl"); }
    public int PublishMentGame() { return Ask<int>("PublishMentGame"); }
    public int Buy_Function() { return Ask<int>("Buy_Function"); }
    public int NewHand_Function() { return Ask<int>("NewHand_Function"); }
    public int Upgrade_Function() { return Ask<int>("Upgrade_Function"); }
    public int NewFirstPay_Control() { return Ask<int>("NewFirstPay_Control"); }
    public int OSneeds_Function() { return Ask<int>("OSneeds_Function"); }
    public int DropC_Function() { return Ask<int>("DropC_Function"); }
    public int DropD_Function() { return Ask<int>("DropD_Function"); }
    public int OfficialAccount_Control() { return Ask<int>("OfficialAccount_Control"); }

    public void MMCertificationClick() { Tell("MMCertificationClick"); }
    public void OnEvent(string eventId, string key, string value) { Tell("OnEvent", eventId, key, value); }
    public void StartGuide() { Tell("StartGuide"); }
    public void ShowAndroidTip() { Tell("ShowAndroidTip"); }
    public void FailLevel(string levelId) { Tell("FailLevel", levelId); }
    public void FinishLevel(string levelId) { Tell("FinishLevel", levelId); }

    /// <summary>
    /// T must match the Java method's return type; the call passes no arguments.
    /// </summary>
    private static T Ask<T>(string method)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            return jo.Call<T>(method);
    }

    /// <summary>
    /// With params, the notices that take nothing pass an empty array, and the others pass their
    /// strings in the order given.
    /// </summary>
    private static void Tell(string method, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            jo.Call(method, args);
    }
}
