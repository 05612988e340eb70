/*
 * Describes a visible color-value type whose name comes from the string table, with a fixed kind
 * number and a shared default category.
 */
using System.Runtime.CompilerServices;

#nullable disable
internal sealed class ConstantDescriptor : ColorValueBase
{
  [SpecialName]
  public override string Name() => StringTable5.Lookup(-844683427);

  [SpecialName]
  public override ValueKind3 Kind() => (ValueKind3) 377;

  [SpecialName]
  public override bool IsHidden() => false;

  public override CssValue Category() => Registry6.Defaults.emxn;
}
