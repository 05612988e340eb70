/*
 * Describes a required keyword property whose single accepted keyword is kept in a static
 * read-only map.
 */
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class SecondaryOptionDescriptor : CodecBase
{
  private static readonly Registry2<CssValue> valueMap;

  static SecondaryOptionDescriptor()
  {
    SecondaryOptionDescriptor.valueMap = new Registry2<CssValue>();
    SecondaryOptionDescriptor.valueMap.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.SharedValue);
  }

  [SpecialName]
  public override string Name() => StringTable5.Lookup(-844954917);

  [SpecialName]
  public override ValueKind3 ValueKind() => (ValueKind3) 189;

  [SpecialName]
  public override bool IsOptional() => false;

  /// <summary>
  /// The default comes from FallbackValue, a different member from the SharedValue stored under the
  /// only keyword.
  /// </summary>
  public override CssValue GetDefaultValue() => Registry6.Defaults.FallbackValue;

  public override Registry2<CssValue> GetValueMap() => SecondaryOptionDescriptor.valueMap;
}
