/// <summary>
/// Stands for the single control character U+000E, built once in the static constructor; that
/// string is its name and its string form, attaching it calls one render-context method, and
/// IndexOf always returns 0.
/// </summary>
internal sealed class ShiftOutMarker : DomNodeBase
{
    public static readonly string ShiftOut;

    static ShiftOutMarker()
    {
        char[] chars = new char[1];
        chars[0] = '\u000E';
        ShiftOut = new string(chars);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return ShiftOut;
    }

    public override void Attach(RenderContext2 context)
    {
        context.__n476dd6e8d525e1e29da07ba1();
    }

    public override int IndexOf(string text)
    {
        return 0;
    }

    public override string ToString()
    {
        return ShiftOut;
    }
}
