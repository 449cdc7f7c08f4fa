using UnityEngine;

/// <summary>
/// Attach to a camera: fog is off only while this camera renders, and other cameras keep the scene
/// setting.
/// </summary>
public class NoFog : MonoBehaviour
{
	bool doWeHaveFogInScene = false;
	// Use this for initialization
	void Start ()
	{
		doWeHaveFogInScene = RenderSettings.fog;
	
	}
	//Turn off fog when camera renders
	void OnPreRender ()
	{
		RenderSettings.fog = false;
	}
	//Turn on fog when camera has done rendering
	void OnPostRender ()
	{	
		RenderSettings.fog = doWeHaveFogInScene;
	}
}
