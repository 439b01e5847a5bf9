/*
 * Drives the menu scenes and shared effect scripts the way a player would, with SceneHost builders
 * and Engine input. Each test builds its scene from scratch with Menu, Selection, Step,
 * LevelSelect, Restaurant or Reset, and sets the static flags and inspector values the behaviours
 * read before any frames run. It then taps, drags, presses keys and runs time. Assertions check
 * scene objects, static game state, PlayerPrefs, ad counters, and the level and URLs the code
 * asked for. Dispose puts static ad readiness and the exit-dialog flag back, so one test's values
 * don't reach the next.
 */
using System;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static SceneHost;
using static UnityEngine.Engine;

// Menus, ads, sound, selection, level selects, panel, pause, restaurant and effects, played as a player would.
public class MenuTests : IDisposable
{
	/// <summary>
	/// SelectionObj.SelectedBtn gets Tint, and the selection test expects every unchosen button to
	/// show it while the chosen one turns white. Ready is written into each level select's ReadyUse
	/// field, and unlocked step buttons are expected to take that colour.
	/// </summary>
	static readonly Color Tint = new Color(0.5f, 0.5f, 0.5f, 1f), Ready = new Color(1f, 0.9f, 0.2f, 1f);

	// Each level select and the scenes its *Click handlers ask for, in order.
	static readonly (Type type, string levels)[] Selects =
	{
		(typeof(OmeleteSelectionObj), "3.1CheeseCut 3.2EggBreak 3.3BottelOpen 3.4Mixing 3.5SpreadingButter 3.6OmeleteMaking"),
		(typeof(SteakSelectionObj), "4.1OnionCut 4.2OnionFry 4.3MeatMince 4.4KneadMeat 4.5ShapeMeat 4.6MeatFry"),
		(typeof(PizzaSelectionObj), "5.1KneadDough 5.2RollDough 5.3PizzaSauce 5.4PizzaCheese 5.5PizzaToppings 5.6PizzaBake"),
		(typeof(CabbageSelectionObj), "6.1CabbageTear 6.2SockCabbage 6.3AddIngredients 6.4KneadMeat 6.5WrapCabbage 6.6MatchShape"),
	};

	// Ad readiness and the exit flag outlive the scene.
	public void Dispose()
	{
		Advertisement.SetReadyForTest(false, ShowResult.Failed);
		GameManager.Instance.b_ExitDialogEnable = false;
	}

	static GameObject Find(string name) => GameObject.Find(name);

	/// <summary>
	/// Find's result converts to bool, so this reports whether a lookup by name succeeds; the tests
	/// read it as whether a panel or popup is showing.
	/// </summary>
	static bool On(string name) => Find(name);

	static void Tap(string name) => Click(Find(name));

	/// <summary>
	/// Every actual value must lie within 0.02 of expected: Near(1f, 0.985f) passes and Near(1f,
	/// 0.97f) fails.
	/// </summary>
	static void Near(float expected, params float[] actual) => Assert.All(actual, a => Assert.InRange(a, expected - 0.02f, expected + 0.02f));

	/// <summary>
	/// Builds a root object at (x, y) carrying T and returns its transform so effect tests can read
	/// position and scale.
	/// </summary>
	static Transform With<T>(string name, float x = 0f, float y = 0f) where T : Component => Obj(name, null, x, y).AddComponent<T>().transform;

	static float Alpha(string name) => Find(name).GetComponent<SpriteRenderer>().color.a;

	/// <summary>
	/// The name of the most recent one-shot on SoundManager's source; Last throws if nothing has
	/// played yet.
	/// </summary>
	static string LastSound => SoundManager.instance.ManagerAudio.OneShots.Last().name;

