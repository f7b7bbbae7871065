// Stand-in of the MotionBlur image effect on the camera: it keeps its blur amount and draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount;
}
