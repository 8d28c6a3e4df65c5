/*
 * Shows the player's health as one of 51 textures in a GUI label near the top-left corner. Each
 * Update reads health from the target and picks the texture whose index equals it, while OnGUI
 * draws whatever energydisplay currently holds. When no index matches, the last chosen texture
 * stays on screen.
 */
using System;
[Serializable]
public class HealthDisplay : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    /// <summary>
    /// energy00 through energy50 map health values 0 to 50 one to one; the field number is the
    /// health it stands for.
    /// </summary>
    public UnityEngine.Texture2D energy00;
    public UnityEngine.Texture2D energy01;
    public UnityEngine.Texture2D energy02;
    public UnityEngine.Texture2D energy03;
    public UnityEngine.Texture2D energy04;
    public UnityEngine.Texture2D energy05;
    public UnityEngine.Texture2D energy06;
    public UnityEngine.Texture2D energy07;
    public UnityEngine.Texture2D energy08;
    public UnityEngine.Texture2D energy09;
    public UnityEngine.Texture2D energy10;
    public UnityEngine.Texture2D energy11;
    public UnityEngine.Texture2D energy12;
    public UnityEngine.Texture2D energy13;
    public UnityEngine.Texture2D energy14;
    public UnityEngine.Texture2D energy15;
    public UnityEngine.Texture2D energy16;
    public UnityEngine.Texture2D energy17;
    public UnityEngine.Texture2D energy18;
    public UnityEngine.Texture2D energy19;
    public UnityEngine.Texture2D energy20;
    public UnityEngine.Texture2D energy21;
    public UnityEngine.Texture2D energy22;
    public UnityEngine.Texture2D energy23;
    public UnityEngine.Texture2D energy24;
    public UnityEngine.Texture2D energy25;
    public UnityEngine.Texture2D energy26;
    public UnityEngine.Texture2D energy27;
    public UnityEngine.Texture2D energy28;
    public UnityEngine.Texture2D energy29;
    public UnityEngine.Texture2D energy30;
    public UnityEngine.Texture2D energy31;
    public UnityEngine.Texture2D energy32;
    public UnityEngine.Texture2D energy33;
    public UnityEngine.Texture2D energy34;
    public UnityEngine.Texture2D energy35;
    public UnityEngine.Texture2D energy36;
    public UnityEngine.Texture2D energy37;
    public UnityEngine.Texture2D energy38;
    public UnityEngine.Texture2D energy39;
    public UnityEngine.Texture2D energy40;
    public UnityEngine.Texture2D energy41;
    public UnityEngine.Texture2D energy42;
    public UnityEngine.Texture2D energy43;
    public UnityEngine.Texture2D energy44;
    public UnityEngine.Texture2D energy45;
    public UnityEngine.Texture2D energy46;
    public UnityEngine.Texture2D energy47;
    public UnityEngine.Texture2D energy48;
    public UnityEngine.Texture2D energy49;
    public UnityEngine.Texture2D energy50;
    public UnityEngine.Texture2D energydisplay;
    
    public HealthDisplay()
    {
        this.energydisplay = this.energy00;
    }
    
    public virtual void Update()
    {
        // Reads "health" by name from the target's PlayerController component at runtime. The target
        // must have that component with that member.
        object health = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.target.GetComponent("PlayerController"), "health");
        // The array is rebuilt from the fields every frame, and its order must match the field
        // numbers, since the loop index is compared directly with health.
        UnityEngine.Texture2D[] levels = new UnityEngine.Texture2D[]
        {
            this.energy00, this.energy01, this.energy02, this.energy03, this.energy04,
            this.energy05, this.energy06, this.energy07, this.energy08, this.energy09,
            this.energy10, this.energy11, this.energy12, this.energy13, this.energy14,
            this.energy15, this.energy16, this.energy17, this.energy18, this.energy19,
            this.energy20, this.energy21, this.energy22, this.energy23, this.energy24,
            this.energy25, this.energy26, this.energy27, this.energy28, this.energy29,
            this.energy30, this.energy31, this.energy32, this.energy33, this.energy34,
            this.energy35, this.energy36, this.energy37, this.energy38, this.energy39,
            this.energy40, this.energy41, this.energy42, this.energy43, this.energy44,
            this.energy45, this.energy46, this.energy47, this.energy48, this.energy49,
            this.energy50
        };
        // No break is needed: the levels are distinct integers, so at most one of them can equal
        // health.
        for (int level = 0; level < levels.Length; level++)
        {
            // Only an exact match changes the display: a health of 51 or -1 matches no level, so
            // energydisplay keeps the texture from the last frame that did match.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(health, level))
            {
                this.energydisplay = levels[level];
            }
        }
    }
    
    public virtual void OnGUI()
    {
        // The label sits 16 pixels from the left and top edges and is 112 by 48 pixels.
        UnityEngine.GUI.Label(new UnityEngine.Rect(16f, 16f, 112f, 48f), this.energydisplay);
    }
}
