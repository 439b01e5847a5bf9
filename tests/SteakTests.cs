/*
 * Runs the six steak step scenes, each built by one function in Builds that fills its controller
 * through SceneHost.Step and adds the props its scripts look up by name. Play helpers such as
 * PlayCut, Shake, Turn, Rub and Throw drive the Engine pointer to finish or fail a step. Done
 * waits, then checks a nearly full bar, three stars, Steak_LockNum and an empty error log. Tests
 * set SteakMaker and Steak_LockNum before a build, because the build wakes the controller.
 */
using System;
using UnityEngine;
using Xunit;

public class SteakTests
{
	static readonly string[] Scenes = { "4.1OnionCut", "4.2OnionFry", "4.3MeatMince", "4.4KneadMeat", "4.5ShapeMeat", "4.6MeatFry" };
	/// <summary>
	/// Same order as Scenes, so Builds[k] builds the scene that Retry on step k should ask for as
	/// Scenes[k].
	/// </summary>
	static readonly Func<MonoBehaviour>[] Builds = { Cut, Fry, Mince, Knead, Shape, Steak };

	static GameObject O(string name, GameObject parent = null, float x = 0f, float y = 0f) => SceneHost.Obj(name, parent, x, y);

	/// <summary>
	/// Returns the object it deactivates, so a field can be assigned and hidden in one expression.
	/// </summary>
	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// n objects named name plus index, all active or all inactive together; Kids("V", 4) gives V0
	/// to V3, all off.
	/// </summary>
	static GameObject[] Kids(string name, int n, GameObject parent = null, bool on = false)
	{
		GameObject[] all = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			all[i] = O(name + i, parent);
			all[i].SetActive(on);
		}
		return all;
	}

	/// <summary>
	/// The button sends message to c's object; with on false it stays disabled until the step turns
	/// it on, as with the board.
	/// </summary>
	static GameObject Tap(GameObject go, string message, MonoBehaviour c, bool on = true)
	{
		SceneHost.Button(go, message, c.gameObject).enabled = on;
		return go;
	}

	static AudioSource Sound(string name) => O(name).AddComponent<AudioSource>();

	static GameObject Find(string name) => GameObject.Find(name);

	static void Done(int lockNum)
	{
		Engine.Run(2f);
		// Waits two seconds for the result, then requires the bar width to be at least 2.16.
		Assert.True(SceneHost.Bar >= 2.16f);
		Assert.Equal(3, SceneHost.Stars);
		Assert.Equal(lockNum, SelectionObj.Steak_LockNum);
		Assert.Empty(Engine.Errors);
	}

	static OnionCutObj Cut()
	{
		// Every field is filled while the controller is inactive, so it wakes with the onion,
		// board, lines and colliders in place.
		OnionCutObj c = SceneHost.Step<OnionCutObj>(s =>
		{
			s.Onion = O("Onion");
			s.OnionPeeled = Off(O("OnionPeeled"));
			O("BackOnion", s.OnionPeeled, -1f);
			O("FrontOnion", s.OnionPeeled, 1f);
			s.ZigZagAnim = Off(O("ZigZag"));
			s.Board = O("Board");
			s.Board.AddComponent<BoxCollider>();
			s.Onion_Pieces = Off(O("Onion_Pieces"));
			s.VerticleLines = Kids("V", 4);
			s.HorizontalLines = Kids("H", 4);
			s.PutCol = O("PutCol");
			s.MainCol = O("MainCol");
		});
		Tap(c.Onion, "OnionRotate", c);
		Tap(c.Board, "BoardClick", c, false);
		O("Bowl", null, -5f, -2f);
		// The knife sits under KnifeMover1, offset by 1, with an Edge child and a collider next to
		// its drag script.
		GameObject knife = O("Knife", O("KnifeMover1"), 1f);
		O("Edge", knife);
		knife.AddComponent<BoxCollider>();
		knife.AddComponent<OnionCutDrag>();
		return c;
	}

	/// <summary>
	/// One cut: press the knife, drag it to x on the x axis, release, then allow half a second.
	/// </summary>
	static void Slice(float x)
	{
		Engine.Press(Find("Knife"));
		Engine.Drag(new Vector3(x, 0f));
		Engine.Release();
		Engine.Run(0.5f);
	}

	static void PlayCut(OnionCutObj c)
	{
		// Clicking the onion peels it, and OnionPeeled is then active.
		Engine.Click(c.Onion);
		Engine.Run(1f);
		Assert.True(c.OnionPeeled.activeSelf);
		Slice(0.5f);
		Slice(2f);
		Slice(-1.5f);
		// After three cuts the onion has turned a quarter turn and the bar reads 1.
		Engine.Run(1f);
		Assert.True(c.VerticleLines[1].activeSelf && !c.VerticleLines[2].activeSelf);
		Assert.Equal(90f, c.OnionPeeled.transform.eulerAngles.z, 1);
		Assert.Equal(1f, SceneHost.Bar, 1);
		Slice(-2f);
		Slice(0f);
		Engine.Run(1f);
		Assert.True(c.HorizontalLines[1].activeSelf && !Find("FrontOnion") && !Find("BackOnion"));
		// Two more cuts remove both onion halves and bring the bar to 1.6.
		Assert.Equal(1.6f, SceneHost.Bar, 1);
		// The board is clicked twice with waits between, which ends with the pieces under Bowl.
		Engine.Click(c.Board);
		Engine.Run(3f);
		Engine.Click(c.Board);
		Engine.Run(6f);
		Assert.Equal(Find("Bowl").transform, c.Onion_Pieces.transform.parent);
	}

	static OnionFryObj Fry()
	{
		OnionFryObj c = SceneHost.Step<OnionFryObj>(s =>
		{
			s.Pan = O("Pan");
			s.OnionsCutted = O("OnionsCutted", null, -6f);
			// Three active pieces sit beside the pan; OnionBurn is the sprite the burn test
			// compares against.
			Kids("Piece", 3, s.OnionsCutted, true);
			s.OnionBurn = new Sprite("Burnt");
		});
		Tap(O("Plate", null, -6f), "PlateComp", c);
		O("DArrow").GetComponent<SpriteRenderer>().enabled = false;
		O("Pointer");
		return c;
	}

	static void Shake(int frames)
	{
		Engine.Press(Find("Pan"));
		for (int i = 0; i < frames; i++)
		{
			// x flips between 0.5 and -0.5 every ten drags, so 1650 drags make 82 full swings and
			// ten drags more.
			Engine.Drag(new Vector3(i % 20 < 10 ? 0.5f : -0.5f, 0f));
		}
		Engine.Release();
	}

	static void PlayFry()
	{
		// Clicking the plate moves the onions into the pan within 1.5 seconds, and only then does
		// shaking start.
		Engine.Click(Find("Plate"));
		Engine.Run(1.5f);
		Assert.Equal(Find("Pan").transform, Find("OnionsCutted").transform.parent);
		Shake(1650);
	}

	static MeatMinceObj Mince()
	{
		MeatMinceObj c = SceneHost.Step<MeatMinceObj>();
		O("HandleMAchine", null, 3f).AddComponent<DragRotation>();
		O("Arrow");
		O("MinceMeat").AddComponent<Animator>().enabled = false;
		O("Meat");
		// BowlMeat starts at 0.1 scale and the mincer animator starts off; mincing later grows the
		// bowl and shrinks Meat.
		O("BowlMeat").transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		return c;
	}

	static void Turn(int frames, float step)
	{
		Vector3 at = Find("HandleMAchine").transform.position;
		Engine.Press(Find("HandleMAchine"));
		for (int i = 1; i <= frames; i++)
		{
			// Drags along a unit circle about the handle, step * i degrees per frame; a negative
			// step turns clockwise (y up), so 600 drags at -15 make 25 clockwise turns.
			Engine.Drag(at + new Vector3(MathF.Cos(step * i * Mathf.Deg2Rad), MathF.Sin(step * i * Mathf.Deg2Rad)));
		}
		Engine.Release();
		Engine.Run(2f);
	}

	static KneadMeatObj Knead()
	{
		KneadMeatObj c = SceneHost.Step<KneadMeatObj>(s =>
		{
			s.OnionsCutted = O("OnionsCutted", null, -6f);
			Kids("Piece", 3, s.OnionsCutted, true);
			s.MainBowl = O("MainBowl");
			s.MeatHand = O("MeatHand", null, 0f, 5f);
			s.CloseHand = new Sprite("Close");
			s.OpenHand = new Sprite("Open");
		});
		Tap(O("Plate", null, -6f), "PlateComp", c);
		// The hint renderer starts off; clicking the plate turns it on.
		O("IngriHand").AddComponent<MeshRenderer>().enabled = false;
		Sound("SpoonMix");
		return c;
	}

	static void Rub(KneadMeatObj c, int frames)
	{
		Engine.Press(c.MeatHand);
		for (int i = 0; i < frames; i++)
		{
			// The hand swings between x 0.4 and -0.4 every ten drags at a fixed height of -1.4.
			Engine.Drag(new Vector3(i % 20 < 10 ? 0.4f : -0.4f, -1.4f));
		}
		Engine.Release();
	}

	static ShapeMeatObj Shape()
	{
		ShapeMeatObj c = SceneHost.Step<ShapeMeatObj>(s =>
		{
			s.TrialHand = O("TrialHand", null, -3f, -3f);
			// Both hands start hidden, and the meat ball starts under HandR.
			s.HandR = Off(O("HandR", null, 2.91f, 0.3f));
			s.HandL = Off(O("HandL", null, -2.6f, 0.37f));
			s.MeatBall = O("MeatBall", s.HandR);
		});
		Tap(c.HandR, "HandRWork", c);
		Tap(c.HandL, "HandLWork", c);
		O("TextInd").AddComponent<MeshRenderer>().enabled = false;
		return c;
	}

	static void Throw(ShapeMeatObj c, int n)
	{
		for (int i = 0; i < n; i++)
		{
			// Even clicks go to HandR and odd clicks to HandL, with 0.65 seconds between them, so
			// 12 throws are six from each hand.
			Engine.Click(i % 2 == 0 ? c.HandR : c.HandL);
			Engine.Run(0.65f);
		}
	}

	static SteakMakingObj Steak()
	{
		SteakMakingObj c = SceneHost.Step<SteakMakingObj>();
		// Pan and EggPan buttons start disabled, and EggPan also starts at scale zero.
		GameObject pan = Tap(O("Pan", null, 0f, -1.67f), "PanFliping_Click", c, false);
		Tap(O("EggPan", null, 0f, 0.54f), "Egg_Click", c, false).transform.localScale = Vector3.zero;
		O("BowlEgg2");
		GameObject bowl = O("EggBowl", null, 4f);
		// Only the first of the two eggs in the bowl starts visible.
		Kids("Egg", 2, bowl)[0].SetActive(true);
		bowl.AddComponent<OmeleteFillDrag>();
		O("HandAnim");
		O("UnlockRecepi");
		O("ServeRecepi");
		return c;
	}

	static void PlaySteak()
	{
		// Dragging the bowl onto the pan brings the bar to 1; clicking the pan brings it to 1.6;
		// clicking EggPan finishes the step.
		Engine.Press(Find("EggBowl"));
		Engine.Drag(Find("Pan").transform.position);
		Engine.Release();
		Engine.Run(2.5f);
		Assert.Equal(1f, SceneHost.Bar, 1);
		Engine.Click(Find("Pan"));
		Engine.Run(4.5f);
		Assert.Equal(1.6f, SceneHost.Bar, 1);
		Engine.Click(Find("EggPan"));
		Engine.Run(2.5f);
		// Done is given the current lock number, because the last step leaves it as it is.
		Done(SelectionObj.Steak_LockNum);
		Engine.Click(SceneHost.Next);
		Engine.Run(4f);
	}

	[Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(5)]
	public void EveryStepPausesRetriesAndGoesBackAndOnlyMakerModeRunsTheNeedleToAGrade(int k)
	{
		// Free mode first: two seconds leave the needle at 0, and Back asks for the steak level
		// select.
		SelectionObj.SteakMaker = false;
		SelectionObj.Steak_LockNum = 0;
		Builds[k]();
		SceneHost.Back.SetActive(true);
		Engine.Run(2f);
		Assert.Equal(0f, Find("Needle").transform.eulerAngles.z);
		Engine.Click(SceneHost.Back);
		Assert.Equal("4.0SteakLevelSelec", Engine.LevelAsked);

		// The same step in maker mode: a pause holds the needle and sets timeScale to 0, and 60
		// seconds after Resume end in Retry with no stars and lock 0.
		SelectionObj.SteakMaker = true;
		Builds[k]();
		Engine.Run(1f);
		Engine.Click(SceneHost.Pause);
		float z = Find("Needle").transform.eulerAngles.z;
		Engine.Run(2f);
		Assert.Equal(z, Find("Needle").transform.eulerAngles.z);
		Assert.Equal(0f, Time.timeScale);
		Engine.Click(Find("Resume"));
		Engine.Run(60f);
		Assert.True(SceneHost.Retry.activeSelf);
		// The held patty drops before the needle's end.
		if (k != 4)
		{
			Assert.Equal(0f, Mathf.DeltaAngle(0f, Find("Needle").transform.eulerAngles.z), 1);
		}
		Assert.Equal(0, SceneHost.Stars);
		Assert.Equal(0, SelectionObj.Steak_LockNum);
		Assert.Empty(Engine.Errors);
		Engine.Click(SceneHost.Retry);
		Assert.Equal(Scenes[k], Engine.LevelAsked);
	}

	[Theory, InlineData(1), InlineData(2), InlineData(3), InlineData(4)]
	public void RestartWhilePausedMidShareStartsTheStepWithAnEmptyBar(int k)
	{
		SelectionObj.SteakMaker = true;
		SelectionObj.Steak_LockNum = k;
		Builds[k]();
		Engine.Run(2f);
		// The fry and knead steps need the plate clicked before the pan or hand can be used.
		if (k == 1 || k == 3)
		{
			Engine.Click(Find("Plate"));
			Engine.Run(1.5f);
		}
		GameObject held = new[] { null, Find("Pan"), Find("HandleMAchine"), Find("MeatHand"), Find("HandR") }[k];
		// Held down while pausing: the pan shaken, the handle turned, the hand kneading, or HandR's throw.
		Engine.Press(held);
		// Four drags at -0.3 radian steps on a unit circle about the held object; for HandR the
		// loop is skipped and the hand is only pressed.
		for (int i = 1; i <= 4 && k < 4; i++)
		{
			Engine.Drag(held.transform.position + new Vector3(MathF.Cos(-0.3f * i), MathF.Sin(-0.3f * i)));
		}
		SceneHost.RestartFromPause();
		Builds[k]();
		Engine.Run(10f);
		// Ten seconds after the rebuild the bar is still empty and the lock number is unchanged.
		Assert.Equal(0f, SceneHost.Bar);
		Assert.Equal(k, SelectionObj.Steak_LockNum);
	}

	[Fact]
	public void OnionCutsTurnTheOnionAndTheBoardTipsThePiecesIntoTheBowl()
	{
		SelectionObj.SteakMaker = true;
		SelectionObj.Steak_LockNum = 0;
		PlayCut(Cut());
		Done(1);
	}

	[Fact]
	public void ShakenOnionsFryAndOnionsLeftStillBurn()
	{
		SelectionObj.SteakMaker = true;
		SelectionObj.Steak_LockNum = 1;
		Fry();
		PlayFry();
		Done(2);
		// After the step is done, 30 more shakes move neither the pan nor the pointer.
		float x = Find("Pan").transform.localPosition.x;
		Shake(30);
		Engine.Run(2f);
		Assert.Equal(x, Find("Pan").transform.localPosition.x);
		Assert.Equal(0f, Find("Pointer").transform.localPosition.x);

		SelectionObj.Steak_LockNum = 1;
		OnionFryObj c = Fry();
		Engine.Click(Find("Plate"));
		Engine.Run(1.5f);
		// Only 60 shakes, then 8 seconds, leave Piece2 burnt, no stars and the lock still at 1.
		Shake(60);
		Engine.Run(8f);
		Assert.Same(c.OnionBurn, Find("Piece2").GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0, SceneHost.Stars);
		Assert.Equal(1, SelectionObj.Steak_LockNum);
	}

	[Fact]
	public void TurningTheMincerClockwiseMincesTheMeatAndBackwardsDoesNothing()
	{
		SelectionObj.SteakMaker = true;
		SelectionObj.Steak_LockNum = 2;
		Mince();
		// Turning counterclockwise two and a half times fills nothing and leaves Meat at full
		// scale.
		Turn(60, 15f);
		Assert.Equal(0f, SceneHost.Bar);
		Assert.Equal(1f, Find("Meat").transform.localScale.x);
		Turn(600, -15f);
		Assert.True(Find("Meat").transform.localScale.x < 0.5f);
		Assert.True(Find("BowlMeat").transform.localScale.x > 0.5f);
		Done(3);
	}

	[Fact]
	public void KneadingTheMeatFillsTheBarOnlyWhileTheHandMoves()
	{
		SelectionObj.SteakMaker = true;
		SelectionObj.Steak_LockNum = 3;
		KneadMeatObj c = Knead();
		Engine.Click(Find("Plate"));
		Engine.Run(1.5f);
		Assert.Equal(c.MainBowl.transform, c.OnionsCutted.transform.parent);
		Assert.True(Find("IngriHand").GetComponent<MeshRenderer>().enabled);
		// After 60 drags the hand shows the open sprite, and the bar then holds still for a second
		// with the pointer up.
		Rub(c, 60);
		Assert.Same(c.OpenHand, c.MeatHand.GetComponent<SpriteRenderer>().sprite);
		float bar = SceneHost.Bar;
		Engine.Run(1f);
		Assert.Equal(bar, SceneHost.Bar);
		// 240 more drags finish the step, and the SpoonMix sound has stopped.
		Rub(c, 240);
		Assert.False(Find("SpoonMix").GetComponent<AudioSource>().isPlaying);
		Done(4);
	}

	[Fact]
	public void ThePattyFillsTheBarOnlyInFlightAndDropsWhenHeldTooLong()
	{
		SelectionObj.SteakMaker = true;
		SelectionObj.Steak_LockNum = 4;
		ShapeMeatObj c = Shape();
		Engine.Run(2f);
		// One throw moves the ball to HandL, and the bar does not rise while the ball is held
		// there.
		Throw(c, 1);
		float bar = SceneHost.Bar;
		Assert.Equal(c.HandL.transform, c.MeatBall.transform.parent);
		Engine.Run(1f);
		Assert.Equal(bar, SceneHost.Bar);
		Throw(c, 11);
		Done(5);

		SelectionObj.Steak_LockNum = 4;
		c = Shape();
		Engine.Run(2f);
		Throw(c, 1);
		// After one throw the ball is held for 6 seconds; it falls below y -3, Retry appears and
		// the lock number stays at 4.
		Engine.Run(6f);
		Assert.True(c.MeatBall.transform.position.y < -3f);
		Assert.True(SceneHost.Retry.activeSelf);
		Assert.Equal(4, SelectionObj.Steak_LockNum);
	}

	[Fact]
	public void TheSteakIsServedOnceAndFreeModeGoesBackToTheLevels()
	{
		SelectionObj.SteakMaker = true;
		// The first maker serve asks for the restaurant, sets Steak_Serve, and sets both
		// Pizza_UnLock and AllServed to 1.
		Steak();
		PlaySteak();
		Assert.Equal("2.1Resturant", Engine.LevelAsked);
		Assert.True(SteakMakingObj.Steak_Serve);
		Assert.Equal(1, PlayerPrefs.GetInt("Pizza_UnLock"));
		Assert.Equal(1, PlayerPrefs.GetInt("AllServed"));

		Steak();
		// Pizza_UnLock is set after the scene is built and before play; serving then leaves
		// AllServed at 0.
		PlayerPrefs.SetInt("Pizza_UnLock", 1);
		PlaySteak();
		Assert.Equal(0, PlayerPrefs.GetInt("AllServed"));

		// In free mode, Next after the last step asks for the steak level select instead of the
		// restaurant.
		SelectionObj.SteakMaker = false;
		Steak();
		PlaySteak();
		Assert.Equal("4.0SteakLevelSelec", Engine.LevelAsked);
	}

	[Fact]
	public void AMakerSteakFromLockZeroOpensEachStepAndEndsServedInTheRestaurant()
	{
		SelectionObj.SteakMaker = true;
		SelectionObj.Steak_LockNum = 0;
		Action[] plays =
		{
			() => PlayCut(Cut()),
			() => { Fry(); PlayFry(); },
			() => { Mince(); Turn(600, -15f); },
			() => { KneadMeatObj c = Knead(); Engine.Click(Find("Plate")); Engine.Run(1.5f); Rub(c, 300); },
			() => { ShapeMeatObj c = Shape(); Engine.Run(2f); Throw(c, 12); },
			() => { Steak(); PlaySteak(); },
		};
		for (int k = 0; k < 6; k++)
		{
			OmeletteTests.Select(typeof(SteakSelectionObj), Scenes, k);
			plays[k]();
			// The last step's play already calls Done itself, so Done is called here only for the
			// first five steps.
			if (k < 5)
			{
				Done(k + 1);
			}
		}
		Assert.Equal("2.1Resturant", Engine.LevelAsked);

		// In the restaurant, clicking the door and waiting 6.5 seconds shows the second food on
		// the dish, hides the first and shows the hand hint.
		ResturantObj r = SceneHost.Restaurant();
		Engine.Run(0.5f);
		Engine.Click(r.Door);
		Engine.Run(6.5f);
		Assert.True(r.Dish.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(r.Dish.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Find("HandAnim").GetComponent<SpriteRenderer>().enabled);
		Assert.Empty(Engine.Errors);
	}
}
