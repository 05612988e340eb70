/// <summary>
/// Returns an array of segments derived from one source.
/// </summary>
internal interface ISegmentProvider
{
	fsl[] GetSegments(bwq source);
}
