/*
 * Keeps a single instance alive across scene loads. The first instance stores itself in control
 * and persists, and later duplicates destroy their own objects.
 */
using UnityEngine;

public class ChartBoostAdHandler : MonoBehaviour 
{
	public static ChartBoostAdHandler control;
	
	void Awake () 
	{
		//Don't destoy on load
		if(control == null)
		{
			DontDestroyOnLoad(gameObject);
			Debug.Log("loading chartboost");
	   		control = this;
		}
		else if(control != this)
		{
       		Destroy(gameObject);
		}
       
	}
}
