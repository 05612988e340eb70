sealed internal partial class CodeCatalog : IDescriptor
  , IBindable
  , IIdentified
  , IComparableValue
  , ILookupItem
  , IEntryProvider {
  sealed public partial class CodeEntry : OptionBase {
    /// <summary>
    /// Seventeen shared entries, created in declaration order during static initialization. Each is
    /// made from two resolved strings, except Code09, which uses the one-argument form of the
    /// constructor.
    /// </summary>
    public static CodeEntry Code01 = new CodeEntry(StringResolver.Resolve(105269256), StringResolver.Resolve(105269272)), Code02 = new CodeEntry(StringResolver.Resolve(105269352), StringResolver.Resolve(105269375)), Code03 = new CodeEntry(StringResolver.Resolve(105269327), StringResolver.Resolve(105269343)), Code04 = new CodeEntry(StringResolver.Resolve(105269423), StringResolver.Resolve(105269438)), Code05 = new CodeEntry(StringResolver.Resolve(105269390), StringResolver.Resolve(105269402)), Code06 = new CodeEntry(StringResolver.Resolve(105269482), StringResolver.Resolve(105269497)), Code07 = new CodeEntry(StringResolver.Resolve(105269449), StringResolver.Resolve(105269465)), Code08 = new CodeEntry(StringResolver.Resolve(105270057), StringResolver.Resolve(105270073)), Code09 = new CodeEntry(StringResolver.Resolve(105270025)), Code10 = new CodeEntry(StringResolver.Resolve(105270043), StringResolver.Resolve(105270132)), Code11 = new CodeEntry(StringResolver.Resolve(105270084), StringResolver.Resolve(105270091)), Code12 = new CodeEntry(StringResolver.Resolve(105270107), StringResolver.Resolve(105270185)), Code13 = new CodeEntry(StringResolver.Resolve(105270201), StringResolver.Resolve(105270154)), Code14 = new CodeEntry(StringResolver.Resolve(105270170), StringResolver.Resolve(105270262)), Code15 = new CodeEntry(StringResolver.Resolve(105270214), StringResolver.Resolve(105270231)), Code16 = new CodeEntry(StringResolver.Resolve(105269799), StringResolver.Resolve(105269815)), Code17 = new CodeEntry(StringResolver.Resolve(105269767), StringResolver.Resolve(105269776));
    /// <summary>
    /// Makes a new entry on every call instead of looking one up among the statics. The first
    /// argument is always the same resolved string, and the caller's name is passed second, so
    /// calling FromName("x") twice gives two separate objects.
    /// </summary>
    public static CodeEntry FromName(string name) => new CodeEntry(StringResolver.Resolve(105271440), name);
  }
}
