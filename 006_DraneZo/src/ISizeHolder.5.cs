/*
 * Gets and sets a System.Drawing SizeF size.
 */
using System.Drawing;

interface ISizeHolder
{
    SizeF GetSize();

    void SetSize(SizeF size);
}
