// Replacement for the NGUI widget library: the widgets and members the project calls, doing their
// work on the engine stand-in's objects, with nothing drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f);
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	/// <summary>
	/// Characters a line holds before the text wraps; 0 for no wrapping.
	/// </summary>
	public int lineWidth = 0;

	/// <summary>
	/// y is the number of lines once the text is wrapped at spaces to lineWidth.
	/// </summary>
	public Vector2 relativeSize
	{
		get
		{
			int lines = 1;
			int used = 0;
			foreach (string word in text.Split(' '))
			{
				if (used > 0 && lineWidth > 0 && used + 1 + word.Length > lineWidth)
				{
					++lines;
					used = word.Length;
				}
				else
				{
					used += (used > 0 ? 1 : 0) + word.Length;
				}
			}
			return new Vector2(1f, lines);
		}
	}
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// Nothing to redraw without a renderer.
	/// </summary>
	public void Refresh()
	{
	}
}

public class UIButton : MonoBehaviour
{
	public Color hover;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f);
	private Color m_DefaultColor;
	private bool m_DefaultSet = false;

	/// <summary>
	/// The child sprite's colour when first used, unless set.
	/// </summary>
	public Color defaultColor
	{
		get
		{
			if (!m_DefaultSet)
			{
				defaultColor = GetComponentInChildren<UISprite>().color;
			}
			return m_DefaultColor;
		}
		set
		{
			m_DefaultColor = value;
			m_DefaultSet = true;
		}
	}

	/// <summary>
	/// The collider's state; setting it recolours the child sprite.
	/// </summary>
	public bool isEnabled
	{
		get { return collider.enabled; }
		set
		{
			Color normal = defaultColor;
			collider.enabled = value;
			GetComponentInChildren<UISprite>().color = value ? normal : disabledColor;
		}
	}
}

public class UIImageButton : MonoBehaviour
{
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	private void OnClick()
	{
		target.SendMessage(functionName, gameObject);
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public Action onDragFinished;
	private bool m_Dragged = false;

	/// <summary>
	/// Puts the contents back at the top, the panel's origin.
	/// </summary>
	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}

	public void Press(bool pressed)
	{
		if (!pressed && m_Dragged && onDragFinished != null)
		{
			onDragFinished.Invoke();
		}
		m_Dragged = false;
	}

	public void Drag(Vector2 delta)
	{
		m_Dragged = true;
		transform.localPosition = transform.localPosition + new Vector3(delta.x, delta.y, 0f);
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	private void OnPress(bool pressed)
	{
		draggablePanel.Press(pressed);
	}

	private void OnDrag(Vector2 delta)
	{
		draggablePanel.Drag(delta);
	}
}

public class UIButtonOffset : MonoBehaviour
{
	public Vector3 pressed = new Vector3(2f, -2f, 0f);
	private Vector3 m_Pos;

	/// <summary>
	/// Takes the current local position as the rest position.
	/// </summary>
	public void ResetmPos()
	{
		m_Pos = transform.localPosition;
	}

	private void OnPress(bool isPressed)
	{
		transform.localPosition = isPressed ? m_Pos + pressed : m_Pos;
	}
}

public class UITable : MonoBehaviour
{
	/// <summary>
	/// Stacks the children top down in order, each below the last by its BoxCollider's height.
	/// </summary>
	public void Reposition()
	{
		float y = 0f;
		foreach (Transform child in transform)
		{
			child.localPosition = new Vector3(0f, y, child.localPosition.z);
			y -= ((BoxCollider)child.collider).size.y;
		}
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Receives the touches and drags that hit no widget.
	/// </summary>
	public static GameObject fallThrough;
}
