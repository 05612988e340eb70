/*
 * Builder contract that returns a header node and sub-builders for names, footers, bodies,
 * transforms, styles, images and figures. It also produces metadata nodes from either a boolean
 * flag or a list of operator sources.
 */
using System.Collections.Generic;

internal interface IDocumentBuilder2
{
    MetadataNode GetHeader();
    IPathBuilder3 GetName();
    IPathBuilder9 GetFooter();
    IPathBuilder2 GetBody();
    ITransformBuilder GetTitle();
    IStyleBuilder GetLayout();
    IImageBuilder GetNext();
    IFigureBuilder GetPrevious();
    MetadataNode WithFlag(bool flag);
    MetadataNode WithItems(List<IOperatorSource> items);
}
