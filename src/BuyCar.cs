/*
 * Handles the single-car purchase button. When the player's IsCharge flag is set, it asks the
 * current Android activity to run its "order" method, with arguments chosen by the player's Id.
 * Otherwise it unlocks the car at once and switches the purchase UI to its unlocked state. Only
 * Ids 1002 to 1005 have an "order" call, so any other Id with IsCharge set does nothing here.
 */
using UnityEngine;

public class BuyCar : MonoBehaviour
{
    public UISprite _suo;
    public UISprite _xuanzeditu;
    public UISprite _goumaiCar;
    public UIPanel _OneCar;

    public void OnBuyOneCar()
    {
        print("解锁单个车辆！");
        Player player = Player.GetInstance();
        // With IsCharge set, this method unlocks nothing and changes no UI; the only effect is the
        // Java call.
        if (player.IsCharge)
        {
            if (player.Id == 1002)
            {
                // Each branch gets UnityPlayer.currentActivity through JNI and disposes both
                // wrappers through using. Only the string and the last number differ between Ids:
                // 1002 passes "5" and 600, and 1003 passes "6" and 1200.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("order", "5", 1, false, 600);
                    }
                }
            }
            else if (player.Id == 1003)
            {

                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("order", "6", 1, false, 1200);
                    }
                }
            }
            else if (player.Id == 1004)
            {

                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("order", "7", 1, false, 1800);
                    }
                }
            }
            else if (player.Id == 1005)
            {


                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("order", "8", 1, false, 2400);
                    }
                }
            }
        }
        else
        {
            // Unlocks the car for the current Id. It then hides _suo and _goumaiCar by scaling
            // them to zero and shows _xuanzeditu at full scale. The single-car panel is moved
            // 10000 units up, out of view, rather than disabled.
            player.SetCarBool(player.Id);
            _suo.transform.localScale = new Vector3(0, 0, 0);
            _xuanzeditu.transform.localScale = new Vector3(1, 1, 1);
            _goumaiCar.transform.localScale = new Vector3(0, 0, 0);
            _OneCar.transform.localPosition = new Vector3(0f, 10000f, 0f);

        }

    }

}