	// The app's first start: the main menu, its manager's inspector values set.
	static void FirstStart(Action<TsAdsManager> set)
	{
		// Clearing the flag before Menu sends the manager down its first-start path; the ads test
		// shows that a second Menu without this keeps the old banner.
		TsAdsManager.FirstTimeFlag = false;
		Menu();
		set(Find("TsAdsManager").GetComponent<TsAdsManager>());
		// The inspector values are written after the scene is built and before the first Run.
		Run(0.1f);
	}

	/// <summary>
	/// Base for Selection: a fresh host plus a camera at z -10.
	/// </summary>
	static void Scene()
	{
		Reset();
		new GameObject("Main Camera").AddComponent<Camera>().transform.localPosition = new Vector3(0f, 0f, -10f);
	}

	// Scene 1: Btn1..4 (All_ButtonsClick i), Recipe1..4 with Make (arg 1) and Learn (arg 0), popups.
	static void Selection()
	{
		Scene();
		Obj("Characters");
		string[] clicks = { "CheeseOmelete_Click", "Steak_Click", "Pizza_Click", "Cabbage_Click" };
		// All references are wired inside the Inactive callback, before the test's first Run.
		Inactive(typeof(SelectionObj), "Selection", c =>
		{
			SelectionObj s = (SelectionObj)c;
			s.Charcter2 = new Sprite("Charcter2");
			s.SelectedBtn = Tint;
			s.Recipes = clicks.Select((m, i) => Hidden("Recipe" + (i + 1))).ToArray();
			// Btn i passes i + 1 to All_ButtonsClick, so the handler's argument is 1-based.
			s.All_Buttons = clicks.Select((m, i) => Button(Obj("Btn" + (i + 1)), "All_ButtonsClick", s.gameObject, i + 1).GetComponent<SpriteRenderer>()).ToArray();
			for (int i = 0; i < 4; i++)
			{
				// Make passes 1 and Learn passes 0 to the same dish handler; the selection test
				// expects Make to set that dish's maker flag and Learn to leave it false.
				Button(Obj("Make" + (i + 1), s.Recipes[i]), clicks[i], s.gameObject, 1);
				Button(Obj("Learn" + (i + 1), s.Recipes[i]), clicks[i], s.gameObject, 0);
			}
			s.SteakPopUp = Hidden("SteakPopUp");
			s.PizzaPopUp = Hidden("PizzaPopUp");
			s.StorePopUp = Hidden("StorePopUp");
			s.VideoBtn = Obj("VideoBtn", s.StorePopUp);
			Button(s.VideoBtn, "ShowRewardedAd", s.gameObject);
			s.ErrorPop = Hidden("ErrorPop");
		});
	}

	static void Maker(bool on)
	{
		// With every lock number at 2, steps 0 to 2 are open in each level select, which the
		// level-select test checks.
		SelectionObj.CheeseMaker = SelectionObj.SteakMaker = SelectionObj.PizzaMaker = SelectionObj.CabbageMaker = on;
		SelectionObj.Cheese_LockNum = SelectionObj.Steak_LockNum = SelectionObj.Pizza_LockNum = SelectionObj.Cabbage_LockNum = 2;
	}

	// 3.3BottelOpen in maker mode, the opener tapped taps times.
	static void Bottles(int taps)
	{
		SelectionObj.CheeseMaker = true;
		BottelOpenObj step = Step<BottelOpenObj>(s =>
		{
			s.Opener = Obj("Opener", null, 2f, 0f);
			s.Covers = new[] { "C1", "C2", "C3" }.Select(n => Obj(n).AddComponent<Rigidbody2D>().gameObject).ToArray();
		});
		Button(step.Opener, "OpenerClick", step.gameObject);
		step.Opener.AddComponent<ScaleBtnEffect>();
		new GameObject("BottelOpen").AddComponent<AudioSource>();
		Run(0.1f);
		// Each tap gets 1.5 s before the next, so the panel's star count equals taps.
		for (int i = 0; i < taps; i++)
		{
			Tap("Opener");
			Run(1.5f);
		}
	}

