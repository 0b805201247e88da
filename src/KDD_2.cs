/*
 * Loads the Garage scene, calls SetXinShouJiaoCheng and XinShouOK, plays _Music, adds 5 each of
 * items 1 and 2, and restores timeScale to 1.
 */
using UnityEngine;

public class KDD_2 : MonoBehaviour {


	public void OnBuy()
	{
		
		Application.LoadLevel("Garage");
		Player.GetInstance().SetXinShouJiaoCheng();
		Player.GetInstance()._Music.Play();
		
		Player.GetInstance().XinShouOK();
		Player.GetInstance().SetItemNum(1,5);
		Player.GetInstance().SetItemNum(2,5);
		Time.timeScale = 1.0f;
	}
}
