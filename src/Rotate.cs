using System;
using UnityEngine;

[Serializable]
public partial class Rotate : MonoBehaviour
{
    public Vector3 speed;

    public Rotate()
    {
    }
    
    // Use this for initialization
    public virtual void Start()
    {
        // Random start phase of up to one second's worth of speed, so copies do not spin in step.
        this.transform.Rotate(this.speed * UnityEngine.Random.Range(0f, 1f));
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        // Speed is Euler degrees per second.
        this.transform.Rotate(this.speed * Time.deltaTime);
    }
    
    public virtual void Main()
    {
    }
}
