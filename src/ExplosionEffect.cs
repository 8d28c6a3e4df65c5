/*
 * Plays the blowup clip once on start, lets the particle emitter run for 50 frames before
 * switching emission off, and schedules the object's removal five seconds out.
 */
using System;
[Serializable]
public class ExplosionEffect : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip blowup;
    public int emitted;
    
    public ExplosionEffect()
    {
    }
    
    public virtual void Start()
    {
        this.audio.PlayOneShot(this.blowup);
    }
    
    public virtual void Update()
    {
        if (this.emitted == 50)
        {
            this.particleEmitter.emit = false;
        }
        else
        {
            this.emitted = checked(this.emitted + 1);
        }
        UnityEngine.Object.Destroy(this.gameObject, 5f);
    }
}
