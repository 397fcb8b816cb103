// Stand-in for the touch-input kit's CFInput (outside code, not shipped here): the virtual buttons
// are read from the engine stand-in's Input.
using UnityEngine;

public static class CFInput
{
	public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
}
