/*
 * Circles the camera around the target with LateUpdate. The orbit angle changes steadily with
 * elapsed time. The height eases toward a fixed value, and the camera always faces the target's
 * point at ground level.
 */
using System;
using UnityEngine;

[Serializable]
public partial class CarCamAround : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float heightDamping;
    public float rotationDamping;
    private Vector3 lastPos;
    private Vector3 currentVelocity;
    private float rot;
    private float wantedRotationAngle;

    public CarCamAround()
    {
        this.distance = 5f;
        this.heightDamping = 2f;
        this.rotationDamping = 3f;
        this.lastPos = Vector3.zero;
        this.currentVelocity = Vector3.zero;
    }
    
    public virtual void LateUpdate()
    {
        if (!this.target)
        {
            return;
        }
        this.lastPos = this.target.position;
        this.rot += Time.deltaTime;
        // The angle starts at -45 degrees and drops 30 degrees per second of accumulated time, so
        // after 2 seconds it is -105.
        this.wantedRotationAngle = -45 - this.rot * 30;
        float wantedHeight = 1.25f;
        float y = this.transform.position.y;
        // Eases the height toward 1.25; with heightDamping 2 and a 0.02 s frame, y covers 4% of
        // the remaining gap each frame.
        y = Mathf.Lerp(y, wantedHeight, this.heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0f, this.wantedRotationAngle, 0f);
        Vector3 wantedPosition = this.target.position;
        wantedPosition -= currentRotation * Vector3.forward * this.distance;
        wantedPosition.y = y;
        // Moves a tenth of the remaining distance per 0.01 s of frame time.
        this.transform.position = Vector3.Lerp(this.transform.position, wantedPosition, Time.deltaTime * 10);
        Vector3 groundPoint = this.target.position;
        groundPoint.y = 0;
        this.transform.LookAt(groundPoint);
    }
    
    public virtual void Main()
    {
    }
}
