/*
 * When a Player-layer collider enters, plays the gold sound on the player car, destroys this
 * object and calls Player.SetHB.
 */
using UnityEngine;

    public class HongBao : Gizmoses
    {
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
			TrackManager.GetInstance()._PlayerCar.GetComponent<CarAudio>().PlayGold(1f);
			Object.Destroy(base.gameObject);
			Player.GetInstance().SetHB();
		}
    }
