/*
 * Drives the six pizza step scenes through the SceneHost builders and the Engine input calls, then
 * checks the fill bar, the stars, Pizza_LockNum and the level each button asks for. A test usually
 * calls Begin, which sets the maker flag and lock number and then builds step k's scene with Host.
 * Play then performs that step's gestures and waits for the result panel. Drop and Rub turn
 * presses and drags into the two gestures the step scripts respond to, and Done checks the
 * finished state.
 */
using System;
using UnityEngine;
using Xunit;

// The pizza steps 5.1 to 5.6, played as a player would, and a whole maker-mode pizza served.
public class PizzaTests
{
	/// <summary>
	/// Level names in step order, so index k names the scene that Host(k) builds and that Retry on
	/// that step should ask for.
	/// </summary>
	static readonly string[] Scenes = { "5.1KneadDough", "5.2RollDough", "5.3PizzaSauce", "5.4PizzaCheese", "5.5PizzaToppings", "5.6PizzaBake" };

	static GameObject F(string name) => GameObject.Find(name);

	static Vector3 At(string name) => F(name).transform.position;

	/// <summary>
	/// Press, drag to the target point and release, then run 0.3 seconds so the drop's reaction
	/// settles before the next input.
	/// </summary>
	static void Drop(GameObject go, Vector3 to)
	{
		Engine.Press(go);
		Engine.Drag(to);
		Engine.Release();
		Engine.Run(0.3f);
	}

	// Presses the object and moves the pointer back and forth about a point.
	static void Rub(GameObject go, Vector3 about, float seconds)
	{
		Engine.Press(go);
		// seconds * 60 drag calls, so 5 seconds gives 300; the sine of i * 0.3 swings x between -1
		// and +1 about the point, so the drag keeps reversing direction.
		for (int i = 0; i < seconds * 60; i++)
		{
			Engine.Drag(about + new Vector3((float)Math.Sin(i * 0.3), 0f, 0f));
		}
		Engine.Release();
	}

	/// <summary>
	/// A parent at (x, y) with n children named name plus index and spaced 0.3 apart on x;
	/// CheeseFather with 3 gives CheeseFather0 to CheeseFather2.
	/// </summary>
	static GameObject Group(string name, GameObject parent, float x, float y, int n)
	{
		GameObject go = SceneHost.Obj(name, parent, x, y);
		for (int i = 0; i < n; i++)
		{
			SceneHost.Obj(name + i, go, i * 0.3f);
		}
		return go;
	}

	// Step k's scene with the objects its scripts find or are handed.
	static void Host(int k)
	{
		if (k == 0)
		{
			// The set callback runs while the controller is still inactive, so the hand sprites
			// are in place before it wakes.
			SceneHost.Step<PizzaKneadDoughObj>(c => { c.HandR = new Sprite("HandR"); c.HandL = new Sprite("HandL"); });
			SceneHost.Obj("Dough", null, 0f, -1f).AddComponent<PizzaKneadDoughDrag>();
		}
		else if (k == 1)
		{
			SceneHost.Step<PizzaRollDoughObj>();
			SceneHost.Obj("AnimRun");
			GameObject hand = SceneHost.Obj("Hand", null, 0f, -1f);
			hand.AddComponent<PizzaRollDoughDrag>();
			// The animators start disabled so the rolling test can see a drag turn them on and a
			// release turn them off.
			hand.AddComponent<Animator>().enabled = false;
			SceneHost.Obj("Dough", hand).AddComponent<Animator>().enabled = false;
		}
		else if (k == 2)
		{
			SceneHost.Step<PizzaSauceObj>(c => c.SauceKnife = new Sprite("SauceKnife"));
			// The sauce layer starts at scale zero under Pan; once spreading is done its x scale
			// is expected to be 1.
			SceneHost.Obj("SaucePizza", SceneHost.Obj("Pan", null, -1f, -1f)).transform.localScale = Vector3.zero;
			SceneHost.Obj("HandAnim", null, 4f, 0f);
			// F("Controller") resolves because Step has just created the controller object under
			// that name.
			SceneHost.Button(SceneHost.Obj("SauceSpoon", null, 4f, 0f), "SpoonSauce", F("Controller"));
			SceneHost.Obj("TableKnife", SceneHost.Obj("PTableKnife"), 5f, -2f);
		}
		else if (k == 3)
		{
			// Pan is built inside set, so the controller holds it from the moment it wakes.
			SceneHost.Step<PizzaCheeseObj>(c => c.Pan = SceneHost.Obj("Pan", null, -1f, -1f));
			Transform cheese = Group("CheeseFather", null, 4f, 1f, 3).transform;
			for (int i = 0; i < cheese.childCount; i++)
			{
				cheese.GetChild(i).gameObject.AddComponent<PizzaCheeseDrag>();
			}
		}
		else if (k == 4)
		{
			SceneHost.Step<PizzaToppingsObj>(c => { c.Pan = SceneHost.Obj("Pan", null, -1f, -1f); c.TextShow = SceneHost.Obj("TextShow", null, 0f, 8f); });
			// Group returns Onions, whose parent is OnionPlate, so the drag script ends up on the
			// plate itself.
			Group("Onions", SceneHost.Obj("OnionPlate", null, 5f, 2f), 0f, 0f, 3).transform.parent.gameObject.AddComponent<PizzaToppingsDrag>();
			Group("Peppers", SceneHost.Obj("BellpepperPlate", null, 9f, 2f), 0f, 0f, 3);
			Group("PepperoniPlate", null, 9f, -1f, 3);
		}
		else
		{
			SceneHost.Step<PizzaMakingObj>(c => c.PizzaCooked = SceneHost.Obj("PizzaCooked"));
			SceneHost.Obj("HandAnim");
			SceneHost.Obj("ServeRecepi", null, 0f, -10f);
			SceneHost.Button(SceneHost.Obj("Peel", null, 0f, -3f), "Peel_Click", F("Controller"));
		}
	}

