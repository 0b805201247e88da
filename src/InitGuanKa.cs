/*
 * In Start only, on screens at least 1920 pixels wide, moves the start and gift buttons down 100
 * units and the slider right 100 units.
 */
using UnityEngine;

public class InitGuanKa : MonoBehaviour {

	public UISprite Button_kaishi;
	public UISprite Button_libao;
	public UISprite _huadongtiao;
	void Start () 
	{
		if(Screen.width >= 1920)
		{
			// Assigning a Vector2 to localPosition sets z to 0, so any z these objects had is
			// dropped.
			Vector2 temp;
			temp.x = Button_kaishi.transform.localPosition.x;
			temp.y = Button_kaishi.transform.localPosition.y-100f;
			
			Button_kaishi.transform.localPosition = temp;

			Vector2 temp2;
			temp2.x = Button_libao.transform.localPosition.x;
			temp2.y = Button_libao.transform.localPosition.y-100f;
			
			Button_libao.transform.localPosition = temp2;

			Vector2 temp3;
			temp3.x = _huadongtiao.transform.localPosition.x+100f;
			temp3.y = _huadongtiao.transform.localPosition.y;
			
			_huadongtiao.transform.localPosition = temp3;

		}
	}

}
