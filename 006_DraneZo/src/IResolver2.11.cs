/// <summary>
/// Resolves a Token to a gkf through its single Resolve method.
/// </summary>
internal interface IResolver2
{
    gkf Resolve(Token token);
}
