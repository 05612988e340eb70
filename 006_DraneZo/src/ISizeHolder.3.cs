/*
 * Gets and sets a size as a System.Drawing.SizeF with a float width and height.
 */
using System.Drawing;

internal interface ISizeHolder
{
    SizeF GetSize();
    void SetSize(SizeF size);
}
