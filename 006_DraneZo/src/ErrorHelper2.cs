/// <summary>
/// Throws a DocumentException whose message is the error's template formatted with the arguments.
/// </summary>
internal static class ErrorHelper2
{
    public static void ThrowFormatted(ErrorInfo3 error, object[] args)
    {
        throw new DocumentException(string.Format(error.GetMessage(), args));
    }
}
