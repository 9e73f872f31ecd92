using System.IO;
using System.Linq;
using UnityEngine;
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
}
