/// <summary>
/// Supplies a single ratio as a double.
/// </summary>
internal interface IRatioProvider
{
	double GetRatio();
}
