using UnityEngine;

public class MusicController : MonoBehaviour {

	void Start () {
			// DontDestroyOnLoad(this) keeps the component's whole GameObject across scene loads.
			DontDestroyOnLoad(this);
	}

	// Update is called once per frame
	void Update () {

	}
}
