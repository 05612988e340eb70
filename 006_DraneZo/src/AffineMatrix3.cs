/// <summary>
/// Holds six float values with a getter and setter for each: the four scale and shear values are
/// public and the two translation values are internal. Nothing is computed, combined or checked
/// here. Every field starts at zero, so a new instance holds all zeros rather than an identity
/// until its setters are called.
/// </summary>
internal sealed class AffineMatrix3
{
    private float scaleX;
    private float shearY;
    private float shearX;
    private float scaleY;
    private float translateX;
    private float translateY;

    public float get_ScaleX()
    {
        return this.scaleX;
    }
    public void set_ScaleX(float value)
    {
        this.scaleX = value;
    }
    public float get_ShearY()
    {
        return this.shearY;
    }
    public void set_ShearY(float value)
    {
        this.shearY = value;
    }
    public float get_ShearX()
    {
        return this.shearX;
    }
    public void set_ShearX(float value)
    {
        this.shearX = value;
    }
    public float get_ScaleY()
    {
        return this.scaleY;
    }
    public void set_ScaleY(float value)
    {
        this.scaleY = value;
    }
    internal float get_TranslateX()
    {
        return this.translateX;
    }
    internal void set_TranslateX(float value)
    {
        this.translateX = value;
    }
    internal float get_TranslateY()
    {
        return this.translateY;
    }
    internal void set_TranslateY(float value)
    {
        this.translateY = value;
    }
}
