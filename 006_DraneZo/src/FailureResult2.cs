/// <summary>
/// A status event that carries an error. Create fills the base fields with the Error source, uses
/// the message as the name and the invocation entry as the context, and keeps the causing exception
/// alongside.
/// </summary>
internal sealed class FailureResult2 : StatusEventArgs
{
    private global::System.Exception innerError;

    internal static FailureResult2 Create(string message, PackageEntry invocationInfo, global::System.Exception innerException)
    {
        FailureResult2 result = new FailureResult2();
        result.SetSource(StyleKind4.Error);
        result.SetName(message);
        result.SetContext(invocationInfo);
        result.innerError = innerException;
        return result;
    }

    public global::System.Exception GetInnerError()
    {
        return innerError;
    }

    /// <summary>
    /// The message is read through dfja on the stored context, not from the name that Create set.
    /// </summary>
    public string GetMessage()
    {
        return GetContext().dfja();
    }
}
