/// <summary>
/// Resolves style input to one result or a result set.
/// </summary>
internal interface IStyleProvider
{
    StyleResult ResolveStyle(ResolveInput input);
    StyleResultSet ResolveStyle2(ResolveInput input);
}
