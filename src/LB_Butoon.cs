/*
 * Drives the tab strip of the gift-pack screen. Each OnButton_N first calls QingKong to put all
 * five tabs back to their idle sprites, then marks tab N as selected. It sets the Bj_1 background
 * and stores N in Player.LB_num, which LBHJ_Buy reads when the buy button is pressed. When
 * Player.isshow is "false", the background is replaced with the "_1" variant of the same sprite
 * name.
 */
using UnityEngine;

public class LB_Butoon : MonoBehaviour {
	public UIButton Lb_1;
	public UIButton Lb_2;
	public UIButton Lb_3;
	public UIButton Lb_4;
	public UIButton Lb_5;
	
	public UISprite Tp_1;
	public UISprite Tp_2;
	public UISprite Tp_3;
	public UISprite Tp_4;
	public UISprite Tp_5;
	
	public UISprite Bj_1;

	public void OnButton_1()
	{
		// QingKong must run before the selected sprites are set; otherwise the tab picked earlier
		// would stay highlighted.
		QingKong();
		Lb_1.normalSprite = "A-30 (18)";
		Tp_1.spriteName = "A-30 (14)";
		Bj_1.spriteName = "libao_29";
		Player.GetInstance().LB_num = 1;

		Player _player = Player.GetInstance();
		if(_player.isshow == "false")
		{
			Bj_1.spriteName = "libao_29_1";
		}
	}
	public void OnButton_2()
	{
		QingKong();
		Lb_2.normalSprite = "A-30 (18)";
		Tp_2.spriteName = "A-30 (17)";
		Bj_1.spriteName = "libao_10";

		Player.GetInstance().LB_num = 2;
		Player _player = Player.GetInstance();
		if(_player.isshow == "false")
		{
			Bj_1.spriteName = "libao_10_1";
		}
	}
	public void OnButton_3()
	{
		QingKong();
		Lb_3.normalSprite = "A-30 (18)";
		Tp_3.spriteName = "A-30 (1)";
		// Tab 3 uses the "_1" background when NewFirstPay_Control returns 1. The isshow check
		// below can set that same sprite again.
		if(SingletonNoMono<SystemCaller>.Instance.NewFirstPay_Control()==1)
		{
			Bj_1.spriteName = "libao_6_1";
		}else
		{
		Bj_1.spriteName = "libao_6";
		}
		Player.GetInstance().LB_num = 3;

		Player _player = Player.GetInstance();
		if(_player.isshow == "false")
		{
			Bj_1.spriteName = "libao_6_1";
		}
	}
	public void OnButton_4()
	{
		QingKong();
		Lb_4.normalSprite = "A-30 (18)";
		Tp_4.spriteName = "A-30 (3)";
		Bj_1.spriteName = "libao_0.1";
		
		Player.GetInstance().LB_num = 4;

		Player _player = Player.GetInstance();
		if(_player.isshow == "false")
		{
			Bj_1.spriteName = "libao_0.1_1";
		}
		
	}
	public void OnButton_5()
	{
		QingKong();
		Lb_5.normalSprite = "A-30 (18)";
		Tp_5.spriteName = "A-30 (5)";
		Bj_1.spriteName = "libao_0.01";

		Player.GetInstance().LB_num = 5;

		Player _player = Player.GetInstance();
		if(_player.isshow == "false")
		{
			Bj_1.spriteName = "libao_0.01_1";
		}

		// OSneeds_Function is called twice, once for the log and once for the test. This check
		// runs last, so a result of 3 overrides both earlier background choices, including the
		// isshow variant.
		Debug.Log("Func  ="+SingletonNoMono<SystemCaller>.Instance.OSneeds_Function());
		if(SingletonNoMono<SystemCaller>.Instance.OSneeds_Function()==3)
		{
		Bj_1.spriteName = "newHand_0.1";
		}
		
	}
	/// <summary>
	/// Resets all five buttons to one shared idle sprite, and each tab icon to its own idle sprite.
	/// </summary>
	void QingKong()
	{
		Lb_1.normalSprite = "A-30 (12)";
		Lb_2.normalSprite = "A-30 (12)";
		Lb_3.normalSprite = "A-30 (12)";
		Lb_4.normalSprite = "A-30 (12)";
		Lb_5.normalSprite = "A-30 (12)";

		Tp_1.spriteName = "A-30 (13)";
		Tp_2.spriteName = "A-30 (16)";
		Tp_3.spriteName = "A-30 (19)";
		Tp_4.spriteName = "A-30 (2)";
		Tp_5.spriteName = "A-30 (4)";
	}
}
