/*
 * Scrolls the material texture horizontally: while StartAnimation is set, every AnimationSpeed
 * seconds the x offset advances by 0.125.
 */
using UnityEngine;

public class Pop : MonoBehaviour {
	
	public bool StartAnimation;
	public float AnimationSpeed = 1;
	public float intTimer = 1;
	public bool ToLeft;
	public float offset;
	Material exhaustMaterial;
	
	// Use this for initialization
	void Awake () {
		
		exhaustMaterial = renderer.material;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(StartAnimation)
		{
			intTimer -= Time.deltaTime;
			if(intTimer <= 0)
			{
				intTimer = AnimationSpeed;
				
				offset += 0.125f;
				
				exhaustMaterial.mainTextureOffset = new Vector2(offset,exhaustMaterial.mainTextureOffset.y); 
			}
			
		}
	}
}
