/// <summary>
/// Pairs a numeric code with a message. Create builds the message with string.Format. CreateFrom
/// keeps an existing code and uses its message as the format, so that message's placeholders must
/// match args.
/// </summary>
class ErrorInfo5
{
    private uint code;
    private string message;
    public ErrorInfo5(uint index, string name)
    {
        code=index;
        message=name;
    }

    public uint GetCode()
    {
        return code;
    }

    public string GetMessage()
    {
        return message;
    }

    public static ErrorInfo5 Create(uint index, string format, object[] args)
    {
        return new ErrorInfo5(index, string.Format(format, args));
    }

    public static ErrorInfo5 CreateFrom(ErrorInfo5 value, object[] args)
    {
        return new ErrorInfo5(value.GetCode(), string.Format(value.GetMessage(), args));
    }
}
