/*
 * Handles one gift-pack panel. When Player.isshow is "true", the panel is moved on screen with a
 * button sprite chosen by Player.isBuy. Otherwise a purchase starts: Pose posts a signed order
 * record for product "002" to the payment URL and keeps the reply in Player.SDK_002, and the
 * Android activity's order method is called with "002". Pose builds the record from the device id,
 * fixed fields, and the activity's getType and getChannelId results, signs it with MD5 and
 * Base64-encodes it. Closing moves the panel far above the screen.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using System.Text;

public class OnBuyJiShuLibao : MonoBehaviour {
		public UIPanel pJiShuLibao;
		public UIButton sprite;
		public UIPanel name;

		private string url = "http://pay.example/Api_wf_p_alonepay/getalonepay_x/";

		public  string toBase64(byte[] binBuffer)
		{
				// Padded Base64 gives 4 characters for every 3 bytes, rounded up. A 10-byte input
				// gives ceil(10/3)*4 = 16 characters, so the buffer fits exactly.
				int charCount = (int)Math.Ceiling(binBuffer.Length / 3.0) * 4;
				char[] charBuffer = new char[charCount];
				Convert.ToBase64CharArray(binBuffer, 0, binBuffer.Length, charBuffer, 0);
				string s = new string(charBuffer);
				return s;
		}
		
		private static string Md5Hash (string input)
		{
				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
				// The text is turned into bytes with Encoding.Default, and the 16-byte digest is
				// written as 32 lowercase hex characters.
				byte[] hash = md5.ComputeHash (System.Text.Encoding.Default.GetBytes (input));
				StringBuilder sb = new StringBuilder ();
				for (int i = 0; i < hash.Length; i++) {
						sb.Append (hash [i].ToString ("x2"));
				}
				return sb.ToString ();
		}
		IEnumerator Pose()	
		{
				Player player = Player.GetInstance();
				string key = "YOUR_SIGN_KEY";
				string num = "7";
				string code1 = SystemInfo.deviceUniqueIdentifier;
				string code2 = "71";
				string code3 = "com.jalledex.jisupiaoyi";
		string code4 = "002";
				string code5 = string.Empty;
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))	
		{
						using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))	
			{
								code5 = jo.Call<string>("getType");
			
						}
				}
				string code6 = "29";
				string code7 = string.Empty;
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))	
		{
						using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))	
			{
								code7 = jo.Call<string>("getChannelId");
			
						}
				}
				string code8 = "&";
				string code9 = "|";
				// The hashed text joins seven fields with '&', then appends num and key straight
				// after code7 with no separator. The key goes into the hash but is never sent.
				string str = code1 + code8 + code2 + code8 + code3 + code8 + code4 + code8 + code5 + code8 + code6 + code8 + code7 + num + key;
				string md5 = Md5Hash (str);
				// The sent record uses '|' between the same seven fields and puts the hex hash
				// last in place of num and key.
				string code = code1 + code9 + code2 + code9 + code3 + code9 + code4 + code9 + code5 + code9 + code6 + code9 + code7 + code9 + md5;
		print ("code = " + code);
				byte[] byteArray = System.Text.Encoding.Default.GetBytes (code);
				string base64 = toBase64 (byteArray);
		
				WWWForm form = new WWWForm ();
				form.AddField ("str", base64);
				print ("base64 = " + base64);
				WWW getData = new WWW (url,  form);
				// Resumes when the POST finishes. On error the message is only logged and SDK_002
				// keeps its earlier value.
				yield return getData;
				if (getData.error != null )
				{
						Debug.Log (getData.error);
				} else {
						Debug.Log (getData.text);
						player.SDK_002 = getData.text;
				}
		}
		public void OnBuyJiShuLiBao()
		{
				Player _player = Player.GetInstance();
				if (_player.isshow == "true") 
				{
						
						// isBuy "1" selects the buy sprite; any other value selects the other
						// sprite.
						if(_player.isBuy == "1")
						{
								sprite.normalSprite = "libao_goumai";
						}
						else
						{
								sprite.normalSprite = "lingquanniuAYX";
						}
						pJiShuLibao.transform.localPosition = new Vector3(0f,0f,0f);
				}
				else 
				{
						// StartCoroutine runs Pose up to its first yield, so the Android lookups
						// and the request start before order is called.
						StartCoroutine(Pose());
						using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {

								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))	
								{
										jo.Call ("order", "002");
								}
						}
				}
		}
	
		public void OnCloseJiShuLibao()
		{
		
		Player _player = Player.GetInstance();
		// If the player has no name yet, the name panel is brought to the origin as this panel
		// closes.
		if(_player.player_name == null)
		{
			name.transform.localPosition = new Vector3(0f,0f,0f);
		}
		pJiShuLibao.transform.localPosition = new Vector3 (0f, 8000f, 0f);
		}

}
