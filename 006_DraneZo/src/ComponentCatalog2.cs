/// <summary>
/// A configuration node type that creates fresh instances of itself, takes its display name from
/// the string table and lists five dependencies read from other types' static name accessors.
/// </summary>
internal sealed class ComponentCatalog2 : BaseElement2
{
    internal override ConfigNode2 CreateInstance() => new ComponentCatalog2();

    internal static string GetDisplayName() => StringTable5.Lookup(-844425127);

    internal override string __n16eab3381e3b27ffdec9deab() => ComponentCatalog2.GetDisplayName();

    internal override string[] GetDependencies() => new string[5]
    {
      zol.gosd(),
      PlainNode.DefaultName(),
      SecondaryPlugin.SectionName(),
      DependentNode.DefaultName(),
      jzm.clwr()
    };
}
