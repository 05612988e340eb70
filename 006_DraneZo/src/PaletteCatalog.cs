sealed internal partial class PaletteCatalog : IDescriptor
  , IBindable
  , IIdentified
  , IComparableValue
  , ILookupItem
  , IEntryProvider {
  sealed public partial class Shade : OptionBase {
    /// <summary>
    /// Two shared shades, each built from one resolved string during static initialization.
    /// </summary>
    public static Shade Light = new Shade(StringResolver.Resolve(105269185)), Dark = new Shade(StringResolver.Resolve(105269210));
  }
}
