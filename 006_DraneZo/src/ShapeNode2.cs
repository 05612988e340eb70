/*
 * Describes a shape by two edge coordinates, an anchor channel and a fill counter. It reports them
 * as four named property entries through IGlyphTables and has no child nodes, so GetTablesB
 * returns an empty array. The anchor starts as Stable, and the other fields stay null until their
 * setters run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

sealed partial class ShapeNode2 : IGlyphTables
{
    Coordinate2 leftEdge;
    Coordinate2 rightEdge;
    ShapeNode2.ReleaseChannel anchor = ShapeNode2.ReleaseChannel.Stable;
    CounterHolder fill;

    public ShapeNode2() {
}
    internal Coordinate2 GetLeftEdge()
    {
        return leftEdge;
    }

    internal void SetLeftEdge(Coordinate2 value)
    {
         leftEdge = value;
        return;
    }

    internal Coordinate2 GetRightEdge()
    {
        return rightEdge;
    }

    internal void SetRightEdge(Coordinate2 value)
    {
         rightEdge = value;
        return;
    }

    internal ShapeNode2.ReleaseChannel GetAnchor()
    {
        return anchor;
    }

    internal void SetAnchor(ShapeNode2.ReleaseChannel value)
    {
         anchor = value;
        return;
    }

    internal CounterHolder GetFill()
    {
        return fill;
    }

    internal void SetFill(CounterHolder value)
    {
        fill = value;
    }

    
    /// <summary>
    /// Entries come out in a fixed order: left edge, right edge, anchor, then fill. The left edge
    /// uses the same decoded key as the first entry in BorderStyle5.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        var entries = new System.Collections.Generic.List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719115), (INameProvider)leftEdge));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719636), (INameProvider)rightEdge));
        // Only the anchor is turned into a string, through ReleaseChannelNames; the other three
        // values are passed on as INameProvider objects.
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580671280), ReleaseChannelNames.ToChannelName(anchor)));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580671431), (INameProvider)fill));
        return entries.ToArray();

    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
