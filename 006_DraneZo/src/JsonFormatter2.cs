using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Text;

/// <summary>
/// Writes lists and maps as bracketed text; nested lists and maps recurse, other values use
/// ToString.
/// </summary>
internal sealed class JsonFormatter2
{
	/// <summary>
	/// A null list yields only the null marker text, not an empty pair of brackets; an empty list
	/// yields "[]".
	/// </summary>
	public static string SerializeList(IList<object> items)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		if (items != null)
		{
			stringBuilder.Append('[');
			for (int i = 0; i < items.Count; i++)
			{
				// The separator goes before every item but the first, so no trailing separator is
				// written.
				if (i > 0)
				{
					stringBuilder.Append(StringDecoder2.GetString(1580704150));
				}
				object obj = items[i];
                // A null item writes the same marker as a null list, so the two cannot be told
                // apart in the output.
                if (obj == null)
				{
					stringBuilder.Append(StringDecoder2.GetString(1580709356));
                }
                else if (obj is IDictionary<object, object> dictionary)
                {
                    stringBuilder.Append(SerializeDictionary(dictionary));
                }
                else if (obj is IList<object> list)
                {
                    stringBuilder.Append(SerializeList(list));
                }
                else
                {
                    stringBuilder.Append(obj.ToString());
                }
			}
			stringBuilder.Append(']');
		}
		else
		{
			stringBuilder.Insert(0, StringDecoder2.GetString(1580709356));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// A null map yields only the null marker; an empty map yields "{}". Entries follow the map's
	/// own enumeration order.
	/// </summary>
	public static string SerializeDictionary(IDictionary<object, object> map)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		if (map != null)
		{
			stringBuilder.Append('{');

            // Counts written entries so the separator is placed only between them.
            int index = 0;

            foreach (var item in map)
            {
                if (index > 0)
                {
                    stringBuilder.Append(StringDecoder2.GetString(1580704150));
                }
                if (item.Value is IDictionary<object, object> dictionary)
                {
                    // Every entry uses the same format string, with the key's ToString as the
                    // first argument; a null key throws.
                    stringBuilder.AppendFormat(StringDecoder2.GetString(1580709345), item.Key.ToString(), SerializeDictionary(dictionary));
                }
                else if (item.Value is IList<object> list)
                {
                    stringBuilder.AppendFormat(StringDecoder2.GetString(1580709345), item.Key.ToString(), SerializeList(list));
                }
                else
                {
                    // A null value writes the null marker, matching how SerializeList writes null
                    // items.
                    stringBuilder.AppendFormat(StringDecoder2.GetString(1580709345), item.Key.ToString(), item.Value != null ? item.Value.ToString() : StringDecoder2.GetString(1580709356));
                }
                
                index++;
            }

            stringBuilder.Append('}');
        }
        else
        {
            stringBuilder.Insert(0, StringDecoder2.GetString(1580709356));
        }
        
        return stringBuilder.ToString();
	}
}

