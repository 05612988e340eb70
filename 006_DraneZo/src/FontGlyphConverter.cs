/*
 * Turns font dictionaries from a PDF object model into renderer font handles, and produces scaled
 * copies of them for text drawing. ResolveFontNode finds a dictionary by name and ConvertFontNode
 * fills it with a descriptor, an encoding, a width map and a FontObject built from its embedded
 * bytes. ComputeTransformedNode later reads that FontObject to derive a copy scaled by a text
 * matrix. RegisterNode makes a dictionary the canvas's current font, which GetFloatAttribute then
 * reads for per-glyph widths, and BuildTextRun replaces a font's program with a TrueType subset of
 * the glyphs it uses. A static counter records how many conversions have run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Content operator for font handling. It supplies the shared operator table and the font helpers
/// that derived operators call; ThrowUnsupported makes any direct use as an operator fail.
/// </summary>
[Serializable]
internal class FontGlyphConverter : ContentOperator
{
    protected int nodeIndex;

    protected internal GlyphEntry currentGlyph;

    protected internal TransformRecord fontOptions;

    /// <summary>
    /// Bumped atomically by ConvertFontNode once per completed conversion, and shared across all
    /// instances.
    /// </summary>
    private static int convertedFontCount;

    protected int firstRangeStart = 0;

    protected int firstRangeEnd = 32766;

    protected int secondRangeStart = 0;

    protected int secondRangeEnd = 32764;

    protected int thirdRangeStart = 0;

    protected int thirdRangeEnd = 32765;

    public FontGlyphConverter()
    {
    }

    /// <summary>
    /// Factory delegate that builds 45 operator handler instances, one of them a TextRunOperator;
    /// GetNodeFactories returns whatever the LazyValue yields.
    /// </summary>
    private static LazyValue<ContentOperator[]> nodeFactories = new LazyValue<ContentOperator[]>(new LazyValue<ContentOperator[]>.Factory(() => new ContentOperator[]
    {
        new OperatorHandler01(), new OperatorHandler02(), new OperatorHandler03(), new OperatorHandler04(), new OperatorHandler05(),
        new OperatorHandler06(), new OperatorHandler07(), new OperatorHandler08(), new OperatorHandler09(), new OperatorHandler10(),
        new TextRunOperator(), new OperatorHandler11(), new OperatorHandler12(), new OperatorHandler13(), new OperatorHandler14(),
        new OperatorHandler15(), new OperatorHandler16(), new OperatorHandler17(), new OperatorHandler18(), new OperatorHandler19(),
        new OperatorHandler20(), new OperatorHandler21(), new OperatorHandler22(), new OperatorHandler23(), new OperatorHandler24(),
        new OperatorHandler25(), new OperatorHandler26(), new OperatorHandler27(), new OperatorHandler28(), new OperatorHandler29(),
        new OperatorHandler30(), new OperatorHandler31(), new OperatorHandler32(), new OperatorHandler33(), new OperatorHandler34(),
        new OperatorHandler35(), new OperatorHandler36(), new OperatorHandler37(), new OperatorHandler38(), new OperatorHandler39(),
        new OperatorHandler40(), new OperatorHandler41(), new OperatorHandler42(), new OperatorHandler43(), new OperatorHandler44()
    }));

    public static FontRegistry fontRegistry = new FontRegistry();

    public override ContentOperator[] GetNodeFactories()
    {
        return nodeFactories.GetValue();
    }

    /// <summary>
    /// Resolves a font name in a fixed order: the context's loaded fonts (a copy is returned, so
    /// edits by the caller don't reach the cached entry), then the resource fonts, then the
    /// resource missing-font table. If all three miss, it builds a new SimpleFontDictionary from
    /// the registry's handle for the raw name, with the normalized name as base font. Because of
    /// that last step, a name found nowhere still resolves to a dictionary.
    /// </summary>
    public static ObjectDictionary ResolveFontNode(RenderContext context, PdfName fontName)
    {
        ObjectDictionary font;
        if (context.GetLoadedFonts().ContainsKey(fontName))
        {
            font = (ObjectDictionary)context.GetLoadedFonts()[fontName].Copy(false, false);
        }
        else
        {
            font = (ObjectDictionary)context.GetResources().GetFonts().Get(fontName);
        }
        if (font == null)
        {
            font = (ObjectDictionary)context.GetResources().GetMissingFonts().Get(fontName);
        }
        if (font == null)
        {
            string name = fontName.GetValue();
            string baseFont = FontConversionHelper.NormalizeFontName(name);
            FontHandle handle = FontRegistry.GetInstance().FindFont(name);
            font = new SimpleFontDictionary(handle, baseFont, null, null, null, null, -1, context.IsStrictMode());
        }
        return font;
    }

    protected internal virtual void SetFontResource(ObjectDictionary resources, PdfObject key, ObjectDictionary font)
    {
        // The value read here is discarded. The identifier stored next is computed from the
        // dictionary's current contents, so any entry set after it is not reflected in that id.
        font.Get(ResourceStrings.GetText(-924349932));
        FontIdentifier identifier = new FontIdentifier(FontConversionHelper.ComputeFontId(font));
        font.Set(ResourceStrings.GetText(-924349932), identifier);
        int subtype = font.GetInt(ResourceStrings.GetText(-924607320));
        // Only when the subtype is 3 and the entry is absent is a name built from a resource
        // string, escaped and stored under that key.
        if (subtype == 3 && font.Get(ResourceStrings.GetText(-924708743)) == null)
        {
            PdfObject name = font.Get(ResourceStrings.GetText(-924708743));
            if (!(name is PdfName) && !(name is PdfString))
            {
                name = new PdfName(FontConversionHelper.EscapeName(ResourceStrings.GetText(-924325952)));
            }
            font.Set(ResourceStrings.GetText(-924708743), name);
        }
        font.SetWriteMode(2);
        // Any exception from storing into resources is swallowed. The font dictionary has already
        // been modified at that point, but resources stay unchanged.
        try
        {
            resources.Set(key, font);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Without a FontObject entry, the font's stored six-element matrix is combined with the given
    /// matrix (Matrix.Multiply prepends by default), and the result goes onto a duplicate, so the
    /// input stays untouched. Otherwise it builds a new SimpleFontDictionary around a scaled font
    /// handle. Note that this path writes two entries into the input font itself when its base name
    /// is among the loaded fonts.
    /// </summary>
    protected internal virtual ObjectDictionary ComputeTransformedNode(ObjectDictionary font, float[] matrix, RenderContext context)
    {
        context.GetCanvas();
        FontObject fontObject = (FontObject)font.Get(ResourceStrings.GetText(-924349891));
        if (fontObject == null)
        {
            float[] elements = font.GetArray(ResourceStrings.GetText(-924708667)).ToFloatArray();
            Matrix fontMatrix = new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
            fontMatrix.Multiply(new Matrix(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]));
            elements = fontMatrix.Elements;
            ObjectDictionary copy = (ObjectDictionary)font.Duplicate();
            copy.Set(ResourceStrings.GetText(-924708667), new ArrayObject(elements, context.IsStrictMode()));
            return copy;
        }

        PdfObject baseFontObject = font.Get(ResourceStrings.GetText(-924708743));
        string baseFont = baseFontObject.ToString();
        if (font.Get(ResourceStrings.GetText(-924708743)) is PdfName)
        {
            baseFont = ((PdfName)baseFontObject).GetValue();
        }
        else if (font.Get(ResourceStrings.GetText(-924708743)) is PdfString)
        {
            baseFont = ((PdfString)baseFontObject).GetValue();
        }
        if (context.GetLoadedFonts().ContainsKey(baseFontObject))
        {
            font.GetEntries()[new PdfName(ResourceStrings.GetText(-924708729))] = (IntArrayObject)context.GetLoadedFonts()[baseFontObject].GetArray(ResourceStrings.GetText(-924708729)).Clone();
            font.GetEntries()[new PdfName(ResourceStrings.GetText(-924708622))] = context.GetLoadedFonts()[baseFontObject].GetDictionary(ResourceStrings.GetText(-924708622)).Copy(false, false);
        }
        string subtypeName = font.GetString(ResourceStrings.GetText(-924349888));
        FontHandle handle = fontObject.GetFont();
        // Scale and shear come from the given matrix, which uses the usual a b c d e f order. For
        // example, {12,0,0,12,0,0} gives 12 on both axes.
        float scaleY = matrix[3];
        float scaleX = matrix[0];
        float shearY = matrix[1];
        float shearX = matrix[2];
        // A handle that carries its own matrix folds it in. The Y scale takes the negated fourth
        // element, so a handle flipped with -1 ends up with a positive Y scale.
        if (handle.GetMatrix() != null)
        {
            scaleY *= -handle.GetMatrix().Elements[3];
            scaleX *= handle.GetMatrix().Elements[0];
        }
        Matrix scaling = new Matrix(scaleX, shearY, shearX, scaleY, 0f, 0f);
        handle = handle.Transform(scaling);
        float[] textMatrix = new float[] { 1f, 0f, 0f, 1f, 0f, 0f };
        // The text matrix is normalized by the Y scale, so the vertical factor is 1. For example,
        // {10,0,2,5,0,0} gives {2,0,0.4,1,0,0}. When matrix[3] is zero the identity is kept, which
        // avoids division by zero.
        if (matrix[3] != 0f)
        {
            textMatrix = new float[] { matrix[0] / matrix[3], matrix[1] / matrix[3], matrix[2] / matrix[3], 1f, 0f, 0f };
        }
        // An existing text matrix on the font is kept by multiplying it into the normalized one,
        // so the two transforms compose rather than one replacing the other.
        if (font.GetArray(ResourceStrings.GetText(-924349868)) != null)
        {
            float[] existing = font.GetArray(ResourceStrings.GetText(-924349868)).ToFloatArray();
            Matrix existingMatrix = new Matrix(existing[0], existing[1], existing[2], existing[3], existing[4], existing[5]);
            Matrix combined = new Matrix(textMatrix[0], textMatrix[1], textMatrix[2], textMatrix[3], textMatrix[4], textMatrix[5]);
            combined.Multiply(existingMatrix);
            textMatrix = new float[] { combined.Elements[0], combined.Elements[1], combined.Elements[2], combined.Elements[3], combined.Elements[4], combined.Elements[5] };
        }
        PdfObject encodingObject = font.Get(ResourceStrings.GetText(-924708622));
        ObjectDictionary encoding = null;
        ObjectDictionary widths = null;
        if (encodingObject != null)
        {
            encoding = (ObjectDictionary)encodingObject;
            widths = font.GetDictionary(ResourceStrings.GetText(-924607334));
        }
        int subtype = -1;
        if (font.Get(ResourceStrings.GetText(-924607320)) != null)
        {
            subtype = font.GetInt(ResourceStrings.GetText(-924607320));
        }
        SimpleFontDictionary result = new SimpleFontDictionary(handle, subtypeName, (ArrayObject)font.GetArray(ResourceStrings.GetText(-924708729)), encoding, widths, baseFont, subtype, context.IsStrictMode());
        result.Set(ResourceStrings.GetText(-924349868), new ArrayObject(textMatrix, context.IsStrictMode()));
        result.Set(ResourceStrings.GetText(-924708758), font.Get(ResourceStrings.GetText(-924708758)));
        result.Set(ResourceStrings.GetText(-924349932), new FontIdentifier(FontConversionHelper.ComputeFontId(result)));
        // Metric defaults get only the pure scales, with shear dropped, so position and thickness
        // are divided by the Y scale alone.
        ApplyDefaultMetrics(result, new float[] { scaleX, 0f, 0f, scaleY, 0f, 0f }, context.IsStrictMode());
        subtype = font.GetInt(ResourceStrings.GetText(-924607320));
        // For subtypes 1 and 42, all entries except the listed exclusions are carried over onto
        // the result. Subtype 42 also copies two descriptor entries, but only those that are
        // present on the source.
        if (subtype == 1 || subtype == 42)
        {
            CopyNodeEntries(font, result, FontConversionHelper.FontCopyExclusions);
            if (subtype == 42)
            {
                ObjectDictionary descriptor = font.GetDictionary(ResourceStrings.GetText(-924708857));
                IntArrayObject fontFile = descriptor.GetArray(ResourceStrings.GetText(-924349676));
                if (fontFile != null)
                {
                    result.GetDictionary(ResourceStrings.GetText(-924708857)).Set(ResourceStrings.GetText(-924349676), fontFile);
                }
                PdfObject flags = font.GetDictionary(ResourceStrings.GetText(-924708857)).Get(ResourceStrings.GetText(-924325936));
                if (flags != null)
                {
                    result.GetDictionary(ResourceStrings.GetText(-924708857)).Set(ResourceStrings.GetText(-924325936), flags);
                }
            }
            // The stored size is rescaled as scaleY / (1000 / size), that is, scaleY × size /
            // 1000. For example, scaleY 12 and size 500 give 6. The entry must hold a RealNumber
            // or the cast throws.
            PdfObject sizeObject = font.Get(ResourceStrings.GetText(-924708586));
            if (sizeObject != null)
            {
                double size = ((RealNumber)sizeObject).GetValue();
                size = scaleY / (1000d / size);
                result.Set(ResourceStrings.GetText(-924708586), size);
            }
        }
        return result;
    }

    /// <summary>
    /// Copies entries keyed by names, skipping non-name keys and any name in excludedKeys. The one
    /// nested key matched by the resource string is merged recursively with the descriptor
    /// exclusion list instead of being replaced, so the target must already hold a dictionary under
    /// that key.
    /// </summary>
    public static void CopyNodeEntries(ObjectDictionary source, ObjectDictionary target, List<string> excludedKeys)
    {
        foreach (PdfObject key in source.GetKeys())
        {
            if (key is PdfName)
            {
                PdfName name = (PdfName)key;
                if (name.GetValue().Equals(ResourceStrings.GetText(-924349906)))
                {
                    CopyNodeEntries(source.GetDictionary(name.GetValue()), target.GetDictionary(name.GetValue()), FontConversionHelper.DescriptorCopyExclusions);
                }
                else if (!excludedKeys.Contains(name.GetValue()))
                {
                    target.Set(name, source.Get(name));
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds a font's rendering state from its embedded bytes. It parses the base name into
    /// family, style and style name, and installs a fresh descriptor, an encoding and a width
    /// dictionary. It then delegates to the symbolic or plain builder. Only when the font had no
    /// FontObject beforehand is the built handle stored back.
    /// </summary>
    public static void ConvertFontNode(SimpleFontDictionary font, RenderContext context)
    {
        byte[] fontData = FontConversionHelper.GetFontData(font);
        string baseFont = font.GetString(ResourceStrings.GetText(-924708743));
        object[] parsedName = FontConversionHelper.ParseFontName(baseFont);
        string familyName = (string)parsedName[0];
        FontStyle style = (FontStyle)parsedName[1];
        string styleName = (string)parsedName[2];
        ObjectDictionary encoding = font.GetDictionary(ResourceStrings.GetText(-924708622));
        IntArrayObject differences = font.GetArray(ResourceStrings.GetText(-924708729));
        PdfObject fontObject = font.Get(ResourceStrings.GetText(-924349891));
        ObjectDictionary descriptor = new ObjectDictionary(context.IsStrictMode());
        font.Set(ResourceStrings.GetText(-924708857), descriptor);
        ObjectDictionary metrics = font.GetDictionary(ResourceStrings.GetText(-924349906));
        ObjectDictionary symbolic = null;
        if (metrics != null)
        {
            symbolic = metrics.GetDictionary(ResourceStrings.GetText(-924349593));
        }
        object[] resolvedEncoding = FontConversionHelper.ResolveEncoding(differences);
        ITextConverter converter = (ITextConverter)resolvedEncoding[0];
        string encodingName = (string)resolvedEncoding[1];
        FontEncoding fontEncoding = FontConversionHelper.CreateEncoding(differences, encoding, context.IsStrictMode());
        // The presence of a nested dictionary marks the font as symbolic. An encoding is created
        // if none came back, so SetSymbolic always has a target.
        if (symbolic != null)
        {
            if (fontEncoding == null)
            {
                fontEncoding = new FontEncoding(font.IsStrictMode());
            }
            fontEncoding.SetSymbolic(true);
        }
        font.Set(ResourceStrings.GetText(-924349611), fontEncoding);
        ObjectDictionary widths = new ObjectDictionary(context.IsStrictMode());
        font.Set(ResourceStrings.GetText(-924607334), widths);
        TrueTypeFont trueTypeFont = null;
        // A TrueType parse failure is swallowed and leaves trueTypeFont null. The builders receive
        // that null and must cope without parsed tables.
        try
        {
            trueTypeFont = (TrueTypeFont)FontLoader.Load(FontFormat.TTF, fontData);
        }
        catch (Exception)
        {
        }
        FontObject builtFont;
        if (symbolic != null)
        {
            builtFont = FontConversionHelper.BuildSymbolicFont(font, context, differences, encoding, descriptor, widths, symbolic, converter, encodingName, fontObject, fontEncoding, trueTypeFont, baseFont, familyName, styleName, style);
        }
        else
        {
            builtFont = FontConversionHelper.BuildFont(font, context, differences, encoding, descriptor, widths, converter, encodingName, fontObject, fontEncoding, trueTypeFont, baseFont, familyName, styleName, style);
        }
        FontHandle handle = builtFont.GetFont();
        // The handle's matrix is multiplied by a vertical flip (1,0,0,-1). If the result reports
        // identity, the flip is applied once more, so the handle keeps a flipped Y axis. A style
        // differing from the one parsed from the name is then forced onto the handle.
        if (fontObject == null)
        {
            Matrix handleMatrix = handle.GetMatrix();
            Matrix flip = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
            handleMatrix.Multiply(flip);
            handle = handle.Transform(handleMatrix);
            if (handle.GetMatrix().IsIdentity)
            {
                handle = handle.Transform(flip);
            }
            if (handle.GetFontInfo().GetStyle() != style)
            {
                handle = handle.Transform(style);
            }
            font.Set(new PdfName(ResourceStrings.GetText(-924349891)), new FontObject(handle));
        }
        System.Threading.Interlocked.Increment(ref convertedFontCount);
    }

    /// <summary>
    /// When the font has the metrics entry, it is replaced by a new dictionary holding two preset
    /// values, each divided by the Y scale. For example, scale 2 gives -0.1 and 0.0375. The
    /// thickness uses the absolute scale, so a negative scale flips only the position's sign. For
    /// subtype 0 without that entry, the method recurses into each dictionary of the descendant
    /// array, which must then exist.
    /// </summary>
    private void ApplyDefaultMetrics(ObjectDictionary font, float[] matrix, bool strictMode)
    {
        if (font.Get(ResourceStrings.GetText(-924349906)) != null)
        {
            ObjectDictionary metrics = new ObjectDictionary(strictMode);
            font.Set(ResourceStrings.GetText(-924349906), metrics);
            metrics.Set(ResourceStrings.GetText(-924708480), new RealNumber(-0.20000000298023224));
            metrics.Set(ResourceStrings.GetText(-924708440), new RealNumber(0.07500000298023224));
            // These checks always pass, since both keys were just set above.
            if (metrics.Get(ResourceStrings.GetText(-924708480)) != null)
            {
                double position = metrics.GetDouble(ResourceStrings.GetText(-924708480));
                position /= matrix[3];
                metrics.Set(ResourceStrings.GetText(-924708480), new RealNumber(position));
            }
            if (metrics.Get(ResourceStrings.GetText(-924708440)) != null)
            {
                double thickness = metrics.GetDouble(ResourceStrings.GetText(-924708440));
                thickness /= Math.Abs(matrix[3]);
                metrics.Set(ResourceStrings.GetText(-924708440), new RealNumber(thickness));
            }
        }
        else if (font.GetInt(ResourceStrings.GetText(-924607320)) == 0)
        {
            ArrayObject descendants = (ArrayObject)font.Get(ResourceStrings.GetText(-924346590));
            for (int i = 0; i < descendants.GetCount(); i++)
            {
                ObjectDictionary descendant = descendants.GetDictionary(i);
                ApplyDefaultMetrics(descendant, matrix, strictMode);
            }
        }
    }

    /// <summary>
    /// For subtype 1 without a FontObject, the context's cached dictionary for the same base-name
    /// object replaces the argument. The fresh empty entry and the current-font assignment then
    /// apply to that cached dictionary, not to the one passed in.
    /// </summary>
    protected internal virtual void RegisterNode(RenderContext context, ObjectDictionary font)
    {
        int subtype = font.GetInt(ResourceStrings.GetText(-924607320));
        font.GetArray(ResourceStrings.GetText(-924708729));
        font.GetDictionary(ResourceStrings.GetText(-924708622));
        PdfObject fontObject = font.Get(ResourceStrings.GetText(-924349891));
        if (subtype == 1 && fontObject == null)
        {
            if (context.GetFontDictionaries().ContainsKey(font.Get(ResourceStrings.GetText(-924708743))))
            {
                ObjectDictionary cached = context.GetFontDictionaries()[font.Get(ResourceStrings.GetText(-924708743))];
                if (cached != null && !ReferenceEquals(font, cached))
                {
                    font = cached;
                }
            }
        }
        font.Set(ResourceStrings.GetText(-924350981), new ObjectDictionary(context.IsStrictMode()));
        context.GetCanvas().SetCurrentFont(font);
    }

    /// <summary>
    /// Walks up the parent chain starting from the node's parent; the node itself is never changed.
    /// Each ancestor whose type is 2, 4 to 7, or 9 loses one entry, and the walk continues upward.
    /// The first ancestor with any other type, or no parent, stops it.
    /// </summary>
    protected void ClearPlaceholderChildren(ObjectDictionary node)
    {
        PdfObject parent = node.Get(ResourceStrings.GetText(-924346623));
        if (parent != null)
        {
            node = (ObjectDictionary)parent;
            int type = node.GetInt(ResourceStrings.GetText(-924346605));
            if (type == 2 || type > 3 && type < 8 || type == 9)
            {
                node.Remove(ResourceStrings.GetText(-924346698));
                ClearPlaceholderChildren(node);
            }
        }
    }

    /// <summary>
    /// Reads the current font from the canvas, which RegisterNode sets. Subtypes 1, 3 and 42 map
    /// the index to a glyph name through the font's name array, and any other subtype always uses
    /// one fixed name.
    /// </summary>
    public static float GetFloatAttribute(RenderContext context, int index)
    {
        Canvas canvas = context.GetCanvas();
        ObjectDictionary font = canvas.GetFont();
        int subtype = font.GetInt(ResourceStrings.GetText(-924607320));
        PdfName glyphName;
        if (subtype == 1 || subtype == 3 || subtype == 42)
        {
            glyphName = font.GetArray(ResourceStrings.GetText(-924708729)).GetName(index);
        }
        else
        {
            glyphName = new PdfName(ResourceStrings.GetText(-924805114));
        }
        return GetFloatValue(font, glyphName);
    }

    /// <summary>
    /// A missing width dictionary yields 0. Otherwise the entry for the name is cast to
    /// NumericValue, so the name must be present with a numeric value.
    /// </summary>
    protected internal static float GetFloatValue(ObjectDictionary font, PdfName glyphName)
    {
        ObjectDictionary widths = font.GetDictionary(ResourceStrings.GetText(-924607334));
        if (widths == null)
        {
            return 0f;
        }
        PdfObject width = widths.Get(glyphName);
        return ((NumericValue)width).ToFloat();
    }

    /// <summary>
    /// Never returns normally. It always throws, with the concrete type name appended to the
    /// message.
    /// </summary>
    public override bool ThrowUnsupported(RenderContext context)
    {
        throw new Exception(ResourceStrings.GetText(-924347092) + GetType().ToString());
    }

    protected bool IsTextRun(RenderContext context)
    {
        return context.GetCanvas().GetCurrentOperator() is TextRunState;
    }

    /// <summary>
    /// Fills info from the node and stores it back on the node under a key, returning the same
    /// object. The function entry may be one dictionary or an array. In an array, non-dictionary
    /// items leave null slots, yet every slot still gets its own FunctionSampler. Indexes and the
    /// two names are set only when they have the expected types.
    /// </summary>
    protected internal PaintInfo FillPaintInfo(ObjectDictionary node, PaintInfo info)
    {
        string name = node.GetString(ResourceStrings.GetText(-924325906));
        info.SetName(name);
        PdfObject value = node.Get(ResourceStrings.GetText(-924351159));
        if (value != null && value.IsDictionary())
        {
            info.SetFunctions(new ObjectDictionary[] { value.AsDictionary() });
        }
        else
        {
            ArrayObject functions = (ArrayObject)value;
            info.SetFunctions(new ObjectDictionary[functions.Length]);
            for (int i = 0; i < functions.Length; i++)
            {
                PdfObject item = functions.Get(i);
                if (item != null && item.IsDictionary())
                {
                    info.GetFunctions()[i] = item.AsDictionary();
                }
            }
        }
        info.Samplers = new FunctionSampler[info.GetFunctions().Length];
        for (int i = 0; i < info.GetFunctions().Length; i++)
        {
            info.Samplers[i] = new FunctionSampler();
        }
        value = node.Get(ResourceStrings.GetText(-924708633));
        if (value != null && value is ArrayObject)
        {
            ArrayObject indexes = (ArrayObject)value;
            info.Indexes = new int[indexes.Length];
            for (int i = 0; i < indexes.Length; i++)
            {
                info.Indexes[i] = indexes.GetInt(i);
            }
        }
        value = node.Get(ResourceStrings.GetText(-924325891));
        if (value != null && value is TextString)
        {
            info.SourceName = ((TextString)value).GetValue();
        }
        value = node.Get(ResourceStrings.GetText(-924325658));
        if (value != null && value is TextString)
        {
            info.SetTargetName(((TextString)value).GetValue());
        }
        node.Set(ResourceStrings.GetText(-924346452), info);
        return info;
    }

    /// <summary>
    /// Replaces a font's program with a TrueType subset of the given glyph indexes and rebuilds its
    /// glyph and width dictionaries from that subset. It returns the same font object, mutated, or
    /// null when the handle has no font info.
    /// </summary>
    protected SimpleFontDictionary BuildTextRun(SimpleFontDictionary font, FontHandle handle, List<uint> glyphIndexes, IntArrayObject differences, ObjectDictionary charProcs, RenderContext context)
    {
        FontInfo fontInfo = handle.GetFontInfo();
        if (fontInfo == null)
        {
            return null;
        }
        PdfName notDefName = new PdfName(ResourceStrings.GetText(-924805114));
        GlyphEntry notDefEntry = (GlyphEntry)charProcs.Get(notDefName);
        string baseFont = font.GetString(ResourceStrings.GetText(-924708743));
        object[] parsedName = FontConversionHelper.ParseFontName(baseFont);
        string familyName = (string)parsedName[0];
        FontStyle style = (FontStyle)parsedName[1];
        // A subset name carries a six-character tag before '+', so any name without '+' at index 6
        // gets a tag added. The new base name is written back before the subset is named after it.
        if (familyName.IndexOf('+') != 6)
        {
            object[] tagged = FontConversionHelper.AddSubsetTag(familyName, baseFont);
            familyName = (string)tagged[0];
            baseFont = (string)tagged[1];
        }
        font.Set(ResourceStrings.GetText(-924708743), new PdfName(baseFont));
        fontInfo.GetFace();
        TrueTypeFont sourceFont = LoadFontFile(fontInfo, baseFont);
        TrueTypeFont subset = (TrueTypeFont)sourceFont.CreateSubset(sourceFont.GetGlyphMapping(), glyphIndexes);
        subset.SetFamilyName(familyName);
        subset.SetFontName(baseFont);
        // Each of the three name records is removed before it is added again, so the subset ends
        // with one value per record instead of two.
        subset.GetTables().GetNameTable().RemoveName(NameTable.NameId.FontFamily);
        subset.GetTables().GetNameTable().RemoveName(NameTable.NameId.UniqueIdentifier);
        subset.GetTables().GetNameTable().RemoveName(NameTable.NameId.Description);
        subset.GetTables().GetNameTable().AddName(NameTable.NameId.FontFamily, familyName);
        subset.GetTables().GetNameTable().AddName(NameTable.NameId.UniqueIdentifier, subset.GetFullName());
        subset.GetTables().GetNameTable().AddName(NameTable.NameId.Description, baseFont);
        MemoryStream stream = new MemoryStream();
        subset.Save(stream);
        byte[] fontData = stream.ToArray();
        // The descriptor must already exist. The subset bytes become its font file entry and the
        // subtype is set to 42, which the subtype-42 branch of ComputeTransformedNode later
        // copies.
        ObjectDictionary descriptor = font.GetDictionary(ResourceStrings.GetText(-924708857));
        descriptor.Set(ResourceStrings.GetText(-924349676), new ArrayObject(fontData, context.IsStrictMode()));
        font.Set(ResourceStrings.GetText(-924607320), 42);
        StreamSourceBase source = new ByteStreamSource(fontData);
        stream.Dispose();
        FontFaceReader reader = new FontFaceReader();
        IFontFace face = reader.ReadFace(source, subset.GetFullName());
        FontInfo subsetInfo = new FontInfo(fontInfo.GetFamilyName(), fontInfo.GetStyle(), face);
        // The face read back from the subset bytes is registered under the tagged base name, and a
        // new handle is built from it.
        FontFaceCache.Register(baseFont, face);
        FontHandle subsetHandle = new FontHandle(subsetInfo, true);
        // This is the same flip, identity check and style correction as in ConvertFontNode, so
        // converted and subset fonts end up oriented alike.
        Matrix handleMatrix = subsetHandle.GetMatrix();
        Matrix flip = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
        handleMatrix.Multiply(flip);
        subsetHandle = subsetHandle.Transform(handleMatrix);
        if (subsetHandle.GetMatrix().IsIdentity)
        {
            subsetHandle = subsetHandle.Transform(flip);
        }
        if (subsetHandle.GetFontInfo().GetStyle() != style)
        {
            subsetHandle = subsetHandle.Transform(style);
        }
        FontObject fontObject = new FontObject(subsetHandle);
        font.Set(new PdfName(ResourceStrings.GetText(-924349891)), fontObject);
        ObjectDictionary glyphs = new ObjectDictionary(font.IsStrictMode());
        font.Set(new PdfName(ResourceStrings.GetText(-924708622)), glyphs);
        ObjectDictionary widths = new ObjectDictionary(font.IsStrictMode());
        font.Set(new PdfName(ResourceStrings.GetText(-924607334)), widths);
        Glyph notDefGlyph = subsetHandle.GetFontInfo().GetFace().GetGlyphMap().GetGlyph('\uFFFF');
        glyphs.Set(notDefName.GetValue(), notDefEntry);
        widths.Set(notDefName.GetValue(), notDefGlyph.GetWidth());
        // Each index is turned into a name through differences and then into a code through
        // charProcs. A glyph whose lookup throws InvalidOperationException is skipped and gets
        // neither a glyph nor a width entry.
        for (int i = 0; i < glyphIndexes.Count; i++)
        {
            PdfName glyphName = differences.GetName((int)glyphIndexes[i]);
            uint code = FontConversionHelper.GetGlyphCode(charProcs, glyphName, null);
            try
            {
                Glyph glyph = subsetHandle.GetFontInfo().GetFace().GetGlyphMap().GetGlyph((char)code);
                GlyphEntry entry = new GlyphProcedure(glyph, subsetHandle, glyphName.GetValue(), glyph.GetOutline());
                glyphs.Set(glyphName, entry);
                widths.Set(glyphName.GetValue(), glyph.GetWidth());
            }
            catch (InvalidOperationException)
            {
            }
        }
        differences.Duplicate();
        font.Set(new PdfName(ResourceStrings.GetText(-924708729)), differences);
        return font;
    }

    /// <summary>
    /// Reads the whole font source into a byte array, from either a memory-backed or a file-backed
    /// source, and reloads it as TrueType. The using blocks dispose the source's stream. Any other
    /// source type leaves data null.
    /// </summary>
    protected static TrueTypeFont LoadFontFile(FontInfo fontInfo, string fontName)
    {
        byte[] data = null;
        if (fontInfo.GetFace().GetSource() is ByteStreamSource)
        {
            using (MemoryStream stream = fontInfo.GetFace().GetSource().GetStream() as MemoryStream)
            {
                data = stream.ToArray();
            }
        }
        else if (fontInfo.GetFace().GetSource() is FileStreamSource)
        {
            using (FileStream stream = fontInfo.GetFace().GetSource().GetStream() as FileStream)
            {
                data = new byte[stream.Length];
                stream.Seek(0L, SeekOrigin.Begin);
                stream.Read(data, 0, data.Length);
            }
        }
        ContentRef reference = new ContentRef(fontName, FontFormat.TTF, ResourceStrings.GetText(-924842858), new ByteDataSource(data));
        return (TrueTypeFont)FontLoader.Load(reference);
    }

    /// <summary>
    /// Returns the positions whose name differs from the same resource string used for the name in
    /// BuildTextRun. For example, [x, that name, y] gives [0, 2]. Every element must be a PdfName
    /// or the cast throws.
    /// </summary>
    protected List<uint> CollectGlyphIndexes(IntArrayObject differences)
    {
        List<uint> indexes = new List<uint>();
        for (int i = 0; i < differences.GetCount(); i++)
        {
            if (!((PdfName)differences.Get(i)).GetValue().Equals(ResourceStrings.GetText(-924805114)))
            {
                indexes.Add((uint)i);
            }
        }
        return indexes;
    }

    protected IntArrayObject CreateEmptyResult(List<int> values)
    {
        return null;
    }
}
