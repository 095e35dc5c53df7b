// Stand-in for NGUI's widgets and controls (UIWidget, UILabel, UISprite, UITexture, UIButton, UIButtonScale,
// UIToggle, UIInput, UIProgressBar, UISlider, UIScrollBar, UIPanel, UIDrawCall, UIKeyNavigation, UICenterOnChild,
// SpringPanel): they keep the values the game sets (UICenterOnChild springs its panel to the nearest page after a
// swipe); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>
/// A button that is not isEnabled (or whose component is disabled) takes no clicks; a click runs onClick.
/// </summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mEnabled = true;
	string mNormalSprite;

	public bool isEnabled
	{
		get { return enabled && mEnabled; }
		set { mEnabled = value; }
	}

	/// <summary>
	/// The sprite shown in the normal state: the UISprite on this object takes it.
	/// </summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIButtonScale : MonoBehaviour
{
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
}

/// <summary>
/// A check box: a click flips value.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public bool value;

	void OnClick()
	{
		if (enabled) value = !value;
	}
}

/// <summary>
/// A text field; the host types into value, and the label shows it.
/// </summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

public class UIDrawCall
{
	public enum Clipping { None, SoftClip, ConstrainButDontClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
}

/// <summary>
/// Keyboard navigation: the enabled ones are in list.
/// </summary>
public class UIKeyNavigation : MonoBehaviour
{
	public static List<UIKeyNavigation> list = new List<UIKeyNavigation>();
	public bool startsSelected;

	void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}

/// <summary>
/// On the release of a swipe across its panel (the host's swipe), springs the panel to the nearest child page.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	float pressX;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			pressX = Input.mousePosition.x;
			return;
		}
		if (!enabled) return;
		float x = transform.localPosition.x + Input.mousePosition.x - pressX;
		Transform nearest = null;
		foreach (Transform child in transform)
		{
			if (nearest == null || Mathf.Abs(x + child.localPosition.x) < Mathf.Abs(x + nearest.localPosition.x)) nearest = child;
		}
		SpringPanel spring = GetComponent<SpringPanel>();
		spring.target = -nearest.localPosition;
		spring.enabled = true;
	}
}

/// <summary>
/// Moves its object to target on the next frame, then turns itself off and calls onFinished.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public OnFinished onFinished;

	void Update()
	{
		transform.localPosition = target;
		enabled = false;
		if (onFinished != null) onFinished();
	}
}
