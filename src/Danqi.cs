/*
 * Upgrades only the danqi stat of the player's current car and runs a payment request coroutine.
 * OnDanqi charges level times the car's price step through player.UseGold. On success it calls
 * Car_level, UpGold refreshes the labels, SetShuXing tweens bars 3 and 7 and updates
 * player._NowData._danqi, and OnInitAction follows 0.2 seconds later via Invoke; on failure
 * GiftShow runs. Pose builds a device and billing string, signs it with MD5, Base64-encodes it,
 * posts it and stores the reply in player.SDK_007.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic;  
using System.Security.Cryptography; 
using System; 
using System.Text; 

public class Danqi : MonoBehaviour { 
 
	/// <summary>
	/// Bars 3 and 7 always receive identical values in every method here.
	/// </summary>
	public UISprite _tiao3; 
	public TweenScale _tiao3Scale; 
	public UISprite _tiao7; 
	public TweenScale _tiao7Scale; 
 
	public UILabel gold,LV_3;   
	public UILabel Label_Now_3; 
	public UILabel Label_New_3;  
	public UILabel danqi_gold; 

	public UIPanel chongzhi;
	public UIButton sprite;
	
	string url = "http://pay.example/Api_wf_p_alonepay/getalonepay_x/";
	/// <summary>
	/// A buffer length of ceil(n / 3) * 4 is the exact padded Base64 length, so Convert fills every
	/// char: 10 bytes give 16 chars, and an empty array gives an empty string.
	/// </summary>
	public string toBase64(byte[] binBuffer)
	{
		int charCount = (int)Math.Ceiling(binBuffer.Length/3d)*4;
		char[] charBuffer = new char[charCount];
		Convert.ToBase64CharArray(binBuffer,0,binBuffer.Length,charBuffer,0);
		string str = new string(charBuffer);
		return str;
	}
	
	// 输入：需要加密的字符串，如果输出结果为16位请 substring(8, 24),如果加密结果是32位不需要截取
    private static string Md5Hash(string input)
    {
        // Input bytes come from Encoding.Default, and each hash byte is written as two lowercase
        // hex digits.
        MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
        // 计算input的hashcode
        byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));
        StringBuilder sBuilder = new StringBuilder();
        // 循环每个字符，获取加密之后的字符串
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }
        // 返回加密之后的32位字符串
        return sBuilder.ToString();
    }

	/// <summary>
	/// Coroutine that must be started with StartCoroutine; it queries the current Android activity
	/// twice and then posts the result.
	/// </summary>
	IEnumerator Pose()
	{ 
		Player player = Player.GetInstance();
		string key		 	 = "YOUR_SIGN_KEY"; // key值
		
		string sign  = "7";
		string code1 = SystemInfo.deviceUniqueIdentifier; // 唯一设备id 
		string code2 = "YOUR_GAME_ID";  // 游戏id 
        string code3 = "com.jalledex.jisupiaoyi";  // 包名 
		string code4 = "007";  // 计费点 
		
		string code5 = string.Empty;
		// getType and getChannelId are each called on the current Android activity through their
		// own JNI handles, and every handle is disposed by its using block.
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				code5 = jo.Call<string>("getType");
			}
		}
		
	 
		string code6 = "29";  // 渠道带入参数 
		 
		string code7 = string.Empty;  
		using(AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				code7 = jo1.Call<string>("getChannelId");
			}
		}
		string code8 = "&";
		string code9 = "|";
		

		// The hashed string joins the seven fields with '&' and then appends sign and key with no
		// separator; the sent string joins the same fields with '|' and ends with the 32-char hash
		// in place of sign and key. Fields a to g hash as a&b&c&d&e&f&g followed by sign and key.
		string str = code1+code8+code2+code8+code3+code8+code4+code8+code5+code8+code6+code8+code7+sign+key;
	 
		string md5 = Md5Hash(str);
		string code = code1+code9+code2+code9+code3+code9+code4+code9+code5+code9+code6+code9+code7+code9+md5;
 
		print("code = "+code);
		// The pipe string is encoded with Encoding.Default before Base64 and sent as the single
		// form field str.
		byte[] byteArray = Encoding.Default.GetBytes(code);
		string base64 = toBase64(byteArray);
		
 		WWWForm form = new WWWForm();  
        form.AddField("str",base64);  
        print("base64 = "+base64);
		
		
 
		// WWW with a form sends a POST, and the yield resumes once it finishes. On error only a
		// log line is written, and SDK_007 keeps its previous value.
		WWW getData = new WWW(url,form);   
        yield return getData;    
        if (getData.error != null)  
        {  
            Debug.Log(getData.error);  
        }  
        else  
        { 
        	
            Debug.Log(getData.text);  
            player.SDK_007 = getData.text;
			
        }  
	}
	/// <summary>
	/// Price is the current danqi level times the car's step, 500 for 1001 up to 3000 for 1006: car
	/// 1003 at level 4 costs 6000. UseGold's result decides success; ids outside 1001 to 1006 do
	/// nothing.
	/// </summary>
	public void OnDanqi() 
	{ 
		Player player = Player.GetInstance(); 
		if(player.Id == 1001)
		{
			int danqi 		= 	player._Car1.nItemLevel_danqi * 500; 
			bool danqib 	= 	player.UseGold(danqi); 
			if(danqib)
			{
				// Car_level runs first so UpGold and SetShuXing read the car after it;
				// OnInitAction runs 0.2 seconds later against the _danqi cache that SetShuXing
				// writes.
				player.Car_level(1001,3);
				UpGold(1001);
				Invoke("OnInitAction",0.2f); 
				SetShuXing(1001);  
			}else{ 
				GiftShow();
			}
		}
		else if(player.Id == 1002)
		{
			int danqi 		= 	player._Car2.nItemLevel_danqi * 1000; 
			bool danqib 	= 	player.UseGold(danqi); 
			if(danqib)
			{
				player.Car_level(1002,3);
				UpGold(1002);
				Invoke("OnInitAction",0.2f); 
				SetShuXing(1002); 
			}else{
				GiftShow();
			}
		}
		else if(player.Id == 1003)
		{
			int danqi 		= 	player._Car3.nItemLevel_danqi * 1500; 
			bool danqib 	= 	player.UseGold(danqi); 
			if(danqib)
			{
				player.Car_level(1003,3);
				UpGold(1003);
				Invoke("OnInitAction",0.2f); 
				SetShuXing(1003); 
			}else{
				GiftShow();
			}
		} 
		else if(player.Id == 1004)
		{
			int danqi 		= 	player._Car4.nItemLevel_danqi * 2000; 
			bool danqib 	= 	player.UseGold(danqi); 
			if(danqib)
			{
				player.Car_level(1004,3);
				UpGold(1004);
				Invoke("OnInitAction",0.2f); 
				SetShuXing(1004); 
			}else{
				GiftShow();
			}
		} 
		else if(player.Id == 1005)
		{
			int danqi 		= 	player._Car5.nItemLevel_danqi * 2500; 
			bool danqib 	= 	player.UseGold(danqi); 
			if(danqib)
			{
				player.Car_level(1005,3);
				UpGold(1005);
				Invoke("OnInitAction",0.2f); 
				SetShuXing(1005); 
			}else{
				GiftShow();
			}
		} 
		else if(player.Id == 1006)
		{
			int danqi 		= 	player._Car6.nItemLevel_danqi * 3000; 
			bool danqib 	= 	player.UseGold(danqi); 
			if(danqib)
			{
				player.Car_level(1006,3);
				UpGold(1006);
				Invoke("OnInitAction",0.2f); 
				SetShuXing(1006); 
			}else{
				GiftShow();
			}
		} 
	} 

	private	void GiftShow()
	{
		// PublishMentGame() returning 1 opens gift panel 207; any other value shows a confirm tip
		// that sends the player to the shop.
		if(SingletonNoMono <SystemCaller>.Instance.PublishMentGame() == 1)
		{
			UIManager.Instance.GiftClick(207);
		}else{
			UIManager.Instance.ShowTip(null,null,TipType.Confirm,"请前往商店购买");
		}
	}
	
	//升级之后数据
	private void UpGold(int id)
	{
		// Refreshes gold, the danqi level, the next cost (level times step, matching OnDanqi), and
		// the current and next time labels rounded to one decimal; 6.04 shows 6 and the next shows
		// 6.1.
		Player player = Player.GetInstance();
		gold.text = player._gold.ToString();
		if(id == 1001)
		{
			LV_3.text 		= 	player._Car1.nItemLevel_danqi.ToString();
			int danqi 		= 	player._Car1.nItemLevel_danqi * 500; 
			danqi_gold.text = 	danqi.ToString(); 
			
			float nDanqi 	= 	player._Car1.nDanQiTime;
			float nDanq		= float.Parse(nDanqi.ToString("#0.0"));
			Label_Now_3.text 	= 	nDanq.ToString(); 
			float nDanqi2			= player._Car1.nDanQiTime + 0.1f;
			float nDanq2			= float.Parse(nDanqi2.ToString("#0.0"));
			Label_New_3.text 		= 	nDanq2.ToString(); 
		}else if(id == 1002)
		{
			LV_3.text 		= 	player._Car2.nItemLevel_danqi.ToString();
			int danqi 		= 	player._Car2.nItemLevel_danqi * 1000; 
			danqi_gold.text = 	danqi.ToString(); 
			
			float nDanqi 	= 	player._Car2.nDanQiTime;
			float nDanq		= float.Parse(nDanqi.ToString("#0.0"));
			Label_Now_3.text 	= 	nDanq.ToString(); 
			float nDanqi2			= player._Car2.nDanQiTime + 0.1f;
			float nDanq2			= float.Parse(nDanqi2.ToString("#0.0"));
			Label_New_3.text 		= 	nDanq2.ToString(); 
		}else if(id == 1003)
		{
			LV_3.text 		= 	player._Car3.nItemLevel_danqi.ToString();
			int danqi 		= 	player._Car3.nItemLevel_danqi * 1500; 
			danqi_gold.text = 	danqi.ToString(); 
			
			float nDanqi 	= 	player._Car3.nDanQiTime;
			float nDanq		= float.Parse(nDanqi.ToString("#0.0"));
			Label_Now_3.text 	= 	nDanq.ToString(); 
			float nDanqi2			= player._Car3.nDanQiTime + 0.1f;
			float nDanq2			= float.Parse(nDanqi2.ToString("#0.0"));
			Label_New_3.text 		= 	nDanq2.ToString(); 
		}else if(id == 1004)
		{
			LV_3.text 		= 	player._Car4.nItemLevel_danqi.ToString();
			int danqi 		= 	player._Car4.nItemLevel_danqi * 2000; 
			danqi_gold.text = 	danqi.ToString(); 
			
			float nDanqi 	= 	player._Car4.nDanQiTime;
			float nDanq		= float.Parse(nDanqi.ToString("#0.0"));
			Label_Now_3.text 	= 	nDanq.ToString(); 
			float nDanqi2			= player._Car4.nDanQiTime + 0.1f;
			float nDanq2			= float.Parse(nDanqi2.ToString("#0.0"));
			Label_New_3.text 		= 	nDanq2.ToString(); 
		}else if(id == 1005)
		{
			LV_3.text 		= 	player._Car5.nItemLevel_danqi.ToString();
			int danqi 		= 	player._Car5.nItemLevel_danqi * 2500; 
			danqi_gold.text = 	danqi.ToString(); 
			
			float nDanqi 	= 	player._Car5.nDanQiTime;
			float nDanq		= float.Parse(nDanqi.ToString("#0.0"));
			Label_Now_3.text 	= 	nDanq.ToString(); 
			float nDanqi2			= player._Car5.nDanQiTime + 0.1f;
			float nDanq2			= float.Parse(nDanqi2.ToString("#0.0"));
			Label_New_3.text 		= 	nDanq2.ToString(); 
		}else if(id == 1006)
		{
			LV_3.text 		= 	player._Car6.nItemLevel_danqi.ToString();
			int danqi 		= 	player._Car6.nItemLevel_danqi * 3000; 
			danqi_gold.text = 	danqi.ToString(); 
			
			float nDanqi 	= 	player._Car6.nDanQiTime;
			float nDanq		= float.Parse(nDanqi.ToString("#0.0"));
			Label_Now_3.text 	= 	nDanq.ToString(); 
			float nDanqi2			= player._Car6.nDanQiTime + 0.1f;
			float nDanq2			= float.Parse(nDanqi2.ToString("#0.0"));
			Label_New_3.text 		= 	nDanq2.ToString(); 
		}
	}
	
	/// <summary>
	/// Danqi-only copy of the bar logic: it snaps bars 3 and 7 to the cached fraction, computes
	/// nDanQiTime / 15 capped at 1 (7.5 gives 0.5, 20 gives 1), tweens over 0.2 seconds, and stores
	/// the new fraction last so the tween starts from the old one.
	/// </summary>
	private void SetShuXing(int ID)
	{
		Player player = Player.GetInstance();
		float danqi		=	player._NowData._danqi; 
		_tiao3.transform.localScale =  new Vector3(danqi,1,1); 
		_tiao7.transform.localScale =  new Vector3(danqi,1,1); 
		float nDanqiTime = 0;
		// For an ID outside 1001 to 1006 no case runs, and the new CarData's default _danqi is
		// what gets tweened to and cached.
		CarData data = new CarData();
		switch(ID)
		{
			case 1001:
				nDanqiTime	=	player._Car1.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
			break;

			case 1002:
				nDanqiTime	=	player._Car2.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
			break;
			case 1003:
				nDanqiTime	=	player._Car3.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
			break;
			case 1004:
				nDanqiTime	=	player._Car4.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
			break;
			case 1005:
				nDanqiTime	=	player._Car5.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
			break;
			case 1006:
				nDanqiTime	=	player._Car6.nDanQiTime / 15f; 
				if(nDanqiTime >= 1)
				{
					data._danqi = 1;
				}else{
					data._danqi = nDanqiTime;
				}
			break;
			
		}
		 
		float d1_old = player._NowData._danqi;
		float d1_new = data._danqi;
	 
		_tiao3Scale.from 		= 	new Vector3(d1_old,1,0); 
		_tiao3Scale.to 			= 	new Vector3(d1_new,1,1); 
		_tiao3Scale.duration 	= 	0.2f; 
		_tiao3Scale.PlayForward();        	
		          	
		
		_tiao7Scale.from 		= 	new Vector3(d1_old,1,0); 
		_tiao7Scale.to 			= 	new Vector3(d1_new,1,1); 
		_tiao7Scale.duration 	= 	0.2f; 
		_tiao7Scale.PlayForward();			
		          	
		player._NowData._danqi 			= 	data._danqi; 
		 
	} 
	
	/// <summary>
	/// Invoked by name 0.2 seconds after a purchase; from and to share the cached fraction, so the
	/// 0.01-second reverse play leaves bars 3 and 7 at that x.
	/// </summary>
	private void OnInitAction()
	{
		Player player = Player.GetInstance();
		 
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
		          	        	 
	}
}
