using GalnoRas.Metadata.Common;

internal class EnumValueInterpreter<T0> : CompositeValueInterpreter, IEnumValueInterpreter where T0 : struct
{
  /// <summary>
  /// The second part of the composite must be an EnumValueInterpreter3 of the same type, or this
  /// cast throws.
  /// </summary>
  public IReadOnlyList<string> OutputValueRange => ((EnumValueInterpreter3<T0>) this.GetSecond()).OutputValueRange;
}
