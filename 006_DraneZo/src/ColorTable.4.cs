/*
 * Holds a bit depth and an array of colors. Read builds one by reading the depth first and then
 * one color per step until reader.elji() returns true.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo.Drawing;
using DraneZo.Xmp;

internal sealed class ColorTable : ObjectBase3
{
    private int depth;
    private System.Drawing.Color[] colors;
    public ColorTable(int depth, System.Drawing.Color[] colors): base(5, 34)
    {
        this.depth = depth;
        this.colors = colors;
    }
    public int GetDepth()
    {
        return depth;
    }
    public System.Drawing.Color[] GetColors()
    {
        return colors;
    }
    public static ColorTable Read(rhn reader)
    {
        int depth = new vdq(((Stream)(reader.eljj())), reader.eljh()).flhv();
        List<System.Drawing.Color> colors = new List<System.Drawing.Color> ();
        // When elji() is already true after the depth, the table ends up with an empty color array
        // rather than null.
        while (!reader.elji())
        {
            colors.Add(new bsn(((Stream)(reader.eljj())), reader.eljh()).arkw());
        }

        return new ColorTable(depth, colors.ToArray());
    }
};
