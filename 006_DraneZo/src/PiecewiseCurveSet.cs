/// <summary>
/// Turns each row of outer bounds into RangeSegment pairs and each row of inner bounds into
/// SpanSegment pairs, taking values two at a time so an odd trailing value is dropped; for example
/// the row {0, 1, 2, 5, 9} yields segments (0, 1) and (2, 5). IsInRange and Normalize search every
/// outer list before any inner list, in array order, and the first segment containing the value
/// decides the answer; Normalize returns the value unchanged when none does. The getters return the
/// stored arrays themselves, so changes made through them affect this set.
/// </summary>
internal sealed class PiecewiseCurveSet : CurveBase, ISegment
{
  private SegmentList[] _outerSegments;
  private SegmentList[] _innerSegments;

  public PiecewiseCurveSet(double[][] outerBounds, double[][] innerBounds)
  {
    this._outerSegments = new SegmentList[outerBounds.Length];
    this._innerSegments = new SegmentList[innerBounds.Length];
    for (int index1 = 0; index1 < outerBounds.Length; ++index1)
    {
      this._outerSegments[index1] = new SegmentList();
      for (int index2 = 0; index2 < outerBounds[index1].Length - 1; index2 += 2)
        this._outerSegments[index1].Add((ISegment) new RangeSegment(outerBounds[index1][index2], outerBounds[index1][index2 + 1]));
    }
    for (int index3 = 0; index3 < innerBounds.Length; ++index3)
    {
      this._innerSegments[index3] = new SegmentList();
      for (int index4 = 0; index4 < innerBounds[index3].Length - 1; index4 += 2)
        this._innerSegments[index3].Add((ISegment) new SpanSegment(innerBounds[index3][index4], innerBounds[index3][index4 + 1]));
    }
  }

  public SegmentList[] GetOuterSegments() => this._outerSegments;

  public SegmentList[] GetInnerSegments() => this._innerSegments;

  public bool IsInRange(double value)
  {
    foreach (SegmentList source in this._outerSegments)
    {
      foreach (RangeSegment segment in source)
      {
        if (segment.IsInRange(value))
          return true;
      }
    }
    foreach (SegmentList source in this._innerSegments)
    {
      foreach (RangeSegment segment in source)
      {
        if (segment.IsInRange(value))
          return true;
      }
    }
    return false;
  }

  public double Normalize(double value)
  {
    foreach (SegmentList source in this._outerSegments)
    {
      foreach (RangeSegment segment in source)
      {
        if (segment.IsInRange(value))
          return segment.Normalize(value);
      }
    }
    foreach (SegmentList source in this._innerSegments)
    {
      foreach (RangeSegment segment in source)
      {
        if (segment.IsInRange(value))
          return segment.Normalize(value);
      }
    }
    return value;
  }
}
