/// <summary>
/// A GridLayout3 built with a default handle and initialised with a null argument; Create then sets
/// Width and Height from its parameters.
/// </summary>
internal sealed class SizedShape : GridLayout3
{
    public SizedShape()
        : base(default(Handle3))
    {
        InitializeDefaults(this);
    }

    protected static void InitializeDefaults(SizedShape shape)
    {
        GridLayout3.Initialize(shape, null);
    }

    public static SizedShape Create(double width, double height)
    {
        SizedShape shape = new SizedShape();
        shape.Width = width;
        shape.Height = height;
        return shape;
    }
}
