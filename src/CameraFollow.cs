/*
 * Keeps the camera on a fixed x plane of 22 while tracking the target's z every physics step, and
 * its y six units above the target when yfollow is on. Each axis is written back separately
 * through a copied Vector3.
 */
using System;
[Serializable]
public class CameraFollow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public bool yfollow;
    
    public CameraFollow()
    {
        this.yfollow = true;
    }
    
    public virtual void FixedUpdate()
    {
        int distance = 22;
        float targetY = this.target.position.y;
        float targetZ = this.target.position.z;
        UnityEngine.Vector3 position = this.transform.position;
        position.x = distance;
        this.transform.position = position;
        if (this.yfollow)
        {
            position = this.transform.position;
            position.y = targetY + 6f;
            this.transform.position = position;
        }
        position = this.transform.position;
        position.z = targetZ;
        this.transform.position = position;
    }
}
