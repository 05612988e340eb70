using System.Drawing.Drawing2D;

using DraneZo;

/// <summary>
/// Shape returns a jagged int array. The shorter overload leaves out the final int argument.
/// </summary>
internal interface IShaper
{
    bool IsAvailable();

    int[][] Shape(ICharSource p0, string p1, string p2, int p3);

    int[][] Shape(ICharSource p0, string p1, string p2);
}
