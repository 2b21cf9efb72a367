// Plays the engine's part: builds the Welcome and Game scenes in code, hands on what the player
// types and clicks, and stands in for the drum's physics.

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Set by the scene builders that LoadScene runs and read by Main and PlayDrum, so they point
	/// at the latest scene's objects.
	/// </summary>
	static WelcomeScript welcome;
	static Game game;
	static ColliderDetect bounce, tube;
	static Cup cup;

	public static void Main()
	{
		// Builders must be registered first: LoadScene looks the scene name up in this dictionary
		// and runs what it finds.
		SceneManager.builders["Welcome"] = BuildWelcome;
		SceneManager.builders["Game"] = BuildGame;
		SceneManager.LoadScene("Welcome");

		Console.WriteLine("How many draws to play (1 - 10)?");
		// The loop ends only once the Game scene is loaded, which runs BuildGame and so sets game;
		// StartBtn is the call here that can do it.
		while (SceneManager.GetActiveScene().name != "Game")
		{
			string line = Console.ReadLine();
			if (line == null)
				return;
			welcome.drawAmount.text = line;
			welcome.StartBtn();
			Console.WriteLine(welcome.Error.text);
		}

		while (game.drawBtn.interactable)
		{
			Console.WriteLine("Press Enter to draw.");
			if (Console.ReadLine() == null)
				return;
			game.DrawBtn();
			PlayDrum();
			MonoBehaviour.Wait(6);

			Image[] levels = game.drawLevels.transform.GetComponentsInChildren<Image>();
			// The gray level marks the current draw: gray at index 2 gives k = 3; with no gray
			// level FindIndex gives -1 and k is 0.
			int k = Array.FindIndex(levels, i => i.color.Equals(Color.gray)) + 1;
			int n = levels.Count(i => i.gameObject.activeSelf);
			Console.WriteLine("Draw " + k + " of " + n + ": " + string.Join(",", game._texts.Select(t => t.text)));
		}
	}

	// Each second the drum bounces its balls, and one leaves through the tube and the cup when the cup is open.
	static void PlayDrum()
	{
		// Taken once, so a ball counts only if it is under parent_ball when the drum starts.
		List<Collider2D> drum = new List<Collider2D>(game.parent_ball.GetComponentsInChildren<CircleCollider2D>());
		// Stops when the bounce collider is disabled or every ball has left through the cup.
		while (game.colliderToBounceBall.enabled && drum.Count > 0)
		{
			foreach (Collider2D ball in drum)
				bounce.gameObject.SendMessage("OnTriggerEnter2D", ball);
			if (cup.GetComponent<BoxCollider2D>().enabled)
			{
				// Range leaves out its upper bound, so the index is valid; the ball is removed
				// before it is sent on, so it is never bounced again.
				Collider2D ball = drum[UnityEngine.Random.Range(0, drum.Count)];
				drum.Remove(ball);
				tube.gameObject.SendMessage("OnTriggerEnter2D", ball);
				cup.gameObject.SendMessage("OnTriggerEnter2D", ball);
				cup.gameObject.SendMessage("OnTriggerExit2D", ball);
			}
			// One second of game time per pass runs any coroutine due in it before the loop checks
			// again.
			MonoBehaviour.Wait(1);
		}
	}

	/// <summary>
	/// The new object joins the scene being built, so objects made in a builder get OnEnable and
	/// Start after it returns.
	/// </summary>
	static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static void BuildWelcome()
	{
		welcome = Make<WelcomeScript>("Welcome");
		welcome.drawAmount = Make<InputField>("DrawAmount");
		welcome.Error = Make<Text>("Error");
	}

	// Wired as the Game scene's file would wire it.
	static void BuildGame()
	{
		game = Make<Game>("Game");
		game.parent_ball = new GameObject("Balls").transform;
		game.prefab = new GameObject("Ball");
		game.prefab.AddComponent<Image>();
		game.prefab.AddComponent<Rigidbody2D>();
		game.prefab.AddComponent<CircleCollider2D>();
		Make<Text>("Text").transform.SetParent(game.prefab.transform);
		game._texts = Enumerable.Range(0, 6).Select(i => Make<Text>("Number")).ToArray();
		game.drawLevels = new GameObject("DrawLevels");
		for (int i = 0; i < 10; i++)
			Make<Image>("Level").transform.SetParent(game.drawLevels.transform);
		game.drawBtn = Make<Button>("Draw");
		game.arrow = new GameObject("Arrow").transform;

		bounce = Make<ColliderDetect>("Bounce");
		bounce.hopBalls = true;
		// Starts disabled, so PlayDrum does nothing until something enables it.
		game.colliderToBounceBall = bounce.gameObject.AddComponent<BoxCollider2D>();
		game.colliderToBounceBall.enabled = false;
		tube = Make<ColliderDetect>("Tube");
		tube._tubeCol = tube.gameObject.AddComponent<EdgeCollider2D>();
		tube._tubeCol.enabled = false;

		cup = Make<Cup>("Cup");
		cup.gameObject.AddComponent<BoxCollider2D>();
		cup.pushObj = new GameObject("Scissors");
		cup.pushObj.AddComponent<Animator>();
		// This GetComponent runs before Start, since LoadScene sends Start only after the builder
		// returns.
		cup._ball = Make<NewBehaviourScript>("Drum").GetComponent<EdgeCollider2D>();
		cup._tube = tube._tubeCol;
	}
}
