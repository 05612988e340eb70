/// <summary>
/// Builds a brn symbol from a byte kind, a name, a value, two objects and options.
/// </summary>
internal interface ISymbolFactory
{
    brn CreateSymbol(byte kind, string name, string value, object first, object second, obl options);
}
