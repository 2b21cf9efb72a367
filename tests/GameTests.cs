/*
 * Drives the game scripts by sending engine messages to them by name, then checks their fields;
 * the last test runs Program.Main with the console redirected and reads what it prints.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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

		// Four points give five edge points; point 0 is (0, 2) on radius 2, point 1 has x = 2, and
		// point 4 shares point 0's y.
		Assert.Equal(5, edge.pointCount);
		Assert.Equal(0, edge.points[0].x, 4);
		Assert.Equal(2, edge.points[0].y, 4);
		Assert.Equal(2, edge.points[1].x, 4);
		Assert.Equal(edge.points[0].y, edge.points[4].y, 4);

		drum.Radius = 3;
		// Update alone must pick up a new radius or point count.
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

		// Without hopBalls the same message zeroes the vertical velocity and turns the disabled
		// edge on.
		ColliderDetect tube = new GameObject("Tube").AddComponent<ColliderDetect>();
		tube._tubeCol = tube.gameObject.AddComponent<EdgeCollider2D>();
		tube._tubeCol.enabled = false;
		tube.gameObject.SendMessage("OnTriggerEnter2D", collider);
		Assert.Equal(0, body.velocity.y);
		Assert.True(tube._tubeCol.enabled);
	}

	[Fact]
	public void PlayerIsToldOffThenPlaysTwoDrawsAndTheGameEnds()
	{
		// Three rejected answers, then 2, then three Enters, of which only two should be read.
		StringReader input = new StringReader("\nword\n11\n2\n\n\n\n");
		StringWriter output = new StringWriter();
		System.Console.SetIn(input);
		System.Console.SetOut(output);
		Program.Main();

		// Trimming the carriage return lets the check pass with either line ending.
		string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		Assert.Contains("Please Enter Number", lines);
		Assert.Equal(2, lines.Count(l => l == "Please Enter Number 1 - 10"));
		Match[] draws = lines.Select(l => Regex.Match(l, "^Draw (\\d+ of \\d+): (.*)$")).Where(m => m.Success).ToArray();
		Assert.Equal(new[] { "1 of 2", "2 of 2" }, draws.Select(m => m.Groups[1].Value));
		foreach (Match draw in draws)
		{
			int[] numbers = draw.Groups[2].Value.Split(',').Select(int.Parse).ToArray();
			// Each draw shows six distinct numbers from 1 to 20.
			Assert.Equal(6, numbers.Distinct().Count());
			Assert.All(numbers, x => Assert.InRange(x, 1, 20));
		}
		// The third Enter is left unread: the game ended by itself.
		Assert.Equal("", input.ReadLine());
	}
}
