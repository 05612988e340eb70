/// <summary>
/// Builds a ContentSource2 from a name plus code and value collections, which can be CharacterCode
/// arrays, uint arrays or uint-keyed dictionaries.
/// </summary>
internal interface ICharMapLookup
{
    ContentSource2 CreateSource(CharacterCode[] codes, CharacterCode[] values, string name);

    ContentSource2 CreateSource(uint[] codes, uint[] values, string name);

    ContentSource2 CreateSource(System.Collections.Generic.IDictionary<uint, CharacterCode> codes, System.Collections.Generic.IDictionary<uint, CharacterCode> values, string name);
}
