/// <summary>
/// Immutable description of one layout box: a start-to-end span, a nesting level, which part of a
/// box it is (BoxProperty), its display role (DisplayType) and a visibility flag. The constructor
/// sets every field, and the class only reads them afterwards through getters.
/// </summary>
internal sealed class LayoutBox3
{
  private int start;
  private int end;
  private int level;
  private LayoutBox3.BoxProperty kind;
  private LayoutBox3.DisplayType display;
  private bool visible;

  public LayoutBox3(int start, int end, int level, LayoutBox3.BoxProperty kind, LayoutBox3.DisplayType display, bool visible)
  {
    this.start = start;
    this.end = end;
    this.kind = kind;
    this.display = display;
    this.visible = visible;
    this.level = level;
  }

  public bool IsVisible()
  {
    return this.visible;
  }

  public int GetStart()
  {
    return this.start;
  }

  public int GetEnd()
  {
    return this.end;
  }

  public int GetLevel()
  {
    return this.level;
  }

  public LayoutBox3.BoxProperty GetKind()
  {
    return this.kind;
  }

  public LayoutBox3.DisplayType GetDisplay()
  {
    return this.display;
  }

  /// <summary>
  /// The text covers start, end, kind and display only; level and visibility are left out.
  /// </summary>
  public override string ToString()
  {
    return string.Format(StringDecoder2.GetString(1579533839), this.start, this.end, this.kind, this.display);
  }

  internal enum BoxProperty
  {
    Line = 0,
    MarginTop = 1,
    MarginBottom = 2,
    BorderTop = 3,
    BorderBottom = 4,
    PaddingTop = 5,
    PaddingBottom = 6,
    InlineOffset = 7,
    Inline = 8,
    FloatLine = 9,
    HeightOffset = 10,
  }

  internal enum DisplayType
  {
    Line = 0,
    Block = 1,
    BlockContainer = 2,
    InlineContainer = 3,
    Float = 4,
    ListItem = 5,
  }
}
