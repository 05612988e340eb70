/// <summary>
/// Resolves a StyleRequest into a ResolvedStyle in a single call.
/// </summary>
internal interface IStyleResolver2
{
    ResolvedStyle ResolveStyle(StyleRequest request);
}
