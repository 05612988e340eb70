/*
 * Picks and draws the conditional-format icon for one cell value. FindActiveIndex walks the icon
 * set's thresholds to choose a slot. GetImageInfo and BuildIconLayout map that slot to an icon,
 * mirroring it for standard sets when cfql is set. RenderIcon cuts the matching tile from a strip
 * image that is cached per icon type and returns it as a PNG stream. BuildIconLayout also scales
 * the icon by the cell font size and places it by the alignment.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells;

internal sealed class IconSetVisual : BarRendererBase
{
    internal readonly IconSet iconSet;
    Style style;

    public IconSetVisual(EvalContext3 context, double value, IconSet set, Style cellStyle) : base(context, value)
    {
        iconSet = set;
        style = cellStyle;
    }

    // Icon strip images, cached per icon set type
    static Hashtable iconStrips = new Hashtable();

    internal override FormatCondition GetFormatCondition()
    { return iconSet.cfqj; }

    /// <summary>
    /// The cache is read once without a lock and again inside it. After the first load for a type,
    /// later calls reuse the stored bytes.
    /// </summary>
    static byte[] GetIconStrip(IconSetType type)
    {
        byte[] e = (byte[])iconStrips[type];
        if (e == null)
        {
            lock (iconStrips)
            {
                e = (byte[])iconStrips[type];
                if (e == null)
                {
                    e = ResourceLoader3.DecryptEmbeddedBytes(StringTable.xjd(-300947457) + FormatLabels.IconSetLabel(type) + StringTable.xjd(-301357779));
                    iconStrips[type] = e;
                }
            }
        }
        return e;
    }

    internal static MemoryStream RenderIcon(IconSetType type, int index, int size)
    {
        byte[] buffer = GetIconStrip(type);

        // Tiles sit 48 pixels apart down the strip, in reverse order of index. For a 3-icon set,
        // index 0 gives n = 2, and the 32x32 source tile at y = 96 is stretched to size x size.
        int n = GetIconCount(type) - 1 - index;

        using (Bitmap image = new Bitmap(size, size))
        {
            Graphics gra = Graphics.FromImage(image);
            using (Image ximage = Image.FromStream(new MemoryStream(buffer)))
            {
                gra.DrawImage(ximage, new Rectangle(0, 0, size, size), new Rectangle(0, n * 48, 32, 32), GraphicsUnit.Pixel);
            }
            gra.Dispose();
            MemoryStream m = new MemoryStream();
            image.Save(m, System.Drawing.Imaging.ImageFormat.Png);
            m.Flush();

            return m;
        }
    }

    internal IconSetType GetIconType(int index)
    {
        // For custom icons, give specific icons
        if (iconSet.Type == IconSetType.CustomSet)
        {
            return iconSet.CfIcons[index].Type;
        }
        // For standard iconSets, give just one kind of iconsets
        return iconSet.Type;
    }

    // Returns such index: The value of the shape is larger then *thresholds[i-1] is smaller then *thresholds[i]
    internal int FindActiveIndex()
    {
        ICursor cursor = agty();

        // Thresholds are tried from the last one down, and the first one the value passes wins,
        // using >= when IsGTE is set and > otherwise. With GTE thresholds 0, 33 and 67 and agtx =
        // 50, slot 2 fails and slot 1 is returned. Entries with a null ccxr or a result failing
        // nqm are skipped. If none match, the result is 0, and cursor.Advance runs before every
        // return.
        for (int i = iconSet.Cfvos.Count - 1; i > -1; i--)
        {
            ConditionalFormattingValue v = iconSet.Cfvos[i];

            if (v.ccxr() != null)
            {
                FormulaValue2 formulaValue = v.ccxn(cursor);
                if (formulaValue.nqm())
                {
                    double threshold = ((NumberValue)formulaValue).aiuj();

                    if (v.IsGTE)
                    {
                        if (agtx >= threshold)
                        {
                            cursor.Advance();

                            return i;
                        }
                    }
                    else
                    {
                        if (agtx > threshold)
                        {
                            cursor.Advance();

                            return i;
                        }
                    }
                }
            }
        }

        cursor.Advance();
        // Begin from 0;
        return 0;
    }

    public override ArrayList GetImageInfo(RectangleF rect)
    {
        int countOfRanges = iconSet.Cfvos.Count;

        int end = this.FindActiveIndex();
        if (end < 0)
        {
            return null;
        }

        MemoryStream imKey = null;

        if (iconSet.Type == IconSetType.CustomSet)
        {
            if (iconSet.CfIcons[end].Type == IconSetType.None)
            {
                imKey = null;
            }
            else
            {
                imKey = RenderIcon(iconSet.CfIcons[end].Type, iconSet.CfIcons[end].Index, 32);
            }
        }
        else
        {
            // With 3 thresholds, mirroring turns slot 0 into 2 and slot 2 into 0.
            if (iconSet.cfql)
            {
                end = countOfRanges - 1 - end;
            }

            imKey = RenderIcon(iconSet.Type, end, 32);
        }
        ArrayList result = new ArrayList();

        result.Add(imKey);
        // The list holds the PNG stream, which is null for a custom None icon, followed by 16 and
        // 16.
        result.Add(16);
        result.Add(16);
        return result;
    }


    static RenderRequest CreateIconImage(IconSetType type, int index)
    {
        MemoryStream ms = RenderIcon(type, index, 32);
        return RenderRequest.azqg(new PointF(0, 0), new SizeF(24, 24), ms);
    }

    public override DrawingElement BuildIconLayout(RectangleF rect, double[] scales, TextAlignmentType horizontal, TextAlignmentType vertical)
    {
        int countOfRanges = iconSet.Cfvos.Count;
        int n = this.FindActiveIndex();
        if (n < 0)
        {
            return null;
        }
        RenderRequest img = null;
        if (iconSet.Type == IconSetType.CustomSet)
        {
            if (iconSet.CfIcons[n].Type == IconSetType.None)
            {
                img = null;
            }
            else
            {
                img = CreateIconImage(iconSet.CfIcons[n].Type, iconSet.CfIcons[n].Index);
            }
        }
        else
        {
            if (iconSet.cfql)
            {
                n = countOfRanges - 1 - n;
            }
            img = CreateIconImage(iconSet.Type, n);
        }
        // When no image is made, an empty element is returned rather than null.
        DrawingElement result = new DrawingElement();
        DrawingElement iconGroup = new DrawingElement();
        if (img != null)
        {
            iconGroup.AddChild(img);
            // m starts as the smaller scale, so the icon keeps its proportions, and then grows
            // with the font. Scales 1 and 2 with an 11-point font give m = 1 * 11 / 11 / 2 = 0.5,
            // so the 24-unit icon spans 12 units.
            float m = (float)Math.Min(scales[0], scales[1]);

            // A missing style is looked up once and kept in the field.
            if (style == null) { style = agtw.adrp.cixw.cjfi().yan(agtw.alwh.cbni(agtw.adrq, (int)agtw.adrr)); }

            m *= style.Font.Size / 11f / 2f;

            float ky = 0;
            float lx = rect.Left;
            // Top sets the icon at the rectangle top and Center centres its 24*m height. Any other
            // value puts it at the bottom with a 1-unit gap.
            switch (vertical)
            {
                case TextAlignmentType.Top:
                    ky = rect.Top;
                    break;
                case TextAlignmentType.Center:
                    ky = (rect.Top + rect.Bottom) / 2 - 12 * m;
                    break;
                default:
                    ky = rect.Bottom - 24 * m - 1;
                    break;
            }

            // The icon moves horizontally only when the value is hidden; otherwise it stays at the
            // left edge.
            if (!iconSet.ShowValue)
            {
                switch (horizontal)
                {
                    case TextAlignmentType.Left:
                        //icon will stay left
                        break;
                    case TextAlignmentType.Right:
                        //icons right
                        lx = rect.Left + rect.Width - 24 * m;

                        break;
                    case TextAlignmentType.Center:
                        lx = rect.Left + rect.Width / 2 - 12 * m;
                        break;
                    default:
                        lx = rect.Left + rect.Width / 2 - 12 * m;
                        break;
                }
            }




            // One matrix both scales by m and moves the icon to (lx, ky), and the clip keeps the
            // icon inside rect.
            iconGroup.SetTransform(new Matrix(m, 0, 0, m, lx, ky));

            result.SetClip(new FilledShape(rect));
            result.AddChild(iconGroup);
        }

        return result;
    }

    public override bool qha()
    {
        return iconSet.ShowValue;
    }

    internal static int GetIconCount(IconSetType type)
    {
        switch (type)
        {
            case IconSetType.Arrows3:
            case IconSetType.ArrowsGray3:
            case IconSetType.Flags3:
            case IconSetType.Signs3:
            case IconSetType.Symbols3:
            case IconSetType.Symbols32:
            case IconSetType.TrafficLights31:
            case IconSetType.TrafficLights32:
            case IconSetType.Stars3:
            case IconSetType.Triangles3:
                return 3;

            case IconSetType.Arrows4:
            case IconSetType.ArrowsGray4:
            case IconSetType.Rating4:
            case IconSetType.RedToBlack4:
            case IconSetType.TrafficLights4:
                return 4;

            case IconSetType.Arrows5:
            case IconSetType.ArrowsGray5:
            case IconSetType.Quarters5:
            case IconSetType.Rating5:
            case IconSetType.Boxes5:
                return 5;
        }

        return 0;
    }
}
