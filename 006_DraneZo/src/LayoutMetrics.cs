/// <summary>
/// Holds a margin vector together with horizontal, mirrored and alignment settings, built either
/// from a surface state or from explicit values. The state constructor reads the margin from three
/// bound slots and takes the flags from surface kinds. Both static factories treat kind 97 as a
/// horizontal, mirrored layout.
/// </summary>
internal sealed class LayoutMetrics
{
  private IntVector3 margin;
  private bool horizontal;
  private bool mirrored;
  private int alignment;

  /// <summary>
  /// Alignment and mirroring exclude each other: a non-null alignment on the primary surface forces
  /// mirrored to false; otherwise alignment is 0 and mirroring follows the surface kind.
  /// </summary>
  public LayoutMetrics(DualSurfaceState state, Argument2 argument)
  {
    this.margin = LayoutMetrics.ComputeMargin(state, argument);
    this.horizontal = state.GetSecondarySurface().__n89fb19598f301a1da5586b5c() == 32;
    Value2 primary = state.GetPrimarySurface();
    if (primary.__nfa0fc88b796ba8dbd02e6541() != null)
    {
      this.alignment = (int) primary.__nfa0fc88b796ba8dbd02e6541();
      this.mirrored = false;
    }
    else
    {
      this.mirrored = primary.__n89fb19598f301a1da5586b5c() == 53;
      this.alignment = 0;
    }
  }

  public LayoutMetrics(IntVector3 margin, bool horizontal, bool mirrored, int alignment)
  {
    this.margin = margin;
    this.horizontal = horizontal;
    this.mirrored = mirrored;
    this.alignment = alignment;
  }

  /// <summary>
  /// Each component comes from a different bound's timing values at the same argument slot, in low,
  /// mid, high order.
  /// </summary>
  private static IntVector3 ComputeMargin(DualSurfaceState state, Argument2 argument)
  {
    int south = ((ITimingValues) state.GetLowBound(argument).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument);
    int east = ((ITimingValues) state.GetMidBound(argument).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument);
    int west = ((ITimingValues) state.GetHighBound(argument).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument);
    IntVector3 vector = IntVector3.Create(south, east, west);
    return vector;
  }

  public static LayoutMetrics CreateWithPadding(Value2 value, LayoutMetrics metrics, GlyphMetrics glyphs)
  {
    // Any kind other than 97 falls back to the state-based constructor with a null argument.
    if (value.__n89fb19598f301a1da5586b5c() != 97)
      return new LayoutMetrics(value.__n4b9047cade24c22d216ed993(), null);
    int north = glyphs.MeasureChar(' ');
    // Integer division truncates toward zero, so a space width of 10 gives (-3, 0, 5), and twice
    // the existing margin is then added to it.
    IntVector3 vector = IntVector3.Create(-north / 3, 0, north / 2).Add(metrics.GetMargin().Scale(2));
    return new LayoutMetrics(vector, true, true, 0);
  }

  public static LayoutMetrics FromSpec(Value2 value)
  {
    if (value.__n89fb19598f301a1da5586b5c() == 97)
      return new LayoutMetrics(IntVector3.eecl, true, true, 0);
    return new LayoutMetrics(value.__n4b9047cade24c22d216ed993(), null);
  }

  public bool IsHorizontal() => this.horizontal;

  public bool IsMirrored() => this.mirrored;

  public int GetAlignment() => this.alignment;

  public IntVector3 GetMargin() => this.margin;

  public override string ToString() => "CaretPropertyValue" + this.GetMargin().ToString();
}