	// Plays step k to a full bar and waits for the result panel.
	static void Play(int k)
	{
		Engine.Run(1f);
		if (k == 0 || k == 1)
		{
			GameObject go = F(k == 0 ? "Dough" : "Hand");
			// Knead and roll are both rubs of the dragged object about its own position for 5
			// seconds.
			Rub(go, go.transform.position, 5f);
		}
		else if (k == 2)
		{
			// The spoon is clicked first and given 1.2 seconds; rubbing the knife before that
			// leaves the bar at 0, as the sauce test shows.
			Engine.Click(F("SauceSpoon"));
			Engine.Run(1.2f);
			Rub(F("TableKnife"), At("Pan"), 5f);
		}
		else if (k == 5)
		{
			Engine.Click(F("Peel"));
			Engine.Run(5f);
		}
		else
		{
			if (k == 4)
			{
				Drop(F("OnionPlate"), At("Pan"));
				Engine.Run(1.5f);
				Drop(F("BellpepperPlate"), At("Pan"));
				Engine.Run(1.5f);
			}
			Transform plate = F(k == 3 ? "CheeseFather" : "PepperoniPlate").transform;
			// Runs once per starting child but always takes child 0: each landed piece goes under
			// Pan (the cheese test counts three there), so the next piece moves to index 0.
			for (int n = plate.childCount; n > 0; n--)
			{
				Drop(plate.GetChild(0).gameObject, At("Pan"));
			}
		}
		// Two seconds for the result panel and stars to appear after the bar fills.
		Engine.Run(2f);
	}

	static void Begin(int k)
	{
		// The flags are set before Host builds the scene, so the controller finds them already set
		// when it starts.
		SelectionObj.PizzaMaker = true;
		SelectionObj.Pizza_LockNum = k;
		Host(k);
	}

