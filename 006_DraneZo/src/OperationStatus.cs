/// <summary>
/// A mutable record of an operation's outcome: a numeric code, a title and text, a Command2 result,
/// and an error with an inner error. Each value has a getter and a setter method of the same name,
/// with no validation, so unset strings and references stay null.
/// </summary>
internal sealed class OperationStatus {
    private System.Int32 code;
    private string title;
    private string text;
    private Command2 result;
    private System.Exception error;
    private System.Exception innerError;
    internal System.Int32 Code() => code;
    internal void Code(System.Int32 value)
    {
        code = value;
    }
    internal string Title() => title;
    internal void Title(string value)
    {
        title = value;
    }
    internal string Text() => text;
    internal void Text(string value)
    {
        text = value;
    }
    internal Command2 Result() => result;
    internal void Result(Command2 value)
    {
        result = value;
    }
    internal System.Exception Error() => error;
    internal void Error(System.Exception value)
    {
        error = value;
    }
    internal System.Exception InnerError() => innerError;
    internal void InnerError(System.Exception value)
    {
        innerError = value;
    }
}
