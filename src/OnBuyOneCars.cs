/*
 * Buys the car whose id is in Player.Id, paying in gold. Ids 1002 to 1006 cost 60000, 120000,
 * 180000, 240000 and 300000. When UseGold reports success, the car is recorded with SetCarBool.
 * _suo, _goumaiCar and No_gaizhuang are hidden by zero scale, _xuanzeditu and Ok_gaizhuang are
 * shown, and the gold label is refreshed. When it fails, ShowGift opens gift 207 or shows a tip,
 * depending on PublishMentGame. Any other id does nothing.
 */
using UnityEngine;

public class OnBuyOneCars : MonoBehaviour
{

		public UIPanel pOneCar;
		public UIButton sprite;
		public UISprite Ok_gaizhuang;
		public UISprite No_gaizhuang;
		public UISprite _suo;
		public UISprite _xuanzeditu;
		public UISprite _goumaiCar;
	
		public UILabel gold;


		/// <summary>
		/// The price goes up by 60000 for each id step. Example: id 1004 costs (1004 - 1001) *
		/// 60000 = 180000.
		/// </summary>
		public void OnBuyOneCar ()
		{
				Player _player = Player.GetInstance ();
				if (_player.Id == 1002) {
						// UseGold alone decides whether the player can afford it. The UI changes
						// only when it returns true.
						bool isBuy = _player.UseGold (60000);
						if (isBuy) {
								_player.SetCarBool (1002);
							_suo.transform.localScale = new Vector3(0f,0f,0f);
							_xuanzeditu.transform.localScale = new Vector3(1f,1f,1f);
							_goumaiCar.transform.localScale = new Vector3(0f,0f,0f);
							Ok_gaizhuang.transform.localScale = new Vector3(1f,1f,1f);
							No_gaizhuang.transform.localScale = new Vector3(0f,0f,0f);
						
					// The label is read after UseGold, so it shows the balance as UseGold left it.
					gold.text = _player._gold.ToString();
						} else {
							ShowGift(207);
						}
	
				} else if (_player.Id == 1003) {
						bool isBuy = _player.UseGold (120000);
						if (isBuy) {
								_player.SetCarBool (1003);
							_suo.transform.localScale = new Vector3(0f,0f,0f);
							_xuanzeditu.transform.localScale = new Vector3(1f,1f,1f);
							_goumaiCar.transform.localScale = new Vector3(0f,0f,0f);
							Ok_gaizhuang.transform.localScale = new Vector3(1f,1f,1f);
							No_gaizhuang.transform.localScale = new Vector3(0f,0f,0f);
						
					gold.text = _player._gold.ToString();
						} else {
							ShowGift(207);
						}
				} else if (_player.Id == 1004) {
						bool isBuy = _player.UseGold (180000);
						if (isBuy) {
								_player.SetCarBool (1004);
							_suo.transform.localScale = new Vector3(0f,0f,0f);
							_xuanzeditu.transform.localScale = new Vector3(1f,1f,1f);
							_goumaiCar.transform.localScale = new Vector3(0f,0f,0f);
							Ok_gaizhuang.transform.localScale = new Vector3(1f,1f,1f);
							No_gaizhuang.transform.localScale = new Vector3(0f,0f,0f);
						
					gold.text = _player._gold.ToString();
						} else {
							ShowGift(207);
						}
				} else if (_player.Id == 1005) {
						bool isBuy = _player.UseGold (240000);
						if (isBuy) {
								_player.SetCarBool (1005);
							_suo.transform.localScale = new Vector3(0f,0f,0f);
							_xuanzeditu.transform.localScale = new Vector3(1f,1f,1f);
							_goumaiCar.transform.localScale = new Vector3(0f,0f,0f);
							Ok_gaizhuang.transform.localScale = new Vector3(1f,1f,1f);
							No_gaizhuang.transform.localScale = new Vector3(0f,0f,0f);
						
					gold.text = _player._gold.ToString();
						} else {
							ShowGift(207);
						}
				} else if (_player.Id == 1006) {
						bool isBuy = _player.UseGold (300000);
						if (isBuy) {
								_player.SetCarBool (1006);
							_suo.transform.localScale = new Vector3(0f,0f,0f);
							_xuanzeditu.transform.localScale = new Vector3(1f,1f,1f);
							_goumaiCar.transform.localScale = new Vector3(0f,0f,0f);
							Ok_gaizhuang.transform.localScale = new Vector3(1f,1f,1f);
							No_gaizhuang.transform.localScale = new Vector3(0f,0f,0f);
						
					gold.text = _player._gold.ToString();
						} else {
							ShowGift(207);
						}
				}
		}
		public void OnCloseOneCar ()
		{
		
		
				// Closing moves the panel off screen and sets Time.timeScale back to 1, so game
				// time runs at normal speed again.
				pOneCar.transform.localPosition = new Vector3 (0f, 10000f, 0f);

				Time.timeScale = 1f;
		}

	private void ShowGift(int id)
	{
		// Only a result of 1 opens the gift. Any other value shows a confirm tip saying gold is
		// short and pointing to the shop.
		if(SingletonNoMono<SystemCaller>.Instance.PublishMentGame()==1)
		{
		UIManager.Instance.GiftClick(id);
		}else
		{
			
		UIManager.Instance.ShowTip(null,null, TipType.Confirm, "金币不足，请前往商店购买");
		}
	}
}
