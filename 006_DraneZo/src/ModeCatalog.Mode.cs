sealed internal partial class ModeCatalog : IDescriptor
  , IBindable
  , IIdentified
  , IComparableValue
  , ILookupItem
  , IEntryProvider {
  sealed public partial class Mode : OptionBase {
    /// <summary>
    /// Four shared modes, each built from a single resolved string and created in declaration order
    /// during static initialization.
    /// </summary>
    public static Mode FirstMode = new Mode(StringResolver.Resolve(105268894)), SecondMode = new Mode(StringResolver.Resolve(105268989)), ThirdMode = new Mode(StringResolver.Resolve(105268956)), FourthMode = new Mode(StringResolver.Resolve(105269546));
  }
}
