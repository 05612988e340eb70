/// <summary>
/// Object node that also exposes a configuration lookup root and a unit-valued meta entry.
/// </summary>
internal interface IDocumentNode3 : IObjectNode
{
    ConfigLookup GetRoot();
    IUnitValue GetMeta();
}
