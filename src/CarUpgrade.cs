/*
 * Runs a car upgrade panel that shows four stats as pairs of bars plus level, current, next and
 * cost labels. Upgrade picks the branch for the player's current car id (1001 to 1006), calls
 * player.Upgrade, then SetShuXing and GoldLabel, and writes four next-upgrade costs. SetShuXing
 * turns the car's raw stats into bar fractions, tweens the bars from the fractions cached in
 * player._NowData to the new ones, and stores the new fractions back in that cache. Later calls
 * and OnInitAction read that cache as their starting point, and OnInitAction runs 0.2 seconds
 * after each upgrade through Invoke.
 */
using UnityEngine; 
public class CarUpgrade : MonoBehaviour { 
	/// <summary>
	/// Tweens for the x scale of bars 1 to 4, in stat order jiasu, Maxjiasu, danqi, daodan; each
	/// tween drives the sprite with the same number.
	/// </summary>
	public TweenScale _tiao1Scale,_tiao2Scale,_tiao3Scale,_tiao4Scale; 
	public UISprite _tiao1,_tiao2,_tiao3,_tiao4;
	/// <summary>
	/// Bars 5 to 8 mirror bars 1 to 4: every method here gives bar n+4 exactly the same values as
	/// bar n.
	/// </summary>
	public TweenScale _tiao5Scale,_tiao6Scale,_tiao7Scale,_tiao8Scale; 
	public UISprite _tiao5,_tiao6,_tiao7,_tiao8; 
	
	/// <summary>
	/// Level labels, then current-value and next-value labels, numbered in the same stat order as
	/// the bars; GoldLabel fills all twelve.
	/// </summary>
	public UILabel LV_1,LV_2,LV_3,LV_4; 
	public UILabel Label_Now_1,Label_Now_2,Label_Now_3,Label_Now_4; 
	public UILabel Label_New_1,Label_New_2,Label_New_3,Label_New_4; 
	/// <summary>
	/// Cost labels for the next upgrade of each stat, written only by Upgrade.
	/// </summary>
	public UILabel jiasu_gold,Maxjiasu_gold,danqi_gold,daodan_gold; 
		
