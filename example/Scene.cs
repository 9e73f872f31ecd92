// The start: does the engine's part and no more. It builds the scene the engine would load, runs its
// frames, prints every UIController and UIFSMEngine event, and turns typed commands into touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;
using MelbeNor.Controls;
using MelbeNor.Language;
using MelbeNor.UI;
using MelbeNor.UI.Engines;

/// <summary>
/// Rebuilds, as the engine would load it, the scene that UIController runs in. While the root is
/// inactive, it creates every panel and button. Each button gets a UIButtonMessage that calls the
/// controller method named after the button plus "Pressed". The controller's private fields are
/// written by reflection. Event printing is hooked before the root is activated and the first frame
/// runs, so events raised in that frame are printed too. Main then passes each input line to Run:
/// click and scroll go through Touch, where hidden or disabled objects refuse them, and Show prints
/// the panels, move buttons and states that result.
/// </summary>
public class Scene
{
	/// <summary>
	/// The move buttons' colours, by the name of the controller's field less "m_ActionButton" and "Colour".
	/// </summary>
	public static readonly Dictionary<string, Color> Colours = new Dictionary<string, Color>
	{
		{ "LockedBackground", new Color(0.3f, 0.3f, 0.3f) },
		{ "UnlockedBackground", new Color(1f, 1f, 1f) },
		{ "LockedHover", new Color(0.4f, 0.4f, 0.4f) },
		{ "UnlockedHover", new Color(0.9f, 0.9f, 0.6f) },
		{ "LockedText", new Color(0.7f, 0.7f, 0.7f) },
		{ "UnlockedText", new Color(0f, 0f, 0f) },
	};

	/// <summary>
	/// Each panel with the buttons placed on it, named after their handlers less "Pressed".
	/// </summary>
	private static readonly string[][] s_Panels =
	{
		new string[] { "MainMenuPanel", "TrainButton", "LanguageButton", "CreditsButton", "LinksButton", "IAPButton", "InstructionsButton", "DeviceButton" },
		new string[] { "CreditsPanel", "CreditsBackButton" },
		new string[] { "LanguagePanel", "EnglishButton", "FrenchButton", "SpanishButton", "LanguageBackButton" },
		new string[] { "LinksPanel", "MelbeNorSiteButton", "MelbeNorFBButton", "ZenverixSiteButton", "LinksBackButton" },
		new string[] { "IAPPanel", "PurchaseButton", "RestoreButton", "IAPBackButton" },
		new string[] { "InstructionsPanel", "InstructionsBackButton" },
		new string[] { "SmallCameraPanel", "ShowCameraPanel" },
		new string[] { "MainCameraPanel", "CameraPanelCross", "CameraPanelHigh", "CameraPanelMid", "CameraPanelLow", "CameraPanelNorth", "CameraPanelSouth", "CameraPanelEast", "CameraPanelWest" },
		new string[] { "SmallActionsPanel", "ShowActionPanel", "GripsOpenButton", "GripsCloseButton", "GripButton" },
		new string[] { "MainActionsPanel" },
		new string[] { "PlayButtonsPanel", "PlayButton", "PauseButton", "SlowMoButton", "StepButton", "RewindButton", "ShowInfoButton", "ShowTipsButton" },
	};

	/// <summary>
	/// Every button GameObject by its own name, filled by Button; Touch searches it and Show looks
	/// names up in it.
	/// </summary>
	public readonly Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();
	/// <summary>
	/// Panel GameObjects keyed by the first entry of each s_Panels row.
	/// </summary>
	public readonly Dictionary<string, GameObject> Panels = new Dictionary<string, GameObject>();
	public readonly UIController Controller;
	/// <summary>
	/// Held so that Show can read back what the controller writes into these widgets.
	/// </summary>
	public readonly UILabel VerticalLabel;
	public readonly UITable Table;
	public readonly UIDraggablePanel Moves;
	public readonly CameraFade Fade;
	public readonly GameObject BusyIcon;
	public readonly UILabel BumpLabel;
	public readonly Animation Animation;
	/// <summary>
	/// Event lines and Show's report both go here.
	/// </summary>
	private readonly TextWriter m_Out;

	public static void Main()
	{
		Scene scene = new Scene(Console.Out);
		string line;
		// ReadLine returns null once input ends, which ends the loop.
		while ((line = Console.ReadLine()) != null)
		{
			scene.Run(line);
		}
	}

