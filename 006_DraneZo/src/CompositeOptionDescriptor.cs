/*
 * Describes one optional keyword property. Its accepted keywords live in a static map that the
 * static constructor fills once, and the default value is the one stored under the first keyword.
 */
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class CompositeOptionDescriptor : ColorKeywordBase
{
  /// <summary>
  /// Shared by every instance and returned as is by GetValueMap, so a change made through it
  /// affects all users.
  /// </summary>
  private static Registry2<CssValue> valueMap;

  static CompositeOptionDescriptor()
  {
    CompositeOptionDescriptor.valueMap = new Registry2<CssValue>();
    CompositeOptionDescriptor.valueMap.Add(StringTable5.Lookup(-844685003), Registry6.Defaults.CompositeFirstValue);
    CompositeOptionDescriptor.valueMap.Add(StringTable5.Lookup(-844684998), Registry6.Defaults.CompositeSecondValue);
  }

  [SpecialName]
  public override string Name() => StringTable5.Lookup(-844684849);

  [SpecialName]
  public override ValueKind3 ValueKind() => (ValueKind3) 106;

  [SpecialName]
  public override bool IsOptional() => true;

  public override CssValue GetDefaultValue() => Registry6.Defaults.CompositeFirstValue;

  public override Registry2<CssValue> GetValueMap() => CompositeOptionDescriptor.valueMap;
}
