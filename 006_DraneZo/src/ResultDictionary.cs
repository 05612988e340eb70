/// <summary>
/// Reports emptiness by checking that the collection from eznf has zero entries.
/// </summary>
internal sealed class ResultDictionary : Dictionaries.FontCache<string, Appearance>
{
    public bool IsEmpty()
    {
        return this.eznf().Count == 0;
    }
}
