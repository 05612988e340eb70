/*
 * Draws a string at a point and takes indexed rectangles through DrawRegion. GetRegions returns a
 * dictionary from int to a list of RectangleF, so one index can map to several rectangles.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Collections;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface ITextRenderer
{
    void DrawString(string text, System.Drawing.PointF location);

    void DrawRegion(int index, System.Drawing.RectangleF bounds);

    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetRegions();
}
