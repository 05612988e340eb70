/*
 * Reads and writes a SizeF through a getter and a same-named setter overload.
 */
using System.Drawing;

internal interface ISizeProvider
{
    SizeF Size();
    void Size(SizeF value);
}
