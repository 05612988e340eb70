/*
 * Factory that hands out builder objects for the parts of a document tree, such as nodes, paths,
 * links, shapes and styles. A paragraph can be created either from a bool flag or from a list of
 * content tokens.
 */
using System.Collections.Generic;

internal interface INodeFactory
{
    INodeBuilder CreateNode();

    IPathBuilder3 CreatePathBuilder();

    IMatrix CreateImage();

    IPathBuilder CreateList();

    IPathBuilder5 CreateLink();

    IStyleChain CreateField();

    IBlockEncoder CreateShape();

    IStyleBuilder CreateStyle();

    INodeBuilder CreateParagraph(bool flag);

    INodeBuilder CreateParagraph(List<ContentToken> tokens);
}
