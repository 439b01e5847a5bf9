/*
 * Plays each cheese-omelette step scene: helpers build a step with SceneHost.Step plus the props
 * its scripts find by name, then drop, rub or click them while frames run. Tests first set
 * SelectionObj.CheeseMaker and Cheese_LockNum, because the steps read them. They then check the
 * bar, stars, lock number, requested level, and that Engine.Errors stays empty. The last test
 * chains Select with the six play helpers from lock 0 to the restaurant, so each helper must leave
 * its step able to end with three stars.
 */
using System;
using UnityEngine;
using Xunit;

// The cheese omelette steps 3.1 to 3.6, hosted as their scenes hold them and played as a player would.
public class OmeletteTests
{
	/// <summary>
	/// Indexed like the lock number: Select and the restart check compare LevelAsked against these.
	/// </summary>
	static readonly string[] Scenes = { "3.1CheeseCut", "3.2EggBreak", "3.3BottelOpen", "3.4Mixing", "3.5SpreadingButter", "3.6OmeleteMaking" };

	/// <summary>
	/// Each finished maker-mode step raises this by one, e.g. CheeseCut takes it from 0 to 1.
	/// </summary>
	static int Lock => SelectionObj.Cheese_LockNum;

	static void Drop(GameObject item, Vector3 at)
	{
		Engine.Press(item);
		Engine.Drag(at);
		Engine.Release();
	}

	// Moves the pressed tool to and fro at a point, one frame a move.
	static void Rub(GameObject tool, Vector3 at, int moves = 280)
	{
		Engine.Press(tool);
		for (int i = 0; i < moves; i++)
		{
			// Alternates between at and 0.4 to its right each frame; the default 280 moves is what
			// fills the bar to 2.16 in the grating, stirring and butter steps.
			Engine.Drag(at + new Vector3(i % 2 * 0.4f, 0f, 0f));
		}
		Engine.Release();
	}

	static GameObject Tool<T>(string name) where T : Component
	{
		// Tools start at (3, 0), where the grater test expects the grater to be again after
		// release.
		GameObject tool = SceneHost.Obj(name, null, 3f, 0f);
		tool.AddComponent<T>();
		return tool;
	}

	static GameObject Grate()
	{
		SceneHost.Step<CheeseCutObj>();
		GameObject grater = Tool<CheeseCutDrag>("Grater");
		Rub(grater, grater.transform.position);
		return grater;
	}

