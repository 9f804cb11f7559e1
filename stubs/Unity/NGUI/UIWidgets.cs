// Stand-in for NGUI's UILabel, UISprite and UI2DSprite (NGUI not available): a label holds its text, a sprite its sprite name and fill.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 20;

	protected internal override void OnViewArgs(string args) => text = args;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	float _fill_amount = 1f;
	public float fillAmount { get => _fill_amount; set => _fill_amount = Mathf.Clamp01(value); }

	protected internal override void OnViewArgs(string args) => spriteName = args.Trim();
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}
