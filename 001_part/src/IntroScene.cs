/*
 * Puts FirePoint 6.79 units in front of the main camera at screen centre and fades in. After two
 * seconds it plays the fade-out, then half a second later loads the menu through the loading
 * scene. On first launch it sets QualityLevel to 0.
 */
using UnityEngine;
using System.Collections;

public class IntroScene : MonoBehaviour {

	public GameObject fadeIn;
	public GameObject fadeOut;
	public GameObject FirePoint;

	public IEnumerator Start () {
		FirePoint.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2 , 6.79f));
		fadeIn.SetActive(true);

		yield return new WaitForSeconds(2);
		// Turning the object off and then on again restarts its enable-time behaviour even if it
		// was already active.
		fadeOut.SetActive(false);
		fadeOut.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		PlayerPrefs.SetString("levelName", "Menu");
		Application.LoadLevel("loadingScene");

		if (PlayerPrefs.GetInt ("firstTime") == 0) {
			PlayerPrefs.SetInt("firstTime", 1);
			PlayerPrefs.SetInt("QualityLevel", 0);
		}


	}

}
