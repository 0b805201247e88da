/*
 * Button handler that loads the PlayerChallenge2 scene.
 */
using UnityEngine;

public class HuaFei : MonoBehaviour {

	//话费
	public void OnHuaFei()
	{
		Application.LoadLevel("PlayerChallenge2");
	}
}
