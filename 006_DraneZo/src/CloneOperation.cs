/// <summary>
/// Restricts a stack to CanvasState2 values: the object-typed Push always throws, CloneTyped pushes
/// through the base stack and returns its result, and CloneNode pops and casts.
/// </summary>
internal sealed class CloneOperation : ObjectStack
{
    public override object Push(object value)
    {
        throw new System.ArgumentException(StringTable5.Lookup(-845028958));
    }

    public CanvasState2 CloneTyped(CanvasState2 state)
    {
        return (CanvasState2)base.Push(state);
    }

    public CanvasState2 CloneNode()
    {
        return (CanvasState2)Pop();
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-845028788);
    }
}
