/// <summary>
/// Looks up ssp entries by character or by position, and has a default entry.
/// </summary>
internal interface ICharIndex
{
    ssp this[char character]
    {
        get;
    }

    int GetCount();
    ssp GetDefault();
    ssp GetEntry(char character);
    ssp GetEntryAt(int index);
    System.Collections.Generic.IList<char> GetCharacters(int index);
}
