/// <summary>
/// Holds three float coordinates with getters and setters. Clone copies the coordinates and gives
/// the copy the result of cloning this element's model.
/// </summary>
internal sealed class Vector3D : ModelElement
{
    private float x;

    private float y;

    private float z;

    public Vector3D(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public float GetZ()
    {
        return z;
    }

    public void SetZ(float value)
    {
        z = value;
    }

    public override object Clone()
    {
        Vector3D copy = new Vector3D(x, y, z);
        copy.SetModel((DataModel)GetModel().Clone());
        return copy;
    }

    public float GetX()
    {
        return x;
    }

    public void SetX(float value)
    {
        x = value;
    }

    public float GetY()
    {
        return y;
    }

    public void SetY(float value)
    {
        y = value;
    }
}
