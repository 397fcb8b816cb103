/*
 * Draws a full-screen texture whose alpha each OnGUI call moves by fadeDir times fadeSpeed times
 * deltaTime, clamped to the 0–1 range. fadeIn lowers the alpha toward clear and fadeOut raises it
 * toward opaque.
 */
using UnityEngine;

public class fadeInandOut : MonoBehaviour
{
	
	
	public Texture2D fadeOutTexture;
	
	public float fadeSpeed;
	
	public int drawDepth;
	
	private float alpha;
	
	
	private int fadeDir;
	
	public bool fadeInY;
	
	public bool startFading;
	
	public fadeInandOut ()
	{
		fadeSpeed = 0.3f;
		drawDepth = -1000;
		alpha = 1.0f;
		fadeDir = -1;
		fadeInY = true;
	}
	
	public virtual void OnGUI ()
	{
		
		// At the default speed of 0.3, a full fade from 1 to 0 takes about 3.3 s of accumulated
		// deltaTime.
		alpha = alpha + fadeDir*fadeSpeed*Time.deltaTime;
		
		alpha = Mathf.Clamp01(alpha);
		
		float x = alpha;

		Color guiColor = GUI.color;
		
		guiColor.a = x;
		
		GUI.color = guiColor;
		
		GUI.depth = drawDepth;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}	
		
	public virtual void fadeIn (){
		fadeDir = -1;
	}
	
	public virtual void fadeOut (){
		fadeDir = 1;
	}
	
	public virtual void Start ()
	{
	
	// Start always begins fully opaque. Without startFading, fadeDir keeps the constructor's -1,
	// so the overlay still fades in.
	alpha = 1;
		
		if(startFading){
			if(fadeInY)
				fadeIn();
			if(!fadeInY)
				fadeOut();
		}
	}
		
	public virtual void Main (){
	}
}
