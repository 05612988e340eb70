/*
 * Builds the list of child shape nodes for a given Dimension size.
 */
using System.Collections.Generic;

internal interface IChildProvider
{
    List<IShapeNode> GetChildren(Dimension size);
}
