/// <summary>
/// What an AI fighter is doing; Patrol is the default.
/// </summary>
public enum FlightAIState
{
	Patrol,
	Moving,
	Engaging
}
