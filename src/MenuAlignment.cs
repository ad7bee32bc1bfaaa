/// <summary>
/// The screen edge a MenuAlign pins its item to.
/// </summary>
public enum MenuAlignment
{
	left,
	top,
	right,
	bottom
}