	/// <summary>
	/// Guards the lazy lookup; after the first successful lookup Instance returns the cached
	/// component without searching the scene again.
	/// </summary>
	private static object mlock = new object();
    private static CarUpgrade mInstance = null;
    public static CarUpgrade Instance
    {
        get
        {
            lock (mlock)
            {
                if (mInstance == null)
                {
                    // Looks up a fixed child path under the object tagged PanelUI; if GetComponent
                    // finds no CarUpgrade there, mInstance stays null and the search repeats on
                    // the next access.
                    mInstance = GameObject.FindGameObjectWithTag("PanelUI").transform.FindChild("Sprite_shuxing/Button_gaizhuang").GetComponent<CarUpgrade>();
                }
                return mInstance;
            }
        }
    }
	public UIPanel	panel;
	public UIButton button_sprite;	
	/// <summary>
	/// Only forwards to UIManager.GiftClick with 210; no upgrade happens here.
	/// </summary>
	public void OnCarUpgrade()
	{ 
		UIManager.Instance.GiftClick(210);
	}
	
	 
	/// <summary>
	/// Every branch is the same except for which car field it reads and the price step, which grows
	/// by 500 per id (1001 uses 500, 1006 uses 3000). An id outside 1001 to 1006 matches no branch
	/// and changes nothing.
	/// </summary>
	public void Upgrade()
	{ 
		Player player = Player.GetInstance(); 
		if(player.Id == 1001)
		{
			// Scheduled before the synchronous steps but run 0.2 seconds later, so OnInitAction
			// sees the _NowData values that SetShuXing writes below.
			Invoke("OnInitAction",0.2f); 
			// Must come before SetShuXing, GoldLabel and the cost lines, since all of them read
			// the car's data after this call.
			player.Upgrade(1001); 
			SetShuXing(1001); 
			GoldLabel(); 
			// Cost is step + (level - 1) * step, which equals level * step: a level 3 stat on car
			// 1001 shows 500 + 2 * 500 = 1500, the same figure Danqi.OnDanqi charges for that
			// stat.
			float jiasu = 500 + (player._Car1.nItemLevel_jiasu-1)*500;
			jiasu_gold.text = jiasu.ToString();
			float Maxjiasu = 500 + (player._Car1.nItemLevel_Maxjiasu-1)*500;
			Maxjiasu_gold.text = Maxjiasu.ToString();
			float danqi = 500 + (player._Car1.nItemLevel_danqi-1)*500;
			// The int cast and the plain float print give the same text for these whole-number
			// costs, e.g. 1500 either way.
			danqi_gold.text = ((int)danqi).ToString();
			float daodan = 500 + (player._Car1.nItemLevel_daodan-1)*500;
			daodan_gold.text = ((int)daodan).ToString();
		}
		else if(player.Id == 1002)
		{
			Invoke("OnInitAction",0.2f); 
			player.Upgrade(1002); 
			SetShuXing(1002); 
			GoldLabel(); 
			float jiasu = 1000 + (player._Car2.nItemLevel_jiasu-1)*1000;
			jiasu_gold.text = jiasu.ToString();
			float Maxjiasu = 1000 + (player._Car2.nItemLevel_Maxjiasu-1)*1000;
			Maxjiasu_gold.text = Maxjiasu.ToString();
			float danqi = 1000 + (player._Car2.nItemLevel_danqi-1)*1000;
			danqi_gold.text = ((int)danqi).ToString();
			float daodan = 1000 + (player._Car2.nItemLevel_daodan-1)*1000;
			daodan_gold.text = ((int)daodan).ToString();
		}
		else if(player.Id == 1003)
		{
			Invoke("OnInitAction",0.2f); 
			player.Upgrade(1003); 
			SetShuXing(1003); 
			GoldLabel(); 
			float jiasu = 1500 + (player._Car3.nItemLevel_jiasu-1)*1500;
			jiasu_gold.text = jiasu.ToString();
			float Maxjiasu = 1500 + (player._Car3.nItemLevel_Maxjiasu-1)*1500;
			Maxjiasu_gold.text = Maxjiasu.ToString();
			float danqi = 1500 + (player._Car3.nItemLevel_danqi-1)*1500;
			danqi_gold.text = ((int)danqi).ToString();
			float daodan = 1500 + (player._Car3.nItemLevel_daodan-1)*1500;
			daodan_gold.text = ((int)daodan).ToString();
		}
		else if(player.Id == 1004)
		{
			Invoke("OnInitAction",0.2f); 
			player.Upgrade(1004); 
			SetShuXing(1004); 
			GoldLabel(); 
			float jiasu = 2000 + (player._Car4.nItemLevel_jiasu-1)*2000;
			jiasu_gold.text = jiasu.ToString();
			float Maxjiasu = 2000 + (player._Car4.nItemLevel_Maxjiasu-1)*2000;
			Maxjiasu_gold.text = Maxjiasu.ToString();
			float danqi = 2000 + (player._Car4.nItemLevel_danqi-1)*2000;
			danqi_gold.text = ((int)danqi).ToString();
			float daodan = 2000 + (player._Car4.nItemLevel_daodan-1)*2000;
			daodan_gold.text = ((int)daodan).ToString();
		}
		else if(player.Id == 1005)
		{
			Invoke("OnInitAction",0.2f); 
			player.Upgrade(1005); 
			SetShuXing(1005); 
			GoldLabel(); 
			float jiasu = 2500 + (player._Car5.nItemLevel_jiasu-1)*2500;
			jiasu_gold.text = jiasu.ToString();
			float Maxjiasu = 2500 + (player._Car5.nItemLevel_Maxjiasu-1)*2500;
			Maxjiasu_gold.text = Maxjiasu.ToString();
			float danqi = 2500 + (player._Car5.nItemLevel_danqi-1)*2500;
			danqi_gold.text = ((int)danqi).ToString();
			float daodan = 2500 + (player._Car5.nItemLevel_daodan-1)*2500;
			daodan_gold.text = ((int)daodan).ToString();
		}
		else if(player.Id == 1006)
		{
			Invoke("OnInitAction",0.2f); 
			player.Upgrade(1006); 
			SetShuXing(1006); 
			GoldLabel(); 
			float jiasu = 3000 + (player._Car6.nItemLevel_jiasu-1)*3000;
			jiasu_gold.text = jiasu.ToString();
			float Maxjiasu = 3000 + (player._Car6.nItemLevel_Maxjiasu-1)*3000;
			Maxjiasu_gold.text = Maxjiasu.ToString();
			float danqi = 3000 + (player._Car6.nItemLevel_danqi-1)*3000;
			danqi_gold.text = ((int)danqi).ToString();
			float daodan = 3000 + (player._Car6.nItemLevel_daodan-1)*3000;
			daodan_gold.text = ((int)daodan).ToString();
		}
	}
	/// <summary>
	/// Both animates the bars and updates the cache: it reads the old fractions from
	/// player._NowData, computes new ones from the car chosen by ID, tweens from old to new, and
	/// finally overwrites _NowData with the new fractions.
	/// </summary>
	private void SetShuXing(int ID)
	{
		Player player = Player.GetInstance();
		float	jiasu		=	player._NowData._jiasu; 
		float	Maxjiasu	=	player._NowData._Maxjiasu; 
		float	danqi		=	player._NowData._danqi; 
		float	daodan		=	player._NowData._daodan; 
		// Snaps every bar to the cached fraction first, so each tween below starts from the stored
		// state even if an earlier tween was cut short.
		_tiao1.transform.localScale =  new Vector3(jiasu,1,1); 
		_tiao2.transform.localScale =  new Vector3(Maxjiasu,1,1); 
		_tiao3.transform.localScale =  new Vector3(danqi,1,1); 
		_tiao4.transform.localScale =  new Vector3(daodan,1,1); 
		_tiao5.transform.localScale =  new Vector3(jiasu,1,1); 
		_tiao6.transform.localScale =  new Vector3(Maxjiasu,1,1); 
		_tiao7.transform.localScale =  new Vector3(danqi,1,1); 
		_tiao8.transform.localScale =  new Vector3(daodan,1,1); 

		// Starts from a new CarData; for an ID outside 1001 to 1006 no case runs, and the defaults
		// of a new CarData are what get tweened to and cached.
		CarData data = new CarData();
		float daodantime=0,nJiasu=0,nMaxjiasu=0,nDanqiTime=0;
		switch(ID)
		{
			case 1001:
				// Each stat becomes a fraction capped at 1: nJiasu / 0.4 (0.3 gives 0.75, 0.5
				// gives 1), nMaxjiasu / 700 (350 gives 0.5) and nDanQiTime / 15 (6 gives 0.4).
				nJiasu		=	player._Car1.nJiasu / 0.4f;	
				if(nJiasu >= 1)
				{
					data._jiasu = 1;
				}else{
					data._jiasu = nJiasu;
				}
				
				nMaxjiasu	=	player._Car1.nMaxjiasu / 700f; 
				if(nMaxjiasu >= 1)
				{
					data._Maxjiasu = 1;
				}else{
					data._Maxjiasu = nMaxjiasu;
				}
				
				nDanqiTime	=	player._Car1.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
				
				// nDaoDanTime is inverted rather than divided: 0.25 gives a bar of 0.75, and any
				// value at or below 0 gives a full bar of 1.
				daodantime	=	player._Car1.nDaoDanTime; 
				if(daodantime <= 0)
				{
					data._daodan = 1;
				}else{
					data._daodan = 1 - daodantime;
				}
			break;

			case 1002:
				nJiasu		=	player._Car2.nJiasu / 0.4f;	
				if(nJiasu >= 1)
				{
					data._jiasu = 1;
				}else{
					data._jiasu = nJiasu;
				}
				
				nMaxjiasu	=	player._Car2.nMaxjiasu / 700f; 
				if(nMaxjiasu >= 1)
				{
					data._Maxjiasu = 1;
				}else{
					data._Maxjiasu = nMaxjiasu;
				}
				
				nDanqiTime	=	player._Car2.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
				
				daodantime	=	player._Car2.nDaoDanTime; 
				if(daodantime <= 0)
				{
					data._daodan = 1;
				}else{
					data._daodan = 1 - daodantime;
				}
			break;
			case 1003:
				nJiasu		=	player._Car3.nJiasu / 0.4f;	
				if(nJiasu >= 1)
				{
					data._jiasu = 1;
				}else{
					data._jiasu = nJiasu;
				}
				
				nMaxjiasu	=	player._Car3.nMaxjiasu / 700f; 
				if(nMaxjiasu >= 1)
				{
					data._Maxjiasu = 1;
				}else{
					data._Maxjiasu = nMaxjiasu;
				}
				
				nDanqiTime	=	player._Car3.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
				
				daodantime	=	player._Car3.nDaoDanTime; 
				if(daodantime <= 0)
				{
					data._daodan = 1;
				}else{
					data._daodan = 1 - daodantime;
				}
			break;
			case 1004:
				nJiasu		=	player._Car4.nJiasu / 0.4f;	
				if(nJiasu >= 1)
				{
					data._jiasu = 1;
				}else{
					data._jiasu = nJiasu;
				}
				
				nMaxjiasu	=	player._Car4.nMaxjiasu / 700f; 
				if(nMaxjiasu >= 1)
				{
					data._Maxjiasu = 1;
				}else{
					data._Maxjiasu = nMaxjiasu;
				}
				
				nDanqiTime	=	player._Car4.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
				
				daodantime	=	player._Car4.nDaoDanTime; 
				if(daodantime <= 0)
				{
					data._daodan = 1;
				}else{
					data._daodan = 1 - daodantime;
				}
			break;
			case 1005:
				nJiasu		=	player._Car5.nJiasu / 0.4f;	
				if(nJiasu >= 1)
				{
					data._jiasu = 1;
				}else{
					data._jiasu = nJiasu;
				}
				
				nMaxjiasu	=	player._Car5.nMaxjiasu / 700f; 
				if(nMaxjiasu >= 1)
				{
					data._Maxjiasu = 1;
				}else{
					data._Maxjiasu = nMaxjiasu;
				}
				
				nDanqiTime	=	player._Car5.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
				
				daodantime	=	player._Car5.nDaoDanTime; 
				if(daodantime <= 0)
				{
					data._daodan = 1;
				}else{
					data._daodan = 1 - daodantime;
				}
			break;
			case 1006:
				nJiasu		=	player._Car6.nJiasu / 0.4f;	
				if(nJiasu >= 1)
				{
					data._jiasu = 1;
				}else{
					data._jiasu = nJiasu;
				}
				
				nMaxjiasu	=	player._Car6.nMaxjiasu / 700f; 
				if(nMaxjiasu >= 1)
				{
					data._Maxjiasu = 1;
				}else{
					data._Maxjiasu = nMaxjiasu;
				}
				
				nDanqiTime	=	player._Car6.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
				
				daodantime	=	player._Car6.nDaoDanTime; 
				if(daodantime <= 0)
				{
					data._daodan = 1;
				}else{
					data._daodan = 1 - daodantime;
				}
			break;
			
		}
		
		float j1_old = player._NowData._jiasu;
		float j1_new = data._jiasu;
		// Each tween runs 0.2 seconds from the cached fraction to the new one on x; y stays 1
		// while z goes from 0 to 1.
		_tiao1Scale.from 		= 	new Vector3(j1_old,1,0); 
		_tiao1Scale.to 			= 	new Vector3(j1_new,1,1); 
		_tiao1Scale.duration 	= 	0.2f; 
		_tiao1Scale.PlayForward();        	
		          	
		_tiao5Scale.from 		= 	new Vector3(j1_old,1,0); 
		_tiao5Scale.to 			= 	new Vector3(j1_new,1,1); 
		_tiao5Scale.duration 	= 	0.2f; 
		_tiao5Scale.PlayForward(); 
		
		
		float j2_old = player._NowData._Maxjiasu;
		float j2_new = data._Maxjiasu;
		_tiao2Scale.from 		= 	new Vector3(j2_old,1,0); 
		_tiao2Scale.to 			= 	new Vector3(j2_new,1,1); 
		_tiao2Scale.duration 	= 	0.2f; 
		_tiao2Scale.PlayForward();        	
		          	
		_tiao6Scale.from 		= 	new Vector3(j2_old,1,0); 
		_tiao6Scale.to 			= 	new Vector3(j2_new,1,1); 
		_tiao6Scale.duration 	= 	0.2f; 
		_tiao6Scale.PlayForward();		
		          	        	
		// The danqi tweens read _NowData directly; that still holds the old value, since the cache
		// is only overwritten after all tweens are set up.
		_tiao3Scale.from 		= 	new Vector3(player._NowData._danqi,1,0); 
		_tiao3Scale.to 			= 	new Vector3(data._danqi,1,1); 
		_tiao3Scale.duration 	= 	0.2f; 
		_tiao3Scale.PlayForward();        	
		          	
		_tiao7Scale.from 		= 	new Vector3(player._NowData._danqi,1,0); 
		_tiao7Scale.to 			= 	new Vector3(data._danqi,1,1); 
		_tiao7Scale.duration 	= 	0.2f; 
		_tiao7Scale.PlayForward();		
		          	        	
		float d1_old = player._NowData._daodan;
		float d1_new = data._daodan;
		_tiao4Scale.from 		= 	new Vector3(d1_old,1,0); 
		_tiao4Scale.to 			= 	new Vector3(d1_new,1,1); 
		_tiao4Scale.duration 	= 	0.2f; 
		_tiao4Scale.PlayForward();        	
		          	
		_tiao8Scale.from 		= 	new Vector3(d1_old,1,0); 
		_tiao8Scale.to 			= 	new Vector3(d1_new,1,1); 
		_tiao8Scale.duration 	= 	0.2f; 
		_tiao8Scale.PlayForward();			
		          	
		// Writing back must come last, after every from value has been taken. _xingji is never set
		// in this method, so the cache receives whatever a new CarData holds.
		player._NowData._xingji 		= 	data._xingji; 
		player._NowData._jiasu 			= 	data._jiasu; 
		player._NowData._Maxjiasu 		= 	data._Maxjiasu; 
		player._NowData._danqi 			= 	data._danqi; 
		player._NowData._daodan 		= 	data._daodan; 
	}
	
