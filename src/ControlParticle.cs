/*
 * Each frame, in the editor too, sets the shared material's render queue to renderQueue; with
 * runOnlyOnce it stops after one frame in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ControlParticle : MonoBehaviour {
	public bool runOnlyOnce=false;
	public int renderQueue=30000;

	void Start () {
		Update();
	}

	void Update () {
		if (GetComponent<Renderer>() != null && GetComponent<Renderer>().sharedMaterial != null)
			GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
		if (runOnlyOnce && Application.isPlaying)
			enabled=false;
	}
}
