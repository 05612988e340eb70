/// <summary>
/// Write-only pair of strings; only setters for the first and second values are declared.
/// </summary>
internal interface IStringPair {
    void SetFirst(string value);
    void SetSecond(string value);
}
