using System.Drawing;

using DraneZo;

/// <summary>
/// The size is a SizeF, so width and height are floats.
/// </summary>
internal interface ISizeHolder
{
    SizeF GetSize();

    void SetSize(SizeF p0);
}
