/*
 * Each frame it shows tilt times 50 on the debug label. Once tilt passes 0.3 in either direction,
 * it frees the TeachPos.
 */
using UnityEngine;

public class TeachSteer : MonoBehaviour
{
    public TeachPos _teachPos;
    public UILabel _debug;

    void Disable()
    {
        _teachPos.Free();
    }

    void Update()
    {
        if(enabled)
        {
            _debug.text = (Input.acceleration.x * 50).ToString();
            if (Mathf.Abs(Input.acceleration.x) > 0.3f)
            {
                Disable();
            }
        }
    }
}