	static void Done(int lockNum)
	{
		// A finished step shows all three stars, has moved the lock number to lockNum and has
		// logged no errors.
		Assert.Equal(3, SceneHost.Stars);
		Assert.Equal(lockNum, SelectionObj.Pizza_LockNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KneadingSwapsTheHandsAndAFullBarOpensStep2()
	{
		Begin(0);
		Engine.Run(1f);
		Engine.Press(F("Dough"));
		// Dragging right shows HandR on the dough, and dragging back to the start shows HandL.
		Engine.Drag(At("Dough") + Vector3.right);
		Assert.Equal("HandR", F("Dough").GetComponent<SpriteRenderer>().sprite.name);
		Engine.Drag(At("Dough"));
		Assert.Equal("HandL", F("Dough").GetComponent<SpriteRenderer>().sprite.name);
		Engine.Release();
		float bar = SceneHost.Bar;
		// With the pointer released, a further second leaves the bar where it was, so only an
		// active rub fills it.
		Engine.Run(1f);
		Assert.Equal(bar, SceneHost.Bar);
		Play(0);
		Done(1);
	}

	[Fact]
	public void RollingRunsTheAnimatorsAndAFullBarSendsTheHandAwayAndOpensStep3()
	{
		Begin(1);
		Engine.Run(1f);
		Engine.Press(F("Hand"));
		Engine.Drag(At("Hand") + Vector3.right);
		Assert.True(F("Hand").GetComponent<Animator>().enabled && F("Dough").GetComponent<Animator>().enabled);
		Engine.Release();
		Assert.False(F("Hand").GetComponent<Animator>().enabled || F("Dough").GetComponent<Animator>().enabled);
		Play(1);
		// After a full bar AnimRun is gone, the hand has moved down and the dough is unparented
		// and placed on its own.
		Assert.Null(F("AnimRun"));
		Assert.Equal(-7.72f, F("Hand").transform.localPosition.y, 2);
		Assert.Null(F("Dough").transform.parent);
		Assert.Equal(new Vector3(0.33f, -2.74f, 0f), F("Dough").transform.position);
		Done(2);
	}

	[Fact]
	public void TheSpoonHandsTheKnifeItsDragAndSpreadingOpensStep4()
	{
		Begin(2);
		Engine.Run(1f);
		// Rubbing the knife before the spoon is clicked fills nothing.
		Rub(F("TableKnife"), At("Pan"), 1f);
		Assert.Equal(0f, SceneHost.Bar);
		Play(2);
		Assert.False(F("HandAnim").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(1f, F("SaucePizza").transform.localScale.x, 2);
		Assert.Null(F("TableKnife"));
		Done(3);
	}

	[Fact]
	public void CheeseOnTheMovingPanOpensStep5AndAMissGoesBack()
	{
		Begin(3);
		Vector3 pan = At("Pan");
		Engine.Run(1f);
		// The pan is already moving after the first second.
		Assert.NotEqual(pan, At("Pan"));
		Vector3 from = At("CheeseFather0");
		// A cheese piece dropped away from the pan returns to its start and adds nothing to the
		// bar.
		Drop(F("CheeseFather0"), new Vector3(6f, 4f, 0f));
		Assert.Equal(from, At("CheeseFather0"));
		Assert.Equal(0f, SceneHost.Bar);
		Play(3);
		Assert.Equal(3, F("Pan").transform.childCount);
		Done(4);
	}

	[Fact]
	public void OnionAndPepperPlatesTipInThenPepperoniOpensStep6()
	{
		Begin(4);
		Play(4);
		Assert.Equal(F("Pan").transform, F("Onions").transform.parent);
		Assert.Equal(F("Pan").transform, F("Peppers").transform.parent);
		Assert.Equal(-7f, F("BellpepperPlate").transform.localPosition.x, 2);
		Assert.Equal(5, F("Pan").transform.childCount);
		Assert.NotEqual(new Vector3(-1f, -1f, 0f), At("Pan"));
		Done(5);
	}

	[Fact]
	public void ThePeelBakesThePizzaAndNextServesIt()
	{
		Begin(5);
		// AllServed is set after Begin's scene build; serving from Next raises it from 2 to 3.
		PlayerPrefs.SetInt("AllServed", 2);
		Play(5);
		Assert.Equal(1f, F("PizzaCooked").GetComponent<SpriteRenderer>().color.a, 2);
		Done(5);
		Engine.Click(SceneHost.Next);
		Engine.Run(2f);
		Assert.Equal("2.1Resturant", Engine.LevelAsked);
		Assert.Equal(3, PlayerPrefs.GetInt("AllServed"));
		Assert.True(PizzaMakingObj.Pizza_Serve);
	}

	[Fact]
	public void FreeModeRunsNoNeedleAndNextGoesToTheLevelSelect()
	{
		// Free mode, built with Host alone, so Pizza_LockNum is left as it was; after 60 seconds
		// the needle has not moved and Retry stays hidden.
		SelectionObj.PizzaMaker = false;
		Host(5);
		Engine.Run(60f);
		Assert.Equal(0f, F("Needle").transform.rotation.z);
		Assert.False(SceneHost.Retry.activeSelf);
		Play(5);
		Engine.Click(SceneHost.Next);
		Engine.Run(1f);
		Assert.Equal("5.0PizzaLevelSelec", Engine.LevelAsked);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EveryStepPausesEndsWithItsNeedleRetriesAndGoesBack()
	{
		for (int k = 0; k < 6; k++)
		{
			// For every step, pausing freezes the needle for 60 seconds with no result; after
			// Resume, 60 more seconds run it out, Retry appears and the lock number is unchanged.
			Begin(k);
			Engine.Run(1f);
			Engine.Click(SceneHost.Pause);
			float needle = F("Needle").transform.rotation.z;
			Engine.Run(60f);
			Assert.Equal(needle, F("Needle").transform.rotation.z);
			Assert.False(SceneHost.Retry.activeSelf);
			Engine.Click(F("Resume"));
			Engine.Run(60f);
			Assert.True(SceneHost.Retry.activeSelf);
			Assert.Equal(0f, Mathf.DeltaAngle(0f, F("Needle").transform.eulerAngles.z), 1);
			Assert.Equal(k, SelectionObj.Pizza_LockNum);
			Assert.Null(F("CheeseFather0"));
			Engine.Click(SceneHost.Retry);
			Assert.Equal(Scenes[k], Engine.LevelAsked);
			// Retry only asks for the level, so the scene is rebuilt by hand before Back is forced
			// visible and clicked.
			Host(k);
			SceneHost.Back.SetActive(true);
			Engine.Click(SceneHost.Back);
			Assert.Equal("5.0PizzaLevelSelec", Engine.LevelAsked);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void RestartWhilePausedMidShareStartsTheStepWithAnEmptyBar()
	{
		for (int k = 0; k < 3; k++)
		{
			Begin(k);
			Engine.Run(1f);
			if (k == 2)
			{
				Engine.Click(F("SauceSpoon"));
				Engine.Run(1.2f);
			}
			string held = new[] { "Dough", "Hand", "TableKnife" }[k];
			Engine.Press(F(held));
			// The pointer stays pressed and dragged when the restart happens; the knife is held
			// near the pan, the other objects near themselves.
			Engine.Drag(At(k < 2 ? held : "Pan") + Vector3.right);
			SceneHost.RestartFromPause();
			Host(k);
			// Ten seconds after the rebuild the bar is still empty, so a press held over the
			// restart fills nothing in the new scene.
			Engine.Run(10f);
			Assert.Equal(0f, SceneHost.Bar);
			Assert.Equal(k, SelectionObj.Pizza_LockNum);
		}
	}

	[Fact]
	public void AWholeMakerPizzaOpensEachNextStepAndEndsInTheRestaurant()
	{
		SelectionObj.PizzaMaker = true;
		SelectionObj.Pizza_LockNum = 0;
		for (int k = 0; k < 6; k++)
		{
			// Each step is opened from the pizza selection before being built and played.
			OmeletteTests.Select(typeof(PizzaSelectionObj), Scenes, k);
			Host(k);
			Play(k);
			// Each step moves the lock number to k + 1, capped at 5, so the last step leaves it at
			// 5.
			Assert.Equal(Math.Min(k + 1, 5), SelectionObj.Pizza_LockNum);
		}
		Engine.Click(SceneHost.Next);
		Engine.Run(2f);
		Assert.Equal("2.1Resturant", Engine.LevelAsked);
		// The count of dishes served rises only from 2.
		Assert.Equal(0, PlayerPrefs.GetInt("AllServed"));
		// A fresh restaurant scene; clicking the door and waiting 7 seconds shows the dish at full
		// scale with its third food on.
		GameObject dish = SceneHost.Restaurant().Dish;
		Engine.Click(F("Door"));
		Engine.Run(7f);
		Assert.True(dish.transform.GetChild(2).gameObject.activeSelf);
		Assert.Equal(1f, dish.transform.localScale.x, 2);
		Assert.Empty(Engine.Errors);
	}
}
