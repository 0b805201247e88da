/*
 * On enable, turns off the missile button and gives the player one of prop 2.
 */
using UnityEngine;

public class TeachNo2UI : MonoBehaviour
{
    public No2UI _no2;

    void OnEnable()
    {
        GameObject.Find("Button_Socket").GetComponent<UIButton>().enabled = false;

        Player.GetInstance().AddProp(2, 1);
    }
}
