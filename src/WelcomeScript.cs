/*
 * Checks the draw count typed on the welcome screen, stores it in Global, and loads the Game scene
 * only for values 1 through 10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WelcomeScript : MonoBehaviour {

	public InputField drawAmount;
	public Text Error;

	// Use this for initialization
	void Start () 
	{
		drawAmount.text = string.Empty;
		Error.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartBtn()
	{
		Error.text = string.Empty;

		if (drawAmount.text == string.Empty)
		{
			Debug.Log ("Enter Number");
			Error.text = "Please Enter Number";
		} 
		else 
		{
			int amount;
			// Non-numeric input becomes 0, which then fails the range check below.
			if (!int.TryParse(drawAmount.text, out amount))
				amount = 0;
			Global.NumberOfDrawn = amount;

			if (Global.NumberOfDrawn > 0 && Global.NumberOfDrawn < 11) 
			{
				SceneManager.LoadScene ("Game"); 
			}
			else
			{
				Error.text = "Please Enter Number 1 - 10";
			}
		}
	}
}