	/// <summary>
	/// The bulb light and night vision swap alpha at 1 s, 1.9 s and 2.7 s, each the other's
	/// complement; 2 s later the buttons have slid to Play y -2.73 and RateUs x 4.21.
	/// </summary>
	[Fact]
	public void MainMenuSwapsTheLightsAndSlidesTheButtonsIn()
	{
		Menu();
		foreach ((float wait, float bulb) in new[] { (1f, 1f), (0.9f, 0f), (0.8f, 1f) })
		{
			Run(wait);
			Assert.Equal((bulb, 1f - bulb), (Alpha("Bulb_light"), Alpha("nightVision")));
		}
		Run(2f);
		Near(-2.73f, Find("Play").transform.localPosition.y);
		Near(4.21f, Find("RateUs").transform.localPosition.x);
		Assert.NotEqual((0f, 0f), (Find("Lamp").transform.localRotation.z, Find("Logo").transform.localRotation.z));
	}

	/// <summary>
	/// Each loop presses Escape, so on the second pass the exit dialog is open and both taps are
	/// ignored, leaving exactly two URLs. An unknown account value (99) makes MoreGames open
	/// nothing.
	/// </summary>
	[Fact]
	public void RateUsAndMoreGamesOpenTheStoreButNotBehindTheExitDialog()
	{
		FirstStart(m => { m.GooglePackage = "pkg.cook"; m.GameAccount = AccountName.SelvaLin; });
		for (int i = 0; i < 2; i++)
		{
			Tap("RateUs");
			Tap("MoreGames");
			KeyDown(KeyCode.Escape);
			Run(0.1f);
		}
		Assert.Equal(new[] { "market://details?id=pkg.cook", "market://search?q=pub:SelvaLin" }, Urls);
		KeyUp(KeyCode.Escape);
		Tap("No");
		FirstStart(m => m.GameAccount = (AccountName)99);
		Tap("MoreGames");
		Assert.Empty(Urls);
	}

	/// <summary>
	/// While the privacy panel is up, RateUs, Escape and Play do nothing, and the dialog stays at x
	/// 10. After Ok, Escape brings the dialog to the origin and Play is still ignored. No sends it
	/// back, and Yes quits, after which Play asks for "1".
	/// </summary>
	[Fact]
	public void PrivacyPanelAndExitDialogTurnTheMenuButtonsOffUntilClosed()
	{
		Menu();
		Transform dialog = Find("ExitDialog").transform;
		SpriteRenderer privacy = Find("PrivacyBtn").GetComponent<SpriteRenderer>();
		Tap("PrivacyBtn");
		Tap("RateUs");
		KeyDown(KeyCode.Escape);
		Run(0.5f);
		Tap("Play");
		Assert.Equal((true, false, 10f, (string)null, 0), (On("PrivacyCanvas"), privacy.enabled, dialog.position.x, LevelAsked, Urls.Count));
		Tap("Ok");
		Run(0.5f);
		KeyUp(KeyCode.Escape);
		Tap("Play");
		Assert.Equal((false, true, Vector3.zero, true, (string)null), (On("PrivacyCanvas"), privacy.enabled, dialog.position, GameManager.Instance.b_ExitDialogEnable, LevelAsked));
		Tap("No");
		Run(0.5f);
		Assert.Equal((10f, false), (dialog.position.x, GameManager.Instance.b_ExitDialogEnable));
		Tap("Yes");
		Tap("Play");
		Assert.Equal((true, "1"), (Quit, LevelAsked));
	}

