using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gift purchases, tips and panels. Lives on its own object that is kept across scenes.
/// Gift id 2NN is billing point "0NN".
/// </summary>
public class UIManager : MonoBehaviour
{
    static UIManager _instance;

    public static UIManager Instance
    {
        get
        {
            // Made on first use, and again if the old one was destroyed.
            if (!_instance)
            {
                GameObject go = new GameObject("UIManager");
                _instance = go.AddComponent<UIManager>();
                Object.DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Places the order for gift id through the activity, as the KDD methods do.
    /// </summary>
    public void GiftClick(int id)
    {
        string point = (id - 200).ToString("000");
        Umeng.Analytics.Event(point);
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("order", new object[] { point });
            }
        }
    }

    /// <summary>
    /// Billing answers unpaid, so the callback is told nothing was granted.
    /// </summary>
    public void GiftClickSingle(int id, System.Action<bool> callback)
    {
        GiftClick(id);
        if (callback != null)
        {
            callback(false);
        }
    }

    /// <summary>
    /// Orders each gift in turn, then calls back once.
    /// </summary>
    public void GiftClickList(List<int> ids, System.Action<bool> callback, int mode)
    {
        foreach (int id in ids)
        {
            GiftClick(id);
        }
        if (callback != null)
        {
            callback(false);
        }
    }

    /// <summary>
    /// Shows a tip with the text and its buttons. A button calls its callback with the tip, then
    /// closes the tip.
    /// </summary>
    public void ShowTip(System.Action<GameObject> onOk, System.Action<GameObject> onCancel, TipType type, string text)
    {
        GameObject tip = new GameObject("Tip");
        tip.transform.parent = transform;

        GameObject label = new GameObject("Label");
        label.transform.parent = tip.transform;
        label.AddComponent<UILabel>().text = text;

        GameObject confirm = new GameObject("Button_Confirm");
        confirm.transform.parent = tip.transform;
        confirm.AddComponent<UIButton>().onClick = delegate()
        {
            if (onOk != null)
            {
                onOk(tip);
            }
            Object.Destroy(tip);
        };

        if (type == TipType.ConfirmCancle)
        {
            GameObject cancel = new GameObject("Button_Cancel");
            cancel.transform.parent = tip.transform;
            cancel.AddComponent<UIButton>().onClick = delegate()
            {
                if (onCancel != null)
                {
                    onCancel(tip);
                }
                Object.Destroy(tip);
            };
        }
    }

    /// <summary>
    /// Makes an object of that name under the UIManager carrying T.
    /// </summary>
    public T CreateUIManagerPanel<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = transform;
        return go.AddComponent<T>();
    }
}
