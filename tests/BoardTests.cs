/*
 * Checks board loading through the game scene. The selected board picks the board scene, the
 * header text and the background. The board scene's rectangle, circle and path builders then place
 * pins from templates, and FlagNewPins assigns their types. The tests register scene builders with
 * Engine, load "4_2D Game" and step frames before checking positions, per-type counts and pin
 * faces, then pin down FlagNewPins with too many or too few pins and CanCreatePin's skip list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
	/// <summary>
	/// Three named textures let the check see which index the level maker chose; with board index 1
	/// selected it must be backgrounds[1].
	/// </summary>
	static Texture[] backgrounds = { new Texture2D { name = "Bg0" }, new Texture2D { name = "Bg1" }, new Texture2D { name = "Bg2" } };

	static void GameScene()
	{
		Text("BoardTextHeader", null);
		MakeLevel make = Obj("LevelMaker").AddComponent<MakeLevel>();
		make.bgTexture = backgrounds;
		make.useBgTextureList = true;
		Obj("Cannon", null, 0f, 30f);
	}

	static void BoardScene()
	{
		GameObject board = Obj("Board");
		WithRenderer(Obj("BoardBackground", board));
		// The rectangle uses the template made with true as Pin's last argument. After 0.2 s the
		// test expects a Face child on exactly those four pins, while the other pins get their
		// colour on face/PlaneBack.
		GameObject facesPin = Engine.MakeTemplate(Pin("RectPin", null, tPinType.Undefined, true));
		GameObject plainPin = Engine.MakeTemplate(Pin("PlainPin", null, tPinType.Undefined));
		facesPin.transform.position = plainPin.transform.position = new Vector3(5f, 5f, 0f);

		PinsMakeRect rect = Obj("Rect", board, 0f, 20f).AddComponent<PinsMakeRect>();
		rect.numCols = 3;
		rect.numRows = 2;
		rect.size = new Vector2(6f, 4f);
		rect.pinTemplate = facesPin;
		rect.indexDisablePinCreation = new[] { 2 };

		PinsMakeCircle circle = Obj("Circle", board, 0f, 10f).AddComponent<PinsMakeCircle>();
		circle.radius = 3f;
		circle.numberOfObjects = 6;
		circle.pinTemplate = plainPin;
		circle.indexDisablePinCreation = new int[0];

		GameObject path = Obj("Path", board);
		path.AddComponent<PinsMakeObjPath>().fillTemplate = plainPin;
		// The path builder puts one pin on each spline point, so pins 10 to 12 sit on these three
		// points.
		path.GetComponent<CRSpline>().pts = new[] { new Vector3(-4f, 5f, 0f), new Vector3(0f, 6f, 0f), new Vector3(4f, 5f, 0f) };

		FlagNewPins flag = board.AddComponent<FlagNewPins>();
		flag.maxTarget = 2;
		flag.maxMultiplier = 1;
		flag.maxSpecial = 1;
	}

	[Fact]
	public void J7_BoardLoadsAndItsPinsAreMadeAndFlagged()
	{
		StartGlobals();
		Globals.SetSelectedBoard(1);
		Engine.RegisterScene("4_2D Game", GameScene);
		Engine.RegisterScene("board_A02", BoardScene);
		Application.LoadLevel("4_2D Game");
		Engine.Step(10);
		Assert.Equal("Chapter 1 - Board 02", GameObject.Find("BoardTextHeader").GetComponent<TextMesh>().text);
		GameObject board = GameObject.Find("Board");
		Assert.Same(board.transform, GameObject.Find("Cannon").transform.parent);
		Assert.Same(backgrounds[1], board.transform.Find("BoardBackground").renderer.sharedMaterial.mainTexture);
		Assert.True(Globals.IsReadyToPlay());
		Assert.True(Globals.GetSelectedBoardAllPinsFlagged());

		ObjPin[] pins = board.GetComponentsInChildren(typeof(ObjPin)).Cast<ObjPin>().ToArray();
		// 13 pins in all: four from the rectangle, six on the circle and three on the path.
		Assert.Equal(13, pins.Length);
		Assert.All(pins, p => Assert.Equal("Pin", p.tag));
		// Indexed by pin type: the flag limits give 2, 1 and 1 at indices 2 to 4, and the other 9
		// pins are counted at index 1.
		Assert.Equal(new[] { 0, 9, 2, 1, 1, 0 }, Globals.selectedBoardMaxPins);
		Assert.Equal(new[] { 0, 9, 2, 1, 1, 0 }, Enumerable.Range(0, 6).Select(t => pins.Count(p => (int)p.pinType == t)));
		Assert.Equal(new[] { new Vector3(-2f, 21f, 0f), new Vector3(2f, 21f, 0f), new Vector3(-1f, 19f, 0f), new Vector3(1f, 19f, 0f) },
			pins.Take(4).Select(p => p.transform.position));
		Assert.Equal(new Vector3(0f, 13f, 0f), pins[4].transform.position);
		// Circle centre (0, 10), radius 3: the first pin is straight above at (0, 13), and the
		// next is 60 degrees on at (3·sin 60°, 10 + 3·cos 60°) = (2.6, 11.5).
		Assert.Equal(new Vector3(3f * Mathf.Sin(Mathf.PI / 3f), 11.5f, 0f), pins[5].transform.position);
		Assert.Equal(new[] { new Vector3(-4f, 5f, 0f), new Vector3(0f, 6f, 0f), new Vector3(4f, 5f, 0f) }, pins.Skip(10).Select(p => p.transform.position));

		Engine.Run(0.2f);
		foreach (ObjPin pin in pins.Take(4))
			Assert.Equal(new[] { "Face" + (int)pin.pinType }, pin.GetComponentsInChildren(typeof(Transform)).Where(t => t.name.StartsWith("Face")).Select(t => t.name));
		foreach (ObjPin pin in pins.Skip(4))
			Assert.Equal(Globals.pinMat[(int)pin.pinType].color, pin.transform.Find("face/PlaneBack").renderer.sharedMaterial.color);

		// Board index 0 loads board_A01, whose empty builder makes nothing, and gives the tutorial
		// header; the ready flag cleared here stays false.
		Globals.SetSelectedBoard(0);
		Engine.RegisterScene("board_A01", () => { });
		Globals.SetReadyToPlay(false);
		Application.LoadLevel("4_2D Game");
		Engine.Step(5);
		Assert.Equal("Tutorial", GameObject.Find("BoardTextHeader").GetComponent<TextMesh>().text);
		Assert.False(Globals.IsReadyToPlay());
	}

	[Fact]
	public void FlagNewPins_KeepsSurplusPinsAndTakesAllUndefinedWhenTooFew()
	{
		StartGlobals();
		for (int i = 0; i < 3; i++) Pin("Target" + i, null, tPinType.Target);
		GameObject[] undefined = { Pin("U0", null, tPinType.Undefined), Pin("U1", null, tPinType.Undefined) };
		Engine.Step();
		FlagNewPins flag = Obj("Flagger").AddComponent<FlagNewPins>();
		flag.FlagPins(1, tPinType.Target);
		// The count becomes the 3 targets already present, not the 1 requested, and no undefined
		// pin is converted.
		Assert.Equal(3, Globals.selectedBoardMaxPins[2]);
		Assert.All(undefined, u => Assert.Equal("PinUndefined", u.tag));
		flag.FlagPins(5, tPinType.Special);
		// Five specials are asked for but only two undefined pins exist, so both become specials
		// and the count is 2.
		Assert.Equal(2, Globals.selectedBoardMaxPins[4]);
		Assert.All(undefined, u => Assert.Equal(tPinType.Special, u.GetComponent<ObjPin>().pinType));
	}

	[Fact]
	public void CanCreatePin_SkipsDisabledIndicesAndANullListAllowsAll()
	{
		GameObject go = Obj("Builders");
		PinsMakeRect rect = go.AddComponent<PinsMakeRect>();
		rect.indexDisablePinCreation = new[] { 2 };
		Assert.False(rect.CanCreatePin(2));
		Assert.True(rect.CanCreatePin(3));
		// A builder whose disable list was never set allows every index.
		Assert.True(go.AddComponent<PinsMakeObjPath>().CanCreatePin(1));
	}
}