/// <summary>
/// Builds stroke-style and path-geometry strings from report options.
/// </summary>
internal sealed class ShapeFormatter
{
    public string BuildLineStyle(ReportOptions options, ElementFlags flags)
    {
        float arg;
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // StrokeAndText adds no prefix; it then returns through the early exit below with an empty
        // result.
        switch (flags)
        {
            case ElementFlags.Stroke:
                stringBuilder.Append(ResourceKeys.FirstKey + options.GetLabel());
                break;
            case ElementFlags.Text:
                stringBuilder.Append(ResourceKeys.SecondKey + options.GetTitle());
                break;
            case ElementFlags.Outline:
                stringBuilder.Append(ResourceKeys.ThirdKey);
                break;
            case ElementFlags.StrokeAndText:
                break;
        }
        
        // Only Stroke and Outline go on to the pen details; Text closes its bracket and adds the
        // border flag.
        if (flags != ElementFlags.Stroke && flags != ElementFlags.Outline)
        {
            if (flags == ElementFlags.Text)
            {
                stringBuilder.Append(']');
                AppendBorderFlag(options.GetBorder(), stringBuilder);
            }
            
            return stringBuilder.ToString();
        }
        if (options.GetStyle() != null)
        {
            RgbaColor color = ((Shape2)(object)options.GetStyle().GetStroke()).GetTarget();
            // The red channel is written as a fraction only below 255, so a full value leaves the
            // part out.
            if (color.GetRed() < 255)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580710310) + ((float)color.GetRedFraction()).ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture));
            }
            
            stringBuilder.Append(StringDecoder2.GetString(1580709965) + options.GetStyle().GetWidth().ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580709982));
            // Dash pattern and offset are written only for non-solid dashes; a zero offset is
            // skipped.
            if (options.GetStyle().GetDashKind() != DashStyle.Solid)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580709969) + PenStyle2.FormatDashPattern(options.GetStyle().GetDashArray(), options.GetStyle().GetWidth()));
                arg = options.GetStyle().GetOffset();
                if (!arg.Equals(0f))
                {
                    // The offset is scaled by line width, e.g. offset 0.5 at width 4 writes 2.
                    stringBuilder.Append(StringDecoder2.GetString(1580710012) + (options.GetStyle().GetOffset() * options.GetStyle().GetWidth()).ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580709982));
                }
            }
                
            // Flat caps, miter joins and a miter limit of 10 are treated as defaults and not
            // written.
            if (options.GetStyle().GetCapStyle() != LineCap.Flat)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580709897) + PenStyle2.CapToName(options.GetStyle().GetCapStyle()));
            }
            if (options.GetStyle().GetJoinStyle() != LineJoin.Miter)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580709912) + PenStyle2.JoinToName(options.GetStyle().GetJoinStyle()));
            }
            arg = options.GetStyle().GetMiterLimit();
            if (!arg.Equals(10f))
            {
                stringBuilder.Append(StringDecoder2.GetString(1580709930) + options.GetStyle().GetMiterLimit().ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture));
            }
        }
        
        // The closing bracket is added only when the text holds the opening marker, keeping the
        // brackets paired.
        if (stringBuilder.ToString().Contains(StringDecoder2.GetString(1580709942)))
        {
            stringBuilder.Append(']');
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Geometry kinds other than Polyline and Bezier yield an empty string.
    /// </summary>
    public string BuildGeometry(ReportOptions options, bool compact)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        switch (options.GetKind())
        {
            case GeometryKind.Polyline:
                AppendPoints(options, compact, stringBuilder);
                break;
            case GeometryKind.Bezier:
                AppendBezier(options, compact, stringBuilder);
                break;
        }
        
        return stringBuilder.ToString();
    }

    private static void AppendBezier(ReportOptions options, bool compact, System.Text.StringBuilder builder)
    {
        // Compact mode leaves out the leading separator before the curve.
        if (!compact)
        {
            builder.Append(StringDecoder2.GetString(1580710094));
        }

        // Writes the four control points in order, each X then Y, with the shared number format
        // and culture.
        builder.Append("(" + options.GetFirstItem().X.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710083) + options.GetFirstItem().Y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710100) + options.GetSecondItem().X.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710083) + options.GetSecondItem().Y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710140) + options.GetThirdItem().X.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710083) + options.GetThirdItem().Y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710028) + options.GetFourthItem().X.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710083) + options.GetFourthItem().Y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710045));
    }
    
    private static void AppendPoints(ReportOptions options, bool compact, System.Text.StringBuilder builder)
    {
        IList<FloatPoint2> gdChart = options.GetItems();
        if (compact)
        {
            AppendPointsCompact(gdChart, builder);
        }
        else
        {
            AppendPointLines(gdChart, builder);
        }
    }

    private static void AppendPointLines(IList<FloatPoint2> points, System.Text.StringBuilder builder)
    {
        // The prefix is written before every point, since i is never negative; lines are split
        // with Environment.NewLine, none after the last.
        for (int i = 0; i < points.Count; i++)
        {
            if (i >= 0)
            {
                builder.Append(StringDecoder2.GetString(1580710094));
            }

            builder.Append(StringDecoder2.GetString(1580704169) + points[i].X.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710083) + points[i].Y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710045));
            if (i < points.Count - 1)
            {
                builder.Append(Environment.NewLine);
            }
        }
    }
    
    private static void AppendPointsCompact(IList<FloatPoint2> points, System.Text.StringBuilder builder)
    {
        for (int i = 0; i < points.Count; i++)
        {
            // Compact form puts the separator only between points, all on one line.
            if (i > 0)
            {
                builder.Append(StringDecoder2.GetString(1580710094));
            }
            
            builder.Append(StringDecoder2.GetString(1580704169) + points[i].X.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710083) + points[i].Y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture) + StringDecoder2.GetString(1580710045));
        }
    }
    
    /// <summary>
    /// Any non-zero border mode picks the first marker; zero picks the second.
    /// </summary>
    private static void AppendBorderFlag(BorderMode mode, System.Text.StringBuilder builder)
    {
        builder.Append((mode != 0) ? StringDecoder2.GetString(1580710039) : StringDecoder2.GetString(1580710050));
    }
}