	/// <summary>
	/// Loads the scene as the engine would: the last one goes, the new one is built inactive, the
	/// controller's fields are set, then it is activated and a frame runs.
	/// </summary>
	public Scene(TextWriter output)
	{
		m_Out = output;
		// Destroys every root object and drops every coroutine left by an earlier Scene, so each
		// one starts from an empty scene.
		EngineLoop.DestroyAll();

		GameObject root = new GameObject("UI Root");
		// Frame only runs behaviours that are active in the hierarchy, so nothing under this root
		// runs until it is activated below.
		root.SetActive(false);
		Controller = Make("UIController", root.transform).AddComponent<UIController>();
		foreach (string[] panel in s_Panels)
		{
			GameObject go = Make(panel[0], root.transform);
			// Every panel starts hidden, so only what the controller turns on is shown.
			go.SetActive(false);
			// The field name is m_ plus the panel name, e.g. MainMenuPanel fills m_MainMenuPanel.
			Set("m_" + panel[0], go.AddComponent<UIPanel>());
			Panels[panel[0]] = go;
			// Skip(1) passes over the panel name and the rest of the row are its buttons, so a
			// one-entry row such as MainActionsPanel makes a panel with no buttons.
			foreach (string button in panel.Skip(1))
			{
				Button(button, go.transform);
			}
		}
		// The button names and field names differ: CameraPanelHigh fills m_CameraHighButton, and
		// so on for each preset.
		foreach (string preset in new string[] { "High", "Mid", "Low", "North", "South", "East", "West" })
		{
			Set("m_Camera" + preset + "Button", Buttons["CameraPanel" + preset].GetComponent<UIButton>());
		}
		Set("m_PurchaseButton", Buttons["PurchaseButton"].GetComponent<UIButton>());
		Set("m_RestoreButton", Buttons["RestoreButton"].GetComponent<UIButton>());

		// The menu button sits directly under the root, outside every panel, and starts hidden.
		GameObject menuButton = Button("MainMenuButton", root.transform).gameObject;
		menuButton.SetActive(false);
		Set("m_MainMenuButton", menuButton.AddComponent<UIImageButton>());

		// The icon is a child of the IAP panel, so it only counts as shown in the hierarchy while
		// that panel is active.
		BusyIcon = Make("BusyIcon", Panels["IAPPanel"].transform);
		BusyIcon.SetActive(false);
		Set("m_BusyIcon", BusyIcon.AddComponent<BusyIconAnimator>());

		VerticalLabel = Make("VerticalLabel", root.transform).AddComponent<UILabel>();
		Set("m_VerticalLabel", VerticalLabel);
		Moves = Make("Moves", Panels["MainActionsPanel"].transform).AddComponent<UIDraggablePanel>();
		// The same draggable panel fills two controller fields.
		Set("m_ActionsDraggablePanel", Moves);
		Set("m_ActionButtonsDragPanel", Moves);
		// The table is a child of Moves, so dragging Moves carries every move button, and
		// MoveButtons reads this table's children.
		Table = Make("Table", Moves.transform).AddComponent<UITable>();
		Set("m_ActionsTable", Table);
		Fade = Make("CameraFade", root.transform).AddComponent<CameraFade>();
		Set("m_CameraFade", Fade);
		BumpLabel = Make("BumpLabel", Panels["MainActionsPanel"].transform).AddComponent<UILabel>();
		BumpLabel.gameObject.AddComponent<UILabelDynamicBump>();
		GameObject player = Make("Player", root.transform);
		Animation = player.AddComponent<Animation>();
		// The two clips give Show two animation states whose speeds it prints.
		Animation.AddClip(new AnimationClip(), "Forehand");
		Animation.AddClip(new AnimationClip(), "Backhand");
		player.AddComponent<AnimationSpeedControl>();
		// The prefab has no parent, so it is outside the inactive root and outside every panel.
		Set("m_ActionButtonPrefab", MovePrefab());
		foreach (KeyValuePair<string, Color> colour in Colours)
		{
			// The key builds the field name, e.g. LockedHover fills
			// m_ActionButtonLockedHoverColour.
			Set("m_ActionButton" + colour.Key + "Colour", colour.Value);
		}

		PrintEvents(Controller, typeof(UIController));
		// No instance is passed for UIFSMEngine; PrintEvents gives static events a null target.
		PrintEvents(null, typeof(UIFSMEngine));
		// Activation comes only after every field and handler is set; the frame then runs each
		// behaviour's Start and Update once.
		root.SetActive(true);
		EngineLoop.Frame();
	}

