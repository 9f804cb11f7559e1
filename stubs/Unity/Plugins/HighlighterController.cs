// Stand-in for the Highlighting System's HighlighterController (not available): no drawing; it keeps the highlight colour and whether it is on.
using UnityEngine;

public class HighlighterController : MonoBehaviour
{
	public Color color = Color.white;
	public bool isOn { get; private set; }

	public void ColorOn() => isOn = true;
}
