/*
 * Accumulates a timer at speed units per second, negated when flipDirection is set. Each frame it
 * passes the timer to the material's _EnvTimer shader property.
 */
using System;
using UnityEngine;

[Serializable]
public partial class SetScrollSpeed : MonoBehaviour
{
    public float speed;
    private float timer;
    public bool flipDirection;

    public SetScrollSpeed()
    {
    }
    
    public virtual void Update()
    {
        this.timer += !this.flipDirection ? Time.deltaTime * this.speed : Time.deltaTime * -this.speed;
        this.GetComponent<Renderer>().material.SetFloat("_EnvTimer", this.timer);
    }
    
    public virtual void Main()
    {
    }
}
