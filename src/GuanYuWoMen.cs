/*
 * Shows an About panel filled from SystemCaller.AboutInfo by moving sprite to the origin, and
 * hides it at y -2000.
 */
using UnityEngine;

public class GuanYuWoMen : MonoBehaviour {

	public UISprite sprite;

	private UILabel mContent;
	void Start () 
	{

		if (this.gameObject.name == "AboutInfo")
		{
			if (SingletonNoMono<SystemCaller>.Instance.AboutInfo() == string.Empty)
			{
				this.gameObject.SetActive(false);
			}
			else
			{
				this.gameObject.SetActive(true);
			}
			// OnGuanYuWoMen needs mContent, and this lookup runs only on the object named
			// AboutInfo.
			mContent = sprite.transform.FindChild("Content").GetComponent<UILabel>();
		}
	}

	//打开关于我们界面
	public void OnGuanYuWoMen()
	{
		mContent.text = SingletonNoMono<SystemCaller>.Instance.AboutInfo();
		sprite.transform.localPosition =new Vector3(0, 0, 0);
	}

	//关闭关于我们界面
	public void OnClose()
	{
		sprite.transform.localPosition =new Vector3(0, -2000, 0);
	}
}
