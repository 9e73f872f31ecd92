/*
 * Turns NGUI button messages into C# events and builds the scrolling list of action buttons. Awake
 * locks the screen to landscape and builds the UI state machine. It then creates one button per
 * metadata key and colours each one locked or unlocked by checking its Android purchase ID against
 * the purchases list. The selected action is shown by disabling its button. Start selects the
 * default key, and a language change finds the current key again by looking for that disabled
 * button. Camera height and direction buttons are highlighted the same way, and a drag on empty
 * screen space resets them through the static FallthroughDragEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RalsaZa.Core;
using MelbeNor;
using MelbeNor.Controls;
using MelbeNor.Language;
using MelbeNor.UI.Engines;
using RalsaZa;
using Delegates = RalsaZa.Delegates;
using RalsaZa.FiniteStateMachine;
using MelbeNor.Metadata;

namespace MelbeNor.UI
{
	/// <summary>
	/// Most private ...Pressed methods only raise the matching event when it has subscribers. The
	/// play-control ones also ignore presses while the camera fade runs, and the camera ones also
	/// update button highlights.
	/// </summary>
	public class UIController : MonoBehaviour
	{
		/// <summary>
		/// Instance events are subscribed to by objects holding this controller, such as
		/// UIFSMEngine. Every raise checks for null first, since invoking an event with no handlers
		/// would throw.
		/// </summary>
		public event Action CameraPanelCrossPressedEvent;
		public event Action CameraPanelHighPressedEvent;
		public event Action CameraPanelMidPressedEvent;
		public event Action CameraPanelLowPressedEvent;
		public event Action CameraPanelNorthPressedEvent;
		public event Action CameraPanelSouthPressedEvent;
		public event Action CameraPanelEastPressedEvent;
		public event Action CameraPanelWestPressedEvent;
		public event Action ShowCameraPanelPressedEvent;
		public event Action ShowActionPanelPressedEvent;
		public event Action ShowInfoButtonPressedEvent;
		public event Action ShowTipsButtonPressedEvent;

		public event Action MainMenuButtonPressedEvent;
		
		public event Action PlayButtonPressedEvent;
		public event Action PauseButtonPressedEvent;
		public event Action SlowMoButtonPressedEvent;
		public event Action StepButtonPressedEvent;
		public event Action RewindButtonPressedEvent;

		/// <summary>
		/// Receives the bare data key, with the index prefix stripped from the button name.
		/// </summary>
		public event Delegates.StringDelegate ActionButtonPressedEvent;
		/// <summary>
		/// Receives the pressed button object itself, not a key.
		/// </summary>
		public event Action<GameObject> LockedActionButtonPressedEvent;
		
		public event Action TrainButtonPressedEvent;

		public event Action LanguageButtonPressedEvent;
		public event Action CreditsButtonPressedEvent;
		public event Action LinksButtonPressedEvent;
		public event Action IAPButtonPressedEvent;
		public event Action InstructionsButtonPressedEvent;
		
		public event Action DeviceButtonPressedEvent;
		
		public event Action EnglishButtonPressedEvent;
		public event Action FrenchButtonPressedEvent;
		public event Action SpanishButtonPressedEvent;
		public event Action LanguageBackButtonPressedEvent;
		
		public event Action MelbeNorSiteButtonPressedEvent;
		public event Action MelbeNorFBButtonPressedEvent;
		public event Action ZenverixSiteButtonPressedEvent;
		public event Action LinksBackButtonPressedEvent;
		
		public event Action CreditsBackButtonPressedEvent;
		
		public event Action PurchaseButtonPressedEvent;
		public event Action RestoreButtonPressedEvent;
		public event Action IAPBackButtonPressedEvent;
		
		public event Action InstructionsBackButtonPressedEvent;

		/// <summary>
		/// Static, so any script can listen without a reference. OnDrag feeds it, and it gets drags
		/// that hit no widget because this object is UICamera.fallThrough. This controller also
		/// adds and removes its own swipe handlers here.
		/// </summary>
		public static event Delegates.Unity.Vector2Delegate FallthroughDragEvent;
		
		/// <summary>
		/// Static like the drag event, so subscribers need no controller reference.
		/// </summary>
		public static event Action GripsOpenButtonPressedEvent;
		public static event Action GripsCloseButtonPressedEvent;
		public static event Delegates.Unity.GameObjectDelegate GripButtonPressedEvent;

		public const float TweenTime = 0.25f;

		/// <summary>
		/// Height of one text line in an action button. A button's sprite and collider height is
		/// this times the label's relativeSize.y, so a relativeSize.y of 2 gives 110.
		/// </summary>
		private const float m_ActionButtonLineHeight = 55f;
		/// <summary>
		/// Fixed width for every action button's sprite and collider, whatever the label length.
		/// </summary>
		private const float m_ActionButtonWidth = 340f;
		
		[SerializeField]
		private UIPanel m_MainCameraPanel = null;
		[SerializeField]
		private UIPanel m_SmallCameraPanel = null;
		[SerializeField]
		private UIButton m_CameraHighButton = null;
		[SerializeField]
		private UIButton m_CameraMidButton = null;
		[SerializeField]
		private UIButton m_CameraLowButton = null;
		[SerializeField]
		private UIButton m_CameraNorthButton = null;
		[SerializeField]
		private UIButton m_CameraSouthButton = null;
		[SerializeField]
		private UIButton m_CameraEastButton = null;
		[SerializeField]
		private UIButton m_CameraWestButton = null;
		
		[SerializeField]
		private UIPanel m_PlayButtonsPanel = null;
		[SerializeField]
		private UIImageButton m_PlayButton = null;
		[SerializeField]
		private UIImageButton m_PauseButton = null;
		[SerializeField]
		private UIImageButton m_StepButton = null;
		[SerializeField]
		private UIImageButton m_SlowMoButton = null;

		[SerializeField]
		private UISprite m_SlowMoCamIcon = null;
		[SerializeField]
		private UISprite m_PauseCamIcon = null;
		[SerializeField]
		private UISprite m_StepCamIcon = null;

		[SerializeField]
		private UILabel m_SlowMoCamLabel = null;
		[SerializeField]
		private UILabel m_PauseCamLabel = null;
		[SerializeField]
		private UILabel m_StepCamLabel = null;

		[SerializeField]
		private UIPanel m_MainActionsPanel = null;
		[SerializeField]
		private UIPanel m_SmallActionsPanel = null;
		[SerializeField]
		private UILabel m_InfoLabel = null;
		[SerializeField]
		private UILabel[] m_StepInfoLabels = null;

		[SerializeField]
		private UILabel m_VerticalLabel = null;

		[SerializeField]
		private UITable m_ActionsTable = null;
		[SerializeField]
		private UIDraggablePanel m_ActionsDraggablePanel = null;
		[SerializeField]
		private UIDraggablePanel m_InfoDraggablePanel = null;

		[SerializeField]
		private UIPanel m_MainMenuPanel = null;
		[SerializeField]
		private UIPanel m_CreditsPanel = null;
		[SerializeField]
		private UIPanel m_LanguagePanel = null;
		[SerializeField]
		private UIPanel m_LinksPanel = null;
		[SerializeField]
		private UIPanel m_IAPPanel = null;
		[SerializeField]
		private UIPanel m_InstructionsPanel = null;
		[SerializeField]
		private UIImageButton m_MainMenuButton = null;

		[SerializeField]
		private AnimationControl[] m_AnimationControls = null;
		[SerializeField]
		private EffectsControl m_EffectsControl = null;

		[SerializeField]
		private CameraFade m_CameraFade = null;
		[SerializeField]
		private Material m_CameraPanelMaterial = null;

		[SerializeField]
		private UIImageButton m_OpenGripsButton = null;
		[SerializeField]
		private UIImageButton m_CloseGripsButton = null;
		[SerializeField]
		private UISprite m_GripsCircle = null;
		[SerializeField]
		private UIImageButton m_GripsButtonPrefab = null;
		[SerializeField]
		private UISprite m_GripsNumberPrefab = null;
		[SerializeField]
		private UIPanel m_GripsPanel = null;
		
		[SerializeField]
		private GameObject m_ActionButtonPrefab = null;
		/// <summary>
		/// Locked and unlocked colour pairs applied by SetActionButtonLockedState and
		/// SetupUnlockedButton. The locked background is also written into the button's
		/// defaultColor.
		/// </summary>
		[SerializeField]
		private Color m_ActionButtonLockedBackgroundColour;
		[SerializeField]
		private Color m_ActionButtonUnlockedBackgroundColour;
		[SerializeField]
		private Color m_ActionButtonLockedHoverColour;
		[SerializeField]
		private Color m_ActionButtonUnlockedHoverColour;
		[SerializeField]
		private Color m_ActionButtonLockedTextColour;
		[SerializeField]
		private Color m_ActionButtonUnlockedTextColour;
		[SerializeField]
		private UIDraggablePanel m_ActionButtonsDragPanel = null;

		[SerializeField]
		private Camera m_WorldCamera = null;
		[SerializeField]
		private Camera m_UICamera = null;
		[SerializeField]
		private Transform m_HandTarget = null;

		[SerializeField]
		private BusyIconAnimator m_BusyIcon = null;

		[SerializeField]
		private UILabel m_IAPInfoLabel = null;

		[SerializeField]
		private UIButton m_PurchaseButton = null;
		[SerializeField]
		private UIButton m_RestoreButton = null;

		/// <summary>
		/// Data key selected in Start. If it matches no key, no list button ends up disabled.
		/// </summary>
		[SerializeField]
		private string m_DefaultStartingButton = "BackHandOneHandedFlat";

		/// <summary>
		/// Keeps the height swipe handler from being added twice. It is set when the handler is
		/// added and cleared when a vertical swipe removes it.
		/// </summary>
		private bool m_CamHeightRegistered = false;
		/// <summary>
		/// Same guard for the direction swipe handler, cleared by a horizontal swipe.
		/// </summary>
		private bool m_CamDirectionRegistered = false;

		/// <summary>
		/// Maps each metadata key to its list button and is filled once in Awake.
		/// SetActionButtonLockedState looks buttons up by key, so every key it gets must have been
		/// added here. A duplicate key would make Add throw.
		/// </summary>
		private Dictionary<string, UIButton> m_ActionListButtons = new Dictionary<string, UIButton>();

		private void Awake()
		{
			// Only the two landscape orientations may auto-rotate, so the AutoRotation set below
			// switches between just those.
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;				// no auto landscape to portrait rotations
			Screen.autorotateToPortraitUpsideDown = false;		// dont need this bit

			Screen.orientation = ScreenOrientation.AutoRotation; // rotate between the allowed landscape orientations
			Application.targetFrameRate = 60;

			//Make FSM Engine
			PlayStateUI playStateUI = new PlayStateUI(
				m_PauseCamIcon, m_PauseCamLabel,
				m_SlowMoCamIcon, m_SlowMoCamLabel,
				m_StepCamIcon, m_StepCamLabel);
			

			// Not stored in a field. The engine's constructor subscribes its own handlers to this
			// controller's events, and those delegates keep it reachable.
			UIFSMEngine uiEngine = new UIFSMEngine(
			                              this, m_AnimationControls, 
			                              m_EffectsControl,
			                              playStateUI,
			                              m_MainCameraPanel,
			                              m_SmallCameraPanel,
			                              m_MainActionsPanel,
			                              m_SmallActionsPanel,
			                              m_InfoLabel, m_StepInfoLabels,
			                              m_PlayButton, m_PauseButton,
			                              m_SlowMoButton, m_StepButton,
			                              m_MainMenuPanel,
			                              m_CreditsPanel,
			                              m_LanguagePanel,
			                              m_LinksPanel,
			                              m_IAPPanel,
			                              m_PlayButtonsPanel,
			                              m_MainMenuButton,
			                              m_OpenGripsButton,
			                              m_CloseGripsButton,
			                              m_GripsCircle,
			                              m_GripsButtonPrefab,
			                              m_WorldCamera,
			                              m_UICamera,
			                              m_HandTarget,
			                              m_GripsPanel,
			                              m_IAPInfoLabel,
			                              m_BusyIcon,
			                              m_PurchaseButton,
			                              m_RestoreButton,
			                              m_CameraPanelMaterial,
			                              m_GripsNumberPrefab,
			                              m_InstructionsPanel,
			                              m_InfoDraggablePanel);

			// Only z changes, to -0.5; x and y keep their inspector values.
			Vector3 position = m_VerticalLabel.transform.localPosition;
			position.z = -0.5f;
			m_VerticalLabel.transform.localPosition = position;

			// Keys come back in display order. The index i becomes the name prefix, so a key K at
			// index 3 gives a button named "3|K".
			string[] keys = MetaDataController.Instance.GetOrderedDataKeys();
			for (int i = 0; i < keys.Length; ++i)
			{
				Debug.Log("Data Key : " + i + " : " + keys[i]);

				GameObject newButton = (GameObject)Instantiate(m_ActionButtonPrefab);
				newButton.name = i + "|" + keys[i];

				UIButton button = newButton.GetComponent<UIButton>();
				// Registered under the bare key; the index prefix exists only in the object name.
				m_ActionListButtons.Add(keys[i], button);

				UILabel label = newButton.GetComponentInChildren<UILabel>();
				label.text = MetaDataController.Instance.GetLocalizedName(keys[i]);

				UIButtonMessage message = newButton.GetComponent<UIButtonMessage>();
				// Clicks are sent by method name to this controller. The method name is set later
				// by SetActionButtonLockedState or SetupUnlockedButton, so renaming
				// ActionButtonPressed or LockedActionButtonPressed breaks the routing.
				message.target = gameObject;

				UISprite sprite = newButton.GetComponentInChildren<UISprite>();
				// Sprite scale and collider size use the same width and height, so the clickable
				// area matches the drawn background. The collider's z size is 0.
				sprite.transform.localScale = new Vector3(m_ActionButtonWidth, m_ActionButtonLineHeight * label.relativeSize.y, 1);

				BoxCollider collider = (BoxCollider)newButton.collider;
				collider.size = new Vector3(m_ActionButtonWidth, m_ActionButtonLineHeight * label.relativeSize.y, 0);

				UIDragPanelContents dragContents = newButton.GetComponent<UIDragPanelContents>();
				// Lets a drag that starts on a button scroll the action list.
				dragContents.draggablePanel = m_ActionButtonsDragPanel;

				// Parented under the table with zero position and unit scale, leaving placement to
				// the table.
				newButton.transform.parent = m_ActionsTable.transform;
				newButton.transform.localPosition = Vector3.zero;
				newButton.transform.localScale = Vector3.one;

				// The first key starts disabled, which is how this class marks the selected
				// action; Start then reapplies selection for the default key.
				if (i == 0)
				{
					button.isEnabled = false;
				}
			}

			// NGUI events that hit no widget, including drags on empty screen, go to this object,
			// which is how OnDrag gets called.
			UICamera.fallThrough = gameObject;

			// Must run after the loop, because it looks up every key in m_ActionListButtons.
			SetActionButtonLockedState();

			// Only a successful purchase (true) refreshes the lock styling, while a completed
			// restore always refreshes it.
			IAPController.Instance.PurchaseEvent += (b) => { if (b) { SetActionButtonLockedState(); }};
			IAPController.Instance.RestoreCompletedEvent += SetActionButtonLockedState;

			LanguageController.Instance.NewLanguageSetEvent += LanguageChanged;
		}

		private void LanguageChanged()
		{
			// The list's scroll is reset before the buttons are relabelled and resized, since new
			// text can change every button's height.
			m_ActionsDraggablePanel.ResetPosition();

			// Stays empty unless some button is disabled. The disabled button is the current
			// selection, set by ActionButtonPressed.
			string currentKey = string.Empty;
			
			foreach (KeyValuePair<string, UIButton> pair in m_ActionListButtons)
			{
				UILabel label = pair.Value.GetComponentInChildren<UILabel>();
				label.text = MetaDataController.Instance.GetLocalizedName(pair.Key);
				
				UISprite sprite = pair.Value.GetComponentInChildren<UISprite>();
				// Height is recomputed as in Awake, because translated text can take a different
				// number of lines.
				sprite.transform.localScale = new Vector3(m_ActionButtonWidth, m_ActionButtonLineHeight * label.relativeSize.y, 1);
				
				BoxCollider collider = (BoxCollider)pair.Value.collider;
				collider.size = new Vector3(m_ActionButtonWidth, m_ActionButtonLineHeight * label.relativeSize.y, 0);
				
				if (!pair.Value.isEnabled)
				{
					currentKey = pair.Key;
				}
			}

			// Refresh and Reposition run only after every button is resized, so the table lays out
			// with the new heights.
			m_MainActionsPanel.Refresh();
			m_ActionsTable.Reposition();

			// Second pass, run only after Reposition has moved the buttons.
			foreach (KeyValuePair<string, UIButton> pair in m_ActionListButtons)
			{
				UIButtonOffset offset = pair.Value.GetComponent<UIButtonOffset>();
				offset.ResetmPos();
			}

			// Shows the selected action's title in the new language.
			m_VerticalLabel.text = MetaDataController.Instance.GetLocalizedName(currentKey);
		}

		private void Start()
		{
			// Selects the default action by passing a new object named with the bare key. With no
			// '|' in the name, ActionButtonPressed uses the whole name as the key.
			ActionButtonPressed(new GameObject(m_DefaultStartingButton));
		}

		private void OnDestroy()
		{
			// Checks Exists first, so Instance is not touched when no language controller is
			// present.
			if (LanguageController.Exists)
			{
				LanguageController.Instance.NewLanguageSetEvent -= LanguageChanged;
			}
		}

		/// <summary>
		/// Recomputes lock styling for every action; called from Awake, after a successful purchase
		/// and after a restore. It changes only click routing and colours, never isEnabled, so the
		/// current selection is kept.
		/// </summary>
		private void SetActionButtonLockedState()
		{
			string[] actions = MetaDataController.Instance.GetOrderedDataKeys();

			string[] purchases = IAPController.Instance.GetPurchases();

			for (int i = 0; i < actions.Length; ++i)
			{
				MoveMetadata data = MetaDataController.Instance.GetData(actions[i]);

				UIButton button = m_ActionListButtons[actions[i]];

				// An action with no Android purchase ID is always unlocked. Otherwise it unlocks
				// only if that ID appears in the purchases array.
				if (data.AndroidIAPID != string.Empty)
				{
					bool found = false;
					// Linear scan with no early exit, so repeated purchase entries change nothing.
					for (int j = 0; j < purchases.Length; ++j)
					{
						if (purchases[j] == data.AndroidIAPID)
						{
							found = true;
						}
					}

					if (found)
					{
						SetupUnlockedButton(button);
						continue;
					}
					else
					{
						// Clicks on a locked button go to LockedActionButtonPressed, which passes
						// the button object on instead of selecting an action.
						button.GetComponent<UIButtonMessage>().functionName = "LockedActionButtonPressed";
						// defaultColor is written only here for locked buttons;
						// SetupUnlockedButton does not set it.
						button.defaultColor = m_ActionButtonLockedBackgroundColour;
						button.GetComponentInChildren<UISprite>().color = m_ActionButtonLockedBackgroundColour;
						button.GetComponentInChildren<UILabel>().color = m_ActionButtonLockedTextColour;
						button.hover = m_ActionButtonLockedHoverColour;
					}
				}
				else
				{
					SetupUnlockedButton(button);
				}
			}
		}

		/// <summary>
		/// Routes clicks to ActionButtonPressed and applies the unlocked colours. A disabled
		/// button, which is the current selection, keeps its disabledColor background instead of
		/// the unlocked one.
		/// </summary>
		private void SetupUnlockedButton(UIButton button)
		{
			button.GetComponent<UIButtonMessage>().functionName = "ActionButtonPressed";
			if (button.isEnabled)
			{
				button.GetComponentInChildren<UISprite>().color = m_ActionButtonUnlockedBackgroundColour;
			}
			else
			{
				button.GetComponentInChildren<UISprite>().color = button.disabledColor;
			}
			button.hover = m_ActionButtonUnlockedHoverColour;
			button.GetComponentInChildren<UILabel>().color = m_ActionButtonUnlockedTextColour;
		}
		
		private void CameraPanelCrossPressed()
		{
			if (CameraPanelCrossPressedEvent != null)
			{
				CameraPanelCrossPressedEvent.Invoke();
			}
		}
		
		private void CameraPanelHighPressed()
		{
			if (CameraPanelHighPressedEvent != null)
			{
				CameraPanelHighPressedEvent.Invoke();
			}

			// The highlight is applied after the event, whether or not anyone subscribed.
			SetCameraHeightButtonsHighlight(true, false, false);
		}
		
		private void CameraPanelMidPressed()
		{
			if (CameraPanelMidPressedEvent != null)
			{
				CameraPanelMidPressedEvent.Invoke();
			}

			SetCameraHeightButtonsHighlight(false, true, false);
		}
		
		private void CameraPanelLowPressed()
		{
			if (CameraPanelLowPressedEvent != null)
			{
				CameraPanelLowPressedEvent.Invoke();
			}

			SetCameraHeightButtonsHighlight(false, false, true);
		}
		
		private void CameraPanelNorthPressed()
		{
			if (CameraPanelNorthPressedEvent != null)
			{
				CameraPanelNorthPressedEvent.Invoke();
			}

			SetCameraDirectionButtonsHighlight(true, false, false, false);
		}
		
		private void CameraPanelSouthPressed()
		{
			if (CameraPanelSouthPressedEvent != null)
			{
				CameraPanelSouthPressedEvent.Invoke();
			}

			SetCameraDirectionButtonsHighlight(false, true, false, false);
		}
		
		private void CameraPanelEastPressed()
		{
			if (CameraPanelEastPressedEvent != null)
			{
				CameraPanelEastPressedEvent.Invoke();
			}

			SetCameraDirectionButtonsHighlight(false, false, true, false);
		}
		
		private void CameraPanelWestPressed()
		{
			if (CameraPanelWestPressedEvent != null)
			{
				CameraPanelWestPressedEvent.Invoke();
			}

			SetCameraDirectionButtonsHighlight(false, false, false, true);
		}

		private void ShowCameraPanelPressed()
		{
			if (ShowCameraPanelPressedEvent != null)
			{
				ShowCameraPanelPressedEvent.Invoke();
			}
		}

		private void ShowActionPanelPressed()
		{
			if (ShowActionPanelPressedEvent != null)
			{
				ShowActionPanelPressedEvent.Invoke();
			}
		}

		private void ShowInfoButtonPressed()
		{
			if (ShowInfoButtonPressedEvent != null)
			{
				ShowInfoButtonPressedEvent.Invoke();
			}
		}

		private void ShowTipsButtonPressed()
		{
			if (ShowTipsButtonPressedEvent != null)
			{
				ShowTipsButtonPressedEvent.Invoke();
			}
		}

		/// <summary>
		/// UIFSMEngine responds by switching to its main-menu machine.
		/// </summary>
		private void MainMenuButtonPressed()
		{
			if (MainMenuButtonPressedEvent != null)
			{
				MainMenuButtonPressedEvent.Invoke();
			}
		}
		
		private void PlayButtonPressed()
		{
			// Presses during a camera fade are dropped, not queued; pause, slow motion, step and
			// rewind use the same check.
			if (!m_CameraFade.IsFading)
			{
				if (PlayButtonPressedEvent != null)
				{
					PlayButtonPressedEvent.Invoke();
				}
				
			}
		}
		
		private void PauseButtonPressed()
		{
			if (!m_CameraFade.IsFading)
			{
				if (PauseButtonPressedEvent != null)
				{
					PauseButtonPressedEvent.Invoke();
				}
			}
		}
		
		private void SlowMoButtonPressed()
		{
			if (!m_CameraFade.IsFading)
			{
				if (SlowMoButtonPressedEvent != null)
				{
					SlowMoButtonPressedEvent.Invoke();
				}
			}
		}
		
		private void StepButtonPressed()
		{
			if (!m_CameraFade.IsFading)
			{
				if (StepButtonPressedEvent != null)
				{
					StepButtonPressedEvent.Invoke();
				}
			}
		}
		
		private void RewindButtonPressed()
		{
			if (!m_CameraFade.IsFading)
			{
				if (RewindButtonPressedEvent != null)
				{
					RewindButtonPressedEvent.Invoke();
				}
			}
		}
		
		private void ActionButtonPressed(GameObject go)
		{
			// The key is the text after the last '|': "3|K" gives "K", and a name with no '|' is
			// used whole.
			string[] nameParts = go.name.Split('|');

			if (ActionButtonPressedEvent != null)
			{
				// Subscribers run before the buttons' enabled states are updated below.
				ActionButtonPressedEvent.Invoke(nameParts[nameParts.Length - 1]);
			}

			foreach (KeyValuePair<string, UIButton> pair in m_ActionListButtons)
			{
				// Every list button except the chosen key's is enabled. The disabled one marks the
				// selection, and LanguageChanged looks for it.
				pair.Value.isEnabled = (nameParts[nameParts.Length - 1] != pair.Key);
			}

			m_VerticalLabel.text = MetaDataController.Instance.GetLocalizedName(nameParts[nameParts.Length - 1]);
		}
		
		private void LockedActionButtonPressed(GameObject go)
		{
			// UIFSMEngine listens here and moves to the main menu's purchase state without reading
			// the object.
			if (LockedActionButtonPressedEvent != null)
			{
				LockedActionButtonPressedEvent.Invoke(go);
			}
		}
		
		/// <summary>
		/// UIFSMEngine responds by switching to its scene-control machine.
		/// </summary>
		private void TrainButtonPressed()
		{
			if (TrainButtonPressedEvent != null)
			{
				TrainButtonPressedEvent.Invoke();
			}
		}

		private void LanguageButtonPressed()
		{
			if (LanguageButtonPressedEvent != null)
			{
				LanguageButtonPressedEvent.Invoke();
			}
		}
		
		private void CreditsButtonPressed()
		{
			if (CreditsButtonPressedEvent != null)
			{
				CreditsButtonPressedEvent.Invoke();
			}
		}

		private void LinksButtonPressed()
		{
			if (LinksButtonPressedEvent != null)
			{
				LinksButtonPressedEvent.Invoke();
			}
		}

		private void IAPButtonPressed()
		{
			if (IAPButtonPressedEvent != null)
			{
				IAPButtonPressedEvent.Invoke();
			}
		}

		private void InstructionsButtonPressed()
		{
			if (InstructionsButtonPressedEvent != null)
			{
				InstructionsButtonPressedEvent.Invoke();
			}
		}

		private void DeviceButtonPressed()
		{
			if (DeviceButtonPressedEvent != null)
			{
				DeviceButtonPressedEvent.Invoke();
			}
		}
		
		private void EnglishButtonPressed()
		{
			if (EnglishButtonPressedEvent != null)
			{
				EnglishButtonPressedEvent.Invoke();
			}
		}
		
		private void FrenchButtonPressed()
		{
			if (FrenchButtonPressedEvent != null)
			{
				FrenchButtonPressedEvent.Invoke();
			}
		}
		
		private void SpanishButtonPressed()
		{
			if (SpanishButtonPressedEvent != null)
			{
				SpanishButtonPressedEvent.Invoke();
			}
		}
		
		private void LanguageBackButtonPressed()
		{
			if (LanguageBackButtonPressedEvent != null)
			{
				LanguageBackButtonPressedEvent.Invoke();
			}
		}
		
		private void MelbeNorSiteButtonPressed()
		{
			if (MelbeNorSiteButtonPressedEvent != null)
			{
				MelbeNorSiteButtonPressedEvent.Invoke();
			}
		}

		private void MelbeNorFBButtonPressed()
		{
			if (MelbeNorFBButtonPressedEvent != null)
			{
				MelbeNorFBButtonPressedEvent.Invoke();
			}
		}

		private void ZenverixSiteButtonPressed()
		{
			if (ZenverixSiteButtonPressedEvent != null)
			{
				ZenverixSiteButtonPressedEvent.Invoke();
			}
		}
		
		private void LinksBackButtonPressed()
		{
			if (LinksBackButtonPressedEvent != null)
			{
				LinksBackButtonPressedEvent.Invoke();
			}
		}
		
		private void CreditsBackButtonPressed()
		{
			if (CreditsBackButtonPressedEvent != null)
			{
				CreditsBackButtonPressedEvent.Invoke();
			}
		}

		private void PurchaseButtonPressed()
		{
			if (PurchaseButtonPressedEvent != null)
			{
				PurchaseButtonPressedEvent.Invoke();
			}
		}
		
		private void RestoreButtonPressed()
		{
			if (RestoreButtonPressedEvent != null)
			{
				RestoreButtonPressedEvent.Invoke();
			}
		}

		private void IAPBackButtonPressed()
		{
			if (IAPBackButtonPressedEvent != null)
			{
				IAPBackButtonPressedEvent.Invoke();
			}
		}

		private void InstructionsBackButtonPressed()
		{
			if (InstructionsBackButtonPressedEvent != null)
			{
				InstructionsBackButtonPressedEvent.Invoke();
			}
		}

		/// <summary>
		/// NGUI calls this for drags that land on no widget, because this object is
		/// UICamera.fallThrough. vec is the drag delta, passed on unchanged.
		/// </summary>
		private void OnDrag(Vector2 vec)
		{
			if (FallthroughDragEvent != null)
			{
				FallthroughDragEvent.Invoke(vec);
			}
		}

		private void GripsOpenButtonPressed()
		{
			if (GripsOpenButtonPressedEvent != null)
			{
				GripsOpenButtonPressedEvent.Invoke();
			}
		}

		private void GripsCloseButtonPressed()
		{
			if (GripsCloseButtonPressedEvent != null)
			{
				GripsCloseButtonPressedEvent.Invoke();
			}
		}

		/// <summary>
		/// Passes on the pressed grip button object itself.
		/// </summary>
		private void GripButtonPressed(GameObject go)
		{
			if (GripButtonPressedEvent != null)
			{
				GripButtonPressedEvent.Invoke(go);
			}
		}

		/// <summary>
		/// Disables the pressed height button so it shows as chosen and enables the other two; for
		/// example, High leaves High disabled and Mid and Low enabled. It then subscribes the swipe
		/// reset, but only while the flag shows it is not already subscribed.
		/// </summary>
		private void SetCameraHeightButtonsHighlight(bool high, bool mid, bool low)
		{
			m_CameraHighButton.isEnabled = !high;
			m_CameraMidButton.isEnabled = !mid;
			m_CameraLowButton.isEnabled = !low;

			if (!m_CamHeightRegistered)
			{
				UIController.FallthroughDragEvent += CameraHeightButtonSwipe;
				m_CamHeightRegistered = true;
			}
		}

		private void CameraHeightButtonSwipe(Vector2 vec)
		{
			// Only a drag with vertical movement clears the height highlight. A purely horizontal
			// drag leaves it in place and keeps the handler subscribed.
			if (vec.y != 0)
			{
				m_CameraHighButton.isEnabled = true;
				m_CameraMidButton.isEnabled = true;
				m_CameraLowButton.isEnabled = true;

				// The handler removes itself and clears the flag, so the next height press can
				// subscribe again.
				UIController.FallthroughDragEvent -= CameraHeightButtonSwipe;
				m_CamHeightRegistered = false;
			}
		}

		/// <summary>
		/// Same scheme as the height buttons, across four direction buttons, cleared by horizontal
		/// drags instead.
		/// </summary>
		private void SetCameraDirectionButtonsHighlight(bool north, bool south, bool east, bool west)
		{
			m_CameraNorthButton.isEnabled = !north;
			m_CameraSouthButton.isEnabled = !south;
			m_CameraEastButton.isEnabled = !east;
			m_CameraWestButton.isEnabled = !west;

			if (!m_CamDirectionRegistered)
			{
				UIController.FallthroughDragEvent += CamDirectionButtonSwipe;
				m_CamDirectionRegistered = true;
			}
		}

		private void CamDirectionButtonSwipe(Vector2 vec)
		{
			// Any horizontal movement resets all four direction buttons, so a diagonal drag can
			// reset both the height and the direction highlights at once.
			if (vec.x != 0)
			{
				m_CameraNorthButton.isEnabled = true;
				m_CameraSouthButton.isEnabled = true;
				m_CameraEastButton.isEnabled = true;
				m_CameraWestButton.isEnabled = true;
				
				UIController.FallthroughDragEvent -= CamDirectionButtonSwipe;
				m_CamDirectionRegistered = false;
			}
		}
	}
}
