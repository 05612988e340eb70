/*
 * Maps a list of shape nodes to a list of hzy items under kaa options.
 */
using System.Collections.Generic;

internal interface IGlyphMapper
{
    List<hzy> Map(List<IShapeNode> shapes, kaa options);
}
