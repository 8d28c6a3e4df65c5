/*
 * Flies a projectile in an arc along z using its CharacterController and replaces it with the
 * smokeytreat object on its first collision. Start fixes the launch: upward speed is launchHeight
 * plus charge, with charge capped at 14, and launchDistance is plus or minus 12 depending on
 * myDirection. Each physics step sets the forward speed, spins the body, pins x to 0, takes grav
 * off the vertical speed and moves by velocity times deltaTime.
 */
using System;
[Serializable]
public class SmokeLauncher : UnityEngine.MonoBehaviour
{
    private UnityEngine.Vector3 moveDirection;
    public UnityEngine.GameObject smokeytreat;
    public int launchDistance;
    public int launchHeight;
    public int myDirection;
    public int charge;
    public int grav;
    private bool smoked;
    
    public SmokeLauncher()
    {
        this.moveDirection = new UnityEngine.Vector3(0f, 0f, 0f);
        this.launchHeight = 12;
        this.myDirection = 1;
        this.grav = 1;
    }
    
    public virtual void Start()
    {
        // With charge 20 the cap gives 14, so the initial upward speed is 12 plus 14, which is 26.
        if (this.charge > 14)
        {
            this.charge = 14;
        }
        if (this.myDirection == 1)
        {
            this.launchDistance = 12;
        }
        else
        {
            this.launchDistance = -12;
        }
        this.moveDirection.y = checked(this.launchHeight + this.charge);
    }
    
    public virtual void OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
    {
        // Destroy takes effect at the end of the frame, so later hits in the same move are ignored.
        if (this.smoked)
        {
            return;
        }
        this.smoked = true;
        UnityEngine.Object.Instantiate(this.smokeytreat, this.transform.position, this.transform.rotation);
        UnityEngine.Object.Destroy(this.gameObject);
    }
    
    public virtual void FixedUpdate()
    {
        UnityEngine.CharacterController controller = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController));
        if (this.myDirection == 1)
        {
            // With charge 14 facing forward, z speed is 12 plus 7, which is 19; facing back it is
            // -12 minus 7, which is -19, so speed grows with charge in both directions.
            this.moveDirection.z = this.launchDistance + this.charge * 0.5f;
        }
        else
        {
            this.moveDirection.z = this.launchDistance - this.charge * 0.5f;
        }
        if (this.myDirection == 1)
        {
            this.transform.Rotate(8f, 0f, 0f);
        }
        else
        {
            this.transform.Rotate(-8f, 0f, 0f);
        }
        UnityEngine.Vector3 position = this.transform.position;
        position.x = 0f;
        this.transform.position = position;
        // grav is subtracted once per FixedUpdate rather than scaled by time; with grav 1 and a
        // starting y speed of 26, upward motion stops after 26 steps.
        this.moveDirection.y = this.moveDirection.y - this.grav;
        controller.Move(this.moveDirection * UnityEngine.Time.deltaTime);
    }
}
