using UnityEngine;

/// <summary>
/// The stat bars' current state on the garage screens.
/// </summary>
public class CarData
{
    public float _jiasu;
    public float _Maxjiasu;
    public float _danqi;
    public float _daodan;
    public float _xingji;
}
