/*
 * Resolves, derives and embeds font dictionaries for an evaluation stack. ResolveFont finds a font
 * by name through overrides, session fonts and missing fonts before it builds a new FontMap.
 * BuildGlyph turns a font entry plus a six-element matrix into a scaled FontMap, and it calls
 * ApplyFontStyle first when the glyph dictionary outgrows the loaded glyph table. ApplyFontStyle
 * and EmbedSubsetFont rebuild the font reference, descriptor and width data from font bytes. Every
 * derived FontMap gets its identity hash only after its other entries are set. Static state is a
 * per-thread array of action instances, a FontManager instance and a counter that each completed
 * ApplyFontStyle call increments.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Threading;

[Serializable]
internal class FontEmbedder : ActionBase2
{
    protected int Flags;
    protected int SentinelHigh = 32766;
    protected int Index;
    protected int SentinelLow = 32764;
    protected int Depth;
    protected int SentinelMid = 32765;
    protected int Mode;
    protected internal TextSpan Outline;
    protected internal TextRunBuilder2 Resources;
    /// <summary>
    /// Counts ApplyFontStyle calls that reach their end, across all threads; Interlocked keeps
    /// concurrent increments from being lost.
    /// </summary>
    private static int styledFontCount;

    public FontEmbedder()
    {
    }

    /// <summary>
    /// Each thread builds its own array of fresh action instances on its first access to Value, so
    /// instances are not shared between threads, while repeated calls on one thread get the same
    /// array.
    /// </summary>
    private static ThreadLocal<ActionBase2[]> knownTypes =
        new ThreadLocal<ActionBase2[]>(delegate ()
        {
            return new ActionBase2[]
{
new ResourceOperator2(),
new Type3FontFactory(),
new LowSurrogate(),
new ObjectReferenceSerializer2(),
new TextBlock(),
new ParameterTypeCommand(),
new HatchPattern(),
new ClipRegion3(),
new ValueWriter2(),
new GlyphCache2(),
new TextSegment4(),
new PathStepCommand(),
new TextPositionOperation(),
new TextRun6(),
new GlyphPath(),
new PointSequenceFill(),
new GlyphOffsetAction(),
new GraphicElement2(),
new TransformStack(),
new ClipPath(),
new GradientBrushAction(),
new SignatureValidatorHandler(),
new GlyphSubstitution(),
new ConfigurableTypeCommand(),
new FloatValueApplier(),
new VectorSource(),
new PaletteEntry4(),
new SetupStep(),
new FontHinter(),
new ScriptRunner(),
new LocaleTag(),
new CharacterRange(),
new BoundingBox2(),
new ArrayStateSurrogate(),
new ArrayStoreCommand(),
new FrameArrayInitializer(),
new GlyphIndexMap(),
new StoreValueOperation(),
new WidthTable(),
new SelectionBinder(),
new DescentTable(),
new TransformOperator(),
new PatternImageFactory(),
new RangeBinder(),
new SerializableTypeFilter()
};
        });

    public static FontManager Serializer = new FontManager();

    /// <summary>
    /// Returns the calling thread's cached array itself, so changes to its elements are seen by
    /// later calls on the same thread.
    /// </summary>
    public override ActionBase2[] GetKnownTypes()
    {
        return knownTypes.Value;
    }

    /// <summary>
    /// Lookup order: a parent node found in the stack's overrides wins and is returned as a
    /// snapshot copy; otherwise the session's font table is tried, then its missing-font table.
    /// Only when all of these give null is a new FontMap built from the platform font found by
    /// name, with a normalized resource name, null array and dictionaries, and type -1. Because
    /// that last step always constructs an object, the method never returns null.
    /// </summary>
    public static ConfigSection ResolveFont(EvalStack stack, NamedKey fontName)
    {
        ConfigSection g_Text_X = null;
        ConfigSection parent = FontPatcher.FindParentNode(fontName, null, stack.GetOverrides());
        if (parent != null)
        {
            g_Text_X = (ConfigSection)parent.SnapshotTree(false, false);
        }
        else
        {
            g_Text_X = (ConfigSection)stack.GetSessionState().GetFonts().GetEntry(fontName);
        }

        if (g_Text_X == null)
        {
            g_Text_X = (ConfigSection)stack.GetSessionState().GetMissingFonts().GetEntry(fontName);
        }

        if (g_Text_X == null)
        {
            string name = fontName.Name();
            string resourceName = FontPatcher.NormalizeFamilyName(name);
            g_Text_X = new FontMap(FontManager.GetInstance().FindFont(name), resourceName, (ArrayNode)null, (ConfigSection)null, (ConfigSection)null, (string)null, -1, stack.IsBusy());
        }

        return g_Text_X;
    }

    protected internal virtual void SetDefaultLink(ConfigSection baseState, DocumentItem button_name, ConfigSection buttonDictionary)
    {
        buttonDictionary.GetEntryByName(StringTable5.Lookup(-845041660));
        // The hash is computed from the dictionary as it stands, including any identity entry
        // already stored under the same key, and the new identity then overwrites that entry.
        FontIdentity fontIdentity = new FontIdentity(FontPatcher.ComputeFontHash(buttonDictionary));
        buttonDictionary.SetEntryByName(StringTable5.Lookup(-845041660), fontIdentity);
        buttonDictionary.SetState(2);

        // A failure to store the dictionary in baseState is swallowed; the identity and state set
        // above stay on buttonDictionary either way.
        try
        {
            baseState.SetEntry(button_name, buttonDictionary);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// ftxType must hold at least six elements in Matrix element order (m11, m12, m21, m22, dx,
    /// dy). Without a font reference entry, the font's own matrix is combined with ftxType and a
    /// deep copy carrying the result is returned, leaving fontEntry untouched. Otherwise a new
    /// FontMap is built around a transformed copy of the referenced font, and fontEntry itself may
    /// be modified when a parent font is found or the glyphs are rebuilt.
    /// </summary>
    protected internal virtual ConfigSection BuildGlyph(ConfigSection fontEntry, float[] ftxType,
                                                        EvalStack stack)
    {
        stack.GetGraphicsState();

        FontReference2 pageForTransformation = (FontReference2)fontEntry.GetEntryByName(StringTable5.Lookup(-845041637));
        if (pageForTransformation == null)
        {
            float[] vs = fontEntry.GetArray(StringTable5.Lookup(-844877527)).ToFloatArray();
            Matrix matrix2D = new Matrix(vs[0], vs[1], vs[2], vs[3], vs[4], vs[5]);
            // System.Drawing's Multiply defaults to prepend order, so the result is ftxType times
            // the font matrix; a font matrix of [0.001,0,0,0.001,0,0] with ftxType [12,0,0,12,0,0]
            // gives [0.012,0,0,0.012,0,0].
            matrix2D.Multiply(new Matrix(ftxType[0], ftxType[1], ftxType[2], ftxType[3],
                ftxType[4], ftxType[5]));
            vs = matrix2D.Elements;
            ConfigSection copy = (ConfigSection)fontEntry.DeepCopy();
            copy.SetEntryByName(StringTable5.Lookup(-844877527), new ArrayNode(vs, stack.IsBusy()));
            return copy;
        }

        // On this path the subtype entry must be present, because ToString is called on it before
        // its type is checked; the name comes from a NamedKey or TextSegment6 value, with ToString
        // as the fallback.
        DocumentItem subtype = fontEntry.GetEntryByName(StringTable5.Lookup(-844877483));
        string resourceName = subtype.ToString();
        if (subtype is NamedKey)
        {
            resourceName = ((NamedKey)subtype).Name();
        }
        else if (subtype is TextSegment6)
        {
            resourceName = ((TextSegment6)subtype).GetString();
        }

        DocumentItem glyphEntry = fontEntry.GetEntryByName(StringTable5.Lookup(-844877348));
        ConfigSection glyphDict = null;
        ConfigSection parentFont = FontPatcher.FindParentNode(subtype, fontEntry, stack.GetOverrides());
        // Identity by default; it is written into the result's matrix entry only for type 42 when
        // a parent font was found.
        ValueList3 transformationMatrix = new ValueList3(new double[]
        {
            1.0,
            0.0,
            0.0,
            1.0,
            0.0,
            0.0
        }, false);
        // A parent font overwrites the array and glyph node on fontEntry itself, cloning the array
        // and snapshotting the node. It keeps only the signs of the parent matrix's diagonal, so
        // [0.001,0,0,-0.001,0,0] becomes [1,0,0,-1,0,0].
        if (parentFont != null)
        {
            fontEntry.GetEntries()[new NamedKey(StringTable5.Lookup(-844877449))] =
                (ValueList3)parentFont.GetArray(StringTable5.Lookup(-844877449)).Clone();
            fontEntry.GetEntries()[new NamedKey(StringTable5.Lookup(-844877348))] =
                parentFont.GetNode(StringTable5.Lookup(-844877348)).SnapshotTree(false, false);
            ValueList3 g_Integer_ = parentFont.GetArray(StringTable5.Lookup(-844877527));
            transformationMatrix = new ValueList3(new double[]
            {
                Math.Sign(g_Integer_.GetDouble(0)),
                0.0,
                0.0,
                Math.Sign(g_Integer_.GetDouble(3)),
                0.0,
                0.0
            }, g_Integer_.IsDirty());
        }
        else if (pageForTransformation != null && glyphEntry != null &&
                 fontEntry.GetArray(StringTable5.Lookup(-845041411)) != null)
        {
            glyphDict = (ConfigSection)glyphEntry;
            // When the glyph dictionary holds more entries than the referenced font's glyph table,
            // the glyphs are rebuilt from the font bytes. ApplyFontStyle replaces the font
            // reference entry, so it must be read again before it is used below.
            if (glyphDict.NodeCount() > pageForTransformation.GetFont().GetDescriptor()
                .Font().GetGlyphTable().GetCount())
            {
                ApplyFontStyle((FontMap)fontEntry, stack);
                pageForTransformation = (FontReference2)fontEntry.GetEntryByName(StringTable5.Lookup(-845041637));
                // A marked entry is unmarked and given the resolved subtype name as its
                // description, and this happens only after a rebuild.
                if (fontEntry.IsMarked())
                {
                    fontEntry.SetMarked(false);
                    fontEntry.SetDescription(resourceName);
                }
            }
        }

        string g_String = fontEntry.GetText(StringTable5.Lookup(-845041624));
        TransformedFont g_GlyphCollection = pageForTransformation.GetFont();
        float scale_y = ftxType[3];
        float scale_x = ftxType[0];
        float offset_x = ftxType[2];
        // The referenced font's own transform adjusts the scales: its element 0 multiplies scale_x
        // and its negated element 3 multiplies scale_y. A transform [1,0,0,-1,0,0] with ftxType
        // [12,0,0,12,0,0] leaves both scales at 12.
        if (g_GlyphCollection.GetTransform() != null)
        {
            scale_y *= -g_GlyphCollection.GetTransform().Elements[3];
            scale_x *= g_GlyphCollection.GetTransform().Elements[0];
        }

        Matrix matrix = null;
        // When ftxType[3] is zero the elements are laid out in a different order, with ftxType[1]
        // first. In both layouts the translation parts are zero, and offset_x, taken from
        // ftxType[2], sits in the m21 slot in the first layout and the m22 slot in the second.
        if (ftxType[3] != 0.0f)
        {
            matrix = new Matrix(scale_x, ftxType[1], offset_x, scale_y, 0.0f, 0.0f);
        }
        else
        {
            matrix = new Matrix(ftxType[1], scale_x, scale_y, offset_x, 0.0f, 0.0f);
        }

        g_GlyphCollection = g_GlyphCollection.WithTransform(matrix);
        float[] locadd;

        // locadd is ftxType divided by its element 3, or by element 1 when element 3 is zero, with
        // the translation dropped: [12,0,0,12,5,5] gives [1,0,0,1,0,0]. Float division does not
        // throw, so when both elements are zero the values become NaN or infinite.
        if (ftxType[3] != 0.0f)
        {
            locadd = new float[]
            {
                ftxType[0] / ftxType[3],
                ftxType[1] / ftxType[3],
                ftxType[2] / ftxType[3],
                1.0f, 0.0f, 0.0f
            };
        }
        else
        {
            locadd = new float[]
            {
                ftxType[0] / ftxType[1],
                ftxType[1] / ftxType[1],
                ftxType[2] / ftxType[1],
                ftxType[3] / ftxType[1], 0.0f, 0.0f
            };
        }

        // When the font entry already has this array, it is combined into locadd. With prepend
        // order the product is the existing array times locadd, and the six elements of that
        // product replace locadd.
        if (fontEntry.GetArray(StringTable5.Lookup(-845041468)) != null)
        {
            float[] elementts = fontEntry.GetArray(StringTable5.Lookup(-845041468)).ToFloatArray();
            Matrix normalizationMatrix = new Matrix(elementts[0], elementts[1], elementts[2],
                elementts[3], elementts[4], elementts[5]);

            matrix = new Matrix(
                locadd[0], locadd[1], locadd[2],
                locadd[3], locadd[4], locadd[5]);
            matrix.Multiply(normalizationMatrix);
            locadd = new float[] { matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.Elements[4], matrix.Elements[5] };
        }

        // The glyph node is read again because the parent-font branch or the rebuild above may
        // have replaced it; the width node is only picked up together with a glyph node.
        glyphEntry = fontEntry.GetEntryByName(StringTable5.Lookup(-844877348));
        ConfigSection widths = null;
        if (glyphEntry != null)
        {
            glyphDict = (ConfigSection)glyphEntry;
            widths = fontEntry.GetNode(StringTable5.Lookup(-844778564));
        }

        // type stays -1 when the entry has no value under this key.
        int type = -1;
        if (fontEntry.GetEntryByName(StringTable5.Lookup(-844776370)) != null)
        {
            type = fontEntry.GetInt(StringTable5.Lookup(-844776370));
        }

        FontMap fontMap = new FontMap(g_GlyphCollection, g_String,
            (ArrayNode)fontEntry.GetArray(StringTable5.Lookup(-844877449)), glyphDict,
            widths, resourceName, type,
            stack.IsBusy());
        // The normalized matrix from above and one entry copied unchanged from the source are set
        // on the new map before scaling.
        fontMap.SetEntryByName(StringTable5.Lookup(-845041468),
            new ArrayNode(locadd, stack.IsBusy()));
        fontMap.SetEntryByName(StringTable5.Lookup(-844877500),
            fontEntry.GetEntryByName(StringTable5.Lookup(-844877500)));
        // Takes whichever value the matrix above placed in its m22 slot, scale_y or offset_x. It
        // becomes element 3 of the scale passed to ScaleFontMetrics and also drives the size entry
        // below.
        float size_scale = ftxType[3] != 0.0f ? scale_y : offset_x;
        ScaleFontMetrics(fontMap, new float[]
        {
            scale_x,
            0.0f,
            0.0f,
            size_scale,
            0.0f,
            0.0f
        }, stack.IsBusy());
        type = fontEntry.GetInt(StringTable5.Lookup(-844776370));
        // Types 1 and 42 copy the referenced entries except the excluded names. Type 42 also
        // carries over the sign matrix from a parent font, plus the descriptor's array and two of
        // its entries.
        if (type == 1 || type == 42)
        {
            FontPatcher.CopyReferencedEntries(fontEntry, fontMap, FontPatcher.ExcludedGlyphNames);
            if (type == 42)
            {
                if (parentFont != null)
                {
                    fontMap.GetEntries()[new NamedKey(StringTable5.Lookup(-844877527))] =
                        transformationMatrix;
                }

                // Both descriptor nodes must be present for type 42, because their members are
                // read and written without a null check; each of the three values is copied only
                // when the source has it.
                ConfigSection sourceDescriptor = fontEntry.GetNode(StringTable5.Lookup(-844877577));
                ConfigSection targetDescriptor = fontMap.GetNode(StringTable5.Lookup(-844877577));
                ValueList3 g_Number = (ValueList3)sourceDescriptor.GetArray(StringTable5.Lookup(-845041211));
                if (g_Number != null)
                {
                    targetDescriptor.SetEntryByName(StringTable5.Lookup(-845041211), g_Number);
                }

                DocumentItem firstEntry = sourceDescriptor.GetEntryByName(StringTable5.Lookup(-845037692));
                if (firstEntry != null)
                {
                    targetDescriptor.SetEntryByName(StringTable5.Lookup(-845037692), firstEntry);
                }

                DocumentItem secondEntry = sourceDescriptor.GetEntryByName(StringTable5.Lookup(-845037655));
                if (secondEntry != null)
                {
                    targetDescriptor.SetEntryByName(StringTable5.Lookup(-845037655), secondEntry);
                }
            }

            // size' = size_scale × size / 1000, so a size of 500 at size_scale 12 gives 6. A size of 0
            // makes 1000/0 infinite, and the result is 0.
            DocumentItem sizeEntry = fontEntry.GetEntryByName(StringTable5.Lookup(-844877320));
            if (sizeEntry != null)
            {
                double g_Real_2 = ((DoubleValue)sizeEntry).GetValue();
                g_Real_2 = size_scale / (1000.0 / g_Real_2);
                fontMap.SetDouble(StringTable5.Lookup(-844877320), g_Real_2);
            }
        }

        // The hash is taken from fontMap after all its entries are set, so it must stay after
        // every edit above.
        fontMap.SetEntryByName(StringTable5.Lookup(-845041660),
            new FontIdentity(FontPatcher.ComputeFontHash(fontMap)));
        ConfigSection result = fontMap;
        return result;
    }

    /// <summary>
    /// Rebuilds the font reference of textXta from its glyph data bytes and its spec string. The
    /// descriptor node is replaced by an empty one that keeps only two entries from the old one.
    /// The width node is replaced by an empty dictionary that is passed to the run builders. A
    /// metrics child under the metrics node selects CreateGlyphRun over CreateFontRun and also
    /// forces the rebuilt descriptor, created if needed, to be hidden.
    /// </summary>
    public static void ApplyFontStyle(FontMap textXta, EvalStack inputDocument)
    {
        byte[] g_GlyphCollectionPerFont = FontPatcher.ReadGlyphData(textXta);
        string text = textXta.GetText(StringTable5.Lookup(-844877483));
        object[] array = FontPatcher.ParseFontSpec(text);
        string text2 = (string) array[0];
        FontStyle textFontStyle = (FontStyle) array[1];
        string itemKey = (string) array[2];
        ConfigSection edition = textXta.GetNode(StringTable5.Lookup(-844877348));
        ValueList3 subType = textXta.GetArray(StringTable5.Lookup(-844877449));
        DocumentItem specialCaseDescriptorId = textXta.GetEntryByName(StringTable5.Lookup(-845041637));
        // The old descriptor is read before the new empty one replaces it, so that its two entries
        // can still be copied across.
        ConfigSection oldDescriptor = textXta.GetNode(StringTable5.Lookup(-844877577));
        ConfigSection g_Operator = new ConfigSection(inputDocument.IsBusy());
        textXta.SetEntryByName(StringTable5.Lookup(-844877577), g_Operator);
        if (oldDescriptor != null)
        {
            DocumentItem firstEntry = oldDescriptor.GetEntryByName(StringTable5.Lookup(-845037692));
            if (firstEntry != null)
            {
                g_Operator.SetEntryByName(StringTable5.Lookup(-845037692), firstEntry);
            }

            DocumentItem secondEntry = oldDescriptor.GetEntryByName(StringTable5.Lookup(-845037655));
            if (secondEntry != null)
            {
                g_Operator.SetEntryByName(StringTable5.Lookup(-845037655), secondEntry);
            }
        }

        // metricsChild stays null when either the metrics node or its child is missing, and that
        // selects the font-run path below.
        ConfigSection metrics = textXta.GetNode(StringTable5.Lookup(-845041654));
        ConfigSection metricsChild = null;
        if (metrics != null)
        {
            metricsChild = metrics.GetNode(StringTable5.Lookup(-845041276));
        }

        object[] array2 = FontPatcher.GetFontIdentity(subType);
        IValueFormatter g_TypeFace = (IValueFormatter) array2[0];
        string key2 = (string) array2[1];
        FlaggedNode fontDescriptor = null;
        fontDescriptor = FontPatcher.RebuildFont(subType, edition, inputDocument.IsBusy());
        if (metricsChild != null)
        {
            if (fontDescriptor == null)
            {
                fontDescriptor = new FlaggedNode(textXta.IsDirty());
            }
            fontDescriptor.SetIsHidden(true);
        }

        // The descriptor is stored even when RebuildFont returned null and no metrics child forced
        // one to be created.
        textXta.SetEntryByName(StringTable5.Lookup(-845041425), fontDescriptor);
        ConfigSection specialCaseDifferences = new ConfigSection(inputDocument.IsBusy());
        textXta.SetEntryByName(StringTable5.Lookup(-844778564), specialCaseDifferences);
        FontFile2 g_FontFile_ = null;
        // If the bytes do not parse as TTF the exception is swallowed, and a null font file is
        // passed on to the run builders.
        try
        {
            g_FontFile_ = (FontFile2)ElementBase5.Create(FontFormat2.TTF, g_GlyphCollectionPerFont);
        }
        catch (Exception)
        {
        }

        FontReference2 g_PageForTransformation = null;
        if (metricsChild != null)
        {
            g_PageForTransformation = FontPatcher.CreateGlyphRun(textXta, inputDocument, subType, edition, g_Operator,
                specialCaseDifferences, metricsChild, g_TypeFace, key2, specialCaseDescriptorId,
                fontDescriptor, g_FontFile_, text, text2, itemKey, textFontStyle);
        }
        else
        {
            g_PageForTransformation = FontPatcher.CreateFontRun(textXta, inputDocument, subType, edition,
                g_Operator, specialCaseDifferences, g_TypeFace, key2,
                specialCaseDescriptorId, fontDescriptor, g_FontFile_, text, text2, itemKey,
                textFontStyle);
        }

        TransformedFont glyphs = g_PageForTransformation.GetFont();
        // With no earlier font reference, a vertical flip is prepended to the font's transform. If
        // that product is identity, because the transform was itself a flip, the flip alone is
        // used instead. So both an identity transform and [1,0,0,-1,0,0] end as [1,0,0,-1,0,0].
        // The style parsed from the spec is then enforced.
        if (specialCaseDescriptorId == null)
        {
            Matrix matrix2D = glyphs.GetTransform();
            Matrix matrix2D2 = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
            matrix2D.Multiply(matrix2D2);
            glyphs = glyphs.WithTransform(matrix2D);
            if (glyphs.GetTransform().IsIdentity)
            {
                glyphs = glyphs.WithTransform(matrix2D2);
            }

            if (glyphs.GetDescriptor().Style() != textFontStyle)
            {
                glyphs = glyphs.WithStyle(textFontStyle);
            }

            g_PageForTransformation.SetFont(glyphs);
        }
        else
        {
            // With an earlier font reference, that reference's transform is applied to the new
            // glyphs as it is, and the style is not adjusted.
            Matrix matrix = ((FontReference2) specialCaseDescriptorId).GetFont()
                .GetTransform();
            glyphs = glyphs.WithTransform(matrix);
            g_PageForTransformation.SetFont(glyphs);
        }

        // Reached only when every step above completes without throwing.
        Interlocked.Increment(ref styledFontCount);
    }

    /// <summary>
    /// When the dictionary has this entry, the entry is replaced by a new section holding two fixed
    /// values. The first value is divided by familyName[3] and the second by its absolute value, so
    /// with familyName[3] = -12 they become about 0.0167 and 0.00625, and a zero makes them
    /// infinite. Otherwise a dictionary of type 0 recurses into each child of its array entry with
    /// the same scale, and any other dictionary is left as it is.
    /// </summary>
    private void ScaleFontMetrics(ConfigSection g_Dictionary, float[] familyName, bool isBusy)
    {
        if (g_Dictionary.GetEntryByName(StringTable5.Lookup(-845041654)) != null)
        {
            ConfigSection metrics = new ConfigSection(isBusy);
            g_Dictionary.SetEntryByName(StringTable5.Lookup(-845041654), metrics);
            metrics.SetEntryByName(StringTable5.Lookup(-844877202),
                new DoubleValue(-0.20000000298023224));
            metrics.SetEntryByName(StringTable5.Lookup(-844877306),
                new DoubleValue(0.07500000298023224));
            if (metrics.GetEntryByName(StringTable5.Lookup(-844877202)) != null)
            {
                double g_Integer =
                    metrics.GetDouble(StringTable5.Lookup(-844877202));
                g_Integer /= familyName[3];
                metrics.SetEntryByName(
                    StringTable5.Lookup(-844877202), new DoubleValue(g_Integer));
            }

            if (metrics.GetEntryByName(StringTable5.Lookup(-844877306)) != null)
            {
                double g_Integer2 =
                    metrics.GetDouble(StringTable5.Lookup(-844877306));
                g_Integer2 /= Math.Abs(familyName[3]);
                metrics.SetEntryByName(StringTable5.Lookup(-844877306),
                    new DoubleValue(g_Integer2));
                return;
            }
        }
        else if (g_Dictionary.GetInt(StringTable5.Lookup(-844776370)) == 0)
        {
            ArrayNode g_Ogg =
                (ArrayNode)g_Dictionary.GetEntryByName(StringTable5.Lookup(-845032141));
            for (int i = 0; i < g_Ogg.Size(); i++)
            {
                ConfigSection child = g_Ogg.GetTarget(i);
                ScaleFontMetrics(child, familyName, isBusy);
            }
        }
    }

    /// <summary>
    /// The base node may be a shared parent found by ResolveBaseNode. It receives a new empty
    /// section under this key and becomes the current graphics-state font.
    /// </summary>
    protected internal virtual void AddGlyphChild(EvalStack stack, ConfigSection cs)
    {
        int type = cs.GetInt(StringTable5.Lookup(-844776370));
        DocumentItem g_Operator_ = cs.GetEntryByName(StringTable5.Lookup(-845041637));
        ConfigSection g_Dictionary = ResolveBaseNode(type, cs, g_Operator_, stack);
        g_Dictionary.SetEntryByName(StringTable5.Lookup(-845036422),
            new ConfigSection(stack.IsBusy()));
        stack.GetGraphicsState().SetFont(g_Dictionary);
    }

    /// <summary>
    /// Only types 1, 3 and 32 without a font reference look for a parent, first in the stack's
    /// bindings and then in its overrides, and the first one found is returned. Every other case
    /// returns g_Dictionary unchanged.
    /// </summary>
    protected ConfigSection ResolveBaseNode(int type, ConfigSection g_Dictionary, DocumentItem g_Operator, EvalStack stack)
    {
        switch (type)
        {
            case 1:
            case 3:
            case 32:
            {
                if (g_Operator == null)
                {
                    DocumentItem subtype = g_Dictionary.GetEntryByName(StringTable5.Lookup(-844877483));
                    ConfigSection parent = FontPatcher.FindParentNode(subtype, g_Dictionary, stack.GetBindings());
                    if (parent != null)
                    {
                        return parent;
                    }

                    parent = FontPatcher.FindParentNode(subtype, g_Dictionary, stack.GetOverrides());
                    if (parent != null)
                    {
                        return parent;
                    }
                }

                break;
            }
        }

        return g_Dictionary;
    }

    /// <summary>
    /// Follows the reference chain. Each referenced dictionary whose value is 2, 4, 5, 6, 7 or 9
    /// loses the named entry, and the walk continues from it. The walk stops at a missing reference
    /// or at any other value, such as 3 or 8, and leaves that dictionary untouched.
    /// </summary>
    protected void CollapseGroups(ConfigSection dict)
    {
        DocumentItem g_Reference = dict.GetEntryByName(StringTable5.Lookup(-845032172));
        if (g_Reference == null)
        {
            return;
        }

        dict = (ConfigSection)g_Reference;
        int num = dict.GetInt(StringTable5.Lookup(-845032158));
        if (num == 2 || (num > 3 && num < 8) || num == 9)
        {
            dict.RemoveEntryByName(StringTable5.Lookup(-845032113));
            CollapseGroups(dict);
        }
    }

    /// <summary>
    /// Uses the current graphics-state font. Types 1, 3 and 42 map the index through the array
    /// entry to a glyph name; every other type uses one fixed name whatever the index. The width is
    /// 0 when there is no width node or no entry for that name.
    /// </summary>
    public static float GetGlyphWidth(EvalStack standard, int index)
    {
        ConfigSection font = standard.GetGraphicsState().GetFont();
        int type = font.GetInt(StringTable5.Lookup(-844776370));
        NamedKey code;
        if (type == 1 || type == 3 || type == 42)
        {
            code = font.GetArray(StringTable5.Lookup(-844877449)).GetString(index);
        }
        else
        {
            code = new NamedKey(StringTable5.Lookup(-844715107));
        }

        return GetNodeWidth(font, code);
    }

    protected internal static float GetNodeWidth(ConfigSection fd, NamedKey g_Key)
    {
        ConfigSection widths = fd.GetNode(StringTable5.Lookup(-844778564));
        if (widths == null)
        {
            return 0f;
        }

        ActionTypeBase width =
            (ActionTypeBase)widths.GetEntry(g_Key);
        if (width == null)
        {
            return 0f;
        }

        return width.GetWidth();
    }

    /// <summary>
    /// Always throws, and the message ends with the runtime type, so a subclass reports its own
    /// type.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack cps)
    {
        throw new Exception(StringTable5.Lookup(-845034711) + GetType());
    }
    /// <summary>
    /// True only when the graphics state's device is a ReportGraphicsContext, subclasses included.
    /// </summary>
    protected bool IsFontObject(EvalStack cps)
    {
        EvalStack standard = cps;
        return standard.GetGraphicsState().GetDevice() is
            ReportGraphicsContext;
    }
    /// <summary>
    /// A hidden entry gives one child; otherwise the entry must be an array, and only its hidden
    /// items fill their slots, leaving the rest null. subNodes gets one fresh GlyphInfo3 per slot,
    /// whether that slot is null or not. indexes, level and order are set only when their entries
    /// have the expected type, so otherwise the values already on group remain. The group is
    /// finally stored back on node.
    /// </summary>
    protected internal NamedTargetGroup FillMetadata(ConfigSection node, NamedTargetGroup group)
    {
        ArrayNode g_Ogg;
        string name = node.GetText(StringTable5.Lookup(-845029341));
        group.SetName(name);

        DocumentItem entry = node.GetEntryByName(StringTable5.Lookup(-845038644));
        if (entry != null && entry.IsHidden())
        {
            group.SetChildren(new ConfigSection[]
            {
                entry.GetDetails()
            });
        }
        else
        {
            g_Ogg = (ArrayNode)((object)entry);
            group.SetChildren(new ConfigSection[g_Ogg.Length]);
            for (int i = 0; i < g_Ogg.Length; i++)
            {
                DocumentItem item = g_Ogg.GetItem(i);
                if (item != null)
                {
                    if (item.IsHidden())
                    {
                        group.GetChildren()[i] = item.GetDetails();
                    }
                }
            }
        }

        group.subNodes = new GlyphInfo3[group.GetChildren().Length];
        for (int j = 0; j < group.GetChildren().Length; j++)
        {
            group.subNodes[j] = new GlyphInfo3();
        }

        entry = node.GetEntryByName(StringTable5.Lookup(-844877353));
        if (entry != null && entry is ArrayNode)
        {
            ArrayNode g_Ogg2 = (ArrayNode)entry;
            group.indexes = new int[g_Ogg2.Length];
            for (int k = 0; k < g_Ogg2.Length; k++)
            {
                group.indexes[k] = g_Ogg2.GetInt(k);
            }
        }

        entry = node.GetEntryByName(StringTable5.Lookup(-845029324));
        if (entry != null && entry is IntegerValue)
        {
            group.level = ((IntegerValue)entry).GetInt();
        }

        entry = node.GetEntryByName(StringTable5.Lookup(-845031553));
        if (entry != null && entry is IntegerValue)
        {
            group.SetOrder(((IntegerValue)entry).GetInt());
        }

        node.SetEntryByName(StringTable5.Lookup(-845032023), group);
        return group;
    }

    /// <summary>
    /// Returns null when the font has no descriptor. Otherwise it builds a subset of the font that
    /// holds the codes in text, rewrites three name table records, stores the saved bytes on the
    /// descriptor node and sets the type to 42. It also replaces the font reference, glyph node,
    /// width node and array entry on textXta, which is then returned.
    /// </summary>
    protected FontMap EmbedSubsetFont(FontMap textXta, TransformedFont glyphCollection, List<uint> text, ValueList3 subType, ConfigSection edition,
        EvalStack inputDocument)
    {
        StyledFont glyph = glyphCollection.GetDescriptor();
        if (glyph == null)
        {
            return null;
        }

        NamedKey g_Name = new NamedKey(StringTable5.Lookup(-844715107));
        TextSpan oiFlateInline =
            (TextSpan)edition.GetEntry(g_Name);
        string text2 = textXta.GetText(StringTable5.Lookup(-844877483));
        object[] array = FontPatcher.ParseFontSpec(text2);
        string text3 = (string) array[0];
        FontStyle textFontStyle = (FontStyle) array[1];
        _ = (string) array[2];
        // A name whose '+' is at index 6, such as ABCDEF+Name, is kept. Any other name, including
        // one with no '+', is rebuilt by BuildPrefixedNames, and the new resource name replaces
        // the subtype entry.
        if (text3.IndexOf('+') != 6)
        {
            object[] array2 = FontPatcher.BuildPrefixedNames(text3, text2);
            string key = (string) array2[0];
            string text4 = (string) array2[1];
            text3 = key;
            text2 = text4;
        }

        textXta.SetEntryByName(StringTable5.Lookup(-844877483), new NamedKey(text2));
        glyph.Font();
        FontFile2 g_FontFile_ = FontPatcher.LoadFont(glyph, text2);
        FontFile2 g_FontFile_2 = (FontFile2)g_FontFile_.CreateCopy(g_FontFile_.GetKind(),
            (ICollection<uint>)text);
        g_FontFile_2.SetTitle(text3);
        g_FontFile_2.SetDescription(text2);
        g_FontFile_2.GetTables().GetNameTable().Remove(NameTable5.NameId.FontFamily);
        g_FontFile_2.GetTables().GetNameTable().Remove(NameTable5.NameId.UniqueFontId);
        g_FontFile_2.GetTables().GetNameTable().Remove(NameTable5.NameId.Description);
        g_FontFile_2.GetTables().GetNameTable().Add(NameTable5.NameId.FontFamily, text3);
        g_FontFile_2.GetTables().GetNameTable().Add(NameTable5.NameId.UniqueFontId, g_FontFile_2.GetDescription());
        g_FontFile_2.GetTables().GetNameTable().Add(NameTable5.NameId.Description, text2);
        MemoryStream g_ByteArrayOutputStream = new MemoryStream();
        // ToArray copies the stream contents, so disposing the stream below leaves array3 intact.
        // The same bytes are stored on the descriptor and parsed back into the font data that is
        // cached.
        g_FontFile_2.Save(g_ByteArrayOutputStream);
        byte[] array3 = g_ByteArrayOutputStream.ToArray();
        textXta.GetNode(StringTable5.Lookup(-844877577)).SetEntryByName(StringTable5.Lookup(-845041211), new ArrayNode(array3, inputDocument.IsBusy()));
        textXta.SetInt(StringTable5.Lookup(-844776370), 42);
        StreamSource g_Stream = new ByteArraySource(array3);
        g_ByteArrayOutputStream.Dispose();
        FontParser g_OggTrueTypeFont = new FontParser();
        FontData2 tableDirectory = g_OggTrueTypeFont.Parse(g_Stream, g_FontFile_2.GetDescription());
        StyledFont glyphs = new StyledFont(glyph.Size(), glyph.Style(), tableDirectory);
        FontCache5.CacheFont(text2, tableDirectory, inputDocument.GetGraphicsState().GetDevice());

        // Same flip rule as in ApplyFontStyle: a vertical flip is prepended, an identity product
        // is replaced by the flip alone, and the parsed style is then enforced.
        TransformedFont glyphCollection2 = new TransformedFont(glyphs, true);
        Matrix matrix2D = glyphCollection2.GetTransform();
        Matrix matrix2D2 = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
        matrix2D.Multiply(matrix2D2);
        glyphCollection2 = glyphCollection2.WithTransform(matrix2D);
        if (glyphCollection2.GetTransform().IsIdentity)
        {
            glyphCollection2 = glyphCollection2.WithTransform(matrix2D2);
        }

        if (glyphCollection2.GetDescriptor().Style() != textFontStyle)
        {
            glyphCollection2 = glyphCollection2.WithStyle(textFontStyle);
        }

        FontReference2 g_PageForTransformation = new FontReference2(glyphCollection2);
        textXta.SetEntry(
            (DocumentItem)new NamedKey(StringTable5.Lookup(-845041637)), g_PageForTransformation);
        ConfigSection g_Dictionary = new ConfigSection(textXta.IsDirty());
        textXta.SetEntry(
            (DocumentItem)new NamedKey(StringTable5.Lookup(-844877348)), g_Dictionary);
        ConfigSection g_Dictionary2 = new ConfigSection(textXta.IsDirty());
        textXta.SetEntry(
            (DocumentItem)new NamedKey(StringTable5.Lookup(-844778564)), g_Dictionary2);
        GlyphInfo g_Symbol = glyphCollection2.GetDescriptor().Font().GetGlyphTable().GetGlyph('\uFFFF');
        g_Dictionary.SetEntryByName(g_Name.Name(),
            oiFlateInline);
        g_Dictionary2.SetEntryByName(g_Name.Name(),
            g_Symbol.GetWidthValue());
        // Each code in text indexes the array for a glyph name, which edition maps to a glyph
        // index. A lookup that throws InvalidOperationException leaves that name out of both
        // dictionaries.
        for (int j = 0; j < text.Count; j++)
        {
            NamedKey g_Name2 =
                subType.GetString((int)text[j]);
            uint num = FontPatcher.GetGlyphIndex(edition, g_Name2, null);
            try
            {
                GlyphInfo g_Symbol2 =
                    glyphCollection2.GetDescriptor().Font().GetGlyphTable().GetGlyph((char)num);
                TextSpan oiFlateInline2 = new GlyphCode(g_Symbol2, glyphCollection2,
                    g_Name2.Name(), g_Symbol2.GetOutline());
                g_Dictionary.SetEntry(g_Name2, oiFlateInline2);
                g_Dictionary2.SetEntryByName(g_Name2.Name(), g_Symbol2.GetWidthValue());
            }
            catch (InvalidOperationException)
            {
            }
        }

        _ = subType.DeepClone();
        textXta.SetEntry((DocumentItem)new NamedKey(StringTable5.Lookup(-844877449)), subType);
        return textXta;
    }

    protected ValueList3 CreateLayout(List<int> s)
    {
        return null;
    }
}
