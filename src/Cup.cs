/*
 * Catches each ball that falls into the cup and pops it upward. After it leaves, the ball's label
 * is recorded. On the sixth ball, the comma-joined labels go to any subscriber of totalFiveBall.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Cup : MonoBehaviour {

	public Collider2D _ball, _tube;
	private int counter;
	private BoxCollider2D _boxCollider;

	public GameObject pushObj;

	public delegate void CalcFiveBallDelegate(string ballsString);
	public static CalcFiveBallDelegate totalFiveBall; 

	private string ballsStr = string.Empty;

	// Use this for initialization
	void Start () 
	{
		_boxCollider = GetComponent<BoxCollider2D>();
	}
	
	void OnTriggerEnter2D (Collider2D _col) 
	{
		Physics2D.IgnoreCollision(_col, _ball);

		// The ball's motion and circle collider are cleared before it is moved onto the cup, so
		// only the upward impulse of 25 moves it.
		_col.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		_col.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
		_col.gameObject.GetComponent<CircleCollider2D>().enabled = false;

		_col.gameObject.transform.localPosition = gameObject.transform.localPosition;
		_col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1) * 25, ForceMode2D.Impulse);
	}

	IEnumerator EnableCollider(CircleCollider2D _col)
	{
		yield return new WaitForSeconds(0.15f);
		_col.enabled = true;
		//Scissors
		pushObj.GetComponent<Animator>().SetBool("Move", true);  

		yield return new WaitForSeconds(0.2f);
		pushObj.GetComponent<Animator>().SetBool("Move", false);
		counter++;

		// Labels build up as "3," then "3,17," and so on; the sixth adds no trailing comma, so the
		// string splits into six numbers.
		if(counter == 6)
		{
			ballsStr += _col.GetComponentInChildren<Text>().text; //ball name text script

			//Send drawn numbers to Game.cs
			if(totalFiveBall != null)
				totalFiveBall(ballsStr);
		}
		else
		{
			ballsStr += _col.GetComponentInChildren<Text>().text + ","; //ball name text script
			StartCoroutine("ReEnableBoxCollider");
		}
	}

	void OnTriggerExit2D(Collider2D _col)
	{
		StartCoroutine(EnableCollider(_col.GetComponent<CircleCollider2D>()));
		// No other ball can enter until ReEnableBoxCollider turns this back on; after the sixth
		// ball it is not started.
		_boxCollider.enabled = false;
	}

	IEnumerator ReEnableBoxCollider()
	{
		yield return new WaitForSeconds(1.0f);
		_boxCollider.enabled = true;
	}

}
