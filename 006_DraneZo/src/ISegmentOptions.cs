/// <summary>
/// Options object that exposes a single enabled flag.
/// </summary>
internal interface ISegmentOptions
{
	bool IsEnabled();
}
