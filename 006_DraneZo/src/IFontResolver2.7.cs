/// <summary>
/// Two try-style resolvers taking a name, variants, a query and bold and italic flags, returning a
/// bool with node, engine and error as out values; the second also takes an IEnabled filter.
/// </summary>
internal interface IFontResolver2
{
    bool TryResolve(string name, IVariantCollection variants, FontQuery query, bool bold, bool italic, out IDocumentNode node, out IFormulaEngine engine, out string error);
    bool TryResolveEnabled(string name, IVariantCollection variants, FontQuery query, bool bold, bool italic, IEnabled filter, out IDocumentNode node, out IFormulaEngine engine, out string error);
}
