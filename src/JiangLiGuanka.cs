/*
 * Reward confirm dialog. With Player.IsCharge set, it only sends a payment order through KDD,
 * delayed 1 s when isretard is "true", and leaves the panel open. Otherwise it passes award values
 * 1 to 5 to SetAward2 and hides the panel at y 2000.
 */
using UnityEngine;

public class JiangLiGuanka : MonoBehaviour {
	
	public UIPanel panel;

	//购买
	public void OnQueDing()
	{
		Player player = Player.GetInstance();
		if(player.IsCharge)//分钱设计
		{
			if(player.isretard == "true")//类比
			{
				Invoke("KDD",1f);
			}
			else//不类比
			{
				KDD();
			}
			return;
		}


		// An award outside 1 to 5 grants nothing, but the panel is still hidden.
		if(player.award == 1)
		{
			player.SetAward2(1);
		}
		else if(player.award == 2)
		{
			player.SetAward2(2);
		}
		else if(player.award == 3)
		{
			player.SetAward2(3);
		}
		else if(player.award == 4)
		{
			player.SetAward2(4);
		}
		else if(player.award == 5)
		{
			player.SetAward2(5);
		}
		panel.transform.localPosition = new Vector3(0,2000,0);
	}
	
	//关闭
	public void Back()
	{
		panel.transform.localPosition = new Vector3(0,2000,0);
	}


	//扣多多
	public void KDD()
	{
		Umeng.Analytics.Event("008");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("order",new object[]{"009"});
			}
		}
	}


}
