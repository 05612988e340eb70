/*
 * Describes an inherited length property that defaults to Standard2 and rejects two measurement
 * codes and any negative computed value by throwing.
 */
using System.Runtime.CompilerServices;

internal sealed class PositiveLengthDescriptor : ValueParserBase
{
  [SpecialName]
  public override string Name() => StringDecoder2.GetString(1580376343);

  [SpecialName]
  public override ValueKind2 Kind() => ValueKind2.PositiveLength;

  [SpecialName]
  public override bool IsInherited() => true;

  public override CssValue3 DefaultValue()
  {
    return ValueCatalog.Palette.Standard2;
  }

  /// <summary>
  /// Two checks run here. Measurements whose GetInt16 returns 13 or 14 are refused before the base
  /// computes anything. The base result is then refused only when it is a NotSupportedWriter with a
  /// value below 0, so 0 itself passes.
  /// </summary>
  public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
  {
    if (measurement.GetInt16() == 13 || measurement.GetInt16() == 14)
      throw PropertyHandlerBase.CreateFromToken(measurement.ToString());
    CssValue3 value = base.ComputeValue(measurement, engine);
    NotSupportedWriter writer = value as NotSupportedWriter;
    if (writer != null && writer.GetFloatValue(writer.PrimitiveType) < 0f)
      throw PropertyHandlerBase.CreateFromToken(writer.CSSText);
    return value;
  }
}
