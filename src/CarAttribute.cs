using UnityEngine;

/// <summary>
/// One car's upgrade levels (from 1) and the stats Player computes from them.
/// </summary>
public class CarAttribute
{
    public int nItemLevel_jiasu = 1;
    public int nItemLevel_Maxjiasu = 1;
    public int nItemLevel_danqi = 1;
    public int nItemLevel_daodan = 1;

    public float nJiasu;        // acceleration, under 0.4
    public float nMaxjiasu;     // top speed, under 700
    public float nDanQiTime;    // nitro seconds, under 15
    public float nDaoDanTime;   // missile cooldown, 0 to 1, lower is better
}
