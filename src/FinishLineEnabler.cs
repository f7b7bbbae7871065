/*
 * Keeps the finish line hidden until a collider enters this trigger whose great-grandparent
 * carries BikerRaceProperties.
 */
using UnityEngine;

public class FinishLineEnabler : MonoBehaviour {
	public GameObject finishline;
	// Use this for initialization
	void Start () {
		finishline.SetActive(false);
		
	}

	void OnTriggerEnter(Collider other) {
			// The empty catch also absorbs the exception thrown when the collider has fewer than
			// three ancestors.
			try {  
				Transform bike = other.gameObject.transform.parent.parent.parent;
				BikerRaceProperties bikerraceproperty = bike.GetComponent<BikerRaceProperties>();
			    if(bikerraceproperty!=null)
					finishline.SetActive(true);
			}catch{}	
	}
}
