/// <summary>
/// Token for a single carriage return: both Name and ToString give "\r", Attach calls one method on
/// the render context, and IndexOf returns 0 for any text.
/// </summary>
internal sealed class CarriageReturnToken : DomNodeBase
{
    public static readonly string CarriageReturn;

    static CarriageReturnToken()
    {
        CarriageReturn = new string(new char[] { '\r' });
    }

    public override string Name()
    {
        return CarriageReturn;
    }

    public override void Attach(RenderContext2 context)
    {
        context.__n4eb93669953b7a7cdffb2b42();
    }

    public override int IndexOf(string text)
    {
        return 0;
    }

    public override string ToString()
    {
        return CarriageReturn;
    }
}
