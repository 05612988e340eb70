sealed internal partial class RoleCatalog : IDescriptor
  , IBindable
  , IIdentified
  , IComparableValue
  , ILookupItem
  , IEntryProvider {
  sealed public partial class Role : OptionBase {
    /// <summary>
    /// CreateRole gives Admin and Guest two reference rules each; Default gets none and is frozen
    /// at once.
    /// </summary>
    public static Role Admin = CreateRole(StringResolver.Resolve(105282236)), Guest = CreateRole(StringResolver.Resolve(105282178)), Default = (Role)new Role(StringResolver.Resolve(105271478)).Freeze();
    static private Role CreateRole(string name) {
      Role role = new Role(name);
      role.AddValues(new IValueSource[] {new ValueRule(StringResolver.Resolve(105282193), new ValueReference(StringResolver.Resolve(105282289))), new ValueRule(StringResolver.Resolve(105282269), new ValueReference(StringResolver.Resolve(105282874)))});
      // Freeze runs only after both rules are added, so each role is complete before it is frozen.
      role.Freeze();
      return role;
    }
  }
}