/// <summary>
/// Reads characters across a chain of nodes, moving to the next node's cursor when one runs out.
/// </summary>
internal sealed class ChainedCharReader : CharCursor
{
    private Node10 root;
    private Node10.NodeEnumerator nodes;
    private Node10 current;
    private CharCursor cursor;

    public ChainedCharReader(TreeNodeBase node)
    {
        root = node;
        nodes = node.GetChildCursor();
        // Loads the first node at once so that cursor is ready right after construction; with no
        // nodes it stays null.
        Advance();
    }

    public ChainedCharReader(TreeNodeBase node, Node10 start)
    {
        root = node;
        nodes = node.GetCursorFrom(start);
        Advance();
    }

    public CharCursor CloneReader()
    {
        CharCursor result = (CharCursor)CloneCursor();
        return result;
    }

    /// <summary>
    /// The copy gets its own node enumerator, restarted from the current node and moved past it, so
    /// both readers advance on their own.
    /// </summary>
    public object CloneCursor()
    {
        ChainedCharReader copy = (ChainedCharReader)MemberwiseClone();
        copy.nodes = root.GetCursorFrom(copy.current);
        copy.nodes.Next();
        // The inner cursor is cloned too; a shallow copy would share its position.
        copy.cursor = (CharCursor)cursor.Clone();
        return copy;
    }

    public override void Write(char value)
    {
        if (cursor != null)
        {
            cursor.Write(value);
        }
    }

    /// <summary>
    /// With no further node both current and cursor become null, which the other members treat as
    /// the end.
    /// </summary>
    private void Advance()
    {
        if (nodes != null && nodes.HasNext())
        {
            current = nodes.Next();
            cursor = current.GetCharCursor();
        }
        else
        {
            current = null;
            cursor = null;
        }
    }

    public override bool IsEmpty()
    {
        // This loop moves on when the inner cursor's IsEmpty returns false and stops as soon as
        // one returns true; running out of nodes returns false.
        while (cursor != null)
        {
            if (!cursor.IsEmpty())
            {
                Advance();
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    public override char PeekChar()
    {
        if (cursor != null)
        {
            return cursor.PeekChar();
        }
        
        // Peeking past the last node throws rather than returning a sentinel char.
        throw new System.NotSupportedException();
    }

    public override void Rewind()
    {
        if (cursor != null)
        {
            cursor.Rewind();
        }
    }

    /// <summary>
    /// This is a shallow copy that shares the enumerator and inner cursor; CloneCursor makes an
    /// independent one.
    /// </summary>
    public override object Clone()
    {
        object result = MemberwiseClone();
        return result;
    }
}
