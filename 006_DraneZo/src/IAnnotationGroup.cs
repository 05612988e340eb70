/*
 * Tree node that also exposes its named nodes and a list of child tree nodes.
 */
using System.Collections.Generic;

internal interface IAnnotationGroup : ITreeNode2
{
    INamedNodeCollection GetNodes();

    List<ITreeNode2> GetChildren2();
}
