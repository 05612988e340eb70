/// <summary>
/// Mutable value of left, top, width and height floats; Zero gives all four as 0, the same as
/// default.
/// </summary>
internal struct Orientation2
{
    public float Left;

    public float Top;

    public float Width;

    public float Height;

    public Orientation2(float left, float top, float width, float height)
    {
        Left = left;
        Top = top;
        Width = width;
        Height = height;
    }

    public static Orientation2 Zero()
    {
        return new Orientation2(0f, 0f, 0f, 0f);
    }
}
