/*
 * Gets and sets a floating-point size.
 */
using System.Drawing;

internal interface ISizeProvider
{
    SizeF GetSize();

    void SetSize(SizeF size);
}
