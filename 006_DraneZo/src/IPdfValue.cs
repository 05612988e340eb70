/// <summary>
/// Value that reports whether it is null or a string, exposes text and bytes, and compares with a
/// string.
/// </summary>
internal interface IPdfValue
{
    bool IsNull();
    bool IsString();
    string GetString();
    byte[] GetBytes();
    void SetBytes(byte[] bytes);
    int CompareTo(string other);
    void ApplyState(IGraphicsState4 state);
    string ToString();
}
