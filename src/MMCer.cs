/*
 * Shows this object only when MMCertificationCtl returns 1, checked once in Awake. Confirm
 * forwards the click to SystemCaller.
 */
using UnityEngine;

public class MMCer : MonoBehaviour {
	void Awake()
	{
		if(SingletonNoMono<SystemCaller>.Instance.MMCertificationCtl()==1)
		{
			gameObject.SetActive(true);
			
		}else
		{
			
				gameObject.SetActive(false);
		}
	}
	public void Confirm()
	{
		SingletonNoMono<SystemCaller>.Instance.MMCertificationClick();
	}
}
