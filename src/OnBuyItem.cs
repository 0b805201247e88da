/*
 * Both handlers open the same gift through UIManager.GiftClick(208).
 */
using UnityEngine;

public class OnBuyItem : MonoBehaviour {
	public UIPanel panel;
	public UISprite sprite;

	public void OnDaoDan()
	{
		UIManager.Instance.GiftClick(208);
	}
	public void OnDanQi()
	{
		UIManager.Instance.GiftClick(208);
	}
}
