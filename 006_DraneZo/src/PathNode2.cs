/*
 * An abstract node that is both a sequence of GridCursor values and its own enumerator. Subclasses
 * supply its bounds, labels, styling and iteration. The base class stores a position, a radius and
 * one link to a next node. GetNext and GetNextLink read the same field, and SetNext and
 * SetNextLink write it, so the two pairs are interchangeable. The center and aligned-point helpers
 * are derived from the subclass's GetBounds2.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;

internal abstract class PathNode2 : IEnumerable<GridCursor>, IEnumerable, IEnumerator<GridCursor>, IEnumerator, IDisposable
{
    private PointF position;

    private float radius;

    private PathNode2 next;
    public abstract IEnumerator<GridCursor> GetEnumerator();

    public abstract bool MoveNext();

    public abstract void Reset();

    public abstract GridCursor Current { get; }

    internal abstract PointF GetLocation();

    internal abstract void SetLocation(PointF location);

    internal abstract RectangleF GetBounds2();

    internal abstract string GetLabel();

    internal abstract void Refresh();

    internal abstract float GetScale();

    internal abstract PointF GetOffset();

    internal abstract float GetRotation();

    internal abstract ElementFlags2 GetContext();

    internal abstract string GetTitle();

    internal abstract float GetOpacity();

    internal abstract bool IsVisible();

    internal abstract void ApplyStyle(SizedItem item);

    internal abstract bool IsSelected();

    internal abstract float GetDepth();

    /// <summary>
    /// The non-generic interface members forward to the generic ones, so subclasses implement
    /// GetEnumerator and Current only once.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    object IEnumerator.Current
    {
        get
        {
            return Current;
        }
    }

    public virtual void Dispose()
    {
    }

    /// <summary>
    /// Makes one recursive call per linked node, so a long chain uses stack depth in proportion to
    /// its length. The base class does nothing else per node, so any actual release work comes from
    /// overrides.
    /// </summary>
    internal virtual void ReleaseChain()
    {
        if (next != null)
        {
            next.ReleaseChain();
        }
    }

    internal PointF GetPosition()
    {
        return position;
    }

    internal void SetPosition(PointF _alignTargetPoint)
    {
        position = _alignTargetPoint;
    }

    internal float GetRadius()
    {
        return radius;
    }

    internal void SetRadius(float value)
    {
        radius = value;
    }

    internal PointF GetCenter()
    {
        // For bounds at (10,20) sized 100 by 40, the center is (60,40).
        RectangleF bBox = GetBounds2();
        return new PointF(bBox.Width / 2f + bBox.X, bBox.Height / 2f + bBox.Y);
    }

    internal PathNode2 GetNext()
    {
        return next;
    }

    internal void SetNext(PathNode2 value)
    {
        next = value;
    }

    internal PointF GetAlignedPoint(PointF offset, float originOffsetForRotation)
    {
        SizeF sizeF;
        // In either branch the result is offset minus the bounds' X and Y, because RectangleF.Left
        // equals X. For example, offset (50,30) with bounds at (10,20) gives (40,10).
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetAlignMode() == AlignMode2.LeftTopOrigin)
        {
            RectangleF rectangle = GetBounds2();
            sizeF = GetOriginSize();
            return new PointF(offset.X - rectangle.Left, offset.Y - sizeF.Height);
        }

        sizeF = GetOriginSize();
        return new PointF(offset.X - sizeF.Width, offset.Y - sizeF.Height);
    }

    private SizeF GetOriginSize()
    {
        // Returns the bounds' location rather than their size, packed into a SizeF: Width holds X
        // and Height holds Y.
        RectangleF bBox = GetBounds2();
        SizeF sizeF = new SizeF(bBox.X, bBox.Y);
        return sizeF;
    }

    internal virtual void OnRefresh()
    {
    }

    internal PathNode2 GetNextLink()
    {
        return next;
    }

    internal void SetNextLink(PathNode2 value)
    {
        next = value;
    }

    /// <summary>
    /// By default a node reports no hit target, no parent container and that it is not a container.
    /// Subclasses override these methods to change that.
    /// </summary>
    public virtual ElementGroup GetHitTarget()
    {
        return null;
    }

    public virtual ScriptedAtom GetParentContainer()
    {
        return null;
    }

    public virtual bool IsContainer()
    {
        return false;
    }
}
