/// <summary>
/// How the day-based and launch-count tests of RatingSystem combine.
/// </summary>
public enum ConditionType
{
	AND,
	OR
}
