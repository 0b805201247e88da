/*
 * Routes the buy button of a five-tab gift-pack screen to a UIManager.GiftClick id picked from
 * Player.LB_num, the tab index that LB_Butoon stores. Tabs 1, 3, 4 and 5 each need their own
 * Player flag (LB_XZ_1, LB_XZ_3, LB_XZ_4, LB_XZ_5) to be true; when it is false, spr is scaled to
 * full size instead. Tab 2 has no flag check. When Player.isretard is the string "true", the call
 * is put off by 0.5 s through Invoke, which looks up the KDD methods by name, so they must stay
 * public and keep those names.
 */
using UnityEngine;

public class LBHJ_Buy : MonoBehaviour {
		
		public UISprite spr;

		public OnBuyJiShuLibao jishu;
		public OnBuyItem item;
		public OnOneFenQian shouchong;
		public OnShengji shengji;
		public  OnBuyXinShouLibao xinshou;

		
		/// <summary>
		/// An LB_num outside 1 to 5 falls through every branch and does nothing.
		/// </summary>
		public void OnBuyLB()
		{
				
				Player _player = Player.GetInstance();
				// Example: LB_num 3 with LB_XZ_3 true and isretard "false" calls KDD3 at once,
				// which sends gift id 203. Any isretard value other than "true" takes the
				// immediate path.
				if (_player.LB_num == 1) 
				{
						if(_player.LB_XZ_1)
						{
								if (_player.isretard == "true") 
								{
									Invoke("KDD1",0.5f);
								}
								else
								{
									KDD1();
								}
						}
						else
						{
							spr.transform.localScale = new Vector3(1f,1f,1f);
						}
						
				}
				else if (_player.LB_num == 2) 
				{
					
				 if (_player.isretard == "true") 
					{
							Invoke("KDD2",0.5f);
					}
					else
					{
							KDD2();
					}
				}
				else if (_player.LB_num == 3)
				{
						if(_player.LB_XZ_3)
						{
							 if (_player.isretard == "true") 
								{
									Invoke("KDD3",0.5f);
								}
								else
								{
									KDD3();
								}
						}
						else
						{
							spr.transform.localScale = new Vector3(1f,1f,1f);
						}
				}
				else if (_player.LB_num == 4)
				{
					if(_player.LB_XZ_4)
						{
							 if (_player.isretard == "true") 
								{
									Invoke("KDD4",0.5f);
								}
								else
								{
									KDD4();
								}
						}
						else
						{
							spr.transform.localScale = new Vector3(1f,1f,1f);
						}
					
				}
				else if (_player.LB_num == 5)
				{
					if(_player.LB_XZ_5)
					{
						if (_player.isretard == "true") 
						{
							Invoke("KDD5",0.5f);
						}
						else
						{
							KDD5();
						}
					}
					else
					{
						spr.transform.localScale = new Vector3(1f,1f,1f);
					}
					
				}
		}
		public void KDD1()
		{
			UIManager.Instance.GiftClick(202);
		}
		public void KDD2()
		{
			UIManager.Instance.GiftClick(208);
		}
		public void KDD3()
		{
			UIManager.Instance.GiftClick(203);
		}
		public void KDD4()
		{
			UIManager.Instance.GiftClick(211);
		}
		public void KDD5()
		{
			UIManager.Instance.GiftClick(201);
		}
}
