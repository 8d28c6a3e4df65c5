/*
 * Pulses the material color between color1 and color2, one full cycle every two durations.
 */
using System;
[Serializable]
public class GlowingRed : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color color1;
    public UnityEngine.Color color2;
    public float duration;
    
    public GlowingRed()
    {
        color1 = UnityEngine.Color.black;
        color2 = UnityEngine.Color.red;
        duration = 2f;
    }
    
    public virtual void Update()
    {
        // PingPong runs from 0 up to duration and back, so blend goes 0 to 1 to 0; with duration 2
        // at time 3, PingPong gives 1 and blend is 0.5.
        float blend = UnityEngine.Mathf.PingPong(UnityEngine.Time.time, duration) / duration;
        this.renderer.material.color = UnityEngine.Color.Lerp(color1, color2, blend);
    }
}
