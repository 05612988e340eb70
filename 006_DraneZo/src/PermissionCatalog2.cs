abstract internal partial class PermissionCatalog2 : IDescriptor {
  sealed public partial class PermissionSet : OptionBase {
    static private string[] parameterNames = new string[] {StringResolver.Resolve(105273200)};
    /// <summary>
    /// Holds no values and is frozen when it is created, so this one shared instance serves as the
    /// empty set.
    /// </summary>
    public static PermissionSet Empty = (PermissionSet)new PermissionSet(StringResolver.Resolve(105273250), new IValueSource[0]).Freeze();
    /// <summary>
    /// Each call builds a new set whose only value is the given kind; CreateExtended differs only
    /// in the resolved name it passes.
    /// </summary>
    public static PermissionSet CreateDefault(PermissionKind kind) => new PermissionSet(StringResolver.Resolve(105273277), new IValueSource[] {kind});
    public static PermissionSet CreateExtended(PermissionKind kind) => new PermissionSet(StringResolver.Resolve(105273233), new IValueSource[] {kind});
    internal override string[] GetParameterNames() => parameterNames;
  }
  
  sealed public partial class PermissionKind : ValueRule {
    /// <summary>
    /// Two readonly kinds, each wrapping one text value, meant to be handed to the factories above.
    /// </summary>
    public static readonly PermissionKind Primary = new PermissionKind(new TextValue(StringResolver.Resolve(105273165))), Secondary = new PermissionKind(new TextValue(StringResolver.Resolve(105273181)));
  }
}
