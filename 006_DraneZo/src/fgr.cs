/*
 * Holds several unrelated helpers: a spotlight model that turns a surface point into a unit light
 * direction and a cone-limited intensity, a node that writes a name between a decoded prefix and a
 * closing brace, an empty step, a byte reader that splits a buffer into operator and operand
 * tokens, and a writer that emits page markup. PageContentWriter drives an AttributeWriter through
 * nested elements, so BeginPage must come first and ClosePage last, WriteClipRegion must be
 * matched by CloseClipRegion, and FinishPath follows WritePath. Its shared state is the depth
 * given to BeginPage, which appears in log messages, and the strokeOpen flag that WritePath sets
 * for FinishPath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ufm = System.Drawing.Drawing2D;

/// <summary>
/// Spotlight whose intensity depends on the angle between the spot axis and the line from the light
/// to the point; points outside the cone get zero.
/// </summary>
internal sealed class SpotLight2 : ColorModel2
{
    private float lightX;

    private float lightY;

    private float lightZ;

    private float targetX;

    private float targetY;

    private float targetZ;

    private float exponent;

    private float coneAngle;

    /// <summary>
    /// Cosine of the cone angle, cached so that Illuminate compares cosines instead of computing
    /// angles on every call.
    /// </summary>
    private float cosConeAngle;

    /// <summary>
    /// Unit vector from the light position to the target, computed once in the constructor.
    /// </summary>
    private readonly float[] direction = new float[3];

    public SpotLight2(float xfrom, float yfrom, float zfrom, float xto, float yto, float zto, float e, float cone, Color bkg)
        : base(bkg)
    {
        lightX = xfrom;
        lightY = yfrom;
        lightZ = zfrom;
        targetX = xto;
        targetY = yto;
        targetZ = zto;
        exponent = e;
        coneAngle = cone;
        // The cone angle is given in degrees: 30 becomes 0.5236 radians, whose cosine is about
        // 0.866.
        cosConeAngle = (float)Math.Cos((Math.PI / 180.0) * (double)cone);
        direction[0] = xto - xfrom;
        direction[1] = yto - yfrom;
        direction[2] = zto - zfrom;
        // Normalises the axis by multiplying with the reciprocal length; a light at (0,0,10) aimed
        // at (0,0,0) gives the axis (0,0,-1).
        float num = 1f / (float)Math.Sqrt(direction[0] * direction[0] + direction[1] * direction[1] + direction[2] * direction[2]);
        direction[0] *= num;
        direction[1] *= num;
        direction[2] *= num;
    }

    /// <summary>
    /// Writes the unit vector from the point toward the light into ldir[0..2], even when the result
    /// is zero, and returns the intensity; ldir needs at least three elements.
    /// </summary>
    public float Illuminate(float x, float y, float z, float[] ldir)
    {
        float num = lightX - x;
        float num2 = lightY - y;
        float num3 = lightZ - z;
        float num4 = 1f / (float)Math.Sqrt(num * num + num2 * num2 + num3 * num3);
        num *= num4;
        num2 *= num4;
        num3 *= num4;
        // Cosine of the angle between the spot axis and the light-to-point direction; the sign
        // flip is needed because ldir points from the point back toward the light.
        float num5 = 0f - (num * direction[0] + num2 * direction[1] + num3 * direction[2]);
        ldir[0] = num;
        ldir[1] = num2;
        ldir[2] = num3;
        // At or beyond the cone edge the intensity is zero.
        if (num5 <= cosConeAngle)
        {
            return 0f;
        }
        // Six squarings raise the ratio to the 64th power, so one minus it stays near 1 inside the
        // cone and drops to 0 at the edge. With a cone cosine of 0.866, a point on the axis (1.0)
        // gets a factor of about 0.9999; at 0.9 the ratio is 0.962 and the factor is about 0.92.
        float num6 = cosConeAngle / num5;
        num6 *= num6;
        num6 *= num6;
        num6 *= num6;
        num6 *= num6;
        num6 *= num6;
        num6 *= num6;
        num6 = 1f - num6;
        // The edge softening is multiplied by the axis cosine raised to exponent, so a larger
        // exponent narrows the bright centre.
        return num6 * (float)Math.Pow(num5, exponent);
    }

    public override bool __nead1071b80c4f0d40dd74ce1()
    {
        return false;
    }

    public float GetLightX()
    {
        return lightX;
    }

    public float GetLightY()
    {
        return lightY;
    }

    public float GetLightZ()
    {
        return lightZ;
    }

    public float GetTargetX()
    {
        return targetX;
    }

    public float GetTargetY()
    {
        return targetY;
    }

    public float GetTargetZ()
    {
        return targetZ;
    }

    public float GetExponent()
    {
        return exponent;
    }

    public float GetConeAngle()
    {
        return coneAngle;
    }

    /// <summary>
    /// Replaces the unit direction in ldir with that direction scaled by the intensity, so a point
    /// outside the cone ends with a zero vector.
    /// </summary>
    public void ApplyAttenuation(float x, float y, float z, float[] ldir)
    {
        float num = Illuminate(x, y, z, ldir);
        ldir[0] *= num;
        ldir[1] *= num;
        ldir[2] *= num;
    }

    /// <summary>
    /// Packs direction and intensity into one row: ldir[0..2] get the unit direction and ldir[3]
    /// the intensity, so ldir needs at least four elements.
    /// </summary>
    public void FillSample(float x, float y, float z, float[] ldir)
    {
        float[] array = ldir;
        int num = 3;
        array[num] = Illuminate(x, y, z, ldir);
    }

    /// <summary>
    /// Samples n points along a row at height y, stepping x from xseed by deltaX and taking each z
    /// from column 3 of the matching gRaw row. With xseed 0, deltaX 2 and n 3, the x values are 0,
    /// 2 and 4. A supplied result is filled in place and returned; gRaw and result need at least n
    /// rows of four values.
    /// </summary>
    public float[][] SampleGrid(float xseed, float y, float deltaX, int n, float[][] gRaw, float[][] result)
    {
        float[][] array = result;
        // Allocates n rows of four values only when no buffer is passed in.
        if (array == null)
        {
            array = MatrixFactory2.CreateMatrix(n, 4);
        }
        for (int i = 0; i < n; i++)
        {
            FillSample(xseed, y, gRaw[i][3], array[i]);
            xseed += deltaX;
        }
        return array;
    }
}

/// <summary>
/// Transformable node that holds one name and writes it after a decoded prefix and before a closing
/// brace.
/// </summary>
internal sealed class NameWriterNode : ITransformable
{
    private string name;

    internal NameWriterNode(string text)
    {
        name = text;
    }

    internal string GetName()
    {
        return name;
    }

    internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter gstack, bool isToUnicode)
    {
        gstack.cgvz(StringDecoder2.GetString(1579588221)).cgvz(name).cgvy('}');
    }
}

/// <summary>
/// Step whose two overrides are empty; it only stores the given name and element in the inherited
/// fields.
/// </summary>
internal sealed class NoOpStep : ModelBase
{
    public NoOpStep(string fontName, ReportElement fontDict)
    {
        eqwd = fontName;
        target = fontDict;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement parser)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}

/// <summary>
/// Reads one token at the current position of a byte source: bytes 0 to 31 are operators, and bytes
/// 32 and above begin numbers. Reads that need more bytes advance position onto the last byte
/// consumed.
/// </summary>
internal sealed class CffDictReader2 : ColorValueBase
{
    public override CborKind GetColorSpace()
    {
        // Classifies the current byte without moving position.
        if (source[position] <= 31)
        {
            return CborKind.Operator;
        }
        return CborKind.Operand;
    }

    /// <summary>
    /// Decodes the number that starts at the current byte; calling it on an operator byte throws.
    /// </summary>
    public override int GetComponentCount()
    {
        byte b = source[position];
        if (b <= 31)
        {
            throw new DecodeException2(StringDecoder2.GetString(1580571713));
        }
        // Single-byte form for 32 to 246: 139 gives 0, 32 gives -107 and 246 gives 107.
        if (b <= 246)
        {
            return b - 139;
        }
        // Bytes 247 to 250 take a second byte and give positives from 108 to 1131: 247 followed by
        // 0 gives 108, and 250 followed by 255 gives 3*256+255+108 = 1131.
        if (b <= 250)
        {
            if (position + 1 < source.CurrentLength())
            {
                position++;
                int num2 = source[position];
                return (b - 247) * 256 + num2 + 108;
            }
        }
        else if (b <= 254)
        {
            // Bytes 251 to 254 mirror this for negatives from -108 to -1131: 251 followed by 0
            // gives -108.
            if (position + 1 < source.CurrentLength())
            {
                position++;
                byte b3 = source[position];
                return -(b - 251) * 256 - b3 - 108;
            }
        }
        else if (position + 4 < source.CurrentLength())
        {
            // Byte 255 is followed by a big-endian 32-bit value; a first byte of 128 or more
            // yields a negative int through the shift.
            position++;
            byte b4 = source[position];
            position++;
            byte b5 = source[position];
            position++;
            byte b6 = source[position];
            position++;
            byte b7 = source[position];
            return (b4 << 24) | (b5 << 16) | (b6 << 8) | b7;
        }
        // When the needed bytes lie past CurrentLength, returns 0 without moving position.
        return 0;
    }

    public override double GetScale()
    {
        return 0.0;
    }

    /// <summary>
    /// Maps an operator byte to its name; calling it on an operand byte throws. Byte 12 is an
    /// escape: the following byte picks the name, and position moves onto that byte.
    /// </summary>
    public override string GetLabel()
    {
        byte b = source[position];
        if (b > 31)
        {
            throw new DecodeException2(StringDecoder2.GetString(1580571713));
        }
        switch (b)
        {
            case 1:
                return StringDecoder2.GetString(1580569396);
            case 3:
                return StringDecoder2.GetString(1580569564);
            case 4:
                return StringDecoder2.GetString(1580569572);
            case 5:
                return StringDecoder2.GetString(1580569502);
            case 6:
                return StringDecoder2.GetString(1580569506);
            case 7:
                return StringDecoder2.GetString(1580569594);
            case 8:
                return StringDecoder2.GetString(1580569194);
            case 9:
                return StringDecoder2.GetString(1580665385);
            case 10:
                return StringDecoder2.GetString(1580569290);
            case 11:
                return StringDecoder2.GetString(1580569337);
            case 13:
                return StringDecoder2.GetString(1580473731);
            case 14:
                return StringDecoder2.GetString(1580569172);
            case 21:
                return StringDecoder2.GetString(1580569516);
            case 22:
                return StringDecoder2.GetString(1580569158);
            case 30:
                return StringDecoder2.GetString(1580569098);
            case 31:
                return StringDecoder2.GetString(1580569130);
            case 12:
                if (position + 1 < source.CurrentLength())
                {
                    position++;
                    int num = source[position];
                    switch (num)
                    {
                        case 0:
                            return StringDecoder2.GetString(1580473769);
                        case 1:
                            return StringDecoder2.GetString(1580473849);
                        case 2:
                            return StringDecoder2.GetString(1580473740);
                        case 6:
                            return StringDecoder2.GetString(1580473748);
                        case 7:
                            return StringDecoder2.GetString(1580473784);
                        case 12:
                            return StringDecoder2.GetString(1580719891);
                        case 16:
                            return StringDecoder2.GetString(1580473412);
                        case 17:
                            return StringDecoder2.GetString(1580473778);
                        case 33:
                            return StringDecoder2.GetString(1580473424);
                    }
                }
                break;
        }
        // Unlisted codes share this fallback name, as does an escape with no following byte or
        // with an unlisted second byte.
        return StringDecoder2.GetString(1580571766);
    }
}

/// <summary>
/// Writes page markup through an AttributeWriter and keeps the element nesting balanced across
/// paired open and close calls.
/// </summary>
internal sealed class PageContentWriter
{
    /// <summary>
    /// Set by WritePath when the stroke attributes opened a group, so that FinishPath knows whether
    /// to close it.
    /// </summary>
    private bool strokeOpen;

    private readonly CacheBase2 cache;

    private readonly AttributeWriter writer;

    private readonly bool isCompat;

    private readonly bool isPageRendering;

    /// <summary>
    /// Depth passed to BeginPage, reported in the log entries from WriteText and CheckHiddenText.
    /// </summary>
    private int depth;

    internal PageContentWriter(CacheBase2 color_space, AttributeWriter real_rend, bool is_compat, bool is_page_rendering = false)
    {
        cache = color_space;
        writer = real_rend;
        isCompat = is_compat;
        isPageRendering = is_page_rendering;
    }

    /// <summary>
    /// Opens two elements. The first is the root, opened as a whole document in compat mode with
    /// two extra attributes, and it carries the size and depth. The second is an inner element
    /// scaled by 4/3 on both axes, so 72 units become 96. ClosePage closes both.
    /// </summary>
    internal void BeginPage(int ext_gs_depth, float width, float height)
    {
        depth = ext_gs_depth;
        if (isCompat)
        {
            writer.StartDocument(StringDecoder2.GetString(1580238715));
        }
        else
        {
            writer.StartElement(StringDecoder2.GetString(1580238715));
        }
        if (isCompat)
        {
            writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580251880));
            writer.WriteAttributeString(StringDecoder2.GetString(1580238603), StringDecoder2.GetString(1580238617));
        }
        writer.WriteAttributeString(StringDecoder2.GetString(1580670569), StringDecoder2.GetString(1580238807));
        writer.WriteAttribute(StringDecoder2.GetString(1580725513), EnumNameMapper.InchesToPixels(width));
        writer.WriteAttribute(StringDecoder2.GetString(1580722793), EnumNameMapper.InchesToPixels(height));
        writer.WriteAttributeString(StringDecoder2.GetString(1580722739), string.Format(StringDecoder2.GetString(1580238827), ext_gs_depth));
        // The options comment is written only in compat mode and only when the option value has
        // length.
        if (UtilityHelpers.HasLength(cache.GetOptions().dbzf()) && isCompat)
        {
            writer.GetWriter().WriteComment(string.Format(StringDecoder2.GetString(1580238841), cache.GetOptions().dbzf()));
        }
        writer.StartElement(StringDecoder2.GetString(1580238726));
        TransformMatrix4 value = new TransformMatrix4();
        // Prepend applies the scale before any existing transform of the new matrix.
        value.ffsf(4f / 3f, 4f / 3f, ufm.MatrixOrder.Prepend);
        writer.WriteAttribute(StringDecoder2.GetString(1580238741), value);
        if (isPageRendering)
        {
            writer.WriteAttributeString(StringDecoder2.GetString(1581224590), StringDecoder2.GetString(1580884983));
        }
    }

    /// <summary>
    /// Closes the inner element, then closes the root in the same way BeginPage opened it.
    /// </summary>
    internal void ClosePage()
    {
        writer.EndElement();
        if (isCompat)
        {
            writer.EndDocument();
        }
        else
        {
            writer.EndElement();
        }
    }

    /// <summary>
    /// Closes one element opened elsewhere; the caller must keep the nesting matched.
    /// </summary>
    internal void EndSection()
    {
        writer.EndElement();
    }

    /// <summary>
    /// Writes the stroke attributes first. When that reports no group was opened, nothing else is
    /// written and FinishPath will do nothing. Otherwise the clip annotation, stroke style and fill
    /// style follow, each paint rescaled by heightOne when it is given.
    /// </summary>
    internal void WritePath(GraphicsPath2 glyphCS, float? heightOne)
    {
        strokeOpen = SvgStrokeWriter.WriteStrokeAttributes(writer, cache, glyphCS);
        if (!strokeOpen)
        {
            return;
        }
        WriteAnnotation(glyphCS.GetClipPath());
        if (glyphCS.GetStrokePaint() != null)
        {
            ApplyScale(glyphCS.GetStrokePaint(), heightOne);
            SvgStrokeWriter.WriteClipStyle(writer, cache, glyphCS.GetStrokePaint());
        }
        if (glyphCS.__n667b7d698a93aeaba841b06a() != null)
        {
            ApplyScale(glyphCS.__n667b7d698a93aeaba841b06a(), heightOne);
            SvgStrokeWriter.WriteFillStyle(writer, cache, glyphCS.__n667b7d698a93aeaba841b06a());
        }
    }

    /// <summary>
    /// Multiplies the paint's current scale by heightOne in place, so the change stays on the paint
    /// object: scale 2 with heightOne 0.5 becomes 1. A null heightOne leaves the scale unchanged.
    /// </summary>
    private void ApplyScale(ScaledSource bpc, float? heightOne)
    {
        if (heightOne.HasValue)
        {
            bpc.SetScale(heightOne.Value * bpc.GetScale());
        }
    }

    /// <summary>
    /// Same as the overload above, but for a stroke style, acting on its brush.
    /// </summary>
    private void ApplyScale(StrokeStyle5 bpc, float? heightOne)
    {
        if (heightOne.HasValue)
        {
            bpc.Brush().SetScale(heightOne.Value * bpc.Brush().GetScale());
        }
    }

    internal void FinishPath()
    {
        if (strokeOpen)
        {
            SvgStrokeWriter.CloseGroup(writer);
        }
    }

    /// <summary>
    /// Opens three nested elements around clipped content. The path's measured bounds are written
    /// under two attribute names, each with a matching unit value and clamp wrapping.
    /// CloseClipRegion must follow to close them in reverse order.
    /// </summary>
    internal void WriteClipRegion(ElementNode6 path)
    {
        writer.StartElement(StringDecoder2.GetString(1580238393));
        writer.StartElement(StringDecoder2.GetString(1580238383));
        BoundsCalculator2 calculator = new BoundsCalculator2();
        RectangleF rect = calculator.MeasureBounds(path);
        // Copies the measured rectangle field by field; the same value serves both attributes.
        RectangleF value = new RectangleF(rect.Left, rect.Top, rect.Width, rect.Height);
        writer.WriteAttribute(StringDecoder2.GetString(1580252763), value);
        writer.WriteAttributeString(StringDecoder2.GetString(1580252798), StringDecoder2.GetString(1580252683));
        writer.WriteAttribute(StringDecoder2.GetString(1580252777), value);
        writer.WriteAttributeString(StringDecoder2.GetString(1580252696), StringDecoder2.GetString(1580252683));
        writer.WriteAttributeString(StringDecoder2.GetString(1580252724), EnumNameMapper.GetWrapModeName(ufm.WrapMode.Clamp));
        writer.StartElement(StringDecoder2.GetString(1580238340));
    }

    /// <summary>
    /// Closes the elements by name, in the reverse of the order in which WriteClipRegion opened
    /// them.
    /// </summary>
    internal void CloseClipRegion()
    {
        writer.EndElement(StringDecoder2.GetString(1580238340));
        writer.EndElement(StringDecoder2.GetString(1580238383));
        writer.EndElement(StringDecoder2.GetString(1580238393));
    }

    /// <summary>
    /// Writes an image as an element whose path is the rectangle at the image's location and size,
    /// filled by an image brush over the raw bytes. When the image has a context, a filtered PNG
    /// copy is first written as a separate reference element.
    /// </summary>
    internal void WriteImage(EditableImage fi)
    {
        writer.StartElement(StringDecoder2.GetString(1580238528));
        WriteAnnotation(fi.GetAttributes());
        GraphicsPath2 x = GraphicsPath2.FromRectangle(new RectangleF(fi.GetLocation(), fi.GetSize()));
        SvgPathWriter pathWriter = new SvgPathWriter();
        writer.WriteAttributeString(StringDecoder2.GetString(1580474588), pathWriter.GetPath(x));
        if (fi.GetContext() != null)
        {
            WriteImageReference(fi);
        }
        writer.StartElement(StringDecoder2.GetString(1580238549));
        BrushWriter2.WriteImageBrush(writer, cache, fi.GetBytes(), fi.GetImageOptions(), fi.GetBounds(), ufm.WrapMode.Clamp, null, 1f);
        writer.EndElement();
        writer.EndElement();
    }

    /// <summary>
    /// Writes one text run as a single element, and skips it when both the filtered text and the
    /// column spec are empty.
    /// </summary>
    internal void WriteText(TextBlock2 g, bool force_letter_mode, bool need_normalize)
    {
        // Escaping depends on whether a resource exists; the control-character filter then returns
        // the anchors used by the spec below.
        string text = writer.EscapeText(g.GetText(), g.GetResource() != null);
        text = cache.FilterControlCharacters(g.GetFont().GetFont(), text, out List<int> anchors);
        bool flag = UtilityHelpers.HasLength(text);
        // Empty text with no resource ends here; with a resource, the spec may still justify an
        // element.
        if (!flag && g.GetResource() == null)
        {
            return;
        }
        string text2 = string.Empty;
        if (g.GetResource() != null)
        {
            // The spec is sized from the filtered text length, which the later reversal keeps
            // unchanged.
            text2 = new ColumnSpecWriter(g.GetResource(), text.Length, force_letter_mode, anchors).BuildSpec(g.GetFont().GetSize(), null);
        }
        if (flag || text2 != string.Empty)
        {
            // Text that begins with one decoded marker gets another decoded string put in front.
            text = ((!text.StartsWith(StringDecoder2.GetString(1580711842))) ? text : (StringDecoder2.GetString(1581224346) + text));
            writer.StartElement(StringDecoder2.GetString(1580238565));
            writer.WriteAttribute(StringDecoder2.GetString(1580238584), g.GetLocation().X);
            writer.WriteAttribute(StringDecoder2.GetString(1580238478), g.GetLocation().Y);
            TransformMatrix4 ter2 = null;
            // Runs of more than one character that contain a code point in the Hebrew and Arabic
            // blocks (U+0590 to U+06FF) are reversed. The transform copy is then shifted left by
            // all but one character width: a width of 40 over 4 characters gives 10 each and a
            // shift of -30.
            if (text.Length > 1 && ContainsRightToLeft(text))
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                for (int num = text.Length - 1; num >= 0; num--)
                {
                    stringBuilder.Append(text[num]);
                }
                text = stringBuilder.ToString();
                TransformMatrix4 ter3 = g.GetTree();
                // Copies the six transform values so the shift does not alter the text block's own
                // transform; with no transform, ter2 stays null and no shift happens.
                ter2 = (ter3 == null) ? null : new TransformMatrix4(ter3.ffsw(), ter3.ffsx(), ter3.ffsy(), ter3.ffsz(), ter3.ffta(), ter3.fftb());
                float num2 = g.GetSize().Width / (float)text.Length;
                ter2?.ffsh(new TransformMatrix4(1f, 0f, 0f, 1f, (0f - num2) * (float)(text.Length - 1), 0f));
            }
            writer.WriteAttributeString(StringDecoder2.GetString(1581227331), text);
            if (text2 != string.Empty)
            {
                writer.WriteAttributeString(StringDecoder2.GetString(1580237159), text2);
            }
            // A non-transparent outline is only logged as a warning with the page depth; the
            // element is still written.
            if (g.GetOutline() != ColorValue9.Transparent)
            {
                cache.AddEntry(LogLevel.Warning, string.Format(StringDecoder2.GetString(1580884869), depth));
            }
            // A non-empty GetTransform value takes precedence over the outline, and need_normalize
            // replaces either one with the fixed ggdg value.
            ColorValue9 color = ((!g.GetTransform().IsEmpty()) ? g.GetTransform() : g.GetOutline());
            color = ((!need_normalize) ? color : ColorValue9.ggdg);
            writer.WriteAttribute(StringDecoder2.GetString(1580238492), color);
            writer.WriteAttribute(StringDecoder2.GetString(1580238481), g.GetFont().GetSize());
            string dbit = cache.ComputeName(g.GetFont().GetFont());
            writer.WriteAttributeString(StringDecoder2.GetString(1580238523), dbit);
            // The style attribute is written only when GetFontStyleAttribute returns text, which
            // happens when the style differs from the font's own.
            string text3 = GetFontStyleAttribute(g.GetFont());
            if (UtilityHelpers.HasLength(text3))
            {
                writer.WriteAttributeString(StringDecoder2.GetString(1580237129), text3);
            }
            // The order is written only when it is non-zero.
            if (g.GetOrder() != 0)
            {
                writer.WriteAttributeString(StringDecoder2.GetString(1581224608), g.GetOrder().ToString());
            }
            // The transform attribute needs the block's own transform; when the text was reversed,
            // the shifted copy is used instead.
            if (g.GetTree() != null)
            {
                if (ter2 != null)
                {
                    writer.WriteAttribute(StringDecoder2.GetString(1580238741), ter2);
                }
                else
                {
                    writer.WriteAttribute(StringDecoder2.GetString(1580238741), g.GetTree());
                }
            }
            if (g.__n9706d7f453362f6b42adca51() != null)
            {
                SvgPathWriter pathWriter = new SvgPathWriter();
                writer.WriteAttributeString(StringDecoder2.GetString(1580238755), pathWriter.GetPath(g.__n9706d7f453362f6b42adca51()));
            }
            WriteAnnotation(g.GetBorder());
            writer.EndElement();
        }
    }

    /// <summary>
    /// Checks each char against U+0590 to U+06FF, the Hebrew and Arabic blocks, and stops at the
    /// first match.
    /// </summary>
    private bool ContainsRightToLeft(string input)
    {
        foreach (char c in input)
        {
            if (c >= '\u0590' && c <= '\u06FF')
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes an element carrying the label text and a position string formatted from the clamped X
    /// and Y, with a transparent fill.
    /// </summary>
    internal void WriteLabel(string text, PointF p)
    {
        writer.StartElement(StringDecoder2.GetString(1580238528));
        writer.WriteAttributeString(StringDecoder2.GetString(1580722739), text);
        string value = string.Format(StringDecoder2.GetString(1580237173), ValueConverter5.FormatFloatClamped(p.X), ValueConverter5.FormatFloatClamped(p.Y));
        writer.WriteAttributeString(StringDecoder2.GetString(1580474588), value);
        writer.WriteAttribute(StringDecoder2.GetString(1580238492), ColorValue9.Transparent);
        writer.EndElement();
    }

    /// <summary>
    /// Returns empty when the style matches the font's base style; otherwise returns a decoded name
    /// for bold-italic, bold or italic, or empty when neither flag is set.
    /// </summary>
    private static string GetFontStyleAttribute(TextFont di)
    {
        if (di.GetFont().fuyy() == di.GetStyle())
        {
            return string.Empty;
        }
        string result = string.Empty;
        if (di.IsBold() && di.IsItalic())
        {
            result = StringDecoder2.GetString(1580237061);
        }
        else if (di.IsBold())
        {
            result = StringDecoder2.GetString(1580237102);
        }
        else if (di.IsItalic())
        {
            result = StringDecoder2.GetString(1580237109);
        }
        return result;
    }

    /// <summary>
    /// Destinations that are not named pass through unchanged; named ones are formatted with the
    /// alias from the cache, using a different format in compat mode.
    /// </summary>
    private string GetActualText(ElementKey ac)
    {
        if (!ac.IsNamedDestination())
        {
            return ac.GetDestinationName();
        }
        return string.Format((!isCompat) ? StringDecoder2.GetString(1580669058) : StringDecoder2.GetString(1580237286), cache.GetAlias(ac.GetDestinationName()));
    }

    /// <summary>
    /// Decodes the image bytes, applies the context's pixel filter, re-encodes the result as PNG
    /// and writes a brush over those bytes inside its own element; the using blocks release the
    /// image and the stream.
    /// </summary>
    private void WriteImageReference(EditableImage fi)
    {
        writer.StartElement(StringDecoder2.GetString(1580884483));
        using (ManagedImage image = new ManagedImage(fi.GetBytes()))
        {
            image.ApplyPixelFilter(fi.GetContext());
            using (MemoryStream memoryStream = new MemoryStream())
            {
                image.Save7(memoryStream, ImageKind2.Png);
                BrushWriter2.WriteImageBrush(writer, cache, memoryStream.ToArray(), fi.GetImageOptions(), fi.GetBounds(), ufm.WrapMode.Clamp, null, 1f);
            }
        }
        writer.EndElement();
    }

    /// <summary>
    /// Logs a debug entry with the page depth when the destination name is a fully qualified path.
    /// </summary>
    private void CheckHiddenText(ElementKey ac)
    {
        if (PathUtil.IsFullyQualified(ac.GetDestinationName()))
        {
            cache.AddEntry(LogLevel.Debug, string.Format(StringDecoder2.GetString(1580884520), depth));
        }
    }

    /// <summary>
    /// Writes the text attribute only for a non-null key whose kind is the enum default; other
    /// kinds write nothing.
    /// </summary>
    internal void WriteAnnotation(ElementKey ac)
    {
        if (ac != null && ac.GetKind() == default)
        {
            CheckHiddenText(ac);
            writer.WriteAttributeString(StringDecoder2.GetString(1580237250), GetActualText(ac));
        }
    }
}
