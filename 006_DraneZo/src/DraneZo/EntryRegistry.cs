/*
 * Describes one CSS value kind to the EntryProvider base. The overrides return a fixed kind, a
 * default value and one shared Lookup. The static constructor fills that Lookup once, before the
 * class is first used, with twelve pairs, each a StringTable2 key and a CssValues.czi value.
 */
#nullable disable
using System.Runtime.CompilerServices;

#nullable enable
namespace DraneZo;

internal sealed class EntryRegistry : EntryProvider
{
  /// <summary>
  /// Every instance shares this Lookup, and the override below returns this same object, so any
  /// change made through it is seen by all callers.
  /// </summary>
  private static readonly Lookup<CssValue> values;

  [SpecialName]
  public override string __ndda0a601cb8170c7a91cad7a() => StringTable2.ezih(936473924);

  [SpecialName]
  public override CssValueType Kind() => (CssValueType) 169;

  [SpecialName]
  public override bool __n1bd404801538898e3acda441() => false;

  /// <summary>
  /// This default is also the value of the first pair registered in the static constructor.
  /// </summary>
  public override CssValue DefaultValue() => CssValues.czi.ayex;

  public override Lookup<CssValue> __n1a22037df339b2befde8cd7e() => EntryRegistry.values;

  static EntryRegistry()
  {
    // Created once here; the readonly field cannot be reassigned later.
    EntryRegistry.values = new Lookup<CssValue>();
    EntryRegistry.values.anpj(StringTable2.ezih(936703654), CssValues.czi.ayex);
    EntryRegistry.values.anpj(StringTable2.ezih(936441038), CssValues.czi.aysz);
    EntryRegistry.values.anpj(StringTable2.ezih(936441053), CssValues.czi.ayta);
    EntryRegistry.values.anpj(StringTable2.ezih(936643918), CssValues.czi.ayfd);
    EntryRegistry.values.anpj(StringTable2.ezih(936644601), CssValues.czi.ayql);
    EntryRegistry.values.anpj(StringTable2.ezih(936690580), CssValues.czi.ayqm);
    EntryRegistry.values.anpj(StringTable2.ezih(936440917), CssValues.czi.aytm);
    EntryRegistry.values.anpj(StringTable2.ezih(936440953), CssValues.czi.aytn);
    EntryRegistry.values.anpj(StringTable2.ezih(936440846), CssValues.czi.ayto);
    EntryRegistry.values.anpj(StringTable2.ezih(936649239), CssValues.czi.ayfa);
    EntryRegistry.values.anpj(StringTable2.ezih(936643283), CssValues.czi.ayfh);
    EntryRegistry.values.anpj(StringTable2.ezih(936380115), CssValues.czi.ayfv);
  }
}
