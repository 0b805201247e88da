/*
 * On enable, turns on the missile button and turns off the nitrogen one. It grants one of prop 1
 * and reloads the SocketUI count so the label shows it.
 */
using UnityEngine;

public class TeachSocketUI : MonoBehaviour
{
    public SocketUI _socket;

    void OnEnable()
    {
        _socket.gameObject.GetComponent<UIButton>().enabled = true;
        GameObject.Find("Button_No2").GetComponent<UIButton>().enabled = false;

        Player.GetInstance().AddProp(1, 1);

        _socket.RefreshSocket();
    }
}
