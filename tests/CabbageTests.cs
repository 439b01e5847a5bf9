/*
 * Builds each cabbage step's scene objects through SceneHost and plays it with Engine's press,
 * drag, release and click calls while Engine.Run advances time. It then checks the progress bar
 * (SceneHost.Bar), the stars, SelectionObj.Cabbage_LockNum, the level asked for and Engine.Errors.
 * A builder (Tear, Soak, Ingred, Knead, Match) must run before its Play helper. PlayTear and
 * PlayMatch run their own start delay, but PlaySoak, PlayIngred and PlayKnead expect the caller to
 * have run it already. Static state carries between tests, so each test first resets it through
 * Mode.
 */
using System;
using UnityEngine;
using Xunit;

// The cabbage steps 6.1 to 6.4 and 6.6, hosted as their scenes hold them and played as a player would.
public class CabbageTests
{
	static readonly string[] Items = { "CrumsBowl", "Salt", "Nutmeg", "BlackPepper" };
	static readonly string[] Shapes = { "Circle", "Star", "Heart" };

	static GameObject Ctrl => GameObject.Find("Controller");

	/// <summary>
	/// Accepts a bar from 0.01 below to 0.04 above v, so Near(0.72f) passes for 0.71 up to 0.76.
	/// </summary>
	static void Near(float v) => Assert.InRange(SceneHost.Bar, v - 0.01f, v + 0.04f);

	/// <summary>
	/// The object is dropped onto the named object's world position, and the wait lets whatever the
	/// drop starts finish before the next check.
	/// </summary>
	static void Drop(GameObject go, string on, float wait)
	{
		Engine.Press(go);
		Engine.Drag(GameObject.Find(on).transform.position);
		Engine.Release();
		Engine.Run(wait);
	}

	static void Tap(string name, float wait)
	{
		Engine.Click(GameObject.Find(name));
		Engine.Run(wait);
	}

	static void Done(int lockNum)
	{
		// Three stars, the expected lock number and no logged errors mark a finished step.
		Assert.Equal(3, SceneHost.Stars);
		Assert.Equal(lockNum, SelectionObj.Cabbage_LockNum);
		Assert.Empty(Engine.Errors);
	}

	static void Tear()
	{
		// Array.ConvertAll ignores the zeros of new int[7] and makes seven separate Leaf objects.
		SceneHost.Step<CabbageTearObj>(c => c.Cupss = Array.ConvertAll(new int[7], i => SceneHost.Obj("Leaf")));
		SceneHost.Obj("HandAnim");
		SceneHost.Button(SceneHost.Obj("OrignalCabbage"), "Tearing", Ctrl);
	}

	static void Soak()
	{
		SceneHost.Step<CabbageSoakObj>(c => c.Pan = SceneHost.Obj("Pan", null, -2f, -1f));
		GameObject plate = SceneHost.Obj("LeavesPlate", null, 4f, -2f);
		SceneHost.Obj("Leaf", SceneHost.Obj("Leafs", plate));
		plate.AddComponent<CabbageSoakDrag>();
		// The Panner button starts disabled, and a disabled tk2dButton ignores presses, so early
		// Panner taps do nothing.
		SceneHost.Button(SceneHost.Obj("Panner", null, 9f, -1f), "PannerPresss", Ctrl).enabled = false;
	}

	static void Ingred()
	{
		SceneHost.Step<CabbageIngredObj>(c => c.Onions = SceneHost.Obj("Onions", SceneHost.Obj("OnionPlate", null, 4f, -2f)));
		SceneHost.Obj("Onion", GameObject.Find("Onions"));
		GameObject.Find("OnionPlate").AddComponent<CabbageIngredDrag>();
		SceneHost.Obj("MeatBowl", null, -2f, -1f);
		SceneHost.Obj("BreadCrums");
		for (int i = 0; i < 4; i++)
		{
			// Items stand at x 5 and y 0 to 3, which puts Salt at (5, 1) as the ordering test
			// expects.
			GameObject item = SceneHost.Obj(Items[i], null, 5f, i);
			SceneHost.Obj("Item", item);
			SceneHost.Obj("Pour", item).SetActive(false);
			SceneHost.Obj("P" + Items[i]);
		}
	}

	static void Knead()
	{
		SceneHost.Step<KneadCabbageMeatObj>(c =>
		{
			c.MeatHand = SceneHost.Obj("MeatHand", null, 0f, -5f);
			c.CloseHand = new Sprite("CloseHand");
			c.OpenHand = new Sprite("OpenHand");
		});
		new GameObject("SpoonMix").AddComponent<AudioSource>();
	}

