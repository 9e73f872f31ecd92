/*
 * Holds the pause, slow-motion and step icons and labels given to its constructor. It only stores
 * them; SceneControlFSMEngine takes it as an argument.
 */
namespace MelbeNor.Controls
{
	/// <summary>
	/// The camera icons and labels that show the play state.
	/// </summary>
	public class PlayStateUI
	{
		private UISprite m_PauseCamIcon;
		private UILabel m_PauseCamLabel;
		private UISprite m_SlowMoCamIcon;
		private UILabel m_SlowMoCamLabel;
		private UISprite m_StepCamIcon;
		private UILabel m_StepCamLabel;

		public PlayStateUI(UISprite pauseCamIcon, UILabel pauseCamLabel,
		                   UISprite slowMoCamIcon, UILabel slowMoCamLabel,
		                   UISprite stepCamIcon, UILabel stepCamLabel)
		{
			// Each argument is stored in the field of the same role, exactly as passed, null
			// included.
			m_PauseCamIcon = pauseCamIcon;
			m_PauseCamLabel = pauseCamLabel;
			m_SlowMoCamIcon = slowMoCamIcon;
			m_SlowMoCamLabel = slowMoCamLabel;
			m_StepCamIcon = stepCamIcon;
			m_StepCamLabel = stepCamLabel;
		}
	}
}
