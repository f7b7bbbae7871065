// Stand-in of the NGUI widgets that the scripts use: plain components that keep their text and
// values. A checkbox and a slider report each change of their value through onChange, and once
// when they start, as NGUI does; a click flips an enabled checkbox. Nothing is drawn.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIImageButton : MonoBehaviour
{
	/// <summary>A disabled button takes no clicks.</summary>
	public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
	public Action onChange;
	float current;

	public float value
	{
		get { return current; }
		set
		{
			value = Mathf.Clamp01(value);
			if (value == current) return;
			current = value;
			if (onChange != null) onChange();
		}
	}
	public float sliderValue { get { return value; } set { this.value = value; } }

	void Start() { if (onChange != null) onChange(); }
}

public class UIToggle : MonoBehaviour
{
	public Action onChange;
	bool current;

	public bool value
	{
		get { return current; }
		set
		{
			if (value == current) return;
			current = value;
			if (onChange != null) onChange();
		}
	}

	void Start() { if (onChange != null) onChange(); }
	void OnClick() { if (enabled) value = !value; }
}

public static class NGUITools
{
	/// <summary>No sound is played here.</summary>
	public static void PlaySound(AudioClip clip, float volume, float pitch) { }
}
