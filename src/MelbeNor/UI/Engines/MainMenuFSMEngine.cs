using UnityEngine;
using MelbeNor.Controls;
using RalsaZa.FiniteStateMachine;

namespace MelbeNor.UI.Engines
{
	/// <summary>
	/// The main menu and its screens, one panel each.
	/// </summary>
	public class MainMenuFSMEngine : FSM
	{
		private PanelState m_MainMenuState;
		private PanelState m_CreditsState;
		private PanelState m_LanguageState;
		private PanelState m_LinksState;
		private PanelState m_IAPState;
		private PanelState m_InstructionsState;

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
			NewState(m_IAPState);
		}
	}
}
