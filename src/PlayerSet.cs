/*
 * Three static presets set the quality level, frame-rate cap and background loading priority, and
 * SetsCtr.SetResolutionChoose picks one of them; the attached component only makes the cursor
 * visible again when the app pauses.
 */
using UnityEngine;

public class PlayerSet : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
		
	public static void DefaultSet()
	{
        QualitySettings.SetQualityLevel(4);
		Application.targetFrameRate = 38;
		Application.runInBackground = true;
		Application.backgroundLoadingPriority = ThreadPriority.High;
		// Only this preset also resizes the window, to 1280 by 738, not fullscreen.
		Screen.SetResolution (1280, 738, false);
	}
	
	public static void HighSet()
	{
        QualitySettings.SetQualityLevel(5);
		Application.targetFrameRate = 45;
		Application.runInBackground = true;
		Application.backgroundLoadingPriority = ThreadPriority.High;
	}
	
	public static void LowSet()
	{
        QualitySettings.SetQualityLevel(1);
		Application.targetFrameRate = 8;
		Application.runInBackground = true;
		Application.backgroundLoadingPriority = ThreadPriority.Low;
	}
	
	void OnApplicationPause()
	{
		Cursor.visible = true;
	}
}
