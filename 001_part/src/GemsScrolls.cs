/*
 * A collectible gem or scroll, where number picks the slot. In mode 0, Start hides the parent
 * object if PlayerPrefs already records this item as collected. When the player touches it, it
 * sets the matching static flag on levelTransition, plays a pickup sound, adds to the
 * PlayerGeneral count and hides the parent. A second-level scroll also points the arrow at the
 * teammate, marks the maps as taken, turns on new spawns and switches the target from level2Script
 * to levelTransition.
 */
using UnityEngine;

public class GemsScrolls : MonoBehaviour {

	public bool isGem;
	public int number;
	public GUIText guiText;
	public GameObject father;
	public GameObject pickupAudio;
	public bool isSecondLvl;
	public GameObject arrow;
	public Transform target;
	public GameObject spawnNew22;
	public GameObject newObjective;
	public Transform target2;
	public TextMesh textWarning;

	void Start () {
		// Collected items are hidden only in mode 0; in other modes every item appears.
		if (PlayerPrefs.GetInt ("GameMode") == 0) {
			if (isGem) {
				if (PlayerPrefs.GetInt ("gem_" + number) != 0)
					father.SetActive (false);
			} else if (!isGem) {
				if (PlayerPrefs.GetInt ("scroll_" + number) != 0)
					father.SetActive (false);
			}
		}
	}


	void OnTriggerEnter(Collider col) {


		if (col.tag == "Player") {
			if(isGem){
				// Only numbers 1 to 3 set a flag. Any other number still plays the sound, adds to
				// the count and hides the item.
				if(number == 1)
					levelTransition.gem_1 = 1;
				if(number == 2)
					levelTransition.gem_2 = 1;
				if(number == 3)
					levelTransition.gem_3 = 1;

				Instantiate (pickupAudio, gameObject.transform.position, gameObject.transform.rotation);
				
				PlayerGeneral.gems ++;
				father.SetActive(false);
				
			}
			else if (!isGem){
				if(number == 1)
					levelTransition.scroll_1 = 1;
				if(number == 2)
					levelTransition.scroll_2 = 1;
				if(number == 3)
					levelTransition.scroll_3 = 1;

				Instantiate (pickupAudio, gameObject.transform.position, gameObject.transform.rotation);

				// level2Script is turned off after gotMaps is set, and the levelTransition on
				// target2 is turned on.
				if (isSecondLvl) {
					arrowScript arrowScript = (arrowScript) arrow.GetComponent("arrowScript");
					arrowScript.target = target;
					Instantiate (newObjective, gameObject.transform.position, gameObject.transform.rotation);
					textWarning.text = "You have the maps, now get back\n to your teammate!";
					level2Script level2Script = (level2Script) target.GetComponent("level2Script");
					level2Script.gotMaps = true;
					spawnNew22.SetActive(true);
					levelTransition hm = null;
					hm = (levelTransition) target2.gameObject.GetComponent("levelTransition");
					hm.enabled = true;
					level2Script.enabled = false;
				}
				
				PlayerGeneral.scrolls ++;
				father.SetActive(false);

			}

		}
	}
}
