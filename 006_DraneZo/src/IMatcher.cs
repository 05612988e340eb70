/// <summary>
/// Matches two pattern element arrays, uint arrays or uint-keyed dictionaries, each with a message,
/// and yields a FontLoader subtype; first and last results are also exposed.
/// </summary>
internal interface IMatcher<T0> where T0 : FontLoader
{
    T0 Match(PatternElement[] first, PatternElement[] second, string message);
    T0 Match(uint[] first, uint[] second, string message);
    T0 Match(System.Collections.Generic.IDictionary<uint, PatternElement> first, System.Collections.Generic.IDictionary<uint, PatternElement> second, string message);
    T0 GetFirst();
    T0 GetLast();
}
