/*
 * Exposes a single INodeTree, a list of trees, and HasTrees to test whether any are present.
 */
using System;
using System.Collections.Generic;

internal interface IAttributeSource
{
    INodeTree GetTree();

    List<INodeTree> GetTrees();

    Boolean HasTrees();
}
