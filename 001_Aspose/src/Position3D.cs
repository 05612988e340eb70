/// <summary>
/// Stores a mutable X, Y, Z point and a boolean flag, each with a plain getter and setter and no
/// checks; a new instance starts at the origin with the flag false.
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.ComponentModel.Browsable(false)]
internal sealed class Position3D
{
    private double x;
    private double y;
    private double z;
    private bool flag;

    public double GetX()
    {
        return x;
    }

    public void SetX(double e)
    {
        x = e;
    }

    public double GetY()
    {
        return y;
    }

    public void SetY(double e)
    {
        y = e;
    }

    public double GetZ()
    {
        return z;
    }

    public void SetZ(double e)
    {
        z = e;
    }

    public bool GetFlag()
    {
        return flag;
    }

    public void SetFlag(bool e)
    {
        flag = e;
    }
}
