/// <summary>
/// Try-style parsers that turn a byte array into an IPropertySet, either plainly, with a name, or
/// by an alternate route.
/// </summary>
internal interface IParser {
    bool TryParse(byte[] data, out IPropertySet result);
    bool TryParseWithName(byte[] data, string name, out IPropertySet result);
    bool TryParseAlternate(byte[] data, out IPropertySet result);
}
