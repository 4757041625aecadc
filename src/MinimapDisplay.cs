/*
 * Draws the minimap texture through its material as a top-left square 20% of the screen width, on
 * repaint events only.
 */
using UnityEngine;

public class MinimapDisplay : MonoBehaviour 
{

	public RenderTexture minimapTexture;
	public Material minimapMaterial;
	// Use this for initialization
	void Start () 
	{
	
	}

	void OnGUI()
	{
		if(Event.current.type==EventType.Repaint)
		{
			Graphics.DrawTexture(new Rect(0,0 ,
			                              Screen.width*0.2f ,Screen.width*0.2f), minimapTexture , minimapMaterial);
		}
	}
}
