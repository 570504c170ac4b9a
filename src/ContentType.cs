/// <summary>
/// Which colours of the saved scheme UI_ColorApply uses.
/// </summary>
public enum ContentType
{
	Main,
	Secondary
}
