/*
 * Describes a visible codec type with a fixed kind number and a shared default category, and
 * exposes one registry shared by all instances, built once in the static constructor with a single
 * entry under a string-table name.
 */
using System.Runtime.CompilerServices;

#nullable disable
internal sealed class RegistryDescriptor : CodecBase
{
  private static readonly Registry2<CssValue> registry;

  [SpecialName]
  public override string Name() => StringTable5.Lookup(-844955117);

  [SpecialName]
  public override ValueKind3 Kind() => (ValueKind3) 190;

  [SpecialName]
  public override bool IsHidden() => false;

  public override CssValue Category() => Registry6.Defaults.emxn;

  public override Registry2<CssValue> Registry() => RegistryDescriptor.registry;

  static RegistryDescriptor()
  {
    RegistryDescriptor.registry = new Registry2<CssValue>();
    RegistryDescriptor.registry.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
  }
}