	/// <summary>
	/// Runs one command: click NAME, drag X Y, scroll, frames N or show.
	/// </summary>
	public void Run(string line)
	{
		// The line is split on single spaces, so a double space gives an empty word, which matches
		// no name.
		string[] words = line.Split(' ');
		switch (words[0])
		{
			case "click":
				// A name that Touch accepts gets OnClick, and its UIButtonMessage then sends the
				// name plus Pressed to the controller.
				GameObject button = Touch(go => go.name == words[1]);
				if (button != null)
				{
					button.SendMessage("OnClick", null);
				}
				break;
			case "drag":
				// A drag that hits no widget goes to UICamera.fallThrough, with invariant-culture
				// numbers, e.g. "drag 0 -40" sends (0, -40).
				UICamera.fallThrough.SendMessage("OnDrag", new Vector2(Number(words[1]), Number(words[2])));
				break;
			case "scroll":
				// None of the Buttons has a UIDragPanelContents, so this picks the first move
				// button that takes the touch.
				GameObject move = Touch(go => go.GetComponent<UIDragPanelContents>() != null);
				if (move != null)
				{
					// The sequence is press, drag 40 up, then release; UIDraggablePanel calls
					// onDragFinished only on a release that follows a drag.
					move.SendMessage("OnPress", true);
					move.SendMessage("OnDrag", new Vector2(0f, 40f));
					move.SendMessage("OnPress", false);
				}
				break;
			case "frames":
				// "frames 0" runs no frame.
				for (int i = 0; i < int.Parse(words[1]); ++i)
				{
					EngineLoop.Frame();
				}
				break;
			case "show":
				Show();
				break;
			default:
				// An unknown word or an empty line prints the usage.
				m_Out.WriteLine("commands: click NAME, drag X Y, scroll, frames N, show");
				break;
		}
	}

	/// <summary>
	/// Returns the table's direct children in transform order, the same order in which Reposition
	/// stacks them.
	/// </summary>
	public IEnumerable<GameObject> MoveButtons()
	{
		return Table.transform.Cast<Transform>().Select(t => t.gameObject);
	}

	/// <summary>
	/// Must stay public, because PrintEvents finds it with GetMethod("Print"). A GameObject prints
	/// by its name, a Vector2 as two invariant numbers, and a null value prints only the event
	/// name.
	/// </summary>
	public void Print(string name, object value)
	{
		GameObject go = value as GameObject;
		if (go != null)
		{
			value = go.name;
		}
		if (value is Vector2)
		{
			value = Number(((Vector2)value).x) + " " + Number(((Vector2)value).y);
		}
		m_Out.WriteLine("event " + name + (value == null ? string.Empty : " " + value));
	}

	/// <summary>
	/// As a touch: only an active object with an enabled collider takes it.
	/// </summary>
	private GameObject Touch(Func<GameObject, bool> which)
	{
		// Fixed buttons are searched before move buttons. The which test runs first, so a collider
		// is read only on objects that match it.
		GameObject go = Buttons.Values.Concat(MoveButtons()).FirstOrDefault(b => which(b) && b.activeInHierarchy && b.collider.enabled);
		if (go == null)
		{
			m_Out.WriteLine("refused: nothing there takes the touch");
		}
		return go;
	}

