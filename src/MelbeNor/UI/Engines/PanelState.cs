using RalsaZa.FiniteStateMachine;

namespace MelbeNor.UI.Engines
{
	/// <summary>
	/// Shows its panel while the state is current.
	/// </summary>
	public class PanelState : FSMState
	{
		private UIPanel m_Panel;

		public PanelState(UIPanel panel)
		{
			m_Panel = panel;
		}

		public override void Enter()
		{
			m_Panel.gameObject.SetActive(true);
		}

		public override void Exit()
		{
			m_Panel.gameObject.SetActive(false);
		}
	}
}
