/// <summary>
/// Runtime exception holding one string, which GetValue and GetBoxedValue both return and SetValue
/// can replace.
/// </summary>
internal sealed class Error2 : BaseRuntimeException
{
    private string value;

    public Error2(string value)
    {
        this.value = value;
    }

    public override object GetBoxedValue()
    {
        return value;
    }

    public string GetValue()
    {
        return value;
    }

    public void SetValue(string value)
    {
        this.value = value;
    }
}
