using UnityEngine;

/// <summary>
/// Speed decreaser.
/// script attached to all speed decrease objects in level
/// </summary>
public class SpeedDecreaser : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		//get reference to Opponent bike control
		OpponentBikerControl obc=other.transform.parent.parent.parent.GetComponent<OpponentBikerControl>();
		if(obc!=null){
			obc.speeddecrease=true;
		}		
	}
	
	void OnTriggerStay(Collider other){
		//get reference to Opponent bike control
		OpponentBikerControl obc=other.transform.parent.parent.parent.GetComponent<OpponentBikerControl>();
		if(obc!=null){
			obc.speeddecrease=true;
		}	
	}
	
	void OnTriggerExit(Collider other){
		//get reference to Opponent bike control
		OpponentBikerControl obc=other.transform.parent.parent.parent.GetComponent<OpponentBikerControl>();
		if(obc!=null){
			obc.speeddecrease=false;
		}	
	}
}
