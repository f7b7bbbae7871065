/*
 * Loads the scene named in the static levelname asynchronously and shows the progress on a slider.
 * levelname must be set before this scene starts.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour
{
	public GameObject progressloadslider;
	public static string levelname;
	private UISlider progressLoad;
	// Use this for initialization
	IEnumerator Start()
	{
		progressLoad = progressloadslider.GetComponent<UISlider>();
	    progressLoad.sliderValue = 0;
		AsyncOperation async = Application.LoadLevelAsync (levelname);
		while (!async.isDone) {
			float loaded = async.progress;
			progressLoad.sliderValue = loaded;
			// Waits one frame between progress reads.
			yield return 0;
		}
	}
}
