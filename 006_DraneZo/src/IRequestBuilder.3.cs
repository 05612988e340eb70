/*
 * Builds an ITextStreamHolder from five string arguments.
 */
using System.Drawing;
using DrawingSize = System.Drawing.Size;

internal interface IRequestBuilder
{
    ITextStreamHolder Build(string p0, string p1, string p2, string p3, string p4);
}
