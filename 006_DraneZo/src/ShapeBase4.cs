/// <summary>
/// Base class for shapes with a mode, position, scale, stroke width, rotation and skew.
/// </summary>
internal abstract class ShapeBase4
{
    #region fields
    /// <summary>
    /// These fields are internal and are read directly by CopyTo, so overrides of the virtual
    /// getters and setters do not affect what gets copied.
    /// </summary>
    internal Kind3 mode;
    internal float positionX;
    internal float positionY;
    internal float strokeWidth;
    private float rotation;
    private float skew;
    /// <summary>
    /// Scale starts at 1 so an untouched shape keeps its size; position, stroke width, rotation and
    /// skew start at 0.
    /// </summary>
    internal float scaleX = 1f;
    internal float scaleY = 1f;
    #endregion

    public abstract object Clone();

    public ShapeBase4(Kind3 mode)
    {
        // The default of Stroke is overwritten by the argument on the next line, so the
        // constructed mode is always the one passed in.
        InitializeDefaults();
        this.mode = mode;
    }

    private void InitializeDefaults()
    {
        mode = Kind3.Stroke;
    }

    #region properties
    public virtual Kind3 GetMode()
    {
        return mode;
    }

    public virtual void SetMode(Kind3 value)
    {
        mode = value;
    }

    public virtual float GetStrokeWidth()
    {
        return strokeWidth;
    }

    public virtual void SetStrokeWidth(float value)
    {
        strokeWidth = value;
    }

    public virtual float GetRotation()
    {
        return rotation;
    }

    public virtual void SetRotation(float value)
    {
        rotation = value;
    }

    public virtual float GetSkew()
    {
        return skew;
    }

    public virtual void SetSkew(float value)
    {
        skew = value;
    }
    #endregion

    /// <summary>
    /// Copies all parameters of this shape to the target shape.
    /// </summary>
    internal virtual void CopyTo(ShapeBase4 target)
    {
        // All eight fields are copied, including the private rotation and skew that subclasses
        // cannot set directly.
        target.mode = mode;
        target.strokeWidth = strokeWidth;
        target.rotation = rotation;
        target.skew = skew;
        target.positionX = positionX;
        target.scaleX = scaleX;
        target.positionY = positionY;
        target.scaleY = scaleY;
    }

    #region position and scale
    public virtual float GetPositionX()
    {
        return positionX;
    }

    public virtual void SetPositionX(float value)
    {
        positionX = value;
    }

    public virtual float GetPositionY()
    {
        return positionY;
    }

    public virtual void SetPositionY(float value)
    {
        positionY = value;
    }

    public virtual float GetScaleX()
    {
        return scaleX;
    }

    public virtual void SetScaleX(float value)
    {
        scaleX = value;
    }

    public virtual float GetScaleY()
    {
        return scaleY;
    }

    public virtual void SetScaleY(float value)
    {
        scaleY = value;
    }
    #endregion
}
