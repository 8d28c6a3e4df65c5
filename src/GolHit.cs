/// <summary>
/// Counts trigger contacts from objects tagged "Bomb" against a health value starting at 10, then
/// swaps the whole root object for the replacewith prefab, placed at the root's position and
/// rotation.
/// </summary>
[System.Serializable]
public class GolHit : UnityEngine.MonoBehaviour
{
    public int health;

    public UnityEngine.AudioClip sfx_blow;

    public UnityEngine.GameObject replacewith;

    public GolHit()
    {
        health = 10;
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.gameObject.tag == "Bomb")
        {
            health = checked(health - 1);
        }
    }

    public virtual void Update()
    {
        if (health < 1)
        {
            // Destroy takes effect after the current frame, so the check matches and spawns only
            // once.
            UnityEngine.Object.Instantiate(replacewith, this.transform.root.position, this.transform.root.rotation);
            UnityEngine.Object.Destroy(this.transform.root.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
