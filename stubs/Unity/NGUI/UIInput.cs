// Stand-in for NGUI's UIInput (NGUI not available): the typed value shows in its label; an empty value shows the default text (the view's, else the label's own).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string defaultText = "";
	UILabel _label;
	string _value = "";

	public UILabel label
	{
		get
		{
			if (_label == null)
			{
				_label = GetComponentInChildren<UILabel>(true);
				if (_label == null) return null;
				if (defaultText.Length == 0) defaultText = _label.text;
				ShowValue();
			}
			return _label;
		}
	}

	public string value
	{
		get => _value;
		set { _value = value ?? ""; if (label != null) ShowValue(); }
	}

	void ShowValue() => _label.text = _value.Length > 0 ? _value : defaultText;

	protected internal override void OnViewArgs(string args) => defaultText = args;
}
