/// <summary>
/// Returns an array of Segment values for a SegmentQuery.
/// </summary>
internal interface ISegmentSource	
{
	Segment[] GetSegments(SegmentQuery query);
}
