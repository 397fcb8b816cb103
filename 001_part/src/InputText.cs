/*
 * Opens the touch keyboard for a name and mirrors its text into the static stringToEdit, cut to 10
 * characters and shown as "Name: ...". stringEdit keeps the full untruncated text.
 */
using UnityEngine;

public class InputText : MonoBehaviour
{
	
	public TextMesh nameInput;
	public TouchScreenKeyboard keyboard;
	public string stringEdit;
	public static string stringToEdit;


	public void InputName(){
	
		keyboard = TouchScreenKeyboard.Open(stringEdit,TouchScreenKeyboardType.Default, false, false, false, false, "Enter no more than 10 characters");

	}


	
	public void Update(){

		// The copy happens only while the keyboard is open, so text typed before closing is kept.
		if(keyboard != null && keyboard.active){
			stringEdit = keyboard.text;
			print("passou antes do length");
			stringToEdit = stringEdit;
			print("stringToEdit e igual a stringEdit");
			if(stringEdit.Length > 10){
				print("maior que 10");
				stringToEdit = stringEdit.Substring(0, 10);
				print("diminuiu pra 10");
			}


			print("passou");
			nameInput.text = "Name: "+stringToEdit;

		}

	}


}
