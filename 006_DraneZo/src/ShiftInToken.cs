/// <summary>
/// Node for the single control character U+000F (ASCII Shift In). Its name and text are that
/// character, attaching it calls one context method, and IndexOf returns 0 for any input.
/// </summary>
internal sealed class ShiftInToken : DomNodeBase
{

    static ShiftInToken()
    {
        Value = new string(new[] { '\u000F' });
    }

    public override string Name => Value;

    public override void Attach(RenderContext2 context)
    {
        context.__n495035136e259db483d968f0();
    }

    public override int IndexOf(string value)
    {
        return 0;
    }

    public override string ToString() => Value;

    public static readonly string Value;
}
