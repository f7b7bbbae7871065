/*
 * Writes a debug log line whenever its onClick method is called.
 */
using UnityEngine;

public class AliasInputClick : MonoBehaviour {

	void onClick(){
		Debug.Log("ad");
	}
}