	static GameObject[] Eggs()
	{
		SceneHost.Step<EggBreakObj>();
		SceneHost.Obj("EggBowl", null, 0f, -2f).GetComponent<SpriteRenderer>().enabled = false;
		GameObject[] eggs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Eggs sit at x -4, -2 and 0 on y 2, each with a Shell child holding a Yolk; only Egg1
			// carries EggBreakDrag.
			eggs[i] = SceneHost.Obj("Egg" + (i + 1), null, -4f + 2f * i, 2f);
			SceneHost.Obj("Yolk", SceneHost.Obj("Shell", eggs[i]));
		}
		eggs[0].AddComponent<EggBreakDrag>();
		return eggs;
	}

	static void BreakEggs(GameObject[] eggs, int count)
	{
		for (int i = 0; i < count; i++)
		{
			Drop(eggs[i], GameObject.Find("EggBowl").transform.position);
			// 2.5 s per egg lets each break finish before the next drop.
			Engine.Run(2.5f);
		}
	}

	static GameObject[] Bottles()
	{
		GameObject[] covers = new GameObject[3];
		BottelOpenObj step = SceneHost.Step<BottelOpenObj>(c =>
		{
			c.Opener = SceneHost.Obj("Opener", null, 2f, 0f);
			for (int i = 0; i < 3; i++)
			{
				// Covers sit at x 2, -0.24 and -2.48 with gravity 0, so they stay put until
				// opened; the opened covers are expected to have gravity 1 and rise.
				covers[i] = SceneHost.Obj("Cover" + i, null, 2f - 2.24f * i, 1f);
				covers[i].AddComponent<Rigidbody2D>().gravityScale = 0f;
			}
			c.Covers = covers;
		});
		SceneHost.Button(step.Opener, "OpenerClick", step.gameObject);
		new GameObject("BottelOpen").AddComponent<AudioSource>();
		return covers;
	}

	static void Open(int taps)
	{
		for (int i = 0; i < taps; i++)
		{
			Engine.Click(GameObject.Find("Opener"));
			Engine.Run(2.5f);
		}
	}

	static GameObject[] Mix()
	{
		SceneHost.Step<MixingObj>();
		// The bowl milk and the pepper and salt parts start at zero scale; the Mixing test expects
		// BMilk and SaltPart at 1 after the pours.
		SceneHost.Obj("BMilk", null, 0f, -1f).transform.localScale = Vector3.zero;
		SceneHost.Obj("PepperPart").transform.localScale = Vector3.zero;
		SceneHost.Obj("SaltPart").transform.localScale = Vector3.zero;
		string[] names = { "Bottle", "Pepper", "Salt", "Sticks" };
		GameObject[] items = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			items[i] = SceneHost.Obj(names[i], null, -6f + 2f * i, 3f);
			SceneHost.Obj("Pour", items[i]).SetActive(false);
		}
		items[0].AddComponent<MixingDrag>();
		Vector3 bowl = GameObject.Find("BMilk").transform.position;
		// Bottle, pepper and salt are poured 5 s apart, then the sticks are rubbed at the bowl.
		for (int i = 0; i < 3; i++)
		{
			Drop(items[i], bowl);
			Engine.Run(5f);
		}
		Rub(items[3], bowl);
		return items;
	}

	static void Spread()
	{
		SceneHost.Step<SpreadingButterObj>();
		GameObject knife = Tool<SpreadingButterDrag>("Knife");
		Rub(knife, knife.transform.position);
	}

	// Pours, flips and folds the omelette, the bar at 1, 1.6 and 2.16 after each.
	static void Cook()
	{
		OmeleteMakingObj step = SceneHost.Step<OmeleteMakingObj>();
		GameObject pan = SceneHost.Obj("Pan", null, -2f, -1.67f);
		SceneHost.Button(pan, "PanFliping_Click", step.gameObject).enabled = false;
		GameObject egg = SceneHost.Obj("EggPan", pan, 0f, 0.54f);
		egg.transform.localScale = Vector3.zero;
		SceneHost.Button(egg, "Egg_Click", step.gameObject).enabled = false;
		GameObject bowl = SceneHost.Obj("Bowl", null, 4f, -1f);
		SceneHost.Obj("BowlEgg2", bowl);
		SceneHost.Obj("Pour", bowl).SetActive(false);
		bowl.AddComponent<OmeleteFillDrag>();
		// The test expects UnlockRecepi to reach y 0 only when steak is unlocked for the first
		// time, and otherwise to stay at y -7.23.
		SceneHost.Obj("UnlockRecepi", null, 0f, -7.23f);
		SceneHost.Obj("ServeRecepi", null, 0f, -8f);
		Drop(bowl, pan.transform.position);
		Engine.Run(2.6f);
		Assert.InRange(SceneHost.Bar, 1f, 1.02f);
		// The bowl returns to its start position after pouring.
		Assert.Equal(new Vector3(4f, -1f, 0f), bowl.transform.position);
		Engine.Click(pan);
		Engine.Run(2.2f);
		Assert.InRange(SceneHost.Bar, 1.6f, 1.62f);
		Engine.Click(egg);
		Engine.Run(2.5f);
		Assert.InRange(SceneHost.Bar, 2.16f, 2.18f);
	}

	/// <summary>
	/// The bar reaches 2.16 by rubbing alone. Stars wait for the needle, still 0 at 26 s and 3 at
	/// 28.5 s, and then the grater is scaled to zero.
	/// </summary>
	[Fact]
	public void CheeseCut_GratingFillsTheBarTheNeedleEndGradesItAndHidesTheGrater()
	{
		SelectionObj.CheeseMaker = true;
		SelectionObj.Cheese_LockNum = 0;
		GameObject grater = Grate();
		Assert.Equal(2.16f, SceneHost.Bar, 3);
		Assert.Equal(new Vector3(3f, 0f, 0f), grater.transform.position);
		Engine.Run(26f);
		Assert.Equal(0, SceneHost.Stars);
		Engine.Run(2.5f);
		Assert.Equal(3, SceneHost.Stars);
		Assert.Equal(Vector3.zero, grater.transform.localScale);
		Assert.Equal(1, Lock);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EggBreak_EggsDroppedInTurnOnTheBowlFillTheBarAndTheThirdEndsTheStep()
	{
		SelectionObj.CheeseMaker = true;
		SelectionObj.Cheese_LockNum = 1;
		GameObject[] eggs = Eggs();
		Vector3 bowl = GameObject.Find("EggBowl").transform.position;
		// An egg dropped off the bowl returns home, and Egg2 dropped before Egg1 does nothing, so
		// the bar stays 0. In order, the bar goes to 1, 1.6 and 2.16.
		Drop(eggs[0], new Vector3(5f, 3f, 0f));
		Drop(eggs[1], bowl);
		Engine.Run(2f);
		Assert.Equal(new Vector3(-4f, 2f, 0f), eggs[0].transform.position);
		Assert.Equal(new Vector3(-2f, 2f, 0f), eggs[1].transform.position);
		Assert.Equal(0f, SceneHost.Bar);
		float[] bars = { 1f, 1.6f, 2.16f };
		for (int i = 0; i < 3; i++)
		{
			Drop(eggs[i], bowl);
			Engine.Run(2.5f);
			Assert.InRange(SceneHost.Bar, bars[i], bars[i] + 0.02f);
		}
		Assert.Equal(3, SceneHost.Stars);
		Assert.Equal(2, Lock);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BottelOpen_ThreeTapsPopTheCoversAndEndTheStep()
	{
		SelectionObj.CheeseMaker = true;
		SelectionObj.Cheese_LockNum = 2;
		GameObject[] covers = Bottles();
		Open(3);
		Assert.All(covers, c => Assert.True(c.GetComponent<Rigidbody2D>().velocity.y > 0f && c.GetComponent<Rigidbody2D>().gravityScale == 1f));
		Assert.InRange(SceneHost.Bar, 2.16f, 2.18f);
		Assert.Equal(3, SceneHost.Stars);
		Assert.Equal(3, Lock);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Mixing_ThreePoursAndStirringFillTheBarAndTheNeedleEndOpensTheNextStep()
	{
		SelectionObj.CheeseMaker = true;
		SelectionObj.Cheese_LockNum = 3;
		GameObject[] items = Mix();
		Assert.Equal(1f, GameObject.Find("BMilk").transform.localScale.x);
		Assert.Equal(1f, GameObject.Find("SaltPart").transform.localScale.x);
		Assert.Equal(new Vector3(-6f, 3f, 0f), items[0].transform.position);
		Assert.True(items[0].GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(2.16f, SceneHost.Bar, 3);
		Assert.Equal(0, SceneHost.Stars);
		Engine.Run(40f);
		Assert.Equal(3, SceneHost.Stars);
		Assert.Equal(4, Lock);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Free mode runs first. Its needle never turns and it gives no stars, leaving the lock at 4;
	/// maker mode then ends with 3 stars and lock 5.
	/// </summary>
	[Fact]
	public void SpreadingButter_OnlyTheNeedleEndsItAndNoNeedleRunsInFreeMode()
	{
		SelectionObj.Cheese_LockNum = 4;
		foreach (bool maker in new[] { false, true })
		{
			SelectionObj.CheeseMaker = maker;
			Spread();
			Assert.Equal(2.16f, SceneHost.Bar, 3);
			Engine.Run(40f);
			Assert.Equal(0, SceneHost.Stars);
			Assert.Equal(maker, GameObject.Find("Needle").transform.localEulerAngles.z != 0f);
			Engine.Run(12f);
			Assert.Equal(maker ? 3 : 0, SceneHost.Stars);
			Assert.Equal(maker ? 5 : 4, Lock);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void OmeleteMaking_NextServesTheOmeletteAndUnlocksSteakOnlyTheFirstTime()
	{
		// 0 is a first serve, 1 means steak is already unlocked, and -1 is free mode, which goes
		// back to the level select. AllServed goes from 2 to 3 only on the first serve (3 - 0) and
		// stays 2 (3 - 1) otherwise.
		foreach (int unlocked in new[] { 0, 1, -1 })
		{
			SelectionObj.CheeseMaker = unlocked >= 0;
			Cook();
			Assert.Equal(3, SceneHost.Stars);
			PlayerPrefs.SetInt("Steak_UnLock", Math.Max(unlocked, 0));
			PlayerPrefs.SetInt("AllServed", 2);
			Engine.Click(SceneHost.Next);
			Engine.Run(1f);
			if (unlocked < 0)
			{
				Assert.Equal("3.0OmelateLevelSelec", Engine.LevelAsked);
			}
			else
			{
				Assert.Equal(unlocked == 0 ? 0f : -7.23f, GameObject.Find("UnlockRecepi").transform.localPosition.y, 2);
				Engine.Run(3f);
				Assert.Equal("2.1Resturant", Engine.LevelAsked);
				Assert.True(OmeleteMakingObj.OmelteServe);
				Assert.Equal(1, PlayerPrefs.GetInt("Steak_UnLock"));
				Assert.Equal(3 - unlocked, PlayerPrefs.GetInt("AllServed"));
			}
			Assert.Empty(Engine.Errors);
		}
	}

	/// <summary>
	/// Two eggs or two taps still end at the needle with 2 stars, and the lock still advances.
	/// </summary>
	[Fact]
	public void EggBreakAndBottelOpen_TheNeedleEndUnlocksAPartPlayedStep()
	{
		SelectionObj.CheeseMaker = true;
		SelectionObj.Cheese_LockNum = 1;
		BreakEggs(Eggs(), 2);
		Engine.Run(25f);
		Assert.Equal(2, SceneHost.Stars);
		Assert.Equal(2, Lock);
		Bottles();
		Open(2);
		Engine.Run(25f);
		Assert.Equal(2, SceneHost.Stars);
		Assert.Equal(3, Lock);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// For every step, pause freezes the needle and mutes. Restart asks for that step's own scene
	/// and Back asks for the level select, and both restore timeScale and volume to 1.
	/// </summary>
	[Fact]
	public void EveryStepPausesAndItsRestartAndBackResetTimeAndVolume()
	{
		SelectionObj.CheeseMaker = true;
		Func<MonoBehaviour>[] hosts = { () => SceneHost.Step<CheeseCutObj>(), () => SceneHost.Step<EggBreakObj>(), () => SceneHost.Step<BottelOpenObj>(), () => SceneHost.Step<MixingObj>(), () => SceneHost.Step<SpreadingButterObj>(), () => SceneHost.Step<OmeleteMakingObj>() };
		for (int i = 0; i < 6; i++)
		{
			foreach (string click in new[] { "RestartClick", "BackClick" })
			{
				MonoBehaviour step = hosts[i]();
				GameObject button = SceneHost.Obj(click, SceneHost.Popup);
				SceneHost.Button(button, click, step.gameObject);
				Engine.Run(1f);
				Engine.Click(SceneHost.Pause);
				Quaternion needle = GameObject.Find("Needle").transform.localRotation;
				Engine.Run(3f);
				Assert.Equal(needle.eulerAngles, GameObject.Find("Needle").transform.localRotation.eulerAngles);
				Assert.Equal(0f, AudioListener.volume);
				Engine.Click(button);
				Assert.Equal(click == "BackClick" ? "3.0OmelateLevelSelec" : Scenes[i], Engine.LevelAsked);
				Assert.Equal(1f, Time.timeScale);
				Assert.Equal(1f, AudioListener.volume);
				Assert.Empty(Engine.Errors);
			}
		}
	}

	// A dish's level select: the step after the lock number asks for nothing, the chosen one for its scene.
	internal static void Select(Type type, string[] scenes, int step)
	{
		GameObject[] levels = SceneHost.LevelSelect(type);
		Engine.Run(0.5f);
		// Step 5 has no later button to try.
		if (step < 5)
		{
			Engine.Click(levels[step + 1]);
			Assert.Null(Engine.LevelAsked);
		}
		Engine.Click(levels[step]);
		Assert.Equal(scenes[step], Engine.LevelAsked);
	}

	[Fact]
	public void MakerModeOmeletteFromLockZeroOpensEachStepAndEndsInTheRestaurantWithTheOmelette()
	{
		SelectionObj.CheeseMaker = true;
		SelectionObj.Cheese_LockNum = 0;
		Action[] plays = { () => Grate(), () => BreakEggs(Eggs(), 3), () => { Bottles(); Open(3); }, () => Mix(), Spread, Cook };
		for (int i = 0; i < 6; i++)
		{
			Select(typeof(OmeleteSelectionObj), Scenes, i);
			plays[i]();
			// 50 s lets every step's needle finish; the lock is checked only before the last step,
			// which serves instead.
			Engine.Run(50f);
			Assert.Equal(3, SceneHost.Stars);
			Assert.Empty(Engine.Errors);
			if (i < 5)
			{
				Assert.Equal(i + 1, Lock);
			}
		}
		Engine.Click(SceneHost.Next);
		Engine.Run(4f);
		Assert.Equal("2.1Resturant", Engine.LevelAsked);
		// Child 0 of the dish must show and child 1 stay hidden once the customer arrives.
		GameObject dish = SceneHost.Restaurant().Dish;
		Engine.Run(1f);
		Engine.Click(GameObject.Find("Door"));
		Engine.Run(6.5f);
		Assert.True(dish.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(dish.transform.GetChild(1).gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
