/*
 * IAcceptor that builds PathData from a RenderContext and a node, clones itself, and gets or
 * replaces its node segments.
 */
using System.Collections.Generic;

interface IPathSource : IAcceptor
{
    PathData BuildPath(
        RenderContext context,
        IRecursiveNode node);

    IPathSource Clone();

    List<IRecursiveNode> GetSegments();

    void SetSegments(List<IRecursiveNode> segments);
}
