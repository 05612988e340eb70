/*
 * Node contract extending IChunkWriter that adds a child, clones itself, and gets or replaces its
 * child list.
 */
using System.Collections.Generic;

internal interface IContainerNode : IChunkWriter
{
    ArgbColor AddChild(IElementFactory2 propertyName, exc value);

    IContainerNode Clone();

    List<exc> GetChildren();

    void SetChildren(List<exc> p0);
}
