/*
 * Trigger that finds the BikerRaceProperties three parents above the entering collider and acts
 * according to this object's name.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour {

	public static bool wrongDir = false;


	void OnTriggerEnter(Collider other)
	{
		try {
			// Any other hierarchy depth throws, and the catch ignores the entry.
			Transform parent = other.gameObject.transform.parent.parent.parent;
			BikerRaceProperties brp = parent.GetComponent<BikerRaceProperties>();
			
			if(brp!= null) {
				if(this.name == "finishline") {	
					// The player's laps count only while wrongDir is false; opponents' laps always
					// count.
					if(brp.playertype == BikerRaceProperties.Type.player && !wrongDir) {
						brp.currentlap++;
					}else if(brp.playertype != BikerRaceProperties.Type.player) 
						brp.currentlap++;
					
				} else if(this.name == "wrongline" && brp.playertype == BikerRaceProperties.Type.player) {
					// Each crossing of "wrongline" by the player flips the flag.
					wrongDir = !wrongDir;
				}
			}
		}catch (System.Exception) {}
	}


}
