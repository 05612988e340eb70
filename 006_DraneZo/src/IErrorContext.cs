/// <summary>
/// Read-only accessors for an int line, an int column, a message string and a source string.
/// </summary>
internal interface IErrorContext
{
    int GetLine();

    int GetColumn();

    string GetMessage();

    string GetSource();
}
