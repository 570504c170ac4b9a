/// <summary>
/// Cast straight to QualitySettings.vSyncCount by FrameRate.
/// </summary>
public enum vSyncCountType
{
	DontSync = 0,
	EveryVBlank = 1,
	EverySecondVBlank = 2
}
