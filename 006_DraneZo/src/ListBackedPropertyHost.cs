/// <summary>
/// Exposes two typed lists kept in the base node's attribute slots: segments in slot 1 and line
/// splitters in slot 2. The getters cast whatever a slot holds, so a null slot yields null and a
/// value of another type makes the cast throw.
/// </summary>
internal abstract class ListBackedPropertyHost : ExpressionNode2, IListHolder
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public System.Collections.Generic.List<NamedValue6> GetSegments()
    {
        return (System.Collections.Generic.List<NamedValue6>)GetAttribute(1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void SetSegments(System.Collections.Generic.List<NamedValue6> value)
    {
        SetAttribute(1, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public System.Collections.Generic.List<LineSplitter> GetLineSplitters()
    {
        return (System.Collections.Generic.List<LineSplitter>)GetAttribute(2);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void SetLineSplitters(System.Collections.Generic.List<LineSplitter> value)
    {
        SetAttribute(2, value);
    }
}
