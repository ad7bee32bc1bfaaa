/// <summary>
/// The player's view the indicator draws for.
/// </summary>
public enum NavMode
{
	Cockpit,
	ThirdPerson
}
