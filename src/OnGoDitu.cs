/*
 * Loads the "Xuanzhemoshi" scene. Both screen-width branches load the same scene.
 */
using UnityEngine;

public class OnGoDitu : MonoBehaviour {

	public void OnGoDituScene()
	{
		if(Screen.width>=1920)
		{
		UnityEngine.Application.LoadLevel("Xuanzhemoshi");
		}else
		{
		 UnityEngine.Application.LoadLevel("Xuanzhemoshi");
		}
	}
}
