/*
 * Only holds inspector references: two gates, a gate clip, nav.
 */
using UnityEngine;

[System.Serializable]
public class gateTrigger : MonoBehaviour {
	
	public GameObject gate_01;
	public GameObject gate_02;
	
	public AudioClip audioGate;
	public GameObject nav;
}