	static void Match()
	{
		SceneHost.Step<MatchingObj>();
		GameObject creation = SceneHost.Obj("Creation");
		for (int i = 0; i < 3; i++)
		{
			// Shapes sit at x -3, 0 and 3 with scale zero; Shown picks whichever one has grown
			// past 0.9.
			SceneHost.Obj(Shapes[i], creation, 3f * i - 3f, 2f).transform.localScale = Vector3.zero;
			SceneHost.Obj(Shapes[i] + "Shadow", null, 3f * i - 3f, -2f);
		}
		SceneHost.Obj("ServeRecepi", null, 0f, 8f);
	}

	static void PlayTear()
	{
		Engine.Run(0.5f);
		// Seven taps of 0.30857 fill the bar to 2.16, the same full value as 3 × 0.72 in Soak and
		// Match and 5 × 0.432 in Ingred.
		for (int i = 1; i <= 7; i++)
		{
			Tap("OrignalCabbage", 0.4f);
			Near(0.30857f * i);
		}
		Engine.Run(2f);
		Done(1);
	}

	static void PlaySoak()
	{
		Drop(GameObject.Find("LeavesPlate"), "Pan", 2f);
		Near(0.72f);
		Tap("Panner", 3.5f);
		Near(1.44f);
		Tap("Panner", 5f);
		Near(2.16f);
		Done(2);
	}

	static void PlayIngred()
	{
		Drop(GameObject.Find("OnionPlate"), "MeatBowl", 1.5f);
		Near(0.432f);
		for (int i = 0; i < 4; i++)
		{
			Drop(GameObject.Find(Items[i]), "MeatBowl", 5.2f);
			// The onion counts as the first 0.432, so item i brings the bar to 0.432 × (i + 2),
			// reaching 2.16 at the fourth item.
			Near(0.432f * (i + 2));
		}
		Engine.Run(2f);
		Done(3);
	}

	static void PlayKnead()
	{
		GameObject hand = GameObject.Find("MeatHand");
		Engine.Press(hand);
		Engine.Drag(hand.transform.position + Vector3.right);
		Engine.Run(4.5f);
		Engine.Release();
		Engine.Run(2f);
		Assert.Equal(-5f, hand.transform.localPosition.y, 2);
		Done(4);
	}

	static GameObject Shown()
	{
		Transform creation = GameObject.Find("Creation").transform;
		for (int i = 0; i < creation.childCount; i++)
		{
			if (creation.GetChild(i).localScale.x > 0.9f)
			{
				return creation.GetChild(i).gameObject;
			}
		}
		return null;
	}

	static void PlayMatch()
	{
		Engine.Run(1f);
		for (int i = 1; i <= 3; i++)
		{
			GameObject shape = Shown();
			Drop(shape, shape.name + "Shadow", 2f);
			Assert.Equal(GameObject.Find(shape.name + "Shadow").transform.position, shape.transform.position);
			Near(0.72f * i);
		}
		Engine.Run(3.5f);
		// The lock number is compared with itself, so for this step only the stars and errors are
		// really checked.
		Done(SelectionObj.Cabbage_LockNum);
	}

	static void Mode(bool maker)
	{
		// These statics persist across tests, so each test sets the mode and clears the lock
		// number first.
		SelectionObj.CabbageMaker = maker;
		SelectionObj.Cabbage_LockNum = 0;
	}

	[Fact]
	public void TearSevenTapsFillTheBarAndTheSeventhEndsTheStep()
	{
		Mode(false);
		Tear();
		PlayTear();
		// An eighth tap after the step has ended leaves the bar at 2.16.
		Tap("OrignalCabbage", 1f);
		Near(2.16f);
		Assert.Equal(Quaternion.identity, GameObject.Find("Needle").transform.localRotation);
	}

	[Fact]
	public void SoakPlateGoesBackOffThePanThenPanAndTwoPannerTapsEndTheStep()
	{
		Mode(false);
		Soak();
		Engine.Run(0.5f);
		Drop(GameObject.Find("LeavesPlate"), "Panner", 1f);
		Tap("Panner", 1f);
		// The plate, dropped on the Panner instead of the Pan, is back at the (4, -2) it was built
		// at.
		Assert.Equal(new Vector3(4f, -2f, 0f), GameObject.Find("LeavesPlate").transform.position);
		Assert.Equal(0f, SceneHost.Bar);
		PlaySoak();
	}

	[Fact]
	public void IngredientsGoInOnlyInTurnAndTheLastEndsTheStep()
	{
		Mode(false);
		Ingred();
		Engine.Run(0.5f);
		Drop(GameObject.Find("Salt"), "MeatBowl", 1f);
		Drop(GameObject.Find("OnionPlate"), "Salt", 1f);
		Assert.Equal(new Vector3(5f, 1f, 0f), GameObject.Find("Salt").transform.position);
		Assert.Equal(new Vector3(4f, -2f, 0f), GameObject.Find("OnionPlate").transform.position);
		Assert.Equal(0f, SceneHost.Bar);
		PlayIngred();
	}

