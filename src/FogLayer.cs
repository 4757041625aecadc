/*
 * Sets global fog to this component's enabled flag while its camera renders, then restores the
 * saved value.
 */
using UnityEngine;

public class FogLayer : MonoBehaviour 
{

	bool revertFogState;
	// Use this for initialization
	void Start () 
	{
	
	}

	void OnPreRender()
	{
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = enabled;
	}

	void OnPostRender()
	{
		RenderSettings.fog = revertFogState;
	}
}
