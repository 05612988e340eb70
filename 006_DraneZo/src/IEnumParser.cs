/// <summary>
/// Converts a struct type T to and from text, with direct and Try forms of both Parse and Lookup.
/// </summary>
internal interface IEnumParser<T> : ITypeProvider where T : struct
{
    string Format(T value);
    T Parse(string text);
    T Lookup(string text);
    bool TryParse(string text, out T value);
    bool TryLookup(string text, out T value);
}
