/// <summary>
/// Base for sheet nodes that claim a 1-based slot range on a resolved target for each image info.
/// For each claim it can assign a value, arms per-slot countdowns, and records the range in a
/// tracker. GetFrame returns null until ReadIdentity has run.
/// </summary>
internal abstract class SheetBase : ExpressionNode3, IOwnerRef, IFrameSource
{
  private StringPair3 frame;
  internal System.Collections.Generic.List<Countdown> countdowns;
  internal IdAllocator rangeTracker;
  internal abstract LinkTarget CreateSection();
  public override void ReadIdentity(ParseContext context)
  {
    base.ReadIdentity(context);
    frame = StringPair3.Create(context);
  }
  protected void EnsureRange(ImageXObjectInfo info, bool applyValue)
  {
    int start = info.GetWidth();
    int count = info.GetStripCount();
    int rows = info.GetRowCount();
    AssignNode node = this.ResolveTarget();
    if (node.HasFixedSize())
    {
      // Start 3 with count 4 covers slots 3 to 6; a fixed size below 6 is reported, but processing
      // continues.
      if (start + count - 1 > node.GetFixedSize())
        ObjectCaster.CastTo(this.GetOwner().GetErrorSink()).ReportOutOfRange(this, this.GetLocation());
    }
    else
    {
      node.SetSize(start + count - 1);
      for (; countdowns.Count < start + count - 1; countdowns.Add(null))
        ;
    }
    if (applyValue)
      ApplyValue(info, start, count);
    if (rows > 1)
    {
      int offset = 0;
      while (offset < count)
      {
        // start - 1 + offset turns the 1-based slot into a zero-based list index.
        countdowns[start - 1 + offset] = new Countdown(rows);
        ++offset;
      }
    }
    rangeTracker.MarkRange(start, start + count - 1);
    node.GetRanges().Add(info);
  }
  private void ApplyValue(ImageXObjectInfo info, int start, int count)
  {
    AssignNode node = this.ResolveTarget();
    BlockValue value = null;
    // A value is set only for a single-slot range whose mask kind is not 9; otherwise the loop
    // runs without assigning anything.
    if (info.GetSMask().GetKind() != 9)
    {
      if (count == 1)
        value = info.GetSMask();
    }
    int index = start;
    while (index < start + count)
    {
      ContainerNode3 container = node.GetNode(index - 1);
      if (value != null)
        container.SetValueNode(value);
      ++index;
    }
  }
  public IdAllocator GetRangeTracker() => rangeTracker;

  public StringPair3 GetFrame() => frame;
}
