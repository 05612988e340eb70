/// <summary>
/// Runtime exception whose message prefixes the text with "SpecificationException:", while
/// GetBoxedValue returns the unprefixed text.
/// </summary>
internal sealed class InvalidValueException : BaseRuntimeException
{
    private string msg;

    public InvalidValueException(string msg) : base("SpecificationException:" + msg)
    {
        this.msg = msg;
    }

    public override object GetBoxedValue()
    {
        InvalidValueException self = this;
        return self.msg;
    }
}
