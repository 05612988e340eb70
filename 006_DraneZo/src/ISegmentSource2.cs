/// <summary>
/// Returns RecordEntry segments for a query, with an overload that also takes a SizeF.
/// </summary>
internal interface ISegmentSource2
{
    RecordEntry[] GetSegments(SegmentQuery query);

    RecordEntry[] GetSegments(SegmentQuery query, System.Drawing.SizeF size);
}
