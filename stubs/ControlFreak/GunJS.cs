// Stand-in for the touch-input kit's demo gun script (outside code, not shipped here): the game only
// looks it up and switches it off.
using UnityEngine;

public class GunJS : MonoBehaviour { }
