/// <summary>
/// Parses a ParseInput and returns the result as an IKeyedSetter.
/// </summary>
internal interface IDocumentParser
{
    IKeyedSetter Parse(ParseInput input);
}
