/*
 * Drives an enemy model that turns to face the target along z and picks animations by how close
 * the target is. Each frame it steps the yaw toward 180 or 0 using the direction stored on the
 * previous frame, then records the new direction, so turning lags one frame behind. The public
 * shooting flag selects StartShooting or StopShooting, which share animotion and opened as a small
 * state machine. Within 15 units on z it plays React; otherwise it crossfades back to Idle.
 */
using System;
[Serializable]
public class GolAni : UnityEngine.MonoBehaviour
{
    public int seenmimic;
    public int mydirection;
    public bool shooting;
    public bool opened;
    public UnityEngine.Transform target;
    private int animotion;
    public UnityEngine.GameObject fireShot;
    public int turning;
    
    public GolAni()
    {
        // turning starts at 180, the yaw the model settles on while mydirection is 0, meaning the
        // target has a lower z.
        this.turning = 180;
        this.animotion = 1;
    }
    
    public virtual void Start()
    {
        // Clips play once by default; React clamps forever so it holds its last frame until
        // another clip replaces it.
        this.animation.wrapMode = UnityEngine.WrapMode.Once;
        this.animation["React"].wrapMode = UnityEngine.WrapMode.ClampForever;
        this.animation.Play("Idle");
    }
    
    public virtual void Update()
    {
        // Turns 5 degrees per frame, so a full 180-degree turn takes 36 frames.
        if (0 == this.mydirection && this.turning < 180)
        {
            this.turning = checked(this.turning + 5);
        }
        if (1 == this.mydirection && 0 < this.turning)
        {
            this.turning = checked(this.turning - 5);
        }
        float targetZ = this.target.position.z;
        float ownZ = this.transform.position.z;
        // Equal z counts as ahead, so mydirection becomes 1 and the yaw heads toward 0.
        if (targetZ >= ownZ)
        {
            this.mydirection = 1;
        }
        else
        {
            this.mydirection = 0;
        }
        this.transform.rotation = UnityEngine.Quaternion.Euler(0f, this.turning, 0f);
        if (!this.shooting)
        {
            this.StopShooting();
        }
        else
        {
            this.StartShooting();
        }
        // The bounds are strict: a target exactly 15 units away on z counts as out of range and
        // sends the model back to Idle.
        if (targetZ > ownZ - 15 && targetZ < ownZ + 15)
        {
            this.SeenMimic();
        }
        else
        {
            if (!this.animation.IsPlaying("Idle"))
            {
                this.animation.CrossFade("Idle");
            }
        }
    }
    
    public virtual void StartShooting()
    {
        // Both ifs can run in one call: from animotion 1 it crossfades to Idle, sets 2, then at
        // once plays React and leaves 3, so later calls do nothing until StopShooting resets
        // animotion to 1.
        if (this.animotion == 1)
        {
            this.animation.CrossFade("Idle");
            this.animotion = 2;
        }
        if (this.animotion == 2)
        {
            this.animation.Play("React");
            this.animotion = 3;
            this.opened = true;
        }
    }
    
    public virtual void StopShooting()
    {
        if (this.opened)
        {
            this.animation.CrossFade("Idle");
            this.animotion = 1;
            this.opened = false;
        }
    }
    
    public virtual void SeenMimic()
    {
        if (!this.animation.IsPlaying("React"))
        {
            this.animation.Play("React");
        }
    }
}
