/*
 * Handles the two gift-pack purchase buttons. When Player.IsCharge is set, a button only sends a
 * payment order to the current Android activity through KDD1 or KDD2. That order is delayed 1
 * second by Invoke when isretard is exactly the string "true". When IsCharge is not set, the pack
 * is granted at once: item counts and flags change on the Player singleton, and the missile and
 * nitrogen labels are refreshed from it. The pack is then hidden by scaling its sprite to zero and
 * moving its panel off screen.
 */
using UnityEngine;

public class BuyLiBao : MonoBehaviour {

	public UIPanel _XinShouLiBao;//新手礼包
	public UIPanel _JiShuLiBao;//技术礼包

	public UISprite _suo;
	public UISprite _xuanzeditu;
	public UISprite _lijigoumai;

	public UISprite _Xinshoulibao;
	
	public UISprite _JiShuLibao;
	
	public UILabel _danqi;
	public UILabel _daodan;

    //技术礼包
    public void OnBuyJishuLiBao()
    {
        Player player = Player.GetInstance();
        if (player.IsCharge)//分钱设计
        {
            if (player.isretard == "true")//是类比
            {
                // Invoke finds KDD1 by its name string, so renaming that method silently breaks
                // this delayed path.
                Invoke("KDD1", 1f);
            }
            else
            {
                KDD1();
            }
        }
        else
        {
            // Items 1 and 2 get 12 each. The labels below read _Missile and _Nitrogen after these
            // calls, so they show what the Player holds afterwards.
            player.SetItemNum(1, 12);
            player.SetItemNum(2, 12);
            int daodan = player._Missile;
            _daodan.text = daodan.ToString();

            int danqi = player._Nitrogen;
            _danqi.text = danqi.ToString();

            player.SetCarBool(1004);

            // The lock and buy sprites are hidden and the map-select sprite is shown only when the
            // current car Id equals the 1004 just passed to SetCarBool.
            if (player.Id == 1004)
            {
                _suo.transform.localScale = new UnityEngine.Vector3(0, 0f, 0);
                _xuanzeditu.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1);
                _lijigoumai.transform.localScale = new UnityEngine.Vector3(0, 0f, 0);
            }

            _JiShuLibao.transform.localScale = new UnityEngine.Vector3(0, 0f, 0);

            // The panel is hidden by moving it to y 8000, so its object stays active.
            _JiShuLiBao.transform.localPosition = new UnityEngine.Vector3(0, 8000, 0);
        }
    }

    //新手礼包
    public void OnBuyXinshouLiBao()
    {
        Player player = Player.GetInstance();
        if (player.IsCharge)//分钱设计
        {
            if (player.isretard == "true")//是类比
            {
                Invoke("KDD2", 1f);
            }
            else//否
            {
                KDD2();
            }
        }
        else
        {
            print("购买新手大礼包回调");
            // This follows the same grant path as the other pack but gives one of each item.
            // SetNumber gets 3 when _Newbie_buy is set and 1 otherwise.
            player.SetItemNum(1, 1);
            player.SetItemNum(2, 1);
            int daodan = player._Missile;
            _daodan.text = daodan.ToString();

            int danqi = player._Nitrogen;
            _danqi.text = danqi.ToString();

            if (player._Newbie_buy)
            {
                player.SetNumber(3);
            }
            else
            {
                player.SetNumber(1);
            }

            player.SetLibao(1);

              _xuanzeditu.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1);
            _lijigoumai.transform.localScale = new UnityEngine.Vector3(0, 0f, 0);
            player.Set_NovicePackage();

            _Xinshoulibao.transform.localScale = new UnityEngine.Vector3(0, 0f, 0);

            // This panel is parked at y 6000, while the other pack panel uses 8000.
            _XinShouLiBao.transform.localPosition = new UnityEngine.Vector3(0, 6000, 0);
        }
    }

    /// <summary>
    /// Logs an analytics event and calls the current Android activity's order method with a fixed
    /// code. KDD2 differs only in its two strings. Both need an Android player whose activity
    /// defines order.
    /// </summary>
    public void KDD1()
    {
        Umeng.Analytics.Event("001");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("order", new object[] { "002" });
            }
        }
    }

    public void KDD2()
    {
        Umeng.Analytics.Event("010");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("order", new object[] { "001" });
            }
        }
    }

}
