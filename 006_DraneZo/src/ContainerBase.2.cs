/*
 * Keeps placement state for content, namely an origin, an offset, a scale and an active flag, plus
 * a ContentBuffer that command results are bound to. Origin and offset both start at (0,0). The
 * origin setter rejects null through Guard3, but the offset setter does not check its value.
 */
using System.Collections.Generic;

internal class ContainerBase : IAnimatedValues
{
    public PointCoord Origin()
    {
        return origin;
    }

    public void SetOrigin(PointCoord value)
    {
        Guard3.NotNull(value, StringTable5.Lookup(-844738537));
        origin = value;
    }

    public PointCoord Offset()
    {
        return offset;
    }

    public void SetOffset(PointCoord value)
    {
        offset = value;
    }

    public bool IsActive()
    {
        return this.active;
    }

    public void IsActive(bool value)
    {
        this.active = value;
    }

    public void BindAll(System.Collections.Generic.List<CommandResult> points)
    {
        Guard3.NotNull(points, StringTable5.Lookup(-843789160));
        // The whole list is passed to the buffer's Add overload in one call.
        binder.Add(points);
    }

    public void Bind(CommandResult point)
    {
        Guard3.NotNull(point, StringTable5.Lookup(-844751360));
        binder.Add(point);
    }

    public ContentBuffer Binder()
    {
        return binder;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float Scale()
    {
        return this.scale;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void Scale(float value)
    {
        this.scale = value;
    }

    public void BindDirect(CommandResult point)
    {
        Guard3.NotNull(point, StringTable5.Lookup(-844751360));
        // Same null check as Bind, but the point goes to the buffer's Attach instead of Add.
        binder.Attach(point);
    }

    /// <summary>
    /// Has no initializer; Bind, BindAll, BindDirect and Binder all use it, so it must be assigned
    /// before they are called.
    /// </summary>
    protected ContentBuffer binder;

    /// <summary>
    /// Stays at the float default of 0 until Scale(float) sets it.
    /// </summary>
    protected float scale;

    protected bool active;
    protected PointCoord origin = new PointCoord(0f, 0f);
    protected PointCoord offset = new PointCoord(0f, 0f);

    protected ContainerBase()
    {
    }
}
