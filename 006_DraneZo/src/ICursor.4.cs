/// <summary>
/// Cursor contract: test for the end, read the current value, and advance.
/// </summary>
internal interface ICursor
{
    bool IsAtEnd();

    object GetValue();

    void Advance();
}
