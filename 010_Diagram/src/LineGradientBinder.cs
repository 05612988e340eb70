/// <summary>
/// Maps gradient property names to setters that pass a line's gradient values to ApplyValue. Names
/// are dispatched directly by ApplyGradientProperty or registered with GetOptions() as
/// MethodInvoker entries, using the same four names in both places. The gradient is taken from the
/// line once, at construction.
/// </summary>
internal sealed class LineGradientBinder : ProcessorBase
{
  private Aspose.Diagram.Line line;
  private Aspose.Diagram.GradientFill gradient;

  public LineGradientBinder(Aspose.Diagram.Line line, DisposableBase owner)
    : base(line.Node, owner)
  {
    this.line = line;
    this.gradient = line.GradientLine;
  }

  /// <summary>
  /// Null or unrecognised names do nothing.
  /// </summary>
  public void ApplyGradientProperty(string name)
  {
    if (name == null)
      return;
    if (name == StringTable.GetString2(-231466992))
      this.SetDirection();
    else if (name == StringTable.GetString2(-231466754))
      this.SetAngle();
    else if (name == StringTable.GetString2(-231466810))
      this.SetEnabled();
    else if (name == StringTable.GetString2(-231466840))
      this.SetGradientFill();
  }

  protected void RegisterGradientProperties()
  {
    this.GetOptions().Register(StringTable.GetString2(-231466992), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231466892))
    });
    this.GetOptions().Register(StringTable.GetString2(-231466754), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231466942))
    });
    this.GetOptions().Register(StringTable.GetString2(-231466810), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231466966))
    });
    this.GetOptions().Register(StringTable.GetString2(-231466840), new MethodInvoker[1]
    {
      new MethodInvoker(this, StringTable.GetString2(-231466996))
    });
  }

  public void SetDirection() => this.ApplyValue(this.gradient.GradientDir);

  public void SetAngle() => this.ApplyValue(this.gradient.GradientAngle);

  public void SetEnabled() => this.ApplyValue(this.gradient.GradientEnabled);

  /// <summary>
  /// Sets the line's fill type to Gradient before building the stops from the gradient captured at
  /// construction.
  /// </summary>
  public void SetGradientFill()
  {
    this.line.FillType = Aspose.Diagram.FillType.Gradient;
    new GradientBuilder(this.gradient.adxg(), this.gradient.GradientStops, this.GetSource()).Run();
  }
}
