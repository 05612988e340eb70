/// <summary>
/// A feature that creates new Feature instances, takes its display name from the string table
/// through GetTitle, and has one alias, the default name.
/// </summary>
internal sealed class Feature : FeatureBase {
    internal override Instance CreateInstance()
    {
        return new Feature();
    }
    internal static string GetTitle()
    {
        return StringTable.GetString(-566796468);
    }
    internal override string GetDisplayName()
    {
        return GetTitle();
    }
    internal override string[] GetAliases()
    {
        return new string[] { Names.GetDefault() };
    }
}
