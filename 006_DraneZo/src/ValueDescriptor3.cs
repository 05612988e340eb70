/*
 * Describes a non-inherited, color-typed property whose initial value is the palette default. A
 * static registry, built once when the class is first used, lists that same default under a single
 * keyword as its only known value.
 */
using System.Runtime.CompilerServices;

#nullable enable

internal sealed class ValueDescriptor3 : ResolverBase4
{
  private static Registry2<CssValue3> values;

  static ValueDescriptor3()
  {
    ValueDescriptor3.values = new Registry2<CssValue3>();
    ValueDescriptor3.values.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.DefaultValue);
  }

  [SpecialName]
  public override string GetKeyName() => StringDecoder2.GetString(1580380031);

  [SpecialName]
  public override ValueKind2 GetValueType() => ValueKind2.Color;

  [SpecialName]
  public override bool IsInherited() => false;

  public override CssValue3 GetInitialValue() => ValueCatalog.Palette.DefaultValue;

  /// <summary>
  /// Every instance returns the same shared registry.
  /// </summary>
  public override Registry2<CssValue3> GetKnownValues() => ValueDescriptor3.values;
}
