using UnityEngine;

//collider for ball tube

public class ColliderDetect : MonoBehaviour {

	public bool hopBalls = false;
	public EdgeCollider2D _tubeCol;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// With hopBalls set, a ball entering is kicked upward. Otherwise it is stopped and the tube
	/// edge is enabled.
	/// </summary>
	void OnTriggerEnter2D(Collider2D _col)
	{
		if(hopBalls)
			_col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1) * 35000);
		else
		{
			_col.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			_tubeCol.enabled = true;
		}
	}
}