	/// <summary>
	/// The first start builds one banner and one interstitial and caches one Chartboost ad. Bottom
	/// maps to AdPosition.Bottom, and Game3D gives non-child-directed requests. A second Menu
	/// without FirstStart changes nothing.
	/// </summary>
	[Fact]
	public void AdsAreSetUpOnceAndAStepShowsAUnityAdOrElseTheInterstitial()
	{
		int cached = Chartboost.Cached.Count;
		FirstStart(m => { m.PSBannerID = "b1"; m.PSInterstitialID = "i1"; m.BannerPosition = AMPosition.Bottom; m.GameGenre = GameType.Game3D; });
		BannerView banner = TsAdsManager.banner;
		InterstitialAd inter = TsAdsManager.interstitial;
		Assert.Equal(("b1", AdPosition.Bottom, true, "i1", true, false, false), (banner.Id, banner.Position, banner.Visible, inter.Id, inter.Loaded, banner.Request.ChildDirected, inter.Request.ChildDirected));
		Assert.Equal(((string)null, cached + 1), (Advertisement.InitializedId, Chartboost.Cached.Count));
		Menu();
		Inactive(typeof(TsAdsManager), "TsAdsManager", m => ((TsAdsManager)m).BannerPosition = AMPosition.Top);
		Run(0.1f);
		Assert.Equal((banner, AdPosition.Bottom, cached + 1), (TsAdsManager.banner, banner.Position, Chartboost.Cached.Count));
		// With GameGenre left unset, both rebuilt requests come out child-directed.
		FirstStart(m => { });
		Assert.Equal((AdPosition.Top, true, true), (TsAdsManager.banner.Position, TsAdsManager.banner.Request.ChildDirected, TsAdsManager.interstitial.Request.ChildDirected));
		int unity = Advertisement.ShownCount;
		// When no Unity ad is ready, a step shows the interstitial once. When one is ready, the
		// Unity count rises and the interstitial count stays at 1.
		foreach ((bool ready, int shown) in new[] { (false, unity), (true, unity + 1) })
		{
			Advertisement.SetReadyForTest(ready, ShowResult.Finished);
			Step<BottelOpenObj>();
			Run(0.1f);
			Assert.Equal((shown, 1), (Advertisement.ShownCount, TsAdsManager.interstitial.ShownCount));
		}
	}

	/// <summary>
	/// Dragging the bottle onto BMilk at (3, 0) starts the looping Pouring clip; 3.5 s later the
	/// source is stopped and its clip cleared.
	/// </summary>
	[Fact]
	public void PouringLoopsItsSoundThenStopsIt()
	{
		SelectionObj.CheeseMaker = false;
		Step<MixingObj>();
		Obj("BMilk", null, 3f, 0f);
		Obj("Pepper");
		GameObject bottle = Obj("Bottle", null, -3f, 0f);
		Hidden("Pour", bottle);
		bottle.AddComponent<MixingDrag>();
		Run(0.1f);
		Press(bottle);
		Drag(new Vector3(3f, 0f, 0f));
		Release();
		Run(0.6f);
		AudioSource audio = SoundManager.instance.ManagerAudio;
		Assert.Equal((true, "Pouring"), (audio.isPlaying, audio.clip.name));
		Run(3.5f);
		Assert.Equal((false, null), (audio.isPlaying, audio.clip));
	}

