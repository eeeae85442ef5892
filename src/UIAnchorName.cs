/// <summary>
/// Holds nine constant anchor names, one for each pairing of bottom, center or top with left,
/// middle or right; each value is "Anchor" followed by its position.
/// </summary>
public class UIAnchorName
{
	public const string BOTTOM = "AnchorBottom";
	public const string BOTTOM_LEFT = "AnchorBottomLeft";
	public const string BOTTOM_RIGHT = "AnchorBottomRight";
	public const string CENTER = "AnchorCenter";
	public const string CENTER_LEFT = "AnchorCenterLeft";
	public const string CENTER_RIGHT = "AnchorCenterRight";
	public const string TOP = "AnchorTop";
	public const string TOP_LEFT = "AnchorTopLeft";
	public const string TOP_RIGHT = "AnchorTopRight";
}
