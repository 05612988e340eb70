/// <summary>
/// Returns an array of ValueSpec segments for a SegmentKind.
/// </summary>
internal interface ISegmentProvider {
ValueSpec[] GetSegments(SegmentKind p0);
}
