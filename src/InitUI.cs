/*
 * Builds the main menu from the Player singleton and SystemCaller. Start fills the gold,
 * Hb_number, rongyu, nitrogen and missile labels, shows or parks panels by Player flags, and picks
 * one of three button sprite sets from isBuy. It also builds a random name if none is saved.
 * Action and SetClose run a timed ticker showing a random name and amount. The object registers
 * with SDUILogic in OnEnable and unregisters in OnDestroy; UpdateUI, its ISDUILogic member,
 * refreshes the labels.
 */
using UnityEngine;
public class InitUI : MonoBehaviour, ISDUILogic {

	public UISprite _shouchong;

	public UIPanel _fenqian;//分钱礼包
	public UIPanel _Xinshou;//新手礼包
	public UIPanel _Jishu;//技术礼包

	public UILabel _danqi;
	public UILabel _daodan;
	public UILabel _goldNumber;
	
	//--------------------------游戏公告---------------------
	public UIPanel name;
	public UILabel playername;//玩家名字
	
	public UIPanel jishulibao;//技术礼包
	
	public UIButton button;
	public UIButton button_huodong;
	public UIButton buy2;
	public UIButton button_daoju;
	public UIButton libao_6B;
	
	public UIButton gold1;
	public UIButton gold2;
	public UIButton gold3;
	public UIButton gold4;
	//活动和道具
	public UIPanel huodong;
	public UIPanel daoju;

	public UISprite sprite1;
	public UISprite sprite2;
	public UISprite sprite3;
	public UISprite sprite4;
	public UISprite sprite5;
	public UISprite sprite6;
	public UISprite sprite7;
	public UISprite sprite8;
	public UISprite libao_6;

	public BoxCollider[] box;


	
	public UISprite Number;
	
	public UILabel rongyu;

	public UISprite tishi_29;//排行榜叹号

	public UIButton KDD_button;
	
	
	public UILabel name_label;

	public UILabel player_name;
	public UILabel gold_label;
	
	public TweenPosition pos;
	public UILabel pos2;
	
	public UIPanel Value;
	
	public UIPanel DaoJu;
	
	public UILabel Hb_number;
	
	public GameObject Gobject;
	void OnEnable()
	{
		SDUILogic.Instance.RegisterNotify(this);
	}
	
	void OnDestroy()
	{
		SDUILogic.Instance.UnregisterNotify(this);
	}
	
	void Start () 
	{
		// The winner ticker starts after 20 s. Action then re-invokes itself by name every 20 s.
		Invoke("Action",20f);
		Player player = Player.GetInstance();

		// Gobject is shown only when TouShu_Ctl returns exactly 1.
		if(SingletonNoMono<SystemCaller>.Instance.TouShu_Ctl() == 1)
		{
			Gobject.SetActive(true);
		}
		else
		{
			Gobject.SetActive(false);
		}

		_goldNumber.text = player._gold.ToString();

		Hb_number.text = player.hb_numer.ToString();

		// Libao_A and Iskey are compared as strings, so only the exact text "true" counts.
		if(player.Libao_A == "true")
		{
			Value.transform.localPosition = Vector3.zero;
		}

		// DaoJu sits at the origin only when guankaLibao is set and Iskey is "true". Every other
		// case parks it at y 10000.
		if(player.guankaLibao)
		{
			if(player.Iskey == "true")//分钱设计
			{
				DaoJu.transform.localPosition = new Vector3(0,0,0);
			}
			else
			{
				DaoJu.transform.localPosition = new Vector3(0,10000,0);
			}
		}
		else
		{
			DaoJu.transform.localPosition = new Vector3(0,10000,0);
		}


		// isBuy selects a sprite set for ten buttons: "1", "0", or anything else, including null,
		// which falls to the last branch. The start button gets kaishi_goumai in both the "1" and
		// the last branch.
		if(player.isBuy == "1")
		{
			libao_6B.normalSprite = "libao_goumai";
			gold1.normalSprite = "libao_goumai";
			gold2.normalSprite = "libao_goumai";
			gold3.normalSprite = "libao_goumai";
			gold4.normalSprite = "libao_goumai";
			button_huodong.normalSprite = "libao_goumai";
			button_daoju.normalSprite = "libao_goumai";
			button.normalSprite = "kaishi_goumai";//购买
			buy2.normalSprite = "libao_goumai";
			KDD_button.normalSprite = "libao_goumai";
		}
		else if(player.isBuy == "0")
		{
			libao_6B.normalSprite = "lingquanniuAYX";
			gold1.normalSprite = "lingquanniuAYX";
			gold2.normalSprite = "lingquanniuAYX";
			gold3.normalSprite = "lingquanniuAYX";
			gold4.normalSprite = "lingquanniuAYX";
			button_huodong.normalSprite = "lingquanniuAYX";
			button_daoju.normalSprite = "lingquanniuAYX";
			button.normalSprite = "lingquanniuAYX";
			buy2.normalSprite = "lingquanniuAYX";
			KDD_button.normalSprite = "lingquanniuAYX";
		}
		else
		{
			libao_6B.normalSprite = "lijiqianggou";
			gold1.normalSprite = "lijiqianggou";
			gold2.normalSprite = "lijiqianggou";
			gold3.normalSprite = "lijiqianggou";
			gold4.normalSprite = "lijiqianggou";
			button_huodong.normalSprite = "lijiqianggou";
			button_daoju.normalSprite = "lijiqianggou";
			button.normalSprite = "kaishi_goumai";
			buy2.normalSprite = "lijiqianggou";
			KDD_button.normalSprite = "lijiqianggou";
		}

		// When isshow is "false", several sprites switch to their _1 variants and the ranking mark
		// is hidden. When it is "true", only three sprites change. Any other value changes none.
		if(player.isshow == "false")
		{
			sprite1.spriteName = "qian_1_1";
			sprite2.spriteName = "qian_2_1";
			sprite3.spriteName = "qian_3_1";
			sprite4.spriteName = "qian_4_1";
			sprite5.spriteName = "libao_29_1";
			sprite6.spriteName = "libao_29_1";
			sprite8.spriteName = "libao_10_1";
			libao_6.spriteName = "libao_6_1";
			tishi_29.transform.localScale = new Vector3(0,0f,0);
		}
		
		if(player.isshow == "true")
		{
			sprite6.spriteName = "libao_29_1";
			sprite8.spriteName = "libao_10_1";
			libao_6.spriteName = "libao_6_1";
		}

		if(player.meizi2)
		{
			Number.transform.localScale = new Vector3(1,1f,1);
		}
		else
		{
			Number.transform.localScale = new Vector3(0,0f,0);

		}

		print(player.Iskey);

		// A missing name is built from one random entry of each of AiName1 to AiName4 and saved.
		// GetRand returns 0 to 21, so each array needs at least 22 entries.
		if(player.player_name == null)//有没有名字
		{
			string randomName = player.AiName1[GetRand()]+player.AiName2[GetRand()]+player.AiName3[GetRand()]+player.AiName4[GetRand()];
			player.SavePlayerName(randomName);
		}
		else
		{
			// Both branches clear LB_MT_TC, and it is cleared again below on every path.
			if(player.LB_MT_TC)//大礼包免费提速不展示
			{
				if(player.Iskey =="true")
				{
					player.LB_MT_TC = false;//新手引导后面的完事
				}
				else
				{
					player.LB_MT_TC = false;//新手引导前面
				}
			}
		}

		rongyu.text = player.rongyu_number.ToString();
		
		
		
		
		
		
		player.LB_MT_TC = false;

		playername.text = player.player_name;

		_danqi.text = player._Nitrogen.ToString();
		_daodan.text = player._Missile.ToString();

		TestGift();//测试礼包的显示


	}
	private void TestGift()
	{
	}
	private int GetRand()
	{
		// The int overload of Random.Range excludes the upper bound, so results run from 0 to 21.
		return UnityEngine.Random.Range(0,22);
	}

