/*
 * Walks the menu flow through scene builders registered with Engine: overlay screens and Escape,
 * synchronous and async scene loads, the sound toggle and music choice, the chapter tiles and
 * board grid with their locks, and the timing of the credits and page navigation. Each test builds
 * only the objects the scripts look up by name. It then drives them with Click, Tap and timed
 * Engine.Run calls and reads back text, active flags, positions and audio clips.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static Transform[] Children(string path)
	{
		List<Transform> list = new List<Transform>();
		// Enumerating a Transform gives its direct children in order, so the tests can index tiles
		// and board buttons by position.
		foreach (Transform t in GameObject.Find(path).transform) list.Add(t);
		return list.ToArray();
	}

	static string TextOf(Transform t, string child) { return t.Find(child).GetComponent<TextMesh>().text; }

	/// <summary>
	/// The first source is taken as the music player and the second as the button sound player, in
	/// the order GetComponentsInChildren returns them.
	/// </summary>
	static AudioSource[] Players() { return GameObject.Find("Globals").GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>().ToArray(); }

	// A chapter tile as the menus' prefab holds it.
	static GameObject Tile(string name, GameObject parent = null)
	{
		GameObject tile = Obj(name, parent);
		tile.AddComponent<Collider>().size = new Vector3(4f, 2f, 1f);
		tile.AddComponent<Button3D>();
		tile.AddComponent<FrameLevel>().icon = new Texture[0];
		Text("txtLevel", tile);
		Text("txtBoard", tile);
		WithRenderer(Obj("BackIcon", tile));
		Obj("cmdLock", tile);
		Obj("ComingSoon", tile);
		return tile;
	}

	[Fact]
	public void J3_OverlayScreensAndNavigation()
	{
		StartAt("2_SelectMenu", () => {
			MainCamera();
			Button<DoScreen>("cmdOptions", null, -5f, 20f).screen = tScreenType.ScreenOptions;
			Button<DoScreen>("cmdClose", null, 0f, 20f).screen = tScreenType.ScreenNone;
			Button<DoLoadLevel>("cmdPlay", null, 5f, 20f).levelToLoad = "3_BoardSelect";
			Button<DoLoadLevelAsync>("cmdPlayAsync", null, 5f, 25f).levelToLoad = "3_BoardSelect";
			Obj("QuitCheck").AddComponent<CheckQuitToSystem>();
			Obj("Child", Obj("Panel")).AddComponent<DoActivateDeactivate>();
		});
		Engine.RegisterScene("3_BoardSelect", () => {
			MainCamera();
			Obj("Back").AddComponent<DoBackButtonToScreen>().sceneToBack = "2_SelectMenu";
		});

		// Opening options counts as an active GUI screen for IsActiveScreenGUI; closing with
		// ScreenNone clears it.
		Click(GameObject.Find("cmdOptions"));
		Assert.True(Globals.screenOptions.active);
		Assert.True(Globals.IsActiveScreenGUI());
		Click(GameObject.Find("cmdClose"));
		Assert.False(Globals.screenOptions.active);
		Assert.False(Globals.IsActiveScreenGUI());

		// Escape with no overlay open shows the quit-to-system screen. ScreenNone then clears it,
		// so the later Escape reaches the board-select scene's back button and returns to the
		// select menu.
		Tap(KeyCode.Escape);
		Assert.True(Globals.screenQuitToSystem.active);
		Assert.Equal(tScreenType.ScreenQuitToSystem, Globals.GetActiveScreen());
		Globals.ShowScreen(tScreenType.ScreenNone);

		GameObject panel = GameObject.Find("Panel");
		DoActivateDeactivate activate = panel.transform.Find("Child").GetComponent<DoActivateDeactivate>();
		// The target is set after the scene is built, so DoActivate deactivates this panel, and
		// the child holding the script then reports inactive too.
		activate.target = panel;
		activate.SendMessage("DoActivate");
		Assert.False(panel.active);
		Assert.False(activate.gameObject.active);

		// DoLoadLevel swaps the scene at once: right after the click Back exists and cmdPlay is
		// gone.
		Click(GameObject.Find("cmdPlay"));
		Assert.NotNull(GameObject.Find("Back"));
		Assert.Null(GameObject.Find("cmdPlay"));
		Tap(KeyCode.Escape);
		// DoLoadLevelAsync loads only on the next frame, so Back appears after one Engine.Step and
		// not at the click.
		Click(GameObject.Find("cmdPlayAsync"));
		Assert.Null(GameObject.Find("Back"));
		Engine.Step();
		Assert.NotNull(GameObject.Find("Back"));
	}

	[Fact]
	public void ShowScreen_OverlaysAddUpAndOnlyNoneHidesThemAll()
	{
		StartGlobals();
		Globals.ShowScreen(tScreenType.ScreenAbout);
		Globals.ShowScreen(tScreenType.ScreenQuitToMainMenu);
		Assert.True(Globals.screenAbout.active && Globals.screenQuitToMainMenu.active);
		Assert.False(Globals.screenOptions.active);
		Globals.ShowScreen(tScreenType.ScreenNone);
		Assert.False(Globals.screenAbout.active || Globals.screenQuitToMainMenu.active);
	}

	[Fact]
	public void J4_SoundToggleMusicAndButtonSounds()
	{
		Material on = new Material { name = "On" }, off = new Material { name = "Off" };
		StartAt("2_SelectMenu", () => {
			MainCamera();
			DoSoundOnOff toggle = Button<DoSoundOnOff>("cmdSound", null, 0f, 20f);
			toggle.objToggleSound = WithRenderer(Obj("Icon", toggle.gameObject)).gameObject;
			toggle.materialOn = on;
			toggle.materialOff = off;
			toggle.GetComponent<Button3D>().soundGUI = tSoundGUI.ButtonToggle;
			Obj("Music").AddComponent<DoPlayMusic>().music = tMusicType.MainMenu;
		});
		// DoPlayMusic with MainMenu starts clip Music1 on the first player as soon as the select
		// menu loads.
		AudioSource music = Players()[0], sound = Players()[1];
		Renderer icon = GameObject.Find("Icon").renderer;
		Assert.Same(on, icon.sharedMaterial);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("Music1", music.clip.name);

		// Muting plays no toggle sound, so the sound player still has no clip.
		Click(GameObject.Find("cmdSound"));
		Assert.Same(off, icon.sharedMaterial);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled"));
		Assert.False(music.isPlaying);
		Assert.Null(sound.clip);

		// Turning sound back on restarts Music1 and plays the ButtonToggle sound, which the test
		// expects as clip SoundGUI3.
		Click(GameObject.Find("cmdSound"));
		Assert.Same(on, icon.sharedMaterial);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled"));
		Assert.True(music.isPlaying);
		Assert.Equal("Music1", music.clip.name);
		Assert.True(sound.isPlaying);
		Assert.Equal("SoundGUI3", sound.clip.name);

		// With board index 1 selected, DoPlayInGameMusic in the game scene switches the same music
		// player to Music5.
		Globals.SetSelectedBoard(1);
		Engine.RegisterScene("4_2D Game", () => Obj("Music").AddComponent<DoPlayInGameMusic>());
		Application.LoadLevel("4_2D Game");
		Engine.Step(2);
		Assert.Equal("Music5", music.clip.name);
	}

	[Fact]
	public void J5_ChapterMenuTilesAndSelection()
	{
		StartAt("2_SelectMenu", () => {
			MainCamera();
			// SetupSelectMenu clones this template once per chapter into FrameScroll; the three
			// chapters come from Globals, not from this scene.
			GameObject tile = Tile("FrameLevel");
			tile.AddComponent<DoSelectLevelAndLoad>().frameLevel = tile.GetComponent<FrameLevel>();
			Engine.MakeTemplate(tile);
			GameObject menu = Obj("Menu");
			Obj("FrameScroll", menu, 0f, 30f);
			menu.AddComponent<SetupSelectMenu>().framePrefab = tile;
		});
		Engine.RegisterScene("4_2D Game", () => Obj("GameScene"));
		Transform[] tiles = Children("Menu/FrameScroll");
		Assert.Equal(3, tiles.Length);
		// The second tile is a locked bonus and the third is marked coming soon, so only chapter
		// 1's button stays enabled, showing 2 of 3 boards.
		Assert.Equal(new[] { "Chapter 1", "Bonus", "Chapter 3" }, tiles.Select(t => TextOf(t, "txtLevel")));
		Assert.Equal(new[] { "2/3", "-/3", "-/3" }, tiles.Select(t => TextOf(t, "txtBoard")));
		Assert.Equal(new[] { false, true, false }, tiles.Select(t => t.Find("cmdLock").gameObject.active));
		Assert.Equal(new[] { false, false, true }, tiles.Select(t => t.Find("ComingSoon").gameObject.active));
		Assert.Equal(new[] { true, false, false }, tiles.Select(t => t.GetComponent<Button3D>().enabled));
		Assert.Equal(new Vector3(0f, 23f, 0f), tiles[1].position);

		// Clicking the locked bonus tile loads nothing; the first tile loads the game with level 0
		// and board index 1.
		Click(tiles[1].gameObject);
		Assert.Null(GameObject.Find("GameScene"));
		Click(tiles[0].gameObject);
		Assert.NotNull(GameObject.Find("GameScene"));
		Assert.Equal(0, Globals.GetSelectedLevel());
		Assert.Equal(1, Globals.GetSelectedBoard());
	}

	[Fact]
	public void J6_BoardSelectGridAndSelection()
	{
		StartAt("3_BoardSelect", () => {
			// A best score set on board index 1 before the grid is built shows under the second
			// button as "5,000".
			Globals.levelsInfo[0].boards[1].bestScore = 5000;
			MainCamera();
			GameObject button = Obj("ButtonBoard");
			ButtonBoard buttonBoard = button.AddComponent<ButtonBoard>();
			GameObject select = Button<DoSelectBoardAndLevel>("cmdSelect", button, 0f, 0f).gameObject;
			Text("txtNumBoard", select);
			Text("txtScore", select);
			Obj("cmdLock", select);
			Engine.MakeTemplate(button);
			FrameBoardSelect grid = Obj("Grid", null, 0f, 25f).AddComponent<FrameBoardSelect>();
			grid.buttonBoard = buttonBoard;
			grid.rows = 1;
			GameObject chapters = Obj("Chapters");
			Obj("FrameScroll", chapters, 40f, 30f);
			chapters.AddComponent<SetupBoardSelect>().frameBoardSelect = Engine.MakeTemplate(Tile("FrameLevel"));
		});
		Engine.RegisterScene("4_2D Game", () => {
			FrameLevel tile = Tile("LevelTile").GetComponent<FrameLevel>();
			tile.maxBoards = 3;
			tile.syncWithSelectedBoard = true;
		});
		// The grid clones ButtonBoard once per board of the chapter. Board index 0 shows
		// "Tutorial" in place of a score, and the third board is locked with an empty score.
		Transform[] boards = Children("Grid");
		Assert.Equal(new[] { "01", "02", "03" }, boards.Select(b => TextOf(b, "cmdSelect/txtNumBoard")));
		Assert.Equal(new[] { "Tutorial", "5,000", "" }, boards.Select(b => TextOf(b, "cmdSelect/txtScore")));
		Assert.Equal(new[] { false, false, true }, boards.Select(b => b.Find("cmdSelect/cmdLock").gameObject.active));
		Assert.Equal(new[] { true, true, false }, boards.Select(b => b.Find("cmdSelect").GetComponent<Button3D>().enabled));
		Assert.Equal(new Vector3(6f, 19.75f, 0f), boards[2].position);
		Assert.Equal(3, Children("Chapters/FrameScroll").Length);

		// A click on the locked third board changes nothing and stays in the board-select scene.
		Click(boards[2].Find("cmdSelect").gameObject);
		Assert.Equal(0, Globals.GetSelectedBoard());
		Assert.NotNull(GameObject.Find("Grid"));
		Click(boards[1].Find("cmdSelect").gameObject);
		Assert.Equal(1, Globals.GetSelectedBoard());
		// The game scene's LevelTile is synced to the selected board and shows board index 1 as
		// "2/3" with maxBoards 3.
		Engine.Step();
		Assert.Equal("2/3", TextOf(GameObject.Find("LevelTile").transform, "txtBoard"));
	}

	static float[] PagesX(GameObject[] pages) { return pages.Select(p => p.transform.position.x).ToArray(); }

	[Fact]
	public void J14_CreditsRunPageByPage()
	{
		GameObject[] pages = null;
		// The builder assigns pages on every load, so after the second load PagesX reads the new
		// scene's pages.
		System.Action credits = () => {
			MainCamera();
			FinalCredits final = Obj("Credits").AddComponent<FinalCredits>();
			final.credits = pages = new[] { Obj("Page0"), Obj("Page1"), Obj("Page2") };
			Button<DoShowNextCredit>("cmdNext", null, 0f, 5f).finalCredits = final;
		};
		StartGlobals();
		Globals.SetEndCredits(true);
		Engine.RegisterScene("5_FinalCredits", credits);
		Application.LoadLevel("5_FinalCredits");
		// With the end-credits flag set the scene plays Music3 and clears the flag, so the second
		// load below plays Music2.
		Engine.Step(3);
		Assert.Equal("Music3", Players()[0].clip.name);
		Assert.False(Globals.IsEndCredits());
		Assert.Equal(new[] { 0f, 0f, 0f }, PagesX(pages));
		// Every 3 seconds the page in view moves to x = 100 and the next one is shown at x = 0.
		// After the third page the second page returns, and the first page stays away.
		Engine.Run(3f);
		Assert.Equal(new[] { 100f, 0f, 0f }, PagesX(pages));
		Engine.Run(3f);
		Assert.Equal(new[] { 100f, 100f, 0f }, PagesX(pages));
		Engine.Run(3.1f);
		Assert.Equal(new[] { 100f, 0f, 100f }, PagesX(pages));

		Application.LoadLevel("5_FinalCredits");
		Engine.Step(3);
		Assert.Equal("Music2", Players()[0].clip.name);
		Assert.Equal(new[] { 100f, 0f, 100f }, PagesX(pages));
		// cmdNext turns the page at once and cycles only between the second and third pages; the
		// timer keeps turning pages after the clicks.
		Click(GameObject.Find("cmdNext"));
		Assert.Equal(new[] { 100f, 100f, 0f }, PagesX(pages));
		Click(GameObject.Find("cmdNext"));
		Assert.Equal(new[] { 100f, 0f, 100f }, PagesX(pages));
		Engine.Run(3f);
		Assert.Equal(new[] { 100f, 100f, 0f }, PagesX(pages));
	}

	static GameObject PageButton(string name, float x, PageNavigation nav, string message)
	{
		// A clickable that sends the named message to the PageNavigation object.
		Button3D button = Clickable(name, null, x, 10f);
		button.onClickMessage = new[] { new ObjMessage { target = nav.gameObject, message = message } };
		return button.gameObject;
	}

	[Fact]
	public void J14_PageButtonsTurnPagesAndHideAtTheEndsOrWrapWhenCycling()
	{
		StartGlobals();
		MainCamera();
		PageNavigation nav = Obj("Pages").AddComponent<PageNavigation>();
		GameObject[] pages = { Obj("P0"), Obj("P1"), Obj("P2") };
		nav.pages = pages;
		nav.cmdBack = PageButton("Back", -5f, nav, "DoShowPrevPage");
		nav.cmdNext = PageButton("Next", 5f, nav, "DoShowNextPage");
		Engine.Step();
		Assert.Equal(new[] { true, false, false }, pages.Select(p => p.active));
		// On the first page the back button is hidden, so clicking it leaves page 0 in view.
		Assert.False(nav.cmdBack.active);
		Click(nav.cmdBack);
		Assert.True(pages[0].active);
		// With no clicks the pages advance by themselves after 3 seconds, which brings both
		// buttons into view.
		Engine.Run(3f);
		Assert.True(pages[1].active && nav.cmdBack.active && nav.cmdNext.active);
		Click(nav.cmdBack);
		Assert.True(pages[0].active);
		Click(nav.cmdNext);
		Click(nav.cmdNext);
		Assert.Equal(new[] { false, false, true }, pages.Select(p => p.active));
		Assert.False(nav.cmdNext.active);

		// With cycling on, back from page 0 wraps to the last page, and the timer wraps from the
		// last page to page 0.
		nav.cyclePages = true;
		Click(nav.cmdBack);
		Click(nav.cmdBack);
		Click(nav.cmdBack);
		Assert.True(pages[2].active);
		Engine.Run(3f);
		Assert.True(pages[0].active);
	}
}
