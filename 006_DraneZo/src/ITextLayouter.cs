/*
 * Lays out a DocumentModel2 into ChildItem arrays, optionally within a SizeF.
 */
using System.Drawing;

internal interface ITextLayouter
{
    ChildItem[] Layout(DocumentModel2 p0);

    ChildItem[] Layout(DocumentModel2 p0, SizeF p1);
}
