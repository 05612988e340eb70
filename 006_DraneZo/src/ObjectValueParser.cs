/// <summary>
/// Abstract Quantity2 parser whose subclasses supply a type name and read the current and initial
/// values from a canvas. Parsing a string passes this instance to ResolveLength.
/// </summary>
internal abstract class ObjectValueParser : ParserBase2<Quantity2>
{
  internal abstract string GetTypeName();

  internal abstract Quantity2 ReadValue(
    Canvas canvas);

  internal abstract Quantity2 ReadInitialValue(
    Canvas canvas);

  protected override Quantity2 ParseValue(
    Canvas canvas,
    string value)
  {
    return ResolveLength(canvas, value, this);
  }
}
