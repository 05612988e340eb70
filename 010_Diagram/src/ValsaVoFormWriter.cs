/// <summary>
/// Writes the ten XForm cells to XML in a fixed order: pins, size, local pins, angle, flips and
/// resize mode. Each cell is written when agkd() is false; otherwise it is written only when that
/// cell's own flag method returns true. Resize mode is written as a formula with its Ufe and an
/// integer value.
/// </summary>
internal sealed class ValsaVoFormWriter {

  private Aspose.Diagram.XForm xform;
  private XmlStreamWriter writer;

  #region 構築
  internal ValsaVoFormWriter(Aspose.Diagram.XForm e, XmlStreamWriter f) {
    xform = e;
    writer = f;
  }
  #endregion

  /// <summary>
  /// The order of these calls sets the order of elements in the output.
  /// </summary>
  internal void WriteAll() {
    WritePinX();
    WritePinY();
    WriteWidth();
    WriteHeight();
    WriteLocPinX();
    WriteLocPinY();
    WriteAngle();
    WriteFlipX();
    WriteFlipY();
    WriteResizeMode();
  }

  internal void WritePinX() {
    // For example, with agkd() true and agjv() false PinX is omitted; with agkd() false it is
    // always written.
    if (!xform.agkd() || xform.agjv())
      writer.WriteDoubleValueElement(StringTable.GetString2(-231455103), xform.PinX);
  }

  internal void WritePinY() {
    if (!xform.agkd() || xform.agjw())
      writer.WriteDoubleValueElement(StringTable.GetString2(-231455084), xform.PinY);
  }

  internal void WriteWidth() {
    if (!xform.agkd() || xform.agjx())
      writer.WriteDoubleValueElement(StringTable.GetString2(-231455377), xform.Width);
  }

  internal void WriteHeight() {
    if (!xform.agkd() || xform.agjy())
      writer.WriteDoubleValueElement(StringTable.GetString2(-231455389), xform.Height);
  }

  internal void WriteLocPinX() {
    if (!xform.agkd() || xform.agjz())
      writer.WriteDoubleValueElement(StringTable.GetString2(-231455376), xform.LocPinX);
  }

  internal void WriteLocPinY() {
    if (!xform.agkd() || xform.agka())
      writer.WriteDoubleValueElement(StringTable.GetString2(-231455418), xform.LocPinY);
  }

  internal void WriteAngle() {
    if (!xform.agkd() || xform.agkb())
      writer.WriteDoubleValueElement(StringTable.GetString2(-231455404), xform.Angle);
  }

  internal void WriteFlipX() {
    if (!xform.agkd() || xform.agke())
      writer.WriteBoolValueElement(StringTable.GetString2(-231455448), xform.FlipX);
  }

  internal void WriteFlipY() {
    if (!xform.agkd() || xform.agkf())
      writer.WriteBoolValueElement(StringTable.GetString2(-231455428), xform.FlipY);
  }

  internal void WriteResizeMode() {
    // The enum value is cast to int before writing.
    if (!xform.agkd() || xform.agkc())
      writer.WriteFormulaElement(StringTable.GetString2(-231455440), xform.ResizeMode.Ufe, (int)xform.ResizeMode.Value);
  }
}
