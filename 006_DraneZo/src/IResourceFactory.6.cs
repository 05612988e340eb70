/*
 * Factory returning builders, a graphics context and an image reader; group builders come
 * parameterless, from a bool flag, or from a list of IDocumentNode5 nodes.
 */
using System.Collections.Generic;

internal interface IResourceFactory
{
    IGroupBuilder GetGroupBuilder();

    IGraphicsContext2 GetGraphicsContext();

    IPathSegmentBuilder GetPathSegmentBuilder();

    IPathBuilder2 GetPathBuilder();

    IShapeBuilder GetShapeBuilder();

    IGraphicsPathBuilder GetGraphicsPathBuilder();

    IImageReader GetImageReader();

    IFluentBuilder GetFluentBuilder();

    IGroupBuilder CreateGroupBuilder(bool makeChanges);

    IGroupBuilder CreateGroupBuilder(List<IDocumentNode5> nodes);
}
