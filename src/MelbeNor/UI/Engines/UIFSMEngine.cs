/*
 * Top-level UI state machine that switches between two sub-machines, one for scene control and one
 * for the main menu. The constructor builds both from the references it is given, passing each
 * only the parts it uses. It then subscribes to three controller events and starts in the
 * main-menu machine. Each button handler first calls the inherited NewState with one of the
 * machines and then raises a static event, so listeners hear about the switch only after NewState
 * has returned. A locked action press goes to the menu machine and then asks it for its purchase
 * state.
 */
using System;
using UnityEngine;
using MelbeNor.Controls;
using RalsaZa.FiniteStateMachine;

namespace MelbeNor.UI.Engines
{
	/// <summary>
	/// Derives from FSM and uses its NewState to move between the two sub-machines held below.
	/// </summary>
	public class UIFSMEngine : FSM
	{
		/// <summary>
		/// Static, so listeners need no engine reference; raised after NewState for both the menu
		/// button and a locked action press.
		/// </summary>
		public static event Action MainMenuStateEvent;
		/// <summary>
		/// Raised only after a switch to the scene-control machine.
		/// </summary>
		public static event Action SceneStateEvent;

		/// <summary>
		/// Both sub-machines are built once in the constructor, and the same instances are passed
		/// to NewState on every switch.
		/// </summary>
		private SceneControlFSMEngine m_SceneControlFSM;
		private MainMenuFSMEngine m_MainMenuFSM;
		
		public UIFSMEngine(UIController controller, 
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
		                   UIPanel IAPPanel,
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
		                   UILabel iapInfoLabel,
		                   BusyIconAnimator busyIcon,
		                   UIButton purchaseButton,
		                   UIButton restoreButton,
		                   Material cameraPlaneMat,
		                   UISprite gripsNumberPrefab,
		                   UIPanel instructionsPanel,
		                   UIDraggablePanel infoDragPanel)
		{	
			// Gets the shared menu panels but none of the purchase references, the instructions
			// panel or the camera plane material.
			m_SceneControlFSM = new SceneControlFSMEngine(
			                           controller,
			                           animationControls,
			                           effectsControl,
			                           playStateUI,
			                           mainCameraPanel,
			                           smallCameraPanel,
			                           mainActionsPanel,
			                           smallActionsPanel,
			                           infoLabel,
			                           stepInfoLabels,
			                           playButton,
			                           pauseButton,
			                           slowMoButton,
			                           stepButton,
			                           mainMenuPanel,
			                           creditsPanel,
			                           languagePanel,
			                           linksPanel,
			                           playButtonsPanel,
			                           mainMenuButton,
			                           openGripsButton,
			                           closeGripsButton,
			                           gripsCircle,
			                           gripsButtonPrefab,
			                           worldCamera,
			                           uiCamera,
			                           handTarget,
			                           gripsPanel,
			                           gripsNumberPrefab,
			                           infoDragPanel);

			// Gets the menu panels plus every purchase-related reference.
			m_MainMenuFSM = new MainMenuFSMEngine(
			                           controller,
			                           mainMenuPanel,
			                           creditsPanel,
			                           languagePanel,
			                           linksPanel,
			                           IAPPanel,
			                           instructionsPanel,
			                           iapInfoLabel,
			                           busyIcon,
			                           purchaseButton,
			                           restoreButton,
			                           cameraPlaneMat);

			// Handlers are added only after both sub-machines exist, so none of them can run with
			// a null machine.
			controller.MainMenuButtonPressedEvent += MainMenuButtonPressed;
			controller.TrainButtonPressedEvent += TrainButtonPressed;
			controller.LockedActionButtonPressedEvent += LockedActionButtonPressed;

			// The initial state is entered without raising MainMenuStateEvent.
			NewState(m_MainMenuFSM);
		}

		private void MainMenuButtonPressed()
		{
			NewState(m_MainMenuFSM);

			if (MainMenuStateEvent != null)
			{
				MainMenuStateEvent.Invoke();
			}
		}

		private void TrainButtonPressed()
		{
			NewState(m_SceneControlFSM);

			if (SceneStateEvent != null)
			{
				SceneStateEvent.Invoke();
			}
		}

		/// <summary>
		/// The button argument is not read, so every locked action leads to the same place.
		/// </summary>
		private void LockedActionButtonPressed(GameObject button)
		{
			// push to iap screen
			NewState(m_MainMenuFSM);
			// Requested after NewState, so the purchase sub-state is set on the machine that was
			// just switched to.
			m_MainMenuFSM.SetIAPState();

			if (MainMenuStateEvent != null)
			{
				MainMenuStateEvent.Invoke();
			}
		}
	}
}
