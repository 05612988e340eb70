/*
 * Reads and replaces a size given as floating-point width and height.
 */
using System.Drawing;

internal interface ISizeProvider
{
    SizeF GetSize();

    void SetSize(SizeF size);
}
