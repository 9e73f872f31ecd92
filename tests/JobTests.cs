using System;
using System.IO;
using System.Linq;
using UnityEngine;
using MelbeNor.Language;
using MelbeNor.Metadata;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, each on a new scene as the example builds it.
/// </summary>
public class JobTests
{
	private readonly StringWriter m_Out = new StringWriter();
	private readonly Scene m_Scene;

	public JobTests()
	{
		m_Scene = new Scene(m_Out);
	}

	private string[] Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			m_Scene.Run(command);
		}
		return m_Out.ToString().Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
	}

	private GameObject Move(string name)
	{
		return m_Scene.MoveButtons().First(move => move.name == name);
	}

	private string[] Shown()
	{
		return m_Scene.Panels.Where(panel => panel.Value.activeSelf).Select(panel => panel.Key).ToArray();
	}

	private string[] Handlers()
	{
		return m_Scene.MoveButtons().Select(move => move.GetComponent<UIButtonMessage>().functionName).Distinct().ToArray();
	}

	private bool[] Enabled()
	{
		return m_Scene.MoveButtons().Select(move => move.GetComponent<UIButton>().isEnabled).ToArray();
	}

	[Fact]
	public void Job1_StartUpBuildsTheMovesAndSelectsTheDefault()
	{
		GameObject[] moves = m_Scene.MoveButtons().ToArray();
		Assert.Equal(new string[] { "0|ServeFlat", "1|ForeHandFlat", "2|BackHandOneHandedFlat", "3|BackHandSlice", "4|ForeHandTopSpin", "5|VolleyForeHand" },
			moves.Select(move => move.name));
		Assert.Equal(new string[] { "Flat Serve", "Flat Forehand", "Flat Backhand", "Backhand Slice", "Topspin Forehand", "Forehand Volley" },
			moves.Select(move => move.GetComponentInChildren<UILabel>().text));
		Assert.All(moves, move => Assert.Equal(new Vector3(340f, 55f, 1f), move.GetComponentInChildren<UISprite>().transform.localScale));
		Assert.All(moves, move => Assert.Equal(new Vector3(340f, 55f, 0f), ((BoxCollider)move.collider).size));
		Assert.Equal(new string[] { "ActionButtonPressed", "ActionButtonPressed", "ActionButtonPressed", "LockedActionButtonPressed", "LockedActionButtonPressed", "LockedActionButtonPressed" },
			moves.Select(move => move.GetComponent<UIButtonMessage>().functionName));
		UIButton locked = moves[3].GetComponent<UIButton>();
		Assert.Equal(Scene.Colours["LockedBackground"], locked.GetComponentInChildren<UISprite>().color);
		Assert.Equal(Scene.Colours["LockedText"], locked.GetComponentInChildren<UILabel>().color);
		Assert.Equal(Scene.Colours["LockedHover"], locked.hover);
		Assert.Equal(Scene.Colours["UnlockedBackground"], moves[0].GetComponentInChildren<UISprite>().color);
		Assert.Equal(Scene.Colours["UnlockedText"], moves[0].GetComponentInChildren<UILabel>().color);

		Assert.Contains("event ActionButtonPressedEvent BackHandOneHandedFlat", Run());
		Assert.Equal(new bool[] { true, true, false, true, true, true }, Enabled());
		Assert.Equal("Flat Backhand", m_Scene.VerticalLabel.text);
	}

	[Fact]
	public void Job3_LockedMoveOpensTheStoreFromAnyScreen()
	{
		Run("click LanguageButton");
		Move("3|BackHandSlice").SendMessage("OnClick", null);

		string[] printed = Run();
		Assert.Contains("event LockedActionButtonPressedEvent 3|BackHandSlice", printed);
		Assert.Contains("event MainMenuStateEvent", printed);
		Assert.Equal(new string[] { "IAPPanel" }, Shown());
	}

	[Theory]
	[InlineData("PurchaseButton")]
	[InlineData("RestoreButton")]
	public void Job4_StoreUnlocksOnlyWhatIsPaid(string button)
	{
		Assert.Contains("event " + button + "PressedEvent", Run("click IAPButton", "click " + button));
		Assert.Equal(new string[] { "ActionButtonPressed", "LockedActionButtonPressed" }, Handlers());
		Assert.False(m_Scene.BusyIcon.activeSelf);
		Assert.True(m_Scene.Buttons["PurchaseButton"].GetComponent<UIButton>().isEnabled);
		Assert.True(m_Scene.Buttons["RestoreButton"].GetComponent<UIButton>().isEnabled);

		AppStore.Grant(MetaDataController.Instance.GetData("BackHandSlice").AndroidIAPID);
		try
		{
			Run("click " + button);
			Assert.Equal(new string[] { "ActionButtonPressed" }, Handlers());
		}
		finally
		{
			AppStore.Grant();
		}
	}

	[Fact]
	public void Job5_FrenchRelabelsAndLaysOutTheList()
	{
		m_Scene.Moves.transform.localPosition = new Vector3(0f, 40f, 0f);
		Run("click LanguageButton", "click FrenchButton");

		Assert.Equal(new string[] { "Service à plat", "Coup droit plat", "Revers à une main à plat", "Revers coupé", "Coup droit lifté", "Volée de coup droit" },
			m_Scene.MoveButtons().Select(move => move.GetComponentInChildren<UILabel>().text));
		Assert.Equal(new float[] { 55f, 55f, 110f, 55f, 55f, 110f }, m_Scene.MoveButtons().Select(move => ((BoxCollider)move.collider).size.y));
		Assert.Equal(110f, Move("2|BackHandOneHandedFlat").GetComponentInChildren<UISprite>().transform.localScale.y);
		Assert.Equal(new float[] { 0f, -55f, -110f, -220f, -275f, -330f }, m_Scene.MoveButtons().Select(move => move.transform.localPosition.y));
		Assert.Equal(Vector3.zero, m_Scene.Moves.transform.localPosition);
		Assert.Equal("Revers à une main à plat", m_Scene.VerticalLabel.text);

		Move("2|BackHandOneHandedFlat").SendMessage("OnPress", false);
		Assert.Equal(-110f, Move("2|BackHandOneHandedFlat").transform.localPosition.y);
	}

	[Fact]
	public void Job8_MenuScreensOpenAndGoBack()
	{
		foreach (string screen in new string[] { "Credits", "Language", "Links", "IAP", "Instructions" })
		{
			Run("click " + screen + "Button");
			Assert.Equal(new string[] { screen + "Panel" }, Shown());
			Run("click " + screen + "BackButton");
			Assert.Equal(new string[] { "MainMenuPanel" }, Shown());
		}
	}

	[Fact]
	public void MetaData_AKeyItDoesNotHoldHasNoName()
	{
		Assert.Equal(string.Empty, MetaDataController.Instance.GetLocalizedName("NoSuchMove"));
	}

	[Fact]
	public void Job2_ChoosingAFreeMoveSelectsOnlyIt()
	{
		Assert.Contains("event ActionButtonPressedEvent ForeHandFlat", Run("click TrainButton", "click ShowActionPanel", "click 1|ForeHandFlat"));
		Assert.Equal(new bool[] { true, false, true, true, true, true }, Enabled());
		Assert.Equal("Flat Forehand", m_Scene.VerticalLabel.text);
	}

	[Fact]
	public void Job6_CameraPresetsStayMarkedUntilASwipeAlongTheirAxis()
	{
		string[] presets = { "High", "Mid", "Low", "North", "South", "East", "West" };
		Func<bool[]> enabled = () => presets.Select(preset => m_Scene.Buttons["CameraPanel" + preset].GetComponent<UIButton>().isEnabled).ToArray();

		string[] printed = Run("click TrainButton", "click ShowCameraPanel", "click CameraPanelHigh", "click CameraPanelNorth");
		Assert.Contains("event CameraPanelHighPressedEvent", printed);
		Assert.Contains("event CameraPanelNorthPressedEvent", printed);
		Assert.Equal(new bool[] { false, true, true, false, true, true, true }, enabled());
		Run("drag 4 0");
		Assert.Equal(new bool[] { false, true, true, true, true, true, true }, enabled());
		Run("click CameraPanelEast", "drag 0 4");
		Assert.Equal(new bool[] { true, true, true, true, true, false, true }, enabled());
	}

	[Fact]
	public void Job7_TransportIsIgnoredWhileTheCameraFades()
	{
		string[] clicks = { "click PlayButton", "click PauseButton", "click SlowMoButton", "click StepButton", "click RewindButton" };
		Run("click TrainButton", "frames 59");
		Assert.DoesNotContain(Run(clicks), line => line.EndsWith("ButtonPressedEvent") && !line.Contains("Train"));

		Run("frames 2");
		string[] printed = Run(clicks);
		Assert.All(new string[] { "Play", "Pause", "SlowMo", "Step", "Rewind" }, button => Assert.Contains("event " + button + "ButtonPressedEvent", printed));
	}

	[Fact]
	public void Job8_SceneControlsShowAndHide()
	{
		string[] scene = { "SmallCameraPanel", "SmallActionsPanel", "PlayButtonsPanel" };
		Assert.Contains("event SceneStateEvent", Run("click TrainButton"));
		Assert.Equal(scene, Shown());
		Assert.True(m_Scene.Buttons["MainMenuButton"].activeSelf);

		Run("click ShowCameraPanel", "click ShowActionPanel");
		Assert.Equal(new string[] { "SmallCameraPanel", "MainCameraPanel", "SmallActionsPanel", "MainActionsPanel", "PlayButtonsPanel" }, Shown());
		Run("click CameraPanelCross", "click ShowActionPanel");
		Assert.Equal(scene, Shown());

		Run("click ShowCameraPanel", "click ShowActionPanel");
		Assert.Contains("event MainMenuStateEvent", Run("click MainMenuButton"));
		Assert.Equal(new string[] { "MainMenuPanel" }, Shown());
		Assert.False(m_Scene.Buttons["MainMenuButton"].activeSelf);
	}

	[Fact]
	public void Job9_RelaysRaiseTheirEvents()
	{
		string[] printed = Run("click DeviceButton", "click LinksButton", "click MelbeNorSiteButton", "click MelbeNorFBButton", "click ZenverixSiteButton",
			"click LinksBackButton", "click TrainButton", "click ShowInfoButton", "click ShowTipsButton",
			"click GripsOpenButton", "click GripsCloseButton", "click GripButton", "drag 3 0");
		Assert.All(new string[] { "DeviceButtonPressedEvent", "MelbeNorSiteButtonPressedEvent", "MelbeNorFBButtonPressedEvent", "ZenverixSiteButtonPressedEvent",
			"ShowInfoButtonPressedEvent", "ShowTipsButtonPressedEvent", "GripsOpenButtonPressedEvent", "GripsCloseButtonPressedEvent",
			"GripButtonPressedEvent GripButton", "FallthroughDragEvent 3 0" }, line => Assert.Contains("event " + line, printed));
	}

	[Fact]
	public void Job10_BumpLabelComesForwardAfterStartAndAfterADrag()
	{
		Run("click TrainButton", "click ShowActionPanel", "frames 2");
		Assert.Equal(0f, m_Scene.BumpLabel.transform.localPosition.z);
		Run("frames 1");
		Assert.Equal(-1f, m_Scene.BumpLabel.transform.localPosition.z);

		m_Scene.BumpLabel.transform.localPosition = Vector3.zero;
		Run("scroll");
		Assert.Equal(0f, m_Scene.BumpLabel.transform.localPosition.z);
		Run("frames 1");
		Assert.Equal(-1f, m_Scene.BumpLabel.transform.localPosition.z);

		UnityEngine.Object.Destroy(m_Scene.BumpLabel.gameObject);
		m_Scene.BumpLabel.transform.localPosition = Vector3.zero;
		Run("scroll", "frames 1");
		Assert.Equal(0f, m_Scene.BumpLabel.transform.localPosition.z);
	}

	[Fact]
	public void Job11_EveryAnimationRunsAtAQuarterSpeed()
	{
		m_Scene.Animation.AddClip(new AnimationClip(), "Volley");
		Run("frames 1");
		Assert.Equal(new float[] { 0.25f, 0.25f, 0.25f }, m_Scene.Animation.Cast<AnimationState>().Select(state => state.speed));
	}

	[Fact]
	public void Job12_ADestroyedControllerNoLongerHearsTheLanguage()
	{
		UnityEngine.Object.Destroy(m_Scene.Controller.gameObject);
		LanguageController.Instance.SetLanguage(LanguageType.French);
		Assert.Equal("Flat Serve", Move("0|ServeFlat").GetComponentInChildren<UILabel>().text);
	}
}
