/// <summary>
/// Holds a brush type that is fixed at construction and a scale that can be changed, starting at 1;
/// CreateDefault returns a ContextBinding subclass built from ColorValue6.DefaultColor.
/// </summary>
internal class BrushBase3
{
    private readonly BrushType brushType;

    private float scale = 1f;

    protected BrushBase3(BrushType a)
    {
        this.brushType = a;
    }

    public static BrushBase3 CreateDefault()
    {
        return new ContextBinding(ColorValue6.DefaultColor);
    }

    public BrushType GetTarget()
    {
        return this.brushType;
    }

    public float GetScale()
    {
        return this.scale;
    }

    public void SetScale(float a)
    {
        this.scale = a;
    }
}
