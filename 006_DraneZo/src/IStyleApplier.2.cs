/// <summary>
/// Applies styles through nine Apply overloads, one for each spec kind: font, color, length,
/// border, position, size, display, text and transform. Overload resolution on the spec's static
/// type picks the handler.
/// </summary>
interface IStyleApplier {
  void Apply(FontStyleSpec spec);
  void Apply(ColorStyleSpec spec);
  void Apply(LengthStyleSpec spec);
  void Apply(BorderStyleSpec spec);
  void Apply(PositionStyleSpec spec);
  void Apply(SizeStyleSpec spec);
  void Apply(DisplayStyleSpec spec);
  void Apply(TextStyleSpec spec);
  void Apply(TransformStyleSpec spec);
}
