/// <summary>
/// Element creator whose Create passes every argument unchanged to a new ParseError.
/// </summary>
internal sealed class RecordFactory2 : BuilderBase, IElementCreator
{
    public IDataRecord Create(byte kind, string name, string value, object first, object second, DomLocator locator)
    {
        return new ParseError(kind, name, value, first, second, locator);
    }
}
