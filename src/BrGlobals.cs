/// <summary>
/// Global pointer to the 2D menu; Menu2D sets it in its Awake.
/// </summary>
public class BrGlobals
{
	public static Menu2D menu;
}
