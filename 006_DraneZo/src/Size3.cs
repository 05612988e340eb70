/// <summary>
/// Holds two readonly floats, exposed as width and height, taken from the constructor's inner and
/// outer arguments.
/// </summary>
sealed class Size3 : NodeGroup3
{
    private readonly float width;
    private readonly float height;

    public Size3(float inner, float outer)
    {
        this.width = inner;
        this.height = outer;
    }

    public float GetWidth()
    {
        return width;
    }


    public float GetHeight()
    {
        return height;
    }
}
