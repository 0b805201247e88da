/*
 * On enable, turns off both the nitrogen and missile buttons assigned in the Inspector.
 */
using UnityEngine;

public class TeachOver : MonoBehaviour
{
    public UIButton _no2;
    public UIButton _socket;

    void OnEnable()
    {
        _no2.enabled = false;
        _socket.enabled = false;
    }
}
