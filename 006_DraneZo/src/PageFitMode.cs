/// <summary>
/// Page fit choices with Default at zero, followed by height, width and rectangle fits.
/// </summary>
internal enum PageFitMode
{
	Default = 0,
	FitHeight = 1,
	FitWidth = 2,
	FitRect = 3,
}