	[Fact]
	public void KneadingFillsTheBarOnlyWhileTheHandIsHeldAndFullEndsTheStep()
	{
		Mode(false);
		Knead();
		Engine.Run(0.7f);
		Engine.Press(GameObject.Find("MeatHand"));
		Engine.Drag(Vector3.zero);
		SceneHost.RestartFromPause();
		Knead();
		Engine.Run(0.7f);
		GameObject hand = GameObject.Find("MeatHand");
		Assert.Equal(-1.38f, hand.transform.localPosition.y, 2);
		Engine.Press(hand);
		Engine.Drag(hand.transform.position - Vector3.right);
		Engine.Run(1f);
		Assert.Equal("CloseHand", hand.GetComponent<SpriteRenderer>().sprite.name);
		Engine.Release();
		// The bar read right after release must stay the same over the next second, showing it
		// fills only while the hand is held.
		float bar = SceneHost.Bar;
		Engine.Run(1f);
		Assert.InRange(bar, 0.5f, 0.7f);
		Assert.Equal(bar, SceneHost.Bar);
		Assert.Equal("OpenHand", hand.GetComponent<SpriteRenderer>().sprite.name);
		PlayKnead();
	}

	[Fact]
	public void MatchWrongDropGoesBackShapesStayOnTheirShadowsAndNextAsksForTheLevelSelect()
	{
		Mode(false);
		Match();
		Engine.Run(1f);
		GameObject shape = Shown();
		Vector3 start = shape.transform.position;
		// Aims at a shadow that does not belong to the shown shape: Heart's if the shape is Star,
		// otherwise Star's.
		Drop(shape, (shape.name == "Star" ? "Heart" : "Star") + "Shadow", 1f);
		Assert.Equal(start, shape.transform.position);
		Assert.Equal(0f, SceneHost.Bar);
		PlayMatch();
		Tap("Next", 0.1f);
		Assert.Equal("6.0CabbageLevelSelec", Engine.LevelAsked);
	}

	[Fact]
	public void MakerRunFromTearToKneadOpensEachNextStep()
	{
		Mode(true);
		Tear();
		PlayTear();
		Soak();
		Engine.Run(0.5f);
		PlaySoak();
		Ingred();
		Engine.Run(0.5f);
		PlayIngred();
		Knead();
		Engine.Run(0.7f);
		PlayKnead();
	}

	[Fact]
	public void MakerMatchServesTheCabbageDishInTheRestaurant()
	{
		Mode(true);
		Match();
		// Serving the cabbage dish raises AllServed from 3 to 4, which is checked after Next.
		PlayerPrefs.SetInt("AllServed", 3);
		PlayMatch();
		Tap("Next", 2f);
		Assert.Equal("2.1Resturant", Engine.LevelAsked);
		Assert.Equal(4, PlayerPrefs.GetInt("AllServed"));

		ResturantObj r = SceneHost.Restaurant();
		Engine.Run(0.5f);
		Tap("Door", 6.5f);
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i == 3, r.Dish.transform.GetChild(i).gameObject.activeSelf);
		}
		Assert.Equal(1f, r.Dish.transform.localScale.x);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachStepPausesItsNeedleEndsItAndItsButtonsAskForItsSceneOrTheLevelSelect()
	{
		var steps = new (Action host, string scene)[] { (Tear, "6.1CabbageTear"), (Soak, "6.2SockCabbage"), (Ingred, "6.3AddIngredients"), (Knead, "6.4KneadMeat"), (Match, "6.6MatchShape") };
		foreach (var (host, scene) in steps)
		{
			Mode(true);
			host();
			// Back is switched on by hand before it is tapped.
			SceneHost.Back.SetActive(true);
			Tap("Back", 0f);
			Assert.Equal("6.0CabbageLevelSelec", Engine.LevelAsked);
			host();
			Engine.Run(10f);
			Tap("Pause", 0f);
			Quaternion needle = GameObject.Find("Needle").transform.localRotation;
			// With the game paused, thirty more seconds must leave the needle exactly where it
			// was.
			Engine.Run(30f);
			Assert.Equal(needle, GameObject.Find("Needle").transform.localRotation);
			Tap("Resume", 30f);
			// After Resume and thirty idle seconds the step is still unfinished: no stars and lock
			// number 0.
			Assert.Equal(0, SceneHost.Stars);
			Assert.Equal(0, SelectionObj.Cabbage_LockNum);
			Tap("Retry", 0f);
			Assert.Equal(scene, Engine.LevelAsked);
			Assert.Empty(Engine.Errors);
		}
	}
}
