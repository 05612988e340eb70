/*
 * Describes a required keyword property that accepts exactly one keyword, mapped in a static table
 * built once. Its default is the same value that keyword maps to.
 */
using System.Runtime.CompilerServices;

#nullable disable

internal sealed class PrimaryOptionDescriptor : ListValueBase
{
  private static Registry2<CssValue> valueMap;

  static PrimaryOptionDescriptor()
  {
    PrimaryOptionDescriptor.valueMap = new Registry2<CssValue>();
    // ElementPropertySetting maps this same lookup key to index 95.
    PrimaryOptionDescriptor.valueMap.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.PrimaryValue);
  }

  [SpecialName]
  public override string Name() => StringTable5.Lookup(-844737054);

  [SpecialName]
  public override ValueKind3 ValueKind() => (ValueKind3) 23;

  [SpecialName]
  public override bool IsOptional() => false;

  public override CssValue GetDefaultValue() => Registry6.Defaults.PrimaryValue;

  public override Registry2<CssValue> GetValueMap() => PrimaryOptionDescriptor.valueMap;
}
