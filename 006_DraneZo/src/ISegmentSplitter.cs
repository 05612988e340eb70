/// <summary>
/// Splits a list of coordinate axes against a measurable into a list of klh.
/// </summary>
internal interface ISegmentSplitter
{
    System.Collections.Generic.List<klh> Split(System.Collections.Generic.List<ICoordinateAxis> axes, IMeasurable2 measurable);
}
