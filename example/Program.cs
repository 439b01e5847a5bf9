/*
 * Builds the main menu, runs three seconds of frames, clicks Play and prints the level it asked
 * for. It then builds the bottle-opening step with an opener button and three covers that carry
 * Rigidbody2D. Finally it taps the opener three times, two seconds apart, and prints the bar
 * width, stars and lock count.
 */
using System;
using UnityEngine;

// The start: plays the host's part for the main menu and one omelette step, and prints what a player sees.
public static class Program
{
	public static void Main()
	{
		SceneHost.Menu();
		Engine.Run(3f);
		Engine.Click(GameObject.Find("Play"));
		Console.WriteLine("Play asks for level " + Engine.LevelAsked);

		SelectionObj.CheeseMaker = true;
		SelectionObj.Cheese_LockNum = 2;
		GameObject opener = null;
		SceneHost.Step<BottelOpenObj>(step =>
		{
			step.Opener = opener = SceneHost.Obj("Opener", null, 2.24f, 0f);
			SceneHost.Button(opener, "OpenerClick", step.gameObject);
			step.Covers = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// The covers sit at x 2.24, 0 and -2.24, one unit up.
				step.Covers[i] = SceneHost.Obj("Cover" + i, null, 2.24f * (1 - i), 1f);
				step.Covers[i].AddComponent<Rigidbody2D>();
			}
		});
		new GameObject("BottelOpen").AddComponent<AudioSource>();
		Engine.Run(1f);
		for (int tap = 1; tap <= 3; tap++)
		{
			Engine.Click(opener);
			Engine.Run(2f);
		}
		Engine.Run(2f);
		Console.WriteLine("Bar width " + SceneHost.Bar.ToString("F2"));
		Console.WriteLine("Stars shown " + SceneHost.Stars);
		Console.WriteLine("Cheese_LockNum " + SelectionObj.Cheese_LockNum);
	}
}
