/*
 * Renders to kyf output, reports whether rendering happened, lays out mapped tup nodes and links
 * two nodes.
 */
using System.Collections.Generic;

internal interface IPageRenderer3
{
    kyf Render(bool full);

    bool IsRendered();

    kyf RenderLayout(gvp<int, Dictionary<int, List<tup>>> map, Dictionary<int, tup> nodes, bool merge, bool reorder);

    void Link(tup first, tup second);
}
