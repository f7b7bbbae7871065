/*
 * Turns touches and device tilt into bike input on every frame. A touch in the lower-left quarter
 * of the screen brakes; otherwise acceleration eases toward full throttle. Tilt along x, measured
 * from the baseline captured by ResetAxes, is smoothed, scaled and clamped to a steering value in
 * -1..1. The results go to the tagged player BikerControl, which ignores them until its race
 * starts.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
	
 	private BikerControl bikercontrol;
	private float zeroAc = 0;
 	private float curAc = 0;
	private float h;
	private float v;
	
	private int screenwidth;
	private int screenheight;
	private float accel ;
	private float toaccel;

	private bool brake;
	
	private bool isnitro ;
	
	private float sensH = 3;		// Turning Sensitivity (tilt device)
	private float sensV = 3;		// Acc./Decc. Sensitivity (tilt device)
	private float smooth = 0.5f;	// Game control smoothnes 
	
	void Start () {
        screenwidth = Screen.width;
        screenheight = Screen.height;    
		bikercontrol = GameObject.FindGameObjectWithTag("playerbike").GetComponent<BikerControl>();
		ResetAxes();
		toaccel = 1f;
	}
    
    public void ResetAxes(){
        Vector3 ta = Input.acceleration;
        // Readings longer than 1 are normalized before the x baseline is taken.
        if(ta.sqrMagnitude > 1)
            ta.Normalize();
        zeroAc = ta.x;
		curAc = 0;

    }
	
	void Update () {
		 checkforGameStart();
	}
	
	private void checkforGameStart()
	{
		int tcount = 0 ;
		foreach(Touch finger in Input.touches) {
			// brake is overwritten on each touch, so the last touch in the list decides it. tcount
			// counts active touches seen so far, so an ended first touch falls into the no-touch
			// branch.
			if ((finger.phase != TouchPhase.Ended) && (finger.phase != TouchPhase.Canceled)) {
				tcount ++;
			}
			
		
			if(tcount > 0)
			{
				float xval = finger.position.x ;
				float yval = finger.position.y ;
				
				if(xval < (screenwidth/2f) && yval < (screenheight/2f)){
					toaccel = 1f;
					brake = true ;
				}
				else{
					toaccel = 1f;
					brake = false;
				}
			}
			else
			{
				toaccel = 1f;
				brake = false;
			}
		}
		
		
		if(!brake)
			accel = Mathf.Lerp(accel,toaccel,Time.deltaTime*5);
		else		
			accel = 0f;
		
		// Tilt is smoothed over about half a second and multiplied by 3. A steady tilt of 0.2 from
		// the baseline settles at a steer of 0.6.
		curAc = Mathf.Lerp(curAc, Input.acceleration.x - zeroAc,Time.deltaTime / smooth);
		h = Mathf.Clamp(curAc * sensH, -1f,1f);
		bikercontrol.setSteerInput(h);
		bikercontrol.setAccel(accel);
		
		bikercontrol.setBrake(brake);
	}
	
	public void setNitro(bool val)
	{
		isnitro = val;
		bikercontrol.setNitro(val);
	}
}
