/*
 * Converts fonts read from byte streams or files into TrueType-format OpenTypeFont objects.
 * ConvertStream and ConvertFile load a Type1 source, and ConvertToTrueType copies each glyph into
 * a new font and maps character codes 0 to 255 to the copied glyphs, logging each code to the
 * console. ProcessFontStream instead copies naming data, metrics and bounds, rebuilds the glyph
 * table starting with a glyph that is either found by name or synthesized, and returns the font
 * saved to a new stream. Every path creates its target through CreateFontFromSource, which looks
 * up a ConversionOptions3 implementation by reflection. The static charCodeMap is shared state,
 * read only through MapCharCode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal sealed class FontConverter
{
    /// <summary>
    /// Lookup table consulted by MapCharCode; a code missing here maps to itself, so with no entry
    /// for 65 the result is 'A'.
    /// </summary>
    internal static readonly Dictionary<ushort, ushort> charCodeMap = new Dictionary<ushort, ushort>();

    /// <summary>
    /// Wraps the source as a TrueType font. Only the path without options is guarded: if reflection
    /// finds an options object, exceptions from Wrap reach the caller, while without one any
    /// exception yields an empty TrueType font instead.
    /// </summary>
    internal static OpenTypeFont CreateFontFromSource(PdfElement a)
    {
        ConversionOptions3 b = CreateConversionOptions(true);
        if (b != null)
        {
            return (OpenTypeFont)PdfElement.Wrap(FontFormat.TrueType, a, b);
        }

        try
        {
            return (OpenTypeFont)PdfElement.Wrap(FontFormat.TrueType, a, null);
        }
        catch
        {
            return (OpenTypeFont)PdfElement.Empty(FontFormat.TrueType);
        }
    }

    /// <summary>
    /// Returns the first ConversionOptions3 instance that can be built, trying the base type itself
    /// before scanning its assembly for concrete assignable types in whatever order GetTypes
    /// returns them; null means no candidate had a usable public constructor.
    /// </summary>
    private static ConversionOptions3 CreateConversionOptions(bool a)
    {
        Type type = typeof(ConversionOptions3);

        // 优先找非 abstract 的具体实现类
        ConversionOptions3 b = TryCreateOptions(type, a);
        if (b != null)
        {
            return b;
        }

        // 再扫描当前程序集中 ConversionOptions3 的所有实现類型
        foreach (Type t in GetLoadableTypes(type.Assembly))
        {
            // Entries can be null when the assembly only partly loaded, because
            // ReflectionTypeLoadException.Types holds null for each type that failed.
            if (t == null || t.IsAbstract || !type.IsAssignableFrom(t))
            {
                continue;
            }

            b = TryCreateOptions(t, a);
            if (b != null)
            {
                return b;
            }
        }

        return null;
    }

    /// <summary>
    /// Keeps the successfully loaded types instead of failing the whole scan when some types cannot
    /// load.
    /// </summary>
    private static Type[] GetLoadableTypes(Assembly a)
    {
        try
        {
            return a.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            return e.Types;
        }
    }

    /// <summary>
    /// Prefers a public constructor taking a bool; otherwise uses the public parameterless
    /// constructor and passes the flag through a public writable bool instance property with a
    /// decoded name, if one exists. Exceptions thrown by a constructor arrive wrapped in
    /// TargetInvocationException.
    /// </summary>
    private static ConversionOptions3 TryCreateOptions(Type a, bool b)
    {
        if (a.IsAbstract)
        {
            return null;
        }

        // 优先尝试构造函数：ctor(bool)
        ConstructorInfo ctorWithBool = a.GetConstructor(new Type[] { typeof(bool) });
        if (ctorWithBool != null)
        {
            return (ConversionOptions3)ctorWithBool.Invoke(new object[] { b });
        }

        ConstructorInfo ctorNoArg = a.GetConstructor(Type.EmptyTypes);
        if (ctorNoArg == null)
        {
            return null;
        }

        ConversionOptions3 instance = (ConversionOptions3)ctorNoArg.Invoke(new object[] { });

        PropertyInfo p = a.GetProperty(StringDecoder2.GetString(1579593503), BindingFlags.Public | BindingFlags.Instance);
        if (p != null && p.CanWrite && p.PropertyType == typeof(bool))
        {
            p.SetValue(instance, b, null);
        }

        return instance;
    }

    internal static Stream ConvertStream(Stream a, string b)
    {
        // Reads the whole stream into a buffer of its reported Length, so the stream must support
        // Length; Read may return fewer bytes than requested, hence the loop, which also stops
        // when Read returns 0 at the end of the stream.
        byte[] array = new byte[a.Length];
        int offset = 0;
        int count;
        while (offset < array.Length && (count = a.Read(array, offset, array.Length - offset)) > 0)
        {
            offset += count;
        }

        FontFile2 c = new FontFile2(FontFormat.Type1, new ByteArrayStream2(array));
        Stream memoryStream = new MemoryStream();
        // The name argument is used only to derive the font's author from its file name.
        OpenTypeFont d = ConvertToTrueType(c, b);
        d.Save(memoryStream);
        return memoryStream;
    }

    internal static void ConvertFile(string a, string b)
    {
        FileInfo fileInfo = new FileInfo(a);
        // A missing source file is rejected before any font object is created.
        if (!fileInfo.Exists)
        {
            throw new Exception(string.Format(StringDecoder2.GetString(1579593512), a));
        }

        FontFile2 d = new FontFile2(FontFormat.Type1, new ResourceKey5[]
        {
            new ResourceKey5(StringDecoder2.GetString(1580473579), new FileStreamSource(a))
        });
        OpenTypeFont e = ConvertToTrueType(d, b);
        e.SaveToFile(b);
    }

    private static OpenTypeFont ConvertToTrueType(FontFile2 a, string b)
    {
        PdfElement d = new FontLoader2().Read(a);
        // Each entry of the glyph order must be a LabelValue2, or the cast in the loop throws.
        GlyphInfo[] glyphOrderArray = d.GetItems();
        OpenTypeFont target = CreateFontFromSource(d);
        // For a name like "out/Sans.ttf" the author becomes "Sans".
        target.SetAuthor(Path.GetFileNameWithoutExtension(b));
        target.FontSet().SetZOrder(
            d.FontSet().GetZOrder());
        Dictionary<string, ushort> glyphNameDictionary = new Dictionary<string, ushort>();
        ushort glyphOrder = 0;
        // The glyph whose name equals the decoded string maps to glyph 0 without adding a record;
        // every other glyph is appended to the target and its returned number stored under its
        // name, and Dictionary.Add throws on a repeated name.
        for (int i = 0; i < glyphOrderArray.Length; i++)
        {
            LabelValue2 glyphName = (LabelValue2)glyphOrderArray[i];
            if (glyphName.ToString() == StringDecoder2.GetString(1580668227))
            {
                glyphNameDictionary.Add(glyphName.ToString(), 0);
            }
            else
            {
                ShapeContainer glyph = d.GetGlyph(glyphName);
                // A glyph whose X offset is exactly 0.0 gets 1.0 before it is copied.
                if (glyph.GetOffsetX().Equals(0.0))
                {
                    glyph.SetOffsetX(1.0);
                }
                ushort newGlyphNumber = target.AddGlyphRecord(glyph);
                MapCharCode(glyphOrder);
                glyphNameDictionary.Add(glyphName.ToString(), newGlyphNumber);
                glyphOrder += 1;
            }
        }

        // Only single-byte codes 0 to 255 are remapped; each logged line uses octal, so code 65
        // appears as 101, and codes whose glyph name was not copied are logged without being
        // remapped.
        for (int j = 0; j <= 255; j++)
        {
            GlyphInfo glyphName2 = d.Encoding().Lookup((ushort)j);
            if (!glyphNameDictionary.TryGetValue(glyphName2.ToString(), out ushort val))
            {
                Console.WriteLine(Convert.ToString(j, 8) + StringDecoder2.GetString(1579593673) + 
                    Convert.ToString(j, 8) + StringDecoder2.GetString(1579593667) + glyphName2.ToString());
            }
            else
            {
                target.Encoding().Remap(val, (ushort)j);
                Console.WriteLine(Convert.ToString(j, 8) + StringDecoder2.GetString(1579593673) + 
                    Convert.ToString(j, 8) + StringDecoder2.GetString(1579593673) + 
                    Convert.ToString(val, 8) + StringDecoder2.GetString(1579593673) + glyphName2.ToString());
            }
        }

        return target;
    }

    internal static char MapCharCode(ushort a)
    {
        return !charCodeMap.TryGetValue(a, out ushort b) ? (char)a : (char)b;
    }

    /// <summary>
    /// Unlike ConvertToTrueType, the source here must be a MetadataProvider3 or the cast throws.
    /// </summary>
    internal static Stream ProcessFontStream(Stream a)
    {
        byte[] array = new byte[a.Length];
        int offset = 0;
        int count;
        while (offset < array.Length && (count = a.Read(array, offset, array.Length - offset)) > 0)
        {
            offset += count;
        }

        FontFile2 b = new FontFile2(FontFormat.Type1, new ByteArrayStream2(array));
        MetadataProvider3 c = (MetadataProvider3)PdfElement.FromSource(b);
        OpenTypeFont d = CreateFontFromSource(c);
        d.SetAuthor(c.Author());

        // FontFamily and UniqueId start as the author; because the producer check runs later, a
        // non-empty producer replaces the family name, while a non-empty creator sets FullName.
        d.GetTables().GetResourceTable().SetResource(ResourceTable3.ResourceId.FontFamily, d.Author());
        d.GetTables().GetResourceTable().SetResource(ResourceTable3.ResourceId.UniqueId, d.Author());

        ConfigurationData configuration = c.GetContext().GetConfiguration();
        if (!string.IsNullOrEmpty(configuration.GetCreator()))
        {
            d.GetTables().GetResourceTable().SetResource(ResourceTable3.ResourceId.FullName, configuration.GetCreator());
        }

        if (!string.IsNullOrEmpty(configuration.GetProducer()))
        {
            d.GetTables().GetResourceTable().SetResource(ResourceTable3.ResourceId.FontFamily, configuration.GetProducer());
        }

        // num is the first positive of X and Y, num2 the first non-zero of width and height; each
        // pair of target fields receives the same value.
        GetFontMetrics(c, out double num, out double num2);
        d.FontSet().SetZOrder(
            c.FontSet().GetZOrder());
        d.FontSet().SetX(num);
        d.FontSet().SetWidth(num2);
        d.FontSet().SetY(num);
        d.FontSet().SetHeight(num2);
        // The casts truncate: with num 800.7 and num2 -200 the ascent is 800 and the descent 200.
        d.GetTables().GetHeaderTable().SetAscent((ushort)num);
        d.GetTables().GetHeaderTable().SetDescent((ushort)Math.Abs(num2));

        // Head bounds are copied only for ValueNode2 sources, each truncated to short.
        if (c is ValueNode2)
        {
            BoundingBox2 bounds = c.FontSet().GetFill();
            d.GetTables().GetHeadTable().SetMinX((short)bounds.GetMinX());
            d.GetTables().GetHeadTable().SetMaxX((short)bounds.GetMaxX());
            d.GetTables().GetHeadTable().SetMinY((short)bounds.GetMinY());
            d.GetTables().GetHeadTable().SetMaxY((short)bounds.GetMaxY());
        }

        // The encoding must be a CharacterMap, since the next line calls through the result of the
        // as-cast.
        CharacterMap characterMap = c.Encoding() as CharacterMap;
        OctalKeyTable keyTable = characterMap.GetMappings();
        SortedDictionary<string, string> sortedDictionary = new SortedDictionary<string, string>();
        ShapeContainer notDefGlyph = FindNotDefGlyph(keyTable, c, d);
        if (notDefGlyph == null)
        {
            IShapeStyle style = c.FontSet();
            BoundingBox2 bounds2 = style.GetFill();
            // Width is one less than the fill's maximum X, capped at ZOrder and replaced by 600
            // when it comes to 0: max X 1000 with ZOrder 750 gives 750, max X 0 gives 600. Height
            // is max Y minus one, or ZOrder when max Y is not positive.
            ushort defaultWidth = bounds2.GetMaxX() > 0.0 ? (ushort)(bounds2.GetMaxX() - 1.0) : (ushort)0;
            if (defaultWidth > style.GetZOrder())
            {
                defaultWidth = (ushort)style.GetZOrder();
            }

            if (defaultWidth == 0)
            {
                defaultWidth = 600;
            }

            ushort defaultHeight = bounds2.GetMaxY() > 0.0 ? (ushort)(bounds2.GetMaxY() - 1.0) : (ushort)style.GetZOrder();
            notDefGlyph = CellHelper.CreateChart(defaultWidth, defaultHeight);
        }

        // Clearing the glyph table first places this glyph ahead of every glyph mapped in the
        // loop.
        d.GetTables().GetGlyphTable().Clear();
        d.AddGlyphRecord(notDefGlyph);
        // Seeding the set with the empty-instance name keeps that glyph from being added a second
        // time in the loop.
        sortedDictionary.Add(LabelValue2.GetEmptyInstance().GetText(), LabelValue2.GetEmptyInstance().GetText());
        foreach (int glyphOrder in keyTable.Keys)
        {
            string text = keyTable[glyphOrder];
            // Each glyph name is copied once; further codes sharing the name are left unmapped,
            // and names the source cannot resolve are skipped.
            if (sortedDictionary.ContainsKey(text))
            {
                continue;
            }

            LabelValue2 glyphName = new LabelValue2(text);
            ShapeContainer c2 = ResolveGlyph(glyphName, c, d);
            if (c2 == null)
            {
                continue;
            }

            uint glyphOrderNumber = (uint)glyphOrder;
            d.Encoding().Remap(
                d.AddGlyphRecord(c2), 
                (ushort)glyphOrderNumber);
            sortedDictionary.Add(text, text);
        }

        Stream result = new MemoryStream();
        d.Save(result);
        return result;
    }

    /// <summary>
    /// Both outputs start at 0.0; b accepts only positive values while c accepts any non-zero one,
    /// so X 0 and Y 880 give b 880, and zero width and height leave c at 0.
    /// </summary>
    private static void GetFontMetrics(IDocumentNode3 a, out double b, out double c)
    {
        b = 0.0;
        c = 0.0;
        if (a.FontSet().GetX() > 0.0)
        {
            b = a.FontSet().GetX();
        }
        else if (a.FontSet().GetY() > 0.0)
        {
            b = a.FontSet().GetY();
        }

        if (Math.Abs(a.FontSet().GetWidth()) > 0.0)
        {
            c = a.FontSet().GetWidth();
        }
        else if (Math.Abs(a.FontSet().GetHeight()) > 0.0)
        {
            c = a.FontSet().GetHeight();
        }
    }

    /// <summary>
    /// Returns the resolved glyph for the first code whose name equals the empty instance, which
    /// may itself be null, or null when no such code exists.
    /// </summary>
    private static ShapeContainer FindNotDefGlyph(OctalKeyTable a, PdfElement b, OpenTypeFont c)
    {
        foreach (int key in a.Keys)
        {
            string text = a[key];
            GlyphInfo glyphName = new LabelValue2(text);
            if (!glyphName.Equals(LabelValue2.GetEmptyInstance()))
            {
                continue;
            }

            return ResolveGlyph(glyphName, b, c);
        }

        return null;
    }

    /// <summary>
    /// A glyph whose four bounds are all zero takes the target font's fill box instead.
    /// </summary>
    private static ShapeContainer ResolveGlyph(GlyphInfo a, PdfElement b, OpenTypeFont c)
    {
        ShapeContainer glyph = b.GetGlyphProvider().GetGlyph(a);
        if (glyph == null)
        {
            return null;
        }

        if (glyph.GetBounds().GetMinX() == 0.0 && glyph.GetBounds().GetMaxX() == 0.0 && glyph.GetBounds().GetMinY() == 0.0 && glyph.GetBounds().GetMaxY() == 0.0)
        {
            glyph.SetBounds(c.FontSet().GetFill());
        }

        return glyph;
    }
}
