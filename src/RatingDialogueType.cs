/// <summary>
/// The kind of rating prompt, so its buttons know which reminder to start or stop.
/// </summary>
public enum RatingDialogueType
{
	None,
	DayBased,
	LaunchCountBased,
	EventBaseds
}