	/// <summary>
	/// Scrolls the ticker from x 248 to -800 over 10 s after a 5 s delay, that is, seconds 5 to 15
	/// of each cycle. SetClose at 16 s snaps it back, and the next Action follows at 20 s.
	/// </summary>
	void Action()
	{
		Player player = Player.GetInstance();
		float from_x = 248f;
		
		float to_x = -800f;
		
		pos.from = new Vector3(from_x,0,0);
		pos.to = new Vector3(to_x,0,0);
		pos.duration = 10f;
		pos.delay = 5f;
		pos.PlayForward();
		
		string randomName = player.AiName1[GetRand()]+player.AiName2[GetRand()]+player.AiName3[GetRand()]+player.AiName4[GetRand()];
		player_name.text = randomName;
		
		// Range(1,5) yields 1 to 4, so one of the four branches always sets the amount.
		int num = UnityEngine.Random.Range(1,5);
		if(num == 1)
		{
			gold_label.text = "30";
		}
		else if(num ==2)
		{
			gold_label.text = "50";
		}
		else if(num == 3)
		{
			gold_label.text = "100";
		}
		else if(num == 4)
		{
			gold_label.text = "200";
		}
		
		pos2.transform.localPosition = new Vector3(248f,0,0);
		Invoke("Action",20f);
		Invoke("SetClose",16f);
	}
	
	void SetClose()
	{
		float from_x = -800f;
		
		float to_x = -800f;
		
		pos.from = new Vector3(from_x,0,0);
		pos.to = new Vector3(to_x,0,0);
		pos.duration = 0.1f;
		pos.delay = 0;
		// With from and to both at -800, the short reverse play leaves the ticker at x -800 until
		// the next Action.
		pos.PlayReverse();
	}
	
	public  void UpdateUI(Player player)
	{
		_danqi.text = player._Nitrogen.ToString();
		_daodan.text = player._Missile.ToString();
		_goldNumber.text = player._gold.ToString();
		playername.text = player.player_name;

		rongyu.text = player.rongyu_number.ToString();

		Hb_number.text = player.hb_numer.ToString();

		// Looks up the Button_right child of the PanelUI-tagged object on every call. That tag,
		// child and a GenghuanCar component must all exist in the scene.
		GameObject.FindGameObjectWithTag("PanelUI").transform.FindChild("Button_right").GetComponent<GenghuanCar>().RefresUI();
	}
}