	/// <summary>
	/// On start, the selection scene clears CheeseMaker and the lock numbers, keeps an existing
	/// Cabbage_UnLock of 1 and creates the other keys. With steak and pizza locked, Btn2 and Btn3
	/// raise their popups, and only Recipe4 stays shown. Unlocking all three then lets each Make
	/// and Learn reach its level select. Escape asks for "0".
	/// </summary>
	[Fact]
	public void SelectionClearsTheStateShowsARecipeOrItsPopupAndAsksForItsLevelSelect()
	{
		Selection();
		Maker(true);
		PlayerPrefs.SetInt("Cabbage_UnLock", 1);
		Run(0.1f);
		Assert.Equal((false, 0, 1), (SelectionObj.CheeseMaker, SelectionObj.Cabbage_LockNum, PlayerPrefs.GetInt("Cabbage_UnLock")));
		Assert.True(new[] { "Steak_UnLock", "Pizza_UnLock", "AllServed", "OneTime" }.All(PlayerPrefs.HasKey));
		Run(0.8f);
		Assert.Equal("Charcter2", Find("Characters").GetComponent<SpriteRenderer>().sprite.name);
		Array.ForEach(new[] { "Btn1", "Btn2", "Btn3", "Btn4" }, Tap);
		Assert.Equal(new[] { false, false, false, true, true, true }, new[] { "Recipe1", "Recipe2", "Recipe3", "Recipe4", "SteakPopUp", "PizzaPopUp" }.Select(On));
		Assert.Equal(new[] { Tint, Tint, Tint, Color.white }, new[] { 1, 2, 3, 4 }.Select(i => Find("Btn" + i).GetComponent<SpriteRenderer>().color));
		string[] levels = { "3.0OmelateLevelSelec", "4.0SteakLevelSelec", "5.0PizzaLevelSelec", "6.0CabbageLevelSelec" };
		for (int i = 1; i <= 4; i++)
		{
			foreach (string button in new[] { "Make", "Learn" })
			{
				Selection();
				Array.ForEach(new[] { "Steak", "Pizza", "Cabbage" }, k => PlayerPrefs.SetInt(k + "_UnLock", 1));
				Run(0.1f);
				Tap("Btn" + i);
				Tap(button + i);
				Assert.Equal((button == "Make", levels[i - 1]), (new[] { SelectionObj.CheeseMaker, SelectionObj.SteakMaker, SelectionObj.PizzaMaker, SelectionObj.CabbageMaker }[i - 1], LevelAsked));
			}
		}
		Selection();
		KeyDown(KeyCode.Escape);
		Run(0.1f);
		Assert.Equal("0", LevelAsked);
	}

