/// <summary>
/// Four fixed severity instances pair a numeric code, Unknown 0, Warning 1, Error 2 and Critical 3,
/// with a name from StringTable2; ToString returns that name and GetCode returns the number.
/// </summary>
internal sealed class ErrorLevel
{
    private string name;
    private int code;

    public ErrorLevel(int code, string name)
    {
        this.name = name;
        this.code = code;
    }

    public static readonly ErrorLevel Error = new ErrorLevel(2, StringTable2.ezih(936885739)); 
    public static readonly ErrorLevel Warning = new ErrorLevel(1, StringTable2.ezih(936884619));
    public static readonly ErrorLevel Unknown = new ErrorLevel(0, StringTable2.ezih(936883809));
    public static readonly ErrorLevel Critical = new ErrorLevel(3, StringTable2.ezih(936780138));

    public override string ToString()
    {
        return name;
    }
    public int GetCode()
    {
        return code;
    }
}
