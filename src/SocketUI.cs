/*
 * Runs the missile button. _count mirrors the player's missile stock, and each launch fires from
 * the player's car and records the use. Outside scene "1000", an empty stock leads to a gift or a
 * purchase prompt. Pose builds a string of device and channel fields, signs it with an MD5 hex
 * digest, Base64-encodes it and posts it, then stores the reply in player.SDK_008. Pose calls into
 * the Android activity, so it needs that platform.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
public class SocketUI : MonoBehaviour
{
    public UILabel _num;
    public UIPanel _buyPanel;

    /// <summary>
    /// Local missile count. RefreshSocket reloads it from Player._Missile, and each launch lowers
    /// it together with Player.UseMissileNum.
    /// </summary>
    private int _count;
    void Start()
    {
        _count = 0;
        RefreshSocket();
    }

    public void LaunchSocket()
    {
        if (_count > 0)
        {
            // The launch, the race statistic and both counters change together; Show then
            // refreshes the label.
            TrackManager.GetInstance()._PlayerCar.GetComponent<LaunchSocket>().Launch();
            TrackManager.GetInstance().GetComponent<RaceCount>().UseMissileCount++;
            _count--;
            Player.GetInstance().UseMissileNum();

            Show();
        }
        else
        {
            // In scene "1000" an empty stock simply returns, with no offer.
            if (Application.loadedLevelName == "1000")
            {
                return;
            }


            // If PublishMentGame returns 1, gift 208 opens at once. Otherwise a confirm/cancel tip
            // appears, and confirming calls ShowGift, which opens the same gift.
            if (SingletonNoMono<SystemCaller>.Instance.PublishMentGame() == 1)
            {
                UIManager.Instance.GiftClick(208);
            }
            else
            {
                UIManager.Instance.ShowTip(ShowGift, null, TipType.ConfirmCancle, "道具不足是否购买");
            }
        }
    }

    void ShowGift(GameObject go)
    {
        UIManager.Instance.GiftClick(208);
    }

    void Show()
    {
        _num.text = _count.ToString();
    }

    /// <summary>
    /// Adds only to the local count, 10 by default. Player._Missile does not change, so a later
    /// RefreshSocket replaces the result.
    /// </summary>
    public void AddSocket(int num_ = 10)
    {
        _count += num_;
        Show();
    }

    public void RefreshSocket()
    {
        _count = Player.GetInstance()._Missile;
        _num.text = _count.ToString();
    }

    public UISprite sp10;

    public UIButton sprite;
    private string url = "http://pay.example/Api_wf_p_alonepay/getalonepay_x/";

    public string toBase64(byte[] binBuffer)
    {

        // Base64 needs 4 characters for every 3 bytes, rounded up; 10 bytes give ceil(3.33) * 4 =
        // 16 characters, padding included, and the buffer is exactly that size.
        int len = (int)Math.Ceiling(binBuffer.Length / 3.0) * 4;
        char[] charBuffer = new char[len];

        Convert.ToBase64CharArray(binBuffer, 0, binBuffer.Length, charBuffer, 0);
        string s = new String(charBuffer);

        return s;
    }
    /// <summary>
    /// MD5加密
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    private static string Md5Hash(string input)
    {
        // Returns the MD5 digest as 32 lowercase hex characters, two per byte. The bytes come from
        // Encoding.Default, so non-ASCII input depends on the platform's default encoding.
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

        byte[] data = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < data.Length; i++)
        {
            sb.Append(data[i].ToString("x2"));
        }
        return sb.ToString();

    }
    IEnumerator Pose()
    {
        Player player = Player.GetInstance();


        string key = "YOUR_SIGN_KEY";
        string num = "7";//7 sdk版本,
        // The device identifier from SystemInfo is the first field of both the signed string and
        // the sent string.
        string code1 = SystemInfo.deviceUniqueIdentifier;// (设备标识
        string code2 = "71";// (设备品牌
        string code3 = "com.jalledex.jisupiaoyi";// (设备包名
        string code4 = "008"; //设备的系统版本（Android默）
        string code5 = string.Empty;//设备的SIM　　（默认
        // Two separate JNI lookups of currentActivity fetch getType and getChannelId.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                code5 = jo.Call<string>("getType");
            }
        }
        string code6 = "10";
        string code7 = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                code7 = jo.Call<string>("getChannelId");
            }
        }
        //渠道号（默认为数
        string code8 = "&";
        string code9 = "|";
        // The signed string joins the seven fields with "&" and then appends num and key with no
        // separator. The sent string joins the same fields with "|" and adds the digest as its
        // last field, leaving num and key out.
        string str = code1 + code8 + code2 + code8 + code3 + code8 + code4 + code8 + code5 + code8 + code6 + code8 + code7 + num + key;
        string md5 = Md5Hash(str);
        string code = code1 + code9 + code2 + code9 + code3 + code9 + code4 + code9 + code5 + code9 + code6 + code9 + code7 + code9 + md5;
        print("code = " + code);
        byte[] byteArray = System.Text.Encoding.Default.GetBytes(code);
        string base64 = toBase64(byteArray);
        WWWForm form = new WWWForm();
        form.AddField("str", base64);
        print("base64 = " + base64);
        // Posts one field, "str", holding the Base64 text. On error the reply is only logged; on
        // success the body is stored in SDK_008.
        WWW getData = new WWW(url, form);

        yield return getData;
        if (getData.error != null)
        {
            Debug.Log(getData.error);
        }
        else
        {
            Debug.Log(getData.text);
            player.SDK_008 = getData.text;

        }
    }

}
