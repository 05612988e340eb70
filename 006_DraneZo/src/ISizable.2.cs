/*
 * Exposes a float size that can be read and replaced.
 */
using System.Drawing;

internal interface ISizable
{
    SizeF GetSize();

    void SetSize(SizeF size);
}
