/*
 * Holds a SizeF that GetSize reads and SetSize replaces.
 */
using System.Drawing;

internal interface ISizeHolder
{
    SizeF GetSize();
    void SetSize(SizeF p0);
}
