sealed internal partial class ToggleCatalog : IDescriptor
  , IBindable
  , IIdentified
  , IComparableValue
  , ILookupItem
  , IEntryProvider {
  sealed public partial class Toggle : OptionBase {
    /// <summary>
    /// Initializers run in order, so CreateOff fully builds and freezes Off before On is made. On
    /// carries true and gets no extra values here.
    /// </summary>
    public static Toggle Off = CreateOff(), On = new Toggle(StringResolver.Resolve(105268376), true);
    static private Toggle CreateOff() {
      // Off is made with false, given two value rules, and only then frozen.
      Toggle toggle = new Toggle(StringResolver.Resolve(105268478), false);
      toggle.AddValues(new IValueSource[] {new ValueRule(StringResolver.Resolve(105268436), new ValueReference(StringResolver.Resolve(105269041))), new ValueRule(StringResolver.Resolve(105269018), new ValueReference(StringResolver.Resolve(105269068)))});
      toggle.Freeze();
      return toggle;
    }
  }
}
