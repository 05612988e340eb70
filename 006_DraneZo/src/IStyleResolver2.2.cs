/// <summary>
/// Resolves a Schema from a Source.
/// </summary>
internal interface IStyleResolver2
{
    Schema Resolve(Source source);
}
