/*
 * Holds a set of rendering properties behind get/set pairs and produces copies through GetDefault,
 * which GetValue also returns. A copy takes the base fields through CopyTo, gets its own duplicate
 * of the payload bytes and a style obtained from GetTag, and shares every other reference with the
 * source.
 */
using System;

internal class RenderState9 : BoundsBase
{
    private float offsetX;
    private float offsetY;
    private byte[] payload;
    private ColorValue8 parent;
    private DataFormat context;
    private int priority;
    private ItemSequence4 style;
    private ColorType2 handler;
    private int depth;
    /// <summary>
    /// A new instance starts at scale 1 and visible; these defaults hold until a setter or a copy
    /// changes them.
    /// </summary>
    private float scale = 1f;
    private bool isVisible = true;

    public RenderState9()
    {
    }

    public virtual float GetScale()
    {
        return scale;
    }

    public virtual void SetScale(float value)
    {
        scale = value;
    }

    public virtual float GetOffsetX()
    {
        return offsetX;
    }

    public virtual void SetOffsetX(float value)
    {
        offsetX = value;
    }

    public virtual float GetOffsetY()
    {
        return offsetY;
    }

    public virtual void SetOffsetY(float value)
    {
        offsetY = value;
    }

    public virtual byte[] GetPayload()
    {
        return payload;
    }

    public virtual void SetPayload(byte[] value)
    {
        payload = value;
    }

    public virtual ColorValue8 GetParent()
    {
        return parent;
    }

    public virtual void SetParent(ColorValue8 value)
    {
        parent = value;
    }

    public virtual bool GetIsVisible()
    {
        return isVisible;
    }

    public virtual void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    public virtual DataFormat GetContext()
    {
        return context;
    }

    public virtual void SetContext(DataFormat value)
    {
        context = value;
    }

    public int GetPriority()
    {
        return priority;
    }

    public void SetPriority(int value)
    {
        priority = value;
    }

    public ItemSequence4 GetStyle()
    {
        return style;
    }

    public void SetStyle(ItemSequence4 value)
    {
        style = value;
    }

    public ColorType2 GetHandler()
    {
        return handler;
    }

    public void SetHandler(ColorType2 value)
    {
        handler = value;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int value)
    {
        depth = value;
    }

    /// <summary>
    /// Each call builds a new copy, so callers never receive this instance itself.
    /// </summary>
    public override object GetValue()
    {
        return GetDefault();
    }

    public override object GetDefault()
    {
        RenderState9 copy = new RenderState9();
        base.CopyTo(copy);
        copy.scale = scale;
        copy.offsetX = offsetX;
        copy.offsetY = offsetY;
        // A null payload leaves the copy's payload null; otherwise a new array of equal length
        // gets the bytes, so later edits to one array do not reach the other.
        if (payload != null)
        {
            copy.payload = new byte[payload.Length];
            Array.Copy(payload, copy.payload, payload.Length);
        }
        // The parent reference is shared, and a null parent leaves the copy's field at its default
        // null, so the check changes nothing.
        if (parent != null)
        {
            copy.parent = parent;
        }
        copy.isVisible = isVisible;
        copy.context = context;
        copy.priority = priority;
        if (style != null)
        {
            // The style comes from GetTag cast to ItemSequence4; a null style stays null in the
            // copy.
            copy.style = (ItemSequence4)style.GetTag();
        }
        copy.handler = handler;
        copy.depth = depth;
        return copy;
    }
}
