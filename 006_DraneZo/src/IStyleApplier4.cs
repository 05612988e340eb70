using System.Collections;

/// <summary>
/// Source and target are untyped dictionaries, so key and value types go unchecked at compile time.
/// </summary>
internal interface IStyleApplier4
{
    void Apply(Buffer2 buffer, IDictionary source, IDictionary target);
}
