/*
 * Moves this object to local position (0, 0, -1) two frames after Start, and again at the end of
 * the frame after each drag on the panel found by FindObjectOfType finishes; OnDestroy removes the
 * drag listener.
 */
using UnityEngine;
using System.Collections;

public class UILabelDynamicBump : MonoBehaviour
{
	private UIDraggablePanel m_DragPanel = null;

	private IEnumerator Start()
	{
		m_DragPanel = (UIDraggablePanel)GameObject.FindObjectOfType(typeof(UIDraggablePanel));

		m_DragPanel.onDragFinished += DragFinished;

		yield return null;
		yield return null;
		Bump();
	}

	private void DragFinished()
	{
		StartCoroutine(WaitAndBump());
	}

	private void OnDestroy()
	{
		if (m_DragPanel != null)
		{
			m_DragPanel.onDragFinished -= DragFinished;
		}
	}

	private IEnumerator WaitAndBump()
	{
		yield return new WaitForEndOfFrame();
		Bump();
	}

	public void Bump()
	{
		transform.localPosition = new Vector3(0, 0, -1);
	}
}
