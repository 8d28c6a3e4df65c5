/// <summary>
/// Draws a full-screen box in titleSkin on every GUI pass and loads the scene named debug1 while
/// Return is held.
/// </summary>
[System.Serializable]
public class TitleScreen : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUISkin titleSkin;
	
	public TitleScreen()
	{
	}
	
	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = this.titleSkin;
		UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), string.Empty);
	}
	
	public virtual void Update()
	{
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Return))
		{
			UnityEngine.Application.LoadLevel("debug1");
		}
	}
}
