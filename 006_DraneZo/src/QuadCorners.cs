/// <summary>
/// Integer x/y coordinates of four corners labeled A, B, C and D.
/// </summary>
internal sealed class QuadCorners
{
    public int Ax;
    public int Ay;
    public int Bx;
    public int By;
    public int Cx;
    public int Cy;
    public int Dx;
    public int Dy;
}
