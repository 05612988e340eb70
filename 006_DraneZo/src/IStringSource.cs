/// <summary>
/// Text-bearing object that has a kind and a settable list of long offsets.
/// </summary>
internal interface IStringSource
{
    ObjectKind GetKind();
    string GetText();
    void SetText(string text);
    System.Collections.Generic.List<long> GetOffsets();
    void SetOffsets(System.Collections.Generic.List<long> offsets);
}
