/// <summary>
/// Holds an integer code on a Shape built with base arguments 5 and 5.
/// </summary>
internal sealed class CodeHolder : Shape
{
    private int code;

    public CodeHolder(int code)
        : base(5, 5)
    {
        this.code = code;
    }

    public int GetCode()
    {
        return code;
    }
}
