/*
 * On enable, turns off the UIButton on the objects named Button_Socket and Button_No2.
 */
using UnityEngine;

public class TeachDrift : MonoBehaviour
{
    void OnEnable()
    {
        GameObject.Find("Button_Socket").GetComponent<UIButton>().enabled = false;
        GameObject.Find("Button_No2").GetComponent<UIButton>().enabled = false;
    }
}