	private void Show()
	{
		// MainMenuButton is listed with the panels; any name not in Panels is looked up in
		// Buttons.
		m_Out.WriteLine("panels shown: " + string.Join(" ", Panels.Keys.Concat(new string[] { "MainMenuButton" })
			.Where(name => (Panels.ContainsKey(name) ? Panels[name] : Buttons[name]).activeInHierarchy)));
		m_Out.WriteLine("vertical label: " + VerticalLabel.text);
		foreach (GameObject move in MoveButtons())
		{
			UIButton button = move.GetComponent<UIButton>();
			UILabel label = move.GetComponentInChildren<UILabel>();
			// Colours print as their Colours key, background then text. Height is the collider's y
			// size, which Reposition uses to space the moves.
			m_Out.WriteLine("move " + move.name + " \"" + label.text + "\" enabled " + button.isEnabled
				+ " handler " + move.GetComponent<UIButtonMessage>().functionName
				+ " colour " + Name(move.GetComponentInChildren<UISprite>().color) + "/" + Name(label.color)
				+ " height " + Number(((BoxCollider)move.collider).size.y) + " y " + Number(move.transform.localPosition.y));
		}
		// Substring(11) cuts off the eleven letters of "CameraPanel", leaving e.g. "High". Cross
		// is left out because it has no preset field.
		m_Out.WriteLine("camera buttons enabled: " + string.Join(" ", Buttons.Keys.Where(name => name.StartsWith("CameraPanel") && name != "CameraPanelCross")
			.Select(name => name.Substring(11) + " " + Buttons[name].GetComponent<UIButton>().isEnabled)));
		m_Out.WriteLine("busy icon: " + BusyIcon.activeInHierarchy + ", fading: " + Fade.IsFading
			+ ", moves panel y: " + Number(Moves.transform.localPosition.y) + ", language: " + LanguageController.Instance.Language);
		m_Out.WriteLine("bump label z: " + Number(BumpLabel.transform.localPosition.z) + ", animation speeds: "
			+ string.Join(" ", Animation.Cast<AnimationState>().Select(state => Number(state.speed))));
	}

	private static string Name(Color colour)
	{
		// A colour equal to no entry prints as "disabled", e.g. UIButton's disabledColor of 0.5
		// grey.
		return Colours.Where(c => c.Value.Equals(colour)).Select(c => c.Key).FirstOrDefault() ?? "disabled";
	}

	/// <summary>
	/// Invariant culture in both directions, so input and output use a dot as the decimal mark
	/// whatever the machine's locale.
	/// </summary>
	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static string Number(float value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	private static GameObject Make(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// The collider is what lets Touch accept the button. The Background sprite is the child that
	/// UIButton recolours and reads its default colour from. The UIButton is added last and
	/// returned.
	/// </summary>
	private UIButton Button(string name, Transform panel)
	{
		GameObject go = Make(name, panel);
		go.AddComponent<BoxCollider>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = Controller.gameObject;
		message.functionName = name + "Pressed";
		Make("Background", go.transform).AddComponent<UISprite>();
		Buttons[name] = go;
		return go.AddComponent<UIButton>();
	}

	/// <summary>
	/// The move button prefab: kept out of every panel, as a prefab is not in the scene's layout.
	/// </summary>
	private static GameObject MovePrefab()
	{
		GameObject prefab = new GameObject("ActionButton");
		prefab.AddComponent<UIButton>();
		prefab.AddComponent<UIButtonMessage>();
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<UIDragPanelContents>();
		prefab.AddComponent<UIButtonOffset>();
		// The background starts in the unlocked colour, so a UIButton that reads its default from
		// this sprite gets that colour.
		Make("Background", prefab.transform).AddComponent<UISprite>().color = Colours["UnlockedBackground"];
		// Sixteen characters a line: words of 6, 3 and 8 letters wrap after the second word, since
		// 10 + 1 + 8 = 19 > 16, which gives 2 lines.
		Make("Label", prefab.transform).AddComponent<UILabel>().lineWidth = 16;
		return prefab;
	}

	private void Set(string field, object value)
	{
		// Writes a private instance field of UIController by name; a name the type lacks leaves
		// GetField null, and SetValue then throws.
		typeof(UIController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Controller, value);
	}

	/// <summary>
	/// Subscribes Print to every public event of the type, whatever its delegate.
	/// </summary>
	private void PrintEvents(object target, Type type)
	{
		// Covers instance and static events. For each one it compiles a lambda with the delegate's
		// own parameters, which calls Print with the event name and the first argument boxed, or
		// null when there are no parameters.
		foreach (EventInfo info in type.GetEvents(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
		{
			ParameterExpression[] parameters = info.EventHandlerType.GetMethod("Invoke").GetParameters()
				.Select(p => Expression.Parameter(p.ParameterType)).ToArray();
			Expression value = parameters.Length == 0 ? (Expression)Expression.Constant(null) : Expression.Convert(parameters[0], typeof(object));
			Expression call = Expression.Call(Expression.Constant(this), GetType().GetMethod("Print"), Expression.Constant(info.Name), value);
			// Static events take a null target; instance events take the one given.
			info.AddEventHandler(info.AddMethod.IsStatic ? null : target, Expression.Lambda(info.EventHandlerType, call, parameters).Compile());
		}
	}
}
