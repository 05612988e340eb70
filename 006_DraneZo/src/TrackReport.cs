/*
 * Collects Glyph2 entries and turns them into one text description, built on first request and
 * then reused. For each entry it finds a start cell from the entry's chart node, with offsets
 * converted by PixelMath.ToEmu. It finds an end cell by walking column sizes from Segments and row
 * spans from the layout's route groups until the entry's width and height are used up. Margins and
 * negative scales add optional parts. The fields and the GetEntries and AddEntry methods can also
 * be reached through integer member ids in SetMember, GetFlags and Invoke.
 */
using System;
using System.Text;

internal sealed class TrackReport : PropertyValue
{
    /// <summary>
    /// The size counted for each column past the end of Segments when an entry is wider than the
    /// listed columns; the static constructor sets it to 64.
    /// </summary>
    public static int Granularity;
    public TableState Settings;
    /// <summary>
    /// Glyph2 items in insertion order. AddEntry also passes each one to Settings, so the two stay
    /// in step.
    /// </summary>
    public DynamicArray<object> Entries;
    /// <summary>
    /// Column sizes as ArcSegment items, indexed by column number. They come from the constructor
    /// or from SetMember.
    /// </summary>
    public DynamicArray<object> Segments;

    static TrackReport()
    {
        Granularity = 64;
    }

    public TrackReport(DynamicArray<object> a) : base(default(Handle3))
    {
        InitializeFields(this, a);
    }

    /// <summary>
    /// Resets the inherited value state and gives the report fresh Settings and Entries. Segments
    /// is the caller's list b itself, not a copy.
    /// </summary>
    protected static void InitializeFields(TrackReport a, DynamicArray<object> b)
    {
        ResetValue(a);
        a.Settings = new TableState();
        a.Entries = new DynamicArray<object>();
        a.Segments = b;
    }

    /// <summary>
    /// Scales by 100000 and rounds to an integer with MathUtil2.RoundHalfAway, so 0.25 gives 25000.
    /// It is used for the four margins.
    /// </summary>
    public static int ToFixedPoint(double a)
    {
        double num = a;
        return MathUtil2.RoundHalfAway(num*100000.0);
    }

    public DynamicArray<object> GetEntries()
    {
        return Entries;
    }

    public void AddEntry(Glyph2 a)
    {
        Entries.Add(a);
        Settings.AddEntry(a);
    }

