namespace RalsaZa.FiniteStateMachine
{
	public class FSMState
	{
		public virtual void Enter()
		{
		}

		public virtual void Exit()
		{
		}
	}

	/// <summary>
	/// A state that runs states of its own, one at a time.
	/// </summary>
	public class FSM : FSMState
	{
		private FSMState m_CurrentState = null;

		protected void NewState(FSMState state)
		{
			if (m_CurrentState != null)
			{
				m_CurrentState.Exit();
			}
			m_CurrentState = state;
			m_CurrentState.Enter();
		}

		public override void Exit()
		{
			if (m_CurrentState != null)
			{
				m_CurrentState.Exit();
			}
		}
	}
}
