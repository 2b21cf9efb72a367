using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public struct RGB
{
	public float r;
	public float g;
	public float b;
	/// <summary>
	/// Components are stored in 0-255. GetColorCodes scales them to the 0-1 range Color expects.
	/// </summary>
	public RGB (float _r, float _g, float _b) { r = _r; g = _g; b = _b; }
}

public class Game : MonoBehaviour {

	public int ballCount = 20;
	public Transform parent_ball;
	public GameObject prefab;
	public Color[] _colors;
	public Text[] _texts;
	public Collider2D colliderToBounceBall;
	public GameObject drawLevels; //Update UI to show player draw number
	public Button drawBtn;

	private static bool reloadedScene;
	private Image [] drawLevelImages;
	/// <summary>
	/// Static fields survive the scene reload DrawBtn does, so m_counter counts rounds across
	/// reloads and reloadedScene marks that a round has already run.
	/// </summary>
	private static int m_counter = 0;

	public Transform arrow;

	public List<RGB> ColorCodes = new List<RGB> ();

	void OnEnable()
	{
		// Subscription is paired with OnDisable, so the old Game instance stops receiving Cup
		// events when the scene reloads.
		Cup.totalFiveBall += GotFiveBalls; 
	}

	void OnDisable()
	{
		Cup.totalFiveBall -= GotFiveBalls; 
	}

	void InitializeColorCodes() {
		ColorCodes.Clear ();
		ColorCodes.Add (new RGB (215f, 135f, 20f));
		ColorCodes.Add (new RGB (75f, 180f, 23f));
		ColorCodes.Add (new RGB (123f, 190f, 235f));
		ColorCodes.Add (new RGB (211f, 113f, 2f));
		ColorCodes.Add (new RGB (0f, 77f, 255f));
		ColorCodes.Add (new RGB (0f, 77f, 255f));
		ColorCodes.Add (new RGB (122f, 227f, 9f));
		ColorCodes.Add (new RGB (113f, 172f, 214f));
	}

	Color GetColorCodes()
	{
		// Picks one of the entries at random. Random.Range with ints excludes the upper bound.
		RGB _rgb = ColorCodes[Random.Range(0, ColorCodes.Count)];
		return new Color(_rgb.r / 255f, _rgb.g / 255f, _rgb.b / 255f, 1);
	}

	// Use this for initialization
	void Start () 
	{
		InitializeColorCodes ();
		LoadLotteryBalls();

		// After a reload the drum starts bouncing at once and the button stays locked until the
		// round finishes.
		if (reloadedScene == true) 
		{
			colliderToBounceBall.enabled = true; 	//Enable collider to bounce balls so player can draw the next number
			drawBtn.interactable = false;
		} 

		//Get all Draw Level images,
		//then set them to false, to hide them.
		drawLevelImages = drawLevels.transform.GetComponentsInChildren<Image> ();
		for (var i = 0; i < drawLevelImages.Length; i++) { drawLevelImages [i].gameObject.SetActive (false); }

		//Show only the number the player wants to draw.
		//Ex: if player wants top draw 3 numbers then enable the first 3 draw images.
		for (var i = 0; i < Global.NumberOfDrawn; i++) { drawLevelImages [i].gameObject.SetActive (true); }

		//Change all the enabled draw images to color white.
		for (var i = 0; i < drawLevelImages.Length; i++) { drawLevelImages [i].color = Color.white; }

		//Update the current individual by changing their color to gray.
		//Ex: if player has draw 1 correct number set the second draw image to gray.
		drawLevelImages [m_counter].color = Color.gray;

		//Arrow script to move to the current draw level index
		arrow.SetParent(drawLevelImages [m_counter].transform);
		// The arrow is parented to the current round's image and sits 34 units above its centre.
		arrow.transform.localPosition = new Vector3 (0, 34, 0);
	}

	void LoadLotteryBalls()
	{
		for (int i = 0; i < ballCount; i++) 
		{
			//Create Ball prefab
			GameObject ball = Instantiate(prefab, Vector3.one, Quaternion.identity);
			ball.transform.SetParent(parent_ball, false);
			// Integer Random.Range excludes the max, so x lies in -105..16.
			ball.transform.localPosition = new Vector3(Random.Range(-105, 17), Random.Range(60, 00), 0);
			// Balls are numbered 1..ballCount, and each sprite is loaded from Resources by the
			// same number.
			ball.transform.Find("Text").GetComponent<Text>().text = "" + (i+1);

			ball.GetComponent<Image>().sprite = Resources.Load<Sprite>("" + (i+1));
		}
	}

	void GotFiveBalls(string ballsString)
	{
		colliderToBounceBall.enabled = false; 	//Disable collider to bounce balls so player waits for text to show
		StartCoroutine(ShowTexts(ballsString));

		m_counter++; //counter for each round
	}

	IEnumerator ShowTexts(string _textsString)
	{
		yield return new WaitForSeconds(6);

		//Split string
		string[] _numbers = _textsString.Split(',');
		//store number from string 
		for (var i = 0; i < _texts.Length; i++) 
		{
			// Assumes the string holds at least as many numbers as there are _texts entries.
			_texts[i].text = _numbers[i];
		}

		//delay crashing
		if(m_counter < Global.NumberOfDrawn)
			drawBtn.interactable = true;
	}

	public void DrawBtn()
	{
		colliderToBounceBall.enabled = true; 	//Enable collider to bounce balls so player can draw the next number

		drawBtn.interactable = false;

		Debug.Log (m_counter);

		// The first round plays in the current scene. Later rounds reload it and keep the static
		// counters.
		if (m_counter > 0) 
		{
			reloadedScene = true;
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
