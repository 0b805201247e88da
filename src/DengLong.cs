/*
 * A pickup that reacts when a Player-layer collider enters its trigger. It plays the gold sound on
 * the player car, destroys its own object, and passes a one-item list holding 204 to
 * UIManager.GiftClickList.
 */
using System.Collections.Generic;
using UnityEngine;

    public class DengLong : Gizmoses
    {
		public UIPanel mianfei;

		private void OnTriggerEnter(Collider colliderInfo)
		{
			switch (LayerMask.LayerToName(colliderInfo.gameObject.layer))
			{
				case "Player":
					this.OnHandlePlayerTriggerEnter();
					break;

				default:
					break;
			}
		}

		private void OnHandlePlayerTriggerEnter()
		{
			UnityEngine.Debug.LogError("OnHandlePlayerTriggerEnter");

			TrackManager.GetInstance()._PlayerCar.GetComponent<CarAudio>().PlayGold(1f);

			Object.Destroy(base.gameObject);

			List<int> list = new List<int>();
			list.Add(204);
			
			UIManager.Instance.GiftClickList(list, null, 1);
		}
    }
