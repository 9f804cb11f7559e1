// Stand-in for NGUI's UIRect, UIWidget, UIPanel and NGUIMath (NGUI not available): widgets hold their colour, alpha and size; no drawing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// the nearest UIRect above this one in the hierarchy
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				var r = t.GetComponent<UIRect>();
				if (r != null) return r;
			}
			return null;
		}
	}
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha { get => color.a; set => color.a = value; }
	public Vector2 localSize => new Vector2(width, height);

	/// places the widget's rectangle (pivot in the centre) with its lower left corner at (x, y)
	public void SetRect(float x, float y, float width, float height)
	{
		this.width = Mathf.RoundToInt(width);
		this.height = Mathf.RoundToInt(height);
		transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, transform.localPosition.z);
	}
}

public class UIPanel : UIRect
{
	float _alpha = 1f;
	public override float alpha { get => _alpha; set => _alpha = Mathf.Clamp01(value); }
}

public static class NGUIMath
{
	/// 0xRRGGBBAA -> Color
	public static Color HexToColor(uint val) =>
		new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
}
