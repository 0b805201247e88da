/*
 * Starts purchase "003". KDD sends an analytics event "003" and calls the Android activity's order
 * method with "003". When Player.isretard is "true", KDD is delayed by 1 s through Invoke, which
 * finds it by name. OnClose moves the panel to y 14000.
 */
using UnityEngine;

public class OnOneFenQian : MonoBehaviour {
	public UIPanel panel_shouchong;
	public void OnBuyOnefenqian()
	{
		Player _player = Player.GetInstance();
		if(_player.isretard=="true")
		{
		Invoke("KDD",1f);
		}
		else
		{
			KDD();
		}
	}
	public void OnClose()
	{
		panel_shouchong.transform.localPosition = new Vector3(0f,14000f,0f);
	}

	public void KDD()
	{
		Umeng.Analytics.Event("003");
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))	
			{
				jo.Call ("order", "003");
				
			}
		}
	}
}
