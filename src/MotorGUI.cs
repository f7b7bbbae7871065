/*
 * Each frame, copies speed, gear and engine revs from the MotorControl on this object into three
 * tagged dashboard elements: a speed label, a gear label and a rev needle.
 */
using UnityEngine;
public class MotorGUI : MonoBehaviour {
	
	private int gearst;	
	
	private UILabel carspeedlabel;
	private UILabel gearlabel;
	private MotorControl carScript;

	private Transform needle;
	float thisAngle = -150;	
	
	void Start () {
		carspeedlabel = GameObject.FindGameObjectWithTag("carspeedlabel").GetComponent<UILabel>();
		gearlabel =GameObject.FindGameObjectWithTag("gearlabel").GetComponent<UILabel>();
		needle = GameObject.FindGameObjectWithTag("needle").transform;
		carScript = transform.GetComponent<MotorControl>();
	}
	
	void Update () {
		carspeedlabel.text = (int)Mathf.Abs(carScript.speed) + " km/hr" ;

		gearst =  carScript.currentGear;	
		
		// The gear number shows only while speed is above 1; a gear of zero or less while moving
		// shows R, and any speed at or below 1 shows N.
		if (gearst > 0 && carScript.speed>1f ) {
			gearlabel.text = gearst.ToString();
		} else if(carScript.speed>1f){
			gearlabel.text = "R";
		} else{
			gearlabel.text = "N";
		}
	
		//rpm pointer
		thisAngle =  -(carScript.motorRPM /20);
		// Revs turn into degrees at one per 20 RPM, so 3000 RPM gives -150; the clamp keeps the
		// needle between -260 and 0.
		thisAngle = Mathf.Clamp(thisAngle, -260, 0);		
		needle.rotation = Quaternion.Euler(0,0,thisAngle);
	}
}
