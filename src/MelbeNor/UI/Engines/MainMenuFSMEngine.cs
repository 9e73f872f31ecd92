/*
 * Runs the menu screens as a state machine in which each state shows one panel. Controller events
 * switch to a screen's state, and FSM.NewState hides the previous panel before showing the new
 * one; every back button returns to the main menu state. The language buttons set
 * LanguageController's language, and the store buttons mark the store screen busy until
 * IAPController answers.
 */
using UnityEngine;
using MelbeNor.Controls;
using MelbeNor.Language;
using RalsaZa.FiniteStateMachine;

namespace MelbeNor.UI.Engines
{
	/// <summary>
	/// The main menu and its screens, one panel each.
	/// </summary>
	public class MainMenuFSMEngine : FSM
	{
		/// <summary>
		/// One PanelState per screen; through this machine, only the current state's panel is
		/// active.
		/// </summary>
		private PanelState m_MainMenuState;
		private PanelState m_CreditsState;
		private PanelState m_LanguageState;
		private PanelState m_LinksState;
		private PanelState m_IAPState;
		private PanelState m_InstructionsState;

		private BusyIconAnimator m_BusyIcon;
		private UIButton m_PurchaseButton;
		private UIButton m_RestoreButton;

		public MainMenuFSMEngine(UIController controller,
		                         UIPanel mainMenuPanel,
		                         UIPanel creditsPanel,
		                         UIPanel languagePanel,
		                         UIPanel linksPanel,
		                         UIPanel IAPPanel,
		                         UIPanel instructionsPanel,
		                         UILabel iapInfoLabel,
		                         BusyIconAnimator busyIcon,
		                         UIButton purchaseButton,
		                         UIButton restoreButton,
		                         Material cameraPlaneMat)
		{
			m_MainMenuState = new PanelState(mainMenuPanel);
			m_CreditsState = new PanelState(creditsPanel);
			m_LanguageState = new PanelState(languagePanel);
			m_LinksState = new PanelState(linksPanel);
			m_IAPState = new PanelState(IAPPanel);
			m_InstructionsState = new PanelState(instructionsPanel);
			m_BusyIcon = busyIcon;
			m_PurchaseButton = purchaseButton;
			m_RestoreButton = restoreButton;

			// NewState exits the current state first, so the main menu panel hides as the chosen
			// screen shows.
			controller.CreditsButtonPressedEvent += () => { NewState(m_CreditsState); };
			controller.LanguageButtonPressedEvent += () => { NewState(m_LanguageState); };
			controller.LinksButtonPressedEvent += () => { NewState(m_LinksState); };
			controller.IAPButtonPressedEvent += () => { NewState(m_IAPState); };
			controller.InstructionsButtonPressedEvent += () => { NewState(m_InstructionsState); };

			// Every back button calls Enter, which returns to the main menu whichever screen was
			// open.
			controller.CreditsBackButtonPressedEvent += Enter;
			controller.LanguageBackButtonPressedEvent += Enter;
			controller.LinksBackButtonPressedEvent += Enter;
			controller.IAPBackButtonPressedEvent += Enter;
			controller.InstructionsBackButtonPressedEvent += Enter;

			// The language buttons change no state, so the language panel stays open.
			controller.EnglishButtonPressedEvent += () => { LanguageController.Instance.SetLanguage(LanguageType.EnglishUK); };
			controller.FrenchButtonPressedEvent += () => { LanguageController.Instance.SetLanguage(LanguageType.French); };
			controller.SpanishButtonPressedEvent += () => { LanguageController.Instance.SetLanguage(LanguageType.Spanish); };

			// Busy is set before the store call because AppStore may answer within it and clear
			// busy at once; in the reverse order, the icon would stay on after such an answer.
			controller.PurchaseButtonPressedEvent += () => { SetBusy(true); IAPController.Instance.Purchase(); };
			controller.RestoreButtonPressedEvent += () => { SetBusy(true); IAPController.Instance.Restore(); };
			// Reading IAPController.Instance creates the controller if the scene has none. A
			// failed purchase clears busy just as a successful one does.
			IAPController.Instance.PurchaseEvent += (b) => { SetBusy(false); };
			IAPController.Instance.RestoreCompletedEvent += () => { SetBusy(false); };
		}

		/// <summary>
		/// Entering the menu always starts on the main menu screen.
		/// </summary>
		public override void Enter()
		{
			NewState(m_MainMenuState);
		}

		public void SetIAPState()
		{
			// Opens the store screen directly, first exiting whichever screen is current.
			NewState(m_IAPState);
		}

		/// <summary>
		/// Shows the busy icon and blocks both store buttons while the store answers.
		/// </summary>
		private void SetBusy(bool busy)
		{
			// Re-enabling the buttons gives them back their defaultColor, and disabling them
			// paints them disabledColor.
			m_BusyIcon.gameObject.SetActive(busy);
			m_PurchaseButton.isEnabled = !busy;
			m_RestoreButton.isEnabled = !busy;
		}
	}
}
