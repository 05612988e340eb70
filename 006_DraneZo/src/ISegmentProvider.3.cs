/// <summary>
/// Produces an array of yaq segments for an axi source.
/// </summary>
internal interface ISegmentProvider
{
	yaq[] GetSegments(axi source);
}
