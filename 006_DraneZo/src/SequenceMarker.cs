/// <summary>
/// Handler that reports priority 1 and builds a SequenceStart event. It carries an open flag and a
/// content mode, which the constructor sets through private setters. CanHandle returns true only
/// while the marker is not open, and Accept hands the instance to the visitor's Visit overload.
/// </summary>
internal sealed class SequenceMarker : ContextualHandler2
{
  private bool open;
  private DisplayMode3 content;

  public SequenceMarker(AnchorValue anchor, PathPattern pattern, bool open, DisplayMode3 content, LayerGrid first, LayerGrid second) : base(anchor, pattern, first, second)
  {
    SetOpen(open);
    SetContent(content);
  }

  public override int GetPriority()
  {
    return 1;
  }

  internal override EventKind Build()
  {
    return EventKind.SequenceStart;
  }

  internal bool IsOpen()
  {
    return this.open;
  }

  private void SetOpen(bool value)
  {
    this.open = value;
  }

  public override bool CanHandle()
  {
    return !IsOpen();
  }

  internal DisplayMode3 GetContent()
  {
    return this.content;
  }

  private void SetContent(DisplayMode3 value)
  {
    this.content = value;
  }

  public override string ToString()
  {
    return string.Format(StringDecoder2.GetString(1579474567), GetOwner(), GetSource(), IsOpen(), GetContent());
  }

  public override void Accept(IAcceptor visitor)
  {
    visitor.Visit(this);
  }
}
