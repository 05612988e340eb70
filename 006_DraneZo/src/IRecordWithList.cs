/// <summary>
/// Named record with a token type and a settable list of long values.
/// </summary>
internal interface IRecordWithList {
    PdfTokenType GetTokenType();
    string GetName();
    void SetName(string name);
    System.Collections.Generic.List<long> GetValues();
    void SetValues(System.Collections.Generic.List<long> values);
}
