/// <summary>
/// Re-abstracts two inherited methods, one mapping a string to an int and one taking a graphics
/// state.
/// </summary>
internal abstract class CssValueBase : NodeVisitorBase2
{
    public abstract override int __n53ef7829b0c3411e86d11938(string value);

    public abstract override void __n7441fedae9232b395d48ac29(IGraphicsState4 state);
}
