/*
 * Opens and closes a gift-pack panel by moving it between the origin and y 22000. OnOpen hides the
 * Number badge, resets the price and item sprites, and picks sprites by Player.isshow. It shows
 * panel2 only when Iskey is "true", then calls RefreshUI. RefreshUI sets button sprites from
 * SystemCaller.Buy_Function, calls OnButton_2 on the LB_Butoon under the panel, and stacks the
 * enabled pack buttons.
 */
using UnityEngine;
public class JHLB_Close : MonoBehaviour 
{
	public UIPanel panel;
	public UIPanel panel2;
	
	public UIButton[] fufei;//价钱
	public UISprite[] fufei2;//物品
	
	public UIButton button_huodong;
	public UIButton buy2;

	public UISprite Number;

	public UISprite sprite;

	public UISprite jiSuDaLiBao;

	public GameObject[] buttom;
	public void OnClose()
	{
		panel.transform.localPosition = new Vector3(0,22000,0);
	}

	public void OnOpen()
	{
		Player player = Player.GetInstance();
		Number.transform.localScale = new Vector3(0,0f,0);

		player.meizi2 = false;

		RefreshButton();
		player.LB_num = 2;
		//处理按钮的价钱
		for(int i = 0; i <fufei.Length;i++)
		{
			// The first price button gets a different sprite from all the others.
			if(i == 0)
			{
				fufei[i].normalSprite = "A-30 (18)";
			}
			else
			{
				fufei[i].normalSprite = "A-30 (12)";
			}
		}

		QingKong();

		if(player.isshow == "false")
		{
			sprite.spriteName = "libao_29_1";
		}
		print(player.isshow);
		if(player.isshow == "true")
		{
			jiSuDaLiBao.spriteName = "libao_10";
		}
		else if(player.isshow == "false")
		{
			jiSuDaLiBao.spriteName = "libao_10_1";
		}


		panel.transform.localPosition = new Vector3(0,0,0);
		
		if(player.Iskey == "true")
		{
			panel2.transform.localPosition = new Vector3(0,0,0);
		}
		else
		{
			panel2.transform.localPosition = new Vector3(0,6000,0);
		}
		RefreshUI();
		
	}

	void QingKong()
	{

		fufei2[0].spriteName = "A-30 (17)";
		fufei2[1].spriteName = "A-30 (13)";
		fufei2[2].spriteName = "A-30 (19)";
		fufei2[3].spriteName = "A-30 (2)";
		fufei2[4].spriteName = "A-30 (4)";
	}

	void RefreshButton()
	{
		// A Buy_Function value other than 0, 1 or 2 leaves both sprites unchanged.
		if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
		{
			button_huodong.normalSprite = "libao_goumai";
			buy2.normalSprite = "libao_goumai";
		}
		else if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 0)
		{
			button_huodong.normalSprite = "lingquanniuAYX";
			buy2.normalSprite = "lingquanniuAYX";
		}
		else if(SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
		{
			button_huodong.normalSprite = "lijiqianggou";
			buy2.normalSprite = "lijiqianggou";
		}
	}

	public void RefreshUI()
	{

		RefreshButton();
		panel.transform.FindChild("Sprite_Di/Sprite_DaoJu").GetComponent<LB_Butoon>().OnButton_2();
		float y = 85f;
		Player player = Player.GetInstance();
		// Shown buttons stack from y 85 downward in 115-unit steps, so the third shown one sits at
		// -145, and hidden ones take no slot. buttom and libao_xianzhi each need at least four
		// entries.
		for (int i = 0; i < 4; i++)
		{
			if (player.libao_xianzhi[i])
			{
				if (i == 3 && SingletonNoMono<SystemCaller>.Instance.NewHand_Function() == 0)
				{
					buttom[i].SetActive(false);
				}
				else if (i == 2 && SingletonNoMono<SystemCaller>.Instance.Upgrade_Function() == 0)
				{
					buttom[i].SetActive(false);
				}
				else
				{
					buttom[i].transform.localPosition =new Vector3(-415f, y, 0f);
					y -= 115f;
				}
			}
			else
			{
				buttom[i].SetActive(false);
			} 
		}
		
	}



}
