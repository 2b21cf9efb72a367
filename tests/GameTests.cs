using UnityEngine;
using Xunit;

public class GameTests {

	[Fact]
	public void DrumEdgeIsAClosedCircleRebuiltWhenChanged()
	{
		NewBehaviourScript drum = new GameObject("Drum").AddComponent<NewBehaviourScript>();
		drum.Radius = 2;
		drum.NumPoints = 4;
		drum.gameObject.SendMessage("Start");
		EdgeCollider2D edge = drum.GetComponent<EdgeCollider2D>();

		Assert.Equal(5, edge.pointCount);
		Assert.Equal(0, edge.points[0].x, 4);
		Assert.Equal(2, edge.points[0].y, 4);
		Assert.Equal(2, edge.points[1].x, 4);
		Assert.Equal(edge.points[0].y, edge.points[4].y, 4);

		drum.Radius = 3;
		drum.gameObject.SendMessage("Update");
		Assert.Equal(3, edge.points[0].y, 4);
		drum.NumPoints = 8;
		drum.gameObject.SendMessage("Update");
		Assert.Equal(9, edge.pointCount);
	}

	[Fact]
	public void TubeKicksBallsUpWhenHoppingElseStopsThemAndClosesTheEdge()
	{
		GameObject ball = new GameObject("Ball");
		Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
		Collider2D collider = ball.AddComponent<CircleCollider2D>();

		ColliderDetect bounce = new GameObject("Bounce").AddComponent<ColliderDetect>();
		bounce.hopBalls = true;
		bounce.gameObject.SendMessage("OnTriggerEnter2D", collider);
		Assert.True(body.velocity.y > 0);

		ColliderDetect tube = new GameObject("Tube").AddComponent<ColliderDetect>();
		tube._tubeCol = tube.gameObject.AddComponent<EdgeCollider2D>();
		tube._tubeCol.enabled = false;
		tube.gameObject.SendMessage("OnTriggerEnter2D", collider);
		Assert.Equal(0, body.velocity.y);
		Assert.True(tube._tubeCol.enabled);
	}
}
