/*
 * Returns the document wrapped in an IOptionalValue.
 */
using System.Resources;
using DraneZo.Text;

internal interface IDocumentSource2
{
    IOptionalValue GetDocument();
}