	/// <summary>
	/// Invoked by name 0.2 seconds after an upgrade, so renaming it breaks the Invoke strings
	/// without a compile error. From and to hold the same x, the current cached fraction, and
	/// playing in reverse for 0.01 seconds leaves each bar at that x with z at the from value 0.
	/// </summary>
	private void OnInitAction()
	{
		Player player = Player.GetInstance();
		float j1_old = player._NowData._jiasu;
		float j1_new = player._NowData._jiasu;
		_tiao1Scale.from 		= 	new Vector3(j1_old,1,0); 
		_tiao1Scale.to 			= 	new Vector3(j1_new,1,1); 
		_tiao1Scale.duration 	= 	0.01f; 
		_tiao1Scale.PlayReverse();        	
		          	 
		_tiao5Scale.from 		= 	new Vector3(j1_old,1,0); 
		_tiao5Scale.to 			= 	new Vector3(j1_new,1,1); 
		_tiao5Scale.duration 	= 	0.01f; 
		_tiao5Scale.PlayReverse(); 
		
		
		float j2_old = player._NowData._Maxjiasu;
		float j2_new = player._NowData._Maxjiasu;
		_tiao2Scale.from 		= 	new Vector3(j2_old,1,0); 
		_tiao2Scale.to 			= 	new Vector3(j2_new,1,1); 
		_tiao2Scale.duration 	= 	0.01f; 
		_tiao2Scale.PlayReverse();        	
		          	
		_tiao6Scale.from 		= 	new Vector3(j2_old,1,0); 
		_tiao6Scale.to 			= 	new Vector3(j2_new,1,1); 
		_tiao6Scale.duration 	= 	0.01f; 
		_tiao6Scale.PlayReverse();		
		          	        	 
		float d = player._NowData._danqi;
		float d2 = player._NowData._danqi;
		_tiao3Scale.from 		= 	new Vector3(d,1,0); 
		_tiao3Scale.to 			= 	new Vector3(d2,1,1); 
		_tiao3Scale.duration 	= 	0.01f; 
		_tiao3Scale.PlayReverse();        	
		          	
		_tiao7Scale.from 		= 	new Vector3(d,1,0); 
		_tiao7Scale.to 			= 	new Vector3(d2,1,1); 
		_tiao7Scale.duration 	= 	0.01f; 
		_tiao7Scale.PlayReverse();		
		          	        	
		float d3 = player._NowData._daodan;
		float d4 = player._NowData._daodan;
		_tiao4Scale.from 		= 	new Vector3(d3,1,0); 
		_tiao4Scale.to 			= 	new Vector3(d4,1,1); 
		_tiao4Scale.duration 	= 	0.01f; 
		_tiao4Scale.PlayReverse();        	
		          	
		_tiao8Scale.from 		= 	new Vector3(d3,1,0); 
		_tiao8Scale.to 			= 	new Vector3(d4,1,1); 
		_tiao8Scale.duration 	= 	0.01f; 
		_tiao8Scale.PlayReverse();			
	}
	
