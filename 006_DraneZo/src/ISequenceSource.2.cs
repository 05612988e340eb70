/*
 * Node sequence offering the first node, the full list and an emptiness check.
 */
using System.Collections.Generic;

internal interface ISequenceSource
{
    INode GetFirst();

    List<INode> GetAll();

    bool HasAny();
}
