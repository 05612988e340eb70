/*
 * Mutable set of rendering values, each with a plain getter and setter. Clone and CreateCopy build
 * a new RenderSettings, copy the base state first, and then copy each field. The byte data and the
 * transform are duplicated, while fill and owner are shared by reference.
 */
using System;

internal class RenderSettings : SettingsBase
{
    /// <summary>
    /// Defaults to 1, and visible below defaults to true; every other field starts at its type's
    /// default.
    /// </summary>
    private float scale = 1f;

    private float offsetX;

    private float offsetY;

    private byte[] data;

    private FillInfo fill;

    private bool visible = true;

    private RenderMode mode;

    private int flags;

    private TransformInfo transform;

    private OwnerInfo owner;

    private int level;

    public RenderSettings()
    { }

    public virtual float GetScale()
    { return this.scale; }

    public virtual void SetScale(float v)
    { this.scale = v; }

    public virtual float GetOffsetX()
    { return this.offsetX; }

    public virtual void SetOffsetX(float v)
    { this.offsetX = v; }

    public virtual float GetOffsetY()
    { return this.offsetY; }

    public virtual void SetOffsetY(float v)
    { this.offsetY = v; }

    public virtual byte[] GetData()
    { return this.data; }

    public virtual void SetData(byte[] v)
    { this.data = v; }

    public virtual FillInfo GetFill()
    { return this.fill; }

    public virtual void SetFill(FillInfo v)
    { this.fill = v; }

    public virtual bool IsVisible()
    { return this.visible; }

    public virtual void SetVisible(bool v)
    { this.visible = v; }

    public virtual RenderMode GetMode()
    { return this.mode; }

    public virtual void SetMode(RenderMode v)
    { this.mode = v; }

    public int GetFlags()
    { return this.flags; }

    public void SetFlags(int v)
    { this.flags = v; }

    public TransformInfo GetTransform()
    { return this.transform; }

    public void SetTransform(TransformInfo value)
    { this.transform = value; }

    public OwnerInfo GetOwner()
    { return this.owner; }

    public void SetOwner(OwnerInfo value)
    { this.owner = value; }

    public int GetLevel()
    { return this.level; }

    public void SetLevel(int value)
    { this.level = value; }

    public override object Clone()
    { return this.CreateCopy(); }

    /// <summary>
    /// Always creates a plain RenderSettings, so a derived type that does not override this method
    /// gets a copy of the base type only.
    /// </summary>
    public override object CreateCopy()
    {
        RenderSettings clone = new RenderSettings();
        base.CopyTo(clone);

        clone.scale = this.scale;
        clone.offsetX = this.offsetX;
        clone.offsetY = this.offsetY;
        // The byte array is duplicated, so later edits to one copy's data do not reach the other;
        // a null array stays null in the copy.
        if (this.data != null)
        {
            clone.data = new Byte[this.data.Length];
            Array.Copy(this.data, clone.data, this.data.Length);
        }

        if (this.fill != null)
        {
            clone.fill = this.fill;
        }

        clone.visible = this.visible;
        clone.mode = this.mode;
        clone.flags = this.flags;
        // Unlike fill and owner, which are shared, the transform gets its own clone.
        if (this.transform != null)
        {
            clone.transform = (TransformInfo)this.transform.Clone();
        }

        clone.owner = this.owner;
        clone.level = this.level;
        return clone;
    }
}