	/// <summary>
	/// With no ad ready, VideoBtn shows the error popup and hides itself for under 0.85 s. Skipped
	/// and Failed leave the cabbage locked and the store open; only Finished stores 1 and closes
	/// the store, after which Btn4 opens Recipe4.
	/// </summary>
	[Fact]
	public void RewardedVideoUnlocksTheCabbageOnlyWhenFinished()
	{
		Selection();
		Run(0.1f);
		Tap("Btn4");
		Tap("VideoBtn");
		Assert.Equal((true, false), (On("ErrorPop"), On("VideoBtn")));
		Run(0.85f);
		Assert.Equal((false, true), (On("ErrorPop"), On("VideoBtn")));
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished })
		{
			Advertisement.SetReadyForTest(true, result);
			Tap("VideoBtn");
			bool won = result == ShowResult.Finished;
			Assert.Equal((won ? 1 : 0, !won), (PlayerPrefs.GetInt("Cabbage_UnLock"), On("StorePopUp")));
		}
		Tap("Btn4");
		Assert.True(On("Recipe4"));
	}

	/// <summary>
	/// With lock 2, buttons 0 to 2 take Ready and scale below 0.99. Button 3 asks for nothing and
	/// button 2 asks for its scene. With maker mode off, all six open, and Escape asks for "1".
	/// </summary>
	[Fact]
	public void LevelSelectsOpenTheUnlockedStepsAndAskForThem()
	{
		foreach ((Type type, string levels) in Selects)
		{
			string[] level = levels.Split(' ');
			Maker(true);
			GameObject[] buttons = LevelSelect(type, c => type.GetField("ReadyUse").SetValue(c, Ready));
			Run(1.2f);
			Near(1f, Find("Level_Buttons").transform.localScale.x);
			Assert.Equal(new[] { Ready, Ready, Ready, Color.white, Color.white, Color.white }, buttons.Select(b => b.GetComponent<SpriteRenderer>().color));
			Assert.Equal(new[] { true, true, true, false, false, false }, buttons.Select(b => b.transform.localScale.x < 0.99f));
			Click(buttons[3]);
			Assert.Null(LevelAsked);
			Click(buttons[2]);
			Assert.Equal(level[2], LevelAsked);
			Maker(false);
			for (int i = 0; i < 6; i++)
			{
				Click(LevelSelect(type)[i]);
				Assert.Equal(level[i], LevelAsked);
			}
			LevelSelect(type);
			KeyDown(KeyCode.Escape);
			Run(0.1f);
			Assert.Equal("1", LevelAsked);
		}
	}

	/// <summary>
	/// Four clicks on Adrun raise each of the interstitial, Unity and Chartboost counts by exactly
	/// one.
	/// </summary>
	[Fact]
	public void OmeletteAdsDoNotRepeatUntilAllThreeWereShown()
	{
		FirstStart(m => { });
		Advertisement.SetReadyForTest(true, ShowResult.Finished);
		LevelSelect(typeof(OmeleteSelectionObj));
		GameObject ad = Obj("Ad");
		Button(ad, "Adrun", Find("LevelSelect"));
		Func<int[]> shown = () => new[] { TsAdsManager.interstitial.ShownCount, Advertisement.ShownCount, Chartboost.Shown.Count };
		int[] once = shown().Select(n => n + 1).ToArray();
		for (int i = 0; i < 4; i++)
		{
			Click(ad);
		}
		Assert.Equal(once, shown());
	}

	[Fact]
	public void PanelGradesTheBarInBandsAndItsButtonsReachTheStep()
	{
		// Taps set the stars. 0 or 1 tap gives a sad face, Retry and the Failure sound; 2 gives
		// Normal with Next; 3 gives Happy. 27 s lets the needle finish, and at least one of
		// Particle0 to Particle2 must be playing.
		foreach ((int taps, string face, string button, string sound) in new[] { (0, "Sad", "Retry", "Failure"), (1, "Sad", "Retry", "Failure"), (2, "Normal", "Next", "TaskComp"), (3, "Happy", "Next", "TaskComp") })
		{
			Bottles(taps);
			Run(27f);
			Assert.Equal((Vector3.zero, taps, true, true, sound), (Find("TaskComplete").transform.localPosition, Stars, On(face), On(button), LastSound));
			Assert.Contains(Enumerable.Range(0, 3), i => Find("Particle" + i).GetComponent<ParticleSystem>().isPlaying);
			if (taps == 1)
			{
				Click(Retry);
				Assert.Equal("3.3BottelOpen", LevelAsked);
			}
		}
		Click(Back);
		Assert.Equal("3.0OmelateLevelSelec", LevelAsked);
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilResume()
	{
		// Pausing mid-step plays PauseSound and sets volume and timeScale to 0. The bar and needle
		// then hold for 2 s, and after Resume both move again within 0.3 s.
		Bottles(0);
		Tap("Opener");
		Run(0.5f);
		Click(Pause);
		Assert.Equal((true, "PauseSound", 0f, 0f), (Popup.activeSelf, LastSound, AudioListener.volume, Time.timeScale));
		Func<(float, float)> moving = () => (Bar, Find("Needle").transform.localRotation.z);
		var held = moving();
		Run(2f);
		Assert.Equal(held, moving());
		Tap("Resume");
		Assert.Equal((false, 1f, 1f), (Popup.activeSelf, AudioListener.volume, Time.timeScale));
		Run(0.3f);
		Assert.True(Bar > held.Item1 && moving().Item2 != held.Item2);
	}

	/// <summary>
	/// Exactly one of Customer0 to Customer3 shows. The door tap swaps the sprite and starts
	/// footsteps, which stop once the customer reaches (-3, 1). A far drop sends the dish back to
	/// its start, a drop near the origin snaps it to zero, and after that dragging no longer moves
	/// it. Errors must stay empty.
	/// </summary>
	[Fact]
	public void RestaurantCustomerWalksInAndTheDishIsDraggedToTheTable()
	{
		OmeleteMakingObj.OmelteServe = PizzaMakingObj.Pizza_Serve = MatchingObj.Cabbage_Serve = false;
		SteakMakingObj.Steak_Serve = true;
		ResturantObj r = Restaurant();
		Transform people = Find("Characters").transform;
		SpriteRenderer hand = Find("HandAnim").GetComponent<SpriteRenderer>();
		AudioSource steps = Find("FootSteps").GetComponent<AudioSource>();
		Run(0.1f);
		Assert.Single(Enumerable.Range(0, 4), i => On("Customer" + i));
		Tap("Door");
		Run(0.2f);
		Assert.Equal(("DoorOpen", true), (r.Door.GetComponent<SpriteRenderer>().sprite.name, steps.isPlaying));
		Run(5.5f);
		Assert.Equal((new Vector3(-3f, 1f, 0f), false), (people.localPosition, steps.isPlaying));
		Run(0.6f);
		Assert.Equal((true, 1f, true), (On("Food1"), r.Dish.transform.localScale.x, hand.enabled));
		Vector3 away = new Vector3(6f, 3f, 0f), start = r.Dish.transform.position;
		foreach ((Vector3 to, Vector3 at) in new[] { (away, start), (new Vector3(0.3f, -0.2f, 0f), Vector3.zero), (away, Vector3.zero) })
		{
			Press(r.Dish);
			Drag(to);
			Release();
			Assert.Equal(at, r.Dish.transform.position);
		}
		Assert.False(hand.enabled);
		Tap("Next");
		Assert.Equal("1", LevelAsked);
		Assert.Empty(Errors);
	}

	/// <summary>
	/// After 0.7 s the hands have moved 0.1 down and right and the pulses reach 1.03. Jelly dips to
	/// 0.95 at 0.88 s and recovers by 1.55 s. All return to 1 by 1.2 s.
	/// </summary>
	[Fact]
	public void EffectsBobPulseBlinkAndTurn()
	{
		Reset();
		Transform down = With<HandMove>("Down", 0f, 1f), right = With<HandRight>("Right", 1f), jelly = With<jelly_effect2>("Jelly");
		Transform pulse = With<ScaleBtnEffect>("Pulse"), select = With<selectEffect>("Select");
		Run(0.7f);
		Near(0.9f, down.localPosition.y, right.localPosition.x);
		Near(1.03f, pulse.localScale.x, select.localScale.y);
		Run(0.18f);
		Near(0.95f, jelly.localScale.x);
		Run(0.5f);
		Near(1f, down.localPosition.y, right.localPosition.x, pulse.localScale.x, select.localScale.y);
		Run(0.17f);
		Near(1f, jelly.localScale.x);
		Run(0.87f);
		Near(0.95f, jelly.localScale.y);
		SpriteRenderer blink = With<BlinkEffect>("Blink").GetComponent<SpriteRenderer>();
		string alphas = "";
		for (int i = 0; i < 150; i++)
		{
			Run(1f / 60f);
			alphas += blink.color.a;
		}
		// One character per 1/60 s frame: 30 to 60 zeros (0.5 to 1 s hidden), then 30 to 60 ones,
		// then hidden again.
		Assert.Matches("^0{30,60}1{30,60}0", alphas);
		Transform tyre = Obj("Tyre", Obj("Car")).AddComponent<TyreRotate>().transform;
		Run(0.1f);
		// Moving the car 1 left turns the tyre to about 4 degrees, and moving it back returns the
		// angle to 0.
		tyre.parent.localPosition = new Vector3(-1f, 0f, 0f);
		Run(0.5f);
		Near(4f, tyre.localRotation.eulerAngles.z);
		tyre.parent.localPosition = Vector3.zero;
		Run(0.5f);
		Near(0f, Mathf.DeltaAngle(0f, tyre.localRotation.eulerAngles.z));
	}
}
