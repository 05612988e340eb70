/*
 * Applies the path filter to the path and registers the marker-trimmed path wrapped on both sides
 * by the same table string. It then hands fnuq()'s svq item, as a one-element list, to the ddd
 * from fnuq(), and calls ResetState. It always returns null, and the load and read hooks do
 * nothing.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class QuotedPathHandler : PathHandlerBase
{
    internal override string WriteCommand(string path, string marker)
    {
        this.ApplyPathFilter(path);
        this.RegisterSources(StringTable.aavq(243322567) + this.TrimAfterMarker(path, marker) + StringTable.aavq(243322567));
        ddd item = this.fnuq();
        List<svq> list = new List<svq>();
        list.Add((svq)this.fnuq().__n38e411e0ed240397513c6e5d());
        item.__naa83df612bd4d3585777beff(list);
        this.ResetState();
        return null;
    }

    internal override void LoadParameters(Dictionary<string, RouteHandlerBase> handlers)
    {
    }

    internal override string ReadResponse(string response)
    {
        return null;
    }
}
