/*
 * On each physics step, cross-fades an opponent rider's animation to a clip chosen from the bike's
 * speed, gear, ground contact and steering input.
 */
using UnityEngine;
public class OpponentMotorAnimation : MonoBehaviour {

	public Transform player;
	
	[System.Serializable]
	public class Animations{
		public AnimationClip stand;
		public AnimationClip ride;
		public AnimationClip right;
		public AnimationClip left;
		public AnimationClip back;
		public AnimationClip jump;
	}
	
	public Animations animations;
	OpponentMotorControl bikeScript;
	SteerBehaviour steerbehaviour;
	Animation playeranimation;

	string right;
	string left;
	string ride;
	string back;
	string stand;

	void Awake () {
		//getting components
		bikeScript = transform.GetComponent<OpponentMotorControl>();

		//steerbehaviour 
		steerbehaviour = GetComponent<SteerBehaviour>();
		// Clip names are cached once here, so each step hands CrossFade a string.
		playeranimation = player.animation;

		//for easy access
		right = animations.right.name;
		left = animations.left.name;
		ride = animations.ride.name;
		back = animations.back.name;
		stand = animations.stand.name;
	}

	void FixedUpdate() {
		float xsteer = 0;
		xsteer  = steerbehaviour.inputsteer * 2;

		// Doubled steering within 0.05 either side counts as straight: an input of 0.02 gives 0.04
		// and plays the plain ride clip.
		if (xsteer <= 0.05f && xsteer >= -0.05f) {
			xsteer = 0;
		}


		if (bikeScript.speed > 2) {
			//if the bike is moving forwards
			if (bikeScript.currentGear != 0) {
				if (bikeScript.speed > 20 ) {
					// Above speed 20 the clip changes only while groundHit is true; in the air the
					// previous clip keeps playing.
					if( bikeScript.groundHit){				
						if(xsteer >0){
							playeranimation.CrossFade(right,0.5f);
						}
						else if(xsteer < 0){
							playeranimation.CrossFade(left,0.5f);
						}
						else{
							playeranimation.CrossFade(ride,0.5f);
						}
					}
				} else {
					playeranimation.CrossFade(ride,0.5f);
				}
			}
			//if the bike is moving backwards
			else if (bikeScript.speed > 0) {
				playeranimation.CrossFade(back,0.5f);
			}
			
		} else {
			playeranimation.CrossFade(stand,0.5f);
		}
	}
}
