// Stand-in for NGUI's UIButtonColor, UIButton and UIButtonMessage: button colors and enabled state, and the message a click sends.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = new Color(0.5f, 0.5f, 0.5f, 1f);
}

public class UIButton : UIButtonColor
{
	public bool isEnabled = true;

	// Shows the default color, or grey when disabled, on the button's widget.
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget w = gameObject.GetComponentInChildren<UIWidget>();
		if (w != null) w.color = shouldBeEnabled ? defaultColor : new Color(0.5f, 0.5f, 0.5f, 1f);
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	// Sends functionName, with this button's object, to the target (or this object); a disabled
	// UIButton receives no click.
	void OnClick()
	{
		UIButton button = GetComponent<UIButton>();
		if (!enabled || string.IsNullOrEmpty(functionName) || (button != null && !button.isEnabled)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}
