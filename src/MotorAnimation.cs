/*
 * Each physics step, picks a rider animation from the bike state on the same object's MotorControl
 * and from device tilt, cross-fading over 0.5 seconds. Awake caches the clip names so CrossFade
 * can be called by name.
 */
using UnityEngine;

public class MotorAnimation : MonoBehaviour
{
	
	public Transform player;
	public Animations animations;	
	private MotorControl	bikeScript;
	private Animation playeranimation;
	private string right;
	private string left;
	private string ride;
	private string back;
	private string stand;
	
	[System.Serializable]
	public class Animations
	{
		public AnimationClip stand;
		public AnimationClip ride;
		
		public AnimationClip right;
		public AnimationClip left;
		
		public AnimationClip back;
		
		public AnimationClip jump;
	}
	
	// Use this for initialization
	void Awake ()
	{
		
		bikeScript = transform.GetComponent<MotorControl> ();
		playeranimation = player.animation;
		right = animations.right.name;
		left = animations.left.name;
		ride = animations.ride.name;
		back = animations.back.name;
		stand = animations.stand.name;

	}
	
	void FixedUpdate ()
	{
		float rotationamt = 0f;

		// Tilt comes from the accelerometer's x axis; readings within ±0.08 are zeroed as a dead
		// zone.
		float horinputbeforelimit = Input.acceleration.x;

		if (horinputbeforelimit > -0.08f && horinputbeforelimit < 0.08f) {
			horinputbeforelimit = 0;
		}
		// Scaled by 5 and clamped to ±0.5, so only the sign matters. For example, 0.05 gives 0 and
		// 0.1 gives 0.5, which leans right.
		float horinputamt = (horinputbeforelimit) * 5;
		rotationamt = Mathf.Clamp (horinputamt, -0.5f, 0.5f);

		// Order of checks: parking plays back. In gear above 20 and on the ground, the rider leans
		// by tilt; in the air the clip is left as it is. In gear from just over 2 up to 20 plays
		// ride. Gear 0 above 2 plays back. Speed 2 or less plays stand.
		if(bikeScript.isparking) {
			playeranimation.CrossFade(back,0.5f);
		} else if (bikeScript.speed > 2) {
						if (bikeScript.currentGear != 0) {
								if (bikeScript.speed > 20) {
										if (bikeScript.groundHit) {
												if (rotationamt > 0)
														playeranimation.CrossFade (right, 0.5f);
												else if (rotationamt < 0)
														playeranimation.CrossFade (left, 0.5f);
												else
														playeranimation.CrossFade (ride, 0.5f);
										} else {
										}
								} else {
										playeranimation.CrossFade (ride, 0.5f);
								}
						} else if(bikeScript.speed > 0){
										playeranimation.CrossFade (back, 0.5f);
								}
				} else {
						playeranimation.CrossFade (stand, 0.5f);
				}
	}

}