	/// <summary>
	/// Fills the level, current and next labels from player.ReturnCarData(), so unlike the other
	/// methods it needs no switch on the car id.
	/// </summary>
	private void GoldLabel()	
	{
		Player player = Player.GetInstance(); 
		CarAttribute data = player.ReturnCarData(); 
	 
		LV_1.text 	= 	data.nItemLevel_jiasu.ToString(); 
		LV_2.text 	= 	data.nItemLevel_Maxjiasu.ToString(); 
		LV_3.text 	= 	data.nItemLevel_danqi.ToString(); 
		LV_4.text 	= 	data.nItemLevel_daodan.ToString(); 
		 
		// Current value is 100 / ((nJiasu / 0.12) * 25), which simplifies to 0.48 / nJiasu: nJiasu
		// 0.2 gives 2.4. Formatting with #0.00 and parsing back rounds to two decimals and drops
		// trailing zeros, so 2.40 prints as 2.4.
		float	nowjiasu = (100f / ((data.nJiasu/0.12f) * 25f));
		float nowj		 = float.Parse(nowjiasu.ToString("#0.00"));
		Label_Now_1.text = nowj.ToString();
		
		// Next value assumes nJiasu rises by 0.002: 0.202 gives about 2.376, shown as 2.38.
		float	Newjiasu = (100f / (((data.nJiasu+0.002f)/0.12f) * 25f));
		float Newj		 = float.Parse(Newjiasu.ToString("#0.00"));
		Label_New_1.text = Newj.ToString();
		
		Label_Now_2.text 	= 	data.nMaxjiasu.ToString();
		// Next max value adds 3 for levels 1 to 10, 2 for 11 to 20 and 1 for anything else,
		// including levels below 1; level 12 with 400 shows 402.
		if(data.nItemLevel_Maxjiasu >=1 && data.nItemLevel_Maxjiasu <= 10)
		{
			Label_New_2.text 	= 	(data.nMaxjiasu+3).ToString();
		}
		else if(data.nItemLevel_Maxjiasu >=11 && data.nItemLevel_Maxjiasu <= 20)
		{
			Label_New_2.text 	= 	(data.nMaxjiasu+2).ToString();
		}else
		{
			Label_New_2.text 	= 	(data.nMaxjiasu+1).ToString();
		}
		
		 
		float nDanqi 	= 	data.nDanQiTime;
		// Rounded to one decimal the same way, and the next value is simply 0.1 more: 6.04 shows 6
		// and the next shows 6.1.
		float nDanq		= float.Parse(nDanqi.ToString("#0.0"));
		Label_Now_3.text 	= 	nDanq.ToString();
		float nDanqi2		= data.nDanQiTime + 0.1f;
		float nDanq2		= float.Parse(nDanqi2.ToString("#0.0"));
		Label_New_3.text	=	nDanq2.ToString();
		int	nowdaodan  = 0;
		// Shown as a whole percentage, 100 - (int)(nDaoDanTime * 100), or 100 at or below 0; 0.5
		// shows 50. The int cast truncates the product rather than rounding it.
		if(data.nDaoDanTime <= 0)
		{
			nowdaodan = 100;
		}else{
			nowdaodan = (int)(data.nDaoDanTime * 100);
			nowdaodan = 100 - nowdaodan;	
		}
		       
		Label_Now_4.text 	= 	nowdaodan.ToString();
		
		int	Newdaodan = 0;
		// Next value assumes nDaoDanTime falls by 0.01 and uses the same formula, so a time of
		// 0.01 or less already shows 100.
		if(data.nDaoDanTime - 0.01f <= 0)
		{
			Newdaodan = 100;
		}else{
			Newdaodan = (int)((data.nDaoDanTime - 0.01f) * 100);
			Newdaodan = 100 - Newdaodan;	
		}
		         
		Label_New_4.text 	= 	Newdaodan.ToString();
	} 
}
