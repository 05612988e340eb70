/// <summary>
/// Exception that keeps its own message, returned by GetMessage and not passed to the base
/// Exception.
/// </summary>
internal class DecoderException : System.Exception
{
    private readonly string message;

    public DecoderException(string message)
    {
        this.message = message;
    }

    internal string GetMessage()
    {
        return message;
    }
}
