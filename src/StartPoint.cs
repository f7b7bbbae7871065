/*
 * Starts the race either when skipanimation is called or when something enters this trigger. Both
 * paths call startGame on SceneManager, hide a biker and destroy the skip UI and this object, so
 * the start happens once.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour {


	
	private SceneManager scenemanager;
	public GameObject skipanimationui;

	// Use this for initialization
	void Start () {
		scenemanager = GameObject.FindGameObjectWithTag("scenemanager").GetComponent<SceneManager>();
	
	}


	public void skipanimation()
	{
		scenemanager.startGame();
		// Needs an active object tagged "actionbiker"; the trigger path instead hides whatever
		// entered.
		GameObject.FindGameObjectWithTag("actionbiker").SetActive(false);
		Destroy (skipanimationui);
		Destroy (this.gameObject);
	}


	void OnTriggerEnter(Collider other)
	{
		scenemanager.startGame();
		other.gameObject.SetActive(false);
		Destroy (skipanimationui);
		Destroy (this.gameObject);
	}

}
