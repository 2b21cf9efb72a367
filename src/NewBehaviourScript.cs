/*
 * Builds a circular EdgeCollider2D with NumPoints segments at Radius. Because it also runs in edit
 * mode, it rebuilds whenever either value differs.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(EdgeCollider2D))]
public class NewBehaviourScript : MonoBehaviour {

	private EdgeCollider2D EdgeCollider;
	private float CurrentRadius;
	public float Radius = 1.0f;
	public int NumPoints = 32;

	// Use this for initialization
	void Start () 
	{
		CreateCircle();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (NumPoints != EdgeCollider.pointCount || CurrentRadius != Radius)
		{
			CreateCircle();
		}
	}

	void CreateCircle() 
	{
		// The extra point at angle 2π repeats the first, closing the circle; NumPoints 32 gives 33
		// points.
		Vector2[] points = new Vector2[NumPoints + 1];
		EdgeCollider = GetComponent<EdgeCollider2D>();

		for (int i = 0; i <= NumPoints; ++ i)
		{
			float angle = Mathf.PI * 2.0f / NumPoints * i;
			points[i] = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * Radius;
		}

		EdgeCollider.points = points;
		CurrentRadius = Radius;
	}
}
