/// <summary>
/// Pairs a read-write name with a read-write 16-bit short value.
/// </summary>
internal interface INamedValue {
    string GetValueName();
    void SetValueName(string name);
    short GetShortValue();
    void SetShortValue(short value);
}
