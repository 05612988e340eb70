/*
 * Adds a wrap mode and a lazily created transform to a ScaledSource. The constructor chains to the
 * kind-only constructor and then stores the wrap mode.
 */
using System.Drawing.Drawing2D;

internal abstract partial class WrappedBrush : ScaledSource
{
    private TransformMatrix4 transform;

    private WrapMode wrapMode;

    protected WrappedBrush(WrapMode wrapMode, BrushKind kind)
        : this(kind)
    {
        SetWrapMode(wrapMode);
    }

    public TransformMatrix4 GetTransform()
    {
        // After SetTransform(null), the next read creates a fresh default matrix, so this getter
        // never returns null.
        if (transform == null)
        {
            transform = new TransformMatrix4();
        }
        return transform;
    }

    public void SetTransform(TransformMatrix4 value)
    {
        transform = value;
    }

    public WrapMode GetWrapMode()
    {
        return wrapMode;
    }

    public void SetWrapMode(WrapMode wrapMode)
    {
        this.wrapMode = wrapMode;
    }
}
