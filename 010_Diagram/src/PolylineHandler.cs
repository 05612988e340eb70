/// <summary>
/// Reads a PolylineTo. OnProcess loads IX and Del from the source, passing the current values
/// along, and OnEnd reads child tokens, handing X, Y and A to ApplyValue on the matching polyline
/// field.
/// </summary>
internal sealed class PolylineHandler : ProcessingHandler {

  private Aspose.Diagram.PolylineTo polyline;
  public PolylineHandler(Aspose.Diagram.PolylineTo e, DisposableBase f) : base(e.__nb8570371d9e171c0af5c0cd1(), f) {
    polyline = e;
  }

  protected override void OnEnd() {
    TokenReader reader;

    reader = new TokenReader();
    reader.ooh(string.Empty);

    // Tokens matching none of the three names are read and skipped; the loop ends when dst returns
    // false.
    while (source.dst(reader, StringTable.GetString2(-231419251))) {
      if (reader.ooh() == StringTable.GetString2(-231420291))
        EmitX();
      else if (reader.ooh() == StringTable.GetString2(-231420323))
        EmitY();
      else if (reader.ooh() == StringTable.GetString2(-231420797)) EmitA();
    }
  }

  /// <summary>
  /// Registers the same three token names with invokers that name handler methods by string.
  /// </summary>
  protected void RegisterHandlers() {
    GetOptions().Register(
    StringTable.GetString2(-231420291),
    new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)) }
    );

    GetOptions().Register(
    StringTable.GetString2(-231420323),
    new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)) }
    );

    GetOptions().Register(
    StringTable.GetString2(-231420797),
    new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420773)) }
    );
  }

  protected override void OnProcess() {
    polyline.IX = GetSource().dsr(StringTable.GetString2(-231419198), polyline.IX);
    polyline.Del = GetSource().dsr(StringTable.GetString2(-231419205), polyline.Del);
  }

  public void EmitX() {
    ApplyValue(polyline.X);
  }

  public void EmitY() {
    ApplyValue(polyline.Y);
  }

  public void EmitA() {
    ApplyValue(polyline.A);
  }
}