    /// <summary>
    /// The text is built once and stored in lastValue, and later calls return the stored text.
    /// Nothing in this class clears lastValue, so entries added after the first call do not appear
    /// unless lastValue is cleared.
    /// </summary>
    public override string GetValue(ScriptContext4 a)
    {
        bool flag = lastValue != null;
        string result;
        if (flag)
        {
            result = lastValue;
        }
        else
        {
            // The text opens with fixed header parts, and each entry then adds fixed parts around
            // its computed values.
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1579362676));
            stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356631), StringDecoder2.GetString(1579368346)), StringDecoder2.GetString(1579397210)), StringDecoder2.GetString(1580272275)), StringDecoder2.GetString(1579356667)), StringDecoder2.GetString(1580718074)), StringDecoder2.GetString(1579356549)), StringDecoder2.GetString(1580272367)), StringDecoder2.GetString(1580708027))));

            for (int i = 0; i < Entries.Count; i++)
            {
                Glyph2 current = (Glyph2)Entries[i];
                ChartNode node = current.Brush.Node;
                stringBuilder.Append(StringDecoder2.GetString(1579356561));
                double num = node.X;
                double num2 = node.Y;

                // If the node has an upper spacer and the entry fits inside its column (size plus
                // 1), the reference X moves to one unit right of the start cell.
                if (node.HasUpperSpacer())
                {
                    if (node.X - node.StartCell.X + current.Width() <= ((ArcSegment) Segments[node.ColumnIndex]).Size + 1.0)
                    {
                        num = node.StartCell.X + 1.0;
                    }
                }
                // Likewise for the lower anchor: if the entry fits within the layout height plus
                // 1, the reference Y becomes one unit above the end cell.
                if (node.HasLowerAnchor())
                {
                    if (node.EndCell.Y - node.Y + current.Height() < node.GetLayout().Height() + 1.0)
                    {
                        num2 = node.EndCell.Y - 1.0;
                    }
                }
                // These are the offsets from the reference point: X is entry minus reference,
                // while Y is reference minus entry.
                double num3 = current.X - num;
                double num4 = num2 - current.Y;
                // If either offset is negative, both are reset to zero, so the start anchor sits
                // exactly at the reference point.
                if (num3 < 0.0 || num4 < 0.0)
                {
                    num3 = 0.0;
                    num4 = 0.0;
                }
                stringBuilder.Append(StringDecoder2.GetString(1579356234));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356245), StringOps.ToText(node.Level)), StringDecoder2.GetString(1579356261))));
                // The start anchor is column node.Level with the X offset and row Weight-1 with
                // the Y offset, both offsets in PixelMath.ToEmu units.
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356276), StringOps.ToText(PixelMath.ToEmu(num3))), StringDecoder2.GetString(1579356161))));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356205), StringOps.ToText(node.GetLayout().Weight - 1)), StringDecoder2.GetString(1579356221))));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356364), StringOps.ToText(PixelMath.ToEmu(num4))), StringDecoder2.GetString(1579356377))));
                stringBuilder.Append(StringDecoder2.GetString(1579356389));
                int num5 = node.Level;
                double num6 = 0.0;
                int num7 = 0;
                // Adds whole columns from the start column while their summed size stays within
                // width plus X offset. num5 ends as the end column and num7 as the leftover inside
                // it. For example, with sizes 64, 64, 64, width 100 and offset 0, the first column
                // fits but the second would reach 128. So num5 = Level+1 and num7 = ToEmu(36).
                for (int j = node.Level; j < Segments.Count; j++)
                {
                    if (num6 + ((ArcSegment)Segments[j]).Size <= current.Width() + num3)
                    {
                        num5++;
                        num6 += ((ArcSegment)Segments[j]).Size;
                    }
                    else
                    {
                        num7 = PixelMath.ToEmu(current.Width() - num6);
                        break;
                    }
                }
                // If Segments ran out before the width was covered, extra columns of Granularity
                // each are counted. With 140 units left, floor(140/64)=2 columns are added, num6
                // grows by 128, and num7 = ToEmu(12).
                bool flag4 = num6 < current.Width() && num7 == 0;
                if (flag4)
                {
                    num5 += (int) System.Math.Floor((current.Width() - num6)/Granularity);
                    num6 += (int) System.Math.Floor((current.Width() - num6)/Granularity)*Granularity;
                    num7 = PixelMath.ToEmu(current.Width() - num6);
                }

                Command command = node.GetLayout().RouteSettings;
                double num8 = 0.0;
                int num9 = node.GetLayout().Weight - 1;
                int num10 = 0;
                // The same walk runs downward over route groups from row Weight-1 using
                // ComputeExtraSpan. There is no Granularity step here, so if the groups run out,
                // num10 stays 0 before the offset is added.
                for (int k = node.GetLayout().Weight - 1; k < command.Groups.Count; k++)
                {
                    bool flag5 = num8 + ((RouteGroup)command.Groups[k]).ComputeExtraSpan() <= current.Height() + num4;
                    if (flag5)
                    {
                        num9++;
                        num8 += ((RouteGroup)command.Groups[k]).ComputeExtraSpan();
                    }
                    else
                    {
                        num10 = PixelMath.ToEmu(current.Height() - num8);
                        break;
                    }
                }
                // Adding the start offsets to the leftovers gives the end anchor's offsets within
                // its cell.
                num7 += PixelMath.ToEmu(num3);
                num10 += PixelMath.ToEmu(num4);
                stringBuilder.Append(StringDecoder2.GetString(1579356407));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356245), StringOps.ToText(num5)), StringDecoder2.GetString(1579356261))));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356276), StringOps.ToText(num7)), StringDecoder2.GetString(1579356161))));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356205), StringOps.ToText(num9)), StringDecoder2.GetString(1579356221))));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356364), StringOps.ToText(num10)), StringDecoder2.GetString(1579356377))));
                stringBuilder.Append(StringDecoder2.GetString(1579356292));
                stringBuilder.Append(StringDecoder2.GetString(1579356308));
                stringBuilder.Append(StringDecoder2.GetString(1579356324));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579356336), StringOps.ToText(current.Row)), StringDecoder2.GetString(1579440918))));
                stringBuilder.Append(StringDecoder2.GetString(1579357033));
                stringBuilder.Append(StringDecoder2.GetString(1579357044));
                stringBuilder.Append(StringDecoder2.GetString(1579356973));
                stringBuilder.Append(StringDecoder2.GetString(1579356987));
                stringBuilder.Append(StringDecoder2.GetString(1579357126));
                stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579415047), StringOps.ToText(current.Row)), StringDecoder2.GetString(1580708027))));
                stringBuilder.Append(StringDecoder2.GetString(1579358090));
                stringBuilder.Append(StringDecoder2.GetString(1579357859));
                stringBuilder.Append(StringDecoder2.GetString(1579357165));
                // Margins are written only when at least one is non-zero, each scaled by
                // ToFixedPoint.
                bool flag6 = current.MarginRight != 0.0 || current.MarginTop != 0.0 || current.MarginBottom != 0.0 || current.MarginLeft != 0.0;
                if (flag6)
                {
                    stringBuilder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579415080), StringOps.ToText(ToFixedPoint(current.MarginLeft))), StringDecoder2.GetString(1579415095)), StringOps.ToText(ToFixedPoint(current.MarginRight))), StringDecoder2.GetString(1579415243)), StringOps.ToText(ToFixedPoint(current.MarginTop))), StringDecoder2.GetString(1579415263)), StringOps.ToText(ToFixedPoint(current.MarginBottom))), StringDecoder2.GetString(1579440918))));
                }
                stringBuilder.Append(StringDecoder2.GetString(1579357181));
                stringBuilder.Append(StringDecoder2.GetString(1579357071));
                stringBuilder.Append(StringDecoder2.GetString(1579357083));
                stringBuilder.Append(StringDecoder2.GetString(1579357092));
                stringBuilder.Append(StringDecoder2.GetString(1579357106));
                // A negative ScaleX or ScaleY each adds a fixed text. Otherwise an empty string is
                // appended, which leaves the output unchanged.
                string value = string.Empty;
                bool flag7 = current.ScaleX < 0.0;
                if (flag7)
                {
                    value = StringDecoder2.GetString(1579415219);
                }
                string value2 = string.Empty;
                bool flag8 = current.ScaleY < 0.0;
                if (flag8)
                {
                    value2 = StringDecoder2.GetString(1579413826);
                }
                stringBuilder.Append(StringDecoder2.GetString(1579415229));
                stringBuilder.Append(TextEscaper.DescribeValue(value));
                stringBuilder.Append(TextEscaper.DescribeValue(value2));
                stringBuilder.Append('>');
                stringBuilder.Append(StringDecoder2.GetString(1579413777));
                stringBuilder.Append(StringDecoder2.GetString(1579356765));
                stringBuilder.Append(StringDecoder2.GetString(1579356770));
                stringBuilder.Append(StringDecoder2.GetString(1579356685));
                stringBuilder.Append(StringDecoder2.GetString(1579356697));
                stringBuilder.Append(StringDecoder2.GetString(1579356715));
                stringBuilder.Append(StringDecoder2.GetString(1579356730));
                stringBuilder.Append(StringDecoder2.GetString(1579356866));
            }
            stringBuilder.Append(StringDecoder2.GetString(1579356903));
            lastValue = stringBuilder.ToString();
            result = lastValue;
        }
        return result;
    }

    /// <summary>
    /// Sets a field by its integer member id. The Segments and Entries ids resolve c through
    /// DynamicArray.ResolveObject. The Settings id casts c directly, so a value of another type
    /// throws InvalidCastException. Other ids go to the base, and c is returned as given.
    /// </summary>
    public override object SetMember(string a, int b, object c, bool d)
    {
        object result;
        switch (b)
        {
            case 1935256797:
                Segments = (DynamicArray<object>) DynamicArray<object>.ResolveObject<object>((IDynamicObject) c);
                result = c;
                break;
            case 2123518136:
                Entries = (DynamicArray<object>) DynamicArray<object>.ResolveObject<object>((IDynamicObject) c);
                result = c;
                break;
            case 564864270:
                Settings = (TableState) c;
                result = c;
                break;
            default:
                result = base.SetMember(a, b, c, d);
                break;
        }
        return result;
    }

    /// <summary>
    /// Reads a member by integer id, using the same field ids as SetMember. The three method ids
    /// return a TargetMethodBinding holding this object and the id. The first test splits ids at
    /// 918963578 so each side checks only its own values, and unknown ids go to the base.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        object result;
        if (b <= 918963578)
        {
            if (b == 564864270)
            {
                result = Settings;
                return result;
            }
            if (b == 649581134)
            {
                result = new TargetMethodBinding(this, StringDecoder2.GetString(1579397939), 649581134);
                return result;
            }
            if (b == 918963578)
            {
                result = new TargetMethodBinding(this, StringDecoder2.GetString(1579421913), 918963578);
                return result;
            }
        }
        else
        {
            if (b == 1935256797)
            {
                result = Segments;
                return result;
            }
            if (b == 2062080494)
            {
                result = new TargetMethodBinding(this, StringDecoder2.GetString(1579436870), 2062080494);
                return result;
            }
            if (b == 2123518136)
            {
                result = Entries;
                return result;
            }
        }
        result = base.GetFlags(a, b, c, d, e);
        return result;
    }

    /// <summary>
    /// Calls a method by id. The GetEntries and AddEntry ids call those methods directly; AddEntry
    /// casts c[0] to Glyph2 and returns null. Id 649581134 is dispatched by the name a through
    /// StringOps.InvokeByName, and other ids go to the base.
    /// </summary>
    public override object Invoke(string a, int b, object[] c)
    {
        bool flag = b > 649581134;
        if (flag)
        {
            bool flag2 = b == 2062080494;
            if (flag2)
            {
                return GetEntries();
            }
            bool flag3 = b == 918963578;
            if (flag3)
            {
                AddEntry((Glyph2)c[0]);
                return null;
            }
        }
        else
        {
            bool flag4 = b == 649581134;
            if (flag4)
            {
                return StringOps.InvokeByName(this, a, c);
            }
        }
        return base.Invoke(a, b, c);
    }

    /// <summary>
    /// Adds three fixed names to a before the base adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a)
    {
        a.Add(StringDecoder2.GetString(1580377041));
        a.Add(StringDecoder2.GetString(1580461200));
        a.Add(StringDecoder2.GetString(1579356913));
        base.SetHandler(a);
    }
}
