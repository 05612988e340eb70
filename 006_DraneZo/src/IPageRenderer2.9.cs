/*
 * Render takes an IDocumentContext and a DraneZo.Page and returns an rlx.
 */
using System.Xml.Serialization;

internal interface IPageRenderer2
{
    rlx Render( IDocumentContext context, DraneZo.Page page );
}
