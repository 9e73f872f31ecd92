/*
 * Shows and hides the controls drawn over the scene. Enter turns on the small camera and moves
 * panels, the play buttons and the menu button; Exit turns these off along with both large panels.
 * Three controller events drive the large panels directly: the camera panel opens and closes on
 * separate buttons, while the moves button toggles its panel. Unlike MainMenuFSMEngine, it
 * switches no sub-states.
 */
using UnityEngine;
using MelbeNor.Controls;
using RalsaZa.FiniteStateMachine;

namespace MelbeNor.UI.Engines
{
	/// <summary>
	/// The controls shown over the scene: camera and move panels, play buttons and the menu button.
	/// </summary>
	public class SceneControlFSMEngine : FSM
	{
		/// <summary>
		/// The large camera and moves panels are opened only by buttons, never by Enter, and Exit
		/// closes both.
		/// </summary>
		private UIPanel m_MainCameraPanel;
		private UIPanel m_SmallCameraPanel;
		private UIPanel m_MainActionsPanel;
		private UIPanel m_SmallActionsPanel;
		private UIPanel m_PlayButtonsPanel;
		private UIImageButton m_MainMenuButton;

		public SceneControlFSMEngine(UIController controller,
		                             AnimationControl[] animationControls,
		                             EffectsControl effectsControl,
		                             PlayStateUI playStateUI,
		                             UIPanel mainCameraPanel,
		                             UIPanel smallCameraPanel,
		                             UIPanel mainActionsPanel,
		                             UIPanel smallActionsPanel,
		                             UILabel infoLabel,
		                             UILabel[] stepInfoLabels,
		                             UIImageButton playButton,
		                             UIImageButton pauseButton,
		                             UIImageButton slowMoButton,
		                             UIImageButton stepButton,
		                             UIPanel mainMenuPanel,
		                             UIPanel creditsPanel,
		                             UIPanel languagePanel,
		                             UIPanel linksPanel,
		                             UIPanel playButtonsPanel,
		                             UIImageButton mainMenuButton,
		                             UIImageButton openGripsButton,
		                             UIImageButton closeGripsButton,
		                             UISprite gripsCircle,
		                             UIImageButton gripsButtonPrefab,
		                             Camera worldCamera,
		                             Camera uiCamera,
		                             Transform handTarget,
		                             UIPanel gripsPanel,
		                             UISprite gripsNumberPrefab,
		                             UIDraggablePanel infoDragPanel)
		{
			m_MainCameraPanel = mainCameraPanel;
			m_SmallCameraPanel = smallCameraPanel;
			m_MainActionsPanel = mainActionsPanel;
			m_SmallActionsPanel = smallActionsPanel;
			m_PlayButtonsPanel = playButtonsPanel;
			m_MainMenuButton = mainMenuButton;

			// Show and cross set the camera panel's state outright, so repeating either press
			// changes nothing.
			controller.ShowCameraPanelPressedEvent += () => { m_MainCameraPanel.gameObject.SetActive(true); };
			controller.CameraPanelCrossPressedEvent += () => { m_MainCameraPanel.gameObject.SetActive(false); };
			// Flips the panel's own activeSelf flag rather than its state in the hierarchy, so two
			// presses leave it as it started.
			controller.ShowActionPanelPressedEvent += () => { m_MainActionsPanel.gameObject.SetActive(!m_MainActionsPanel.gameObject.activeSelf); };
		}

		public override void Enter()
		{
			// Enter leaves the large panels as they are; after an earlier Exit they start closed.
			m_SmallCameraPanel.gameObject.SetActive(true);
			m_SmallActionsPanel.gameObject.SetActive(true);
			m_PlayButtonsPanel.gameObject.SetActive(true);
			m_MainMenuButton.gameObject.SetActive(true);
		}

		public override void Exit()
		{
			// Exit hides all six, the large panels included, so nothing opened during the scene
			// remains after it is left.
			m_SmallCameraPanel.gameObject.SetActive(false);
			m_SmallActionsPanel.gameObject.SetActive(false);
			m_PlayButtonsPanel.gameObject.SetActive(false);
			m_MainMenuButton.gameObject.SetActive(false);
			m_MainCameraPanel.gameObject.SetActive(false);
			m_MainActionsPanel.gameObject.SetActive(false);
		}
	}
}
