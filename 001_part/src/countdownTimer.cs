using UnityEngine;

public class countdownTimer : MonoBehaviour
{
	
	public int timeInSeconds;

	public int timeInMinutes;

	public int curSeconds;

	public int times;
	
	public TextMesh textMesh;

	public countdownTimer (){
		timeInSeconds = 180; //3 minutes
		timeInMinutes = 3; //3 minutes
		times = 1;
	}

	/// <summary>
	/// Init is not a Unity message, so the countdown starts only when something calls it. With 180
	/// s it shows "3:00".
	/// </summary>
	public virtual void  Init (){
		
		timeInMinutes = timeInSeconds/60;

		textMesh.text = (timeInMinutes + ":" + "00");
		
		InvokeRepeating("countDown", 1,1);
	}
		
	public virtual void  countDown (){

		if (timeInMinutes == 0){ //When timer reaches zero
			// CancelInvoke with no argument stops every invoke on this component.
			CancelInvoke();
		}

		else{
			
			string secondsString = "0";
			string minutesString = "0";

			curSeconds = ((timeInSeconds - (timeInMinutes * times))/timeInMinutes);

			if (timeInMinutes > 10) //Make sure we are using the >10 correc
				secondsString = null;
			if(curSeconds > 9) //Make sure we are using the >10 correc
				minutesString = null;

			if(curSeconds != 0){
				textMesh.text = (secondsString + (timeInMinutes-1) + ":"+minutesString+""+ curSeconds);//Show then timer on the text
				times++;
			}
			else{
				textMesh.text = (secondsString + (timeInMinutes-1) + ":"+minutesString+""+ curSeconds);//Show then timer on the text
				timeInMinutes--;
				timeInSeconds =	timeInMinutes*60 - timeInMinutes;
				times = 0;
			}
			
		}
	}
	
	public virtual void Main (){
	}
}
