/*
 * Fluent builder over one FlagSet. Each method changes that set and returns the same builder, so
 * calls chain. The Set methods pass a complete list to cctg or cctc. Each Add method appends one
 * value only if it is not already there, so repeating an Add keeps a single entry. GetMissingParts
 * reports which of the two lists is still empty, and GetSettings hands out the live set.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Public)]
internal sealed class FlagSetBuilder
{
  private readonly FlagSet settings;

  internal FlagSetBuilder() => this.settings = new FlagSet();

  public static FlagSetBuilder Create() => new FlagSetBuilder();

  public static FlagSetBuilder CreateBasic()
  {
    // AddKindZero adds ViaAnnotation and AddFlagZero adds RC4_40bit, so a basic set holds one kind
    // and one flag.
    return new FlagSetBuilder().AddKindZero().AddFlagZero();
  }

  public static FlagSetBuilder CreateFull()
  {
    // A full set has all three flag values and all five kinds.
    return new FlagSetBuilder().SetAllKinds().SetAllFlags();
  }

  public FlagSetBuilder SetAllFlags()
  {
    this.settings.cctg(new List<FlagKind>()
    {
      FlagKind.RC4_40bit,
      FlagKind.RC4_128bit,
      FlagKind.AESv2
    });
    return this;
  }

  public FlagSetBuilder AddFlagZero()
  {
    // Flags are checked and added through the list from cctf().
    if (!this.settings.cctf().Contains(FlagKind.RC4_40bit))
      this.settings.cctf().Add(FlagKind.RC4_40bit);
    return this;
  }

  public FlagSetBuilder AddFlagOne()
  {
    if (!this.settings.cctf().Contains(FlagKind.RC4_128bit))
      this.settings.cctf().Add(FlagKind.RC4_128bit);
    return this;
  }

  public FlagSetBuilder AddFlagTwo()
  {
    if (!this.settings.cctf().Contains(FlagKind.AESv2))
      this.settings.cctf().Add(FlagKind.AESv2);
    return this;
  }

  public FlagSetBuilder SetAllKinds()
  {
    this.settings.cctc(new List<ItemKind2>()
    {
      ItemKind2.ViaPrint,
      ItemKind2.ViaFormFilling,
      ItemKind2.ViaModifying,
      ItemKind2.ViaAnnotation,
      ItemKind2.ViaExtraction
    });
    return this;
  }

  public FlagSetBuilder AddKindOne()
  {
    // Kinds are checked with ccti but added to the list from cctb(), which GetMissingParts also
    // counts.
    if (!this.settings.ccti(ItemKind2.ViaPrint))
      this.settings.cctb().Add(ItemKind2.ViaPrint);
    return this;
  }

  public FlagSetBuilder AddKindTwo()
  {
    if (!this.settings.ccti(ItemKind2.ViaFormFilling))
      this.settings.cctb().Add(ItemKind2.ViaFormFilling);
    return this;
  }

  public FlagSetBuilder AddKindThree()
  {
    if (!this.settings.ccti(ItemKind2.ViaModifying))
      this.settings.cctb().Add(ItemKind2.ViaModifying);
    return this;
  }

  public FlagSetBuilder AddKindFour()
  {
    if (!this.settings.ccti(ItemKind2.ViaExtraction))
      this.settings.cctb().Add(ItemKind2.ViaExtraction);
    return this;
  }

  public FlagSetBuilder AddKindZero()
  {
    if (!this.settings.ccti(ItemKind2.ViaAnnotation))
      this.settings.cctb().Add(ItemKind2.ViaAnnotation);
    return this;
  }

  /// <summary>
  /// The names array is passed straight to ccte.
  /// </summary>
  public FlagSetBuilder SetNames(string[] names)
  {
    this.settings.ccte(names);
    return this;
  }

  /// <summary>
  /// Adds one table string for each empty list, the flags first and the kinds second. Right after
  /// Create() both are empty and two strings come back; an empty result means both lists have
  /// entries.
  /// </summary>
  internal System.Collections.Generic.List<string> GetMissingParts()
  {
    System.Collections.Generic.List<string> stringList = new System.Collections.Generic.List<string>();
    if (this.settings.cctf().Count == 0)
      stringList.Add(StringTable2.ezih(936404082));
    if (this.settings.cctb().Count == 0)
      stringList.Add(StringTable2.ezih(936403981));
    return stringList;
  }

  /// <summary>
  /// Returns the live object, so later builder calls still change what the caller holds.
  /// </summary>
  internal FlagSet GetSettings() => this.settings;
}
