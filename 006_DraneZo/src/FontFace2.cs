internal sealed partial class FontFace2 : DocumentSettings
{
    /// <summary>
    /// Created empty in Initialize and reachable through GetField and SetField by its numeric key;
    /// Load does not fill it.
    /// </summary>
    internal CmapTable2 cmapTable;
    /// <summary>
    /// Holds two texts: its own current text is returned by GetFamilyName, and its options object's
    /// current text is returned by GetFullName. Load fills the first from entries whose name maps
    /// to index 5 and the second from entries that map to index 7.
    /// </summary>
    internal MarkupRenderer renderer;
    /// <summary>
    /// Filled by Load only from entries whose name maps to index 8. It is returned by
    /// GetKerningTable, and by GetField under two different keys.
    /// </summary>
    public ForwardingBinder KerningTable;

    /// <summary>
    /// All three sources may be null; Initialize then builds an empty face and skips Load.
    /// </summary>
    public FontFace2(string path, ByteBuffer5 data, PropertyBag3 properties) : base(BaseArgs.None)
    {
        Initialize(this, path, data, properties);
    }

    /// <summary>
    /// Builds the face's members, then loads only when a source is given. Load uses the first
    /// non-null source in the order path, data, properties, so passing more than one ignores the
    /// later ones.
    /// </summary>
    protected static void Initialize(FontFace2 face, string path, ByteBuffer5 data, PropertyBag3 properties)
    {
        DocumentSettings.InitializeMembers(face);
        face.renderer = new MarkupRenderer();
        // The renderer must be created before this line, because the proxy is built around that
        // instance.
        face.Target = new SinkProxy(face.renderer);
        face.cmapTable = new CmapTable2();
        face.KerningTable = new ForwardingBinder();
        // Load is skipped only when all three sources are null. Load has no such guard and
        // dereferences properties when path and data are both null.
        if ((path != null || (data != null || properties != null)))
        {
            face.Load(path, data, properties);
        }
    }

    /// <summary>
    /// Returns whatever Load stored from the index-5 entry. Before any load, it returns what a
    /// freshly constructed renderer reports.
    /// </summary>
    public string GetFamilyName()
    {
        return renderer.GetCurrentText();
    }

    /// <summary>
    /// Reads the renderer's options object, which Load fills from the index-5... the index-7 entry,
    /// not the renderer itself.
    /// </summary>
    public string GetFullName()
    {
        return renderer.options.GetCurrentText();
    }

    public ForwardingBinder GetKerningTable()
    {
        return KerningTable;
    }

    /// <summary>
    /// Turns the chosen source into a linked list of entries and walks it. For each entry it reads
    /// a name, decodes the payload and looks the name up in a ten-name table. Three table indices
    /// store the payload: 5 goes to the renderer, 7 to the renderer's options and 8 to
    /// KerningTable. Entries with a null name, a name not in the table, or any other index are
    /// skipped without error. A later entry with the same index stores into the same target again.
    /// </summary>
    public void Load(string path, ByteBuffer5 data, PropertyBag3 properties)
    {
        LinkedPropertyBag<object> operators = null;
        ChainNode2<object> node;
        ByteBuffer5 operand;
        InputStream stream;
        object item;
        // Precondition: at least one source must be non-null. With path and data both null,
        // properties is dereferenced.
        if (path != null)
        {
            // The stream is flushed and closed before the entry list is walked. The walk below
            // therefore works only on what OpenEntries has already returned.
            stream = FileHelper.OpenRead(path, default(Tolerance<bool>));
            operators = ZipEntryReader.OpenEntries(stream);
            stream.Flush();
            stream.Close();
        }
        else if (data != null)
        {
            // In-memory bytes go through the same entry reader as a file, wrapped in a reader over
            // the buffer with default tolerances.
            SegmentReader reader = new SegmentReader(data, default(Tolerance<int>), default(Tolerance<int>));
            operators = ZipEntryReader.OpenEntries(reader);
        }
        else
        {
            // A property bag skips the entry reader and is converted straight into the entry
            // collection.
            operators = properties.ToCollection(false);
        }

        node = operators.Head;
        // Next is taken before the entry is handled, so each continue in the switch below moves on
        // to the following entry instead of looping on the same one.
        while (node != null)
        {
            object current = node.Value;
            node = node.Next;
            item = current;
            // The name comes from a property of the entry, looked up by a string and a numeric
            // key.
            string name = ValueConverter2.ToText(ValueConverter2.GetProperty(item, StringTable5.Lookup(-844749187), 1648581351, true));
            // The payload is decoded before the name is checked, so skipped entries are decoded
            // too.
            operand = ZipEntryReader.DecryptEntry(item);
            string key;
            if ((key = name) != null)
            {
                // The table is built on first use and kept in a static field, so later faces reuse
                // it. Its ten names map to indices 0 through 9.
                if (WidthTables.WidthTable06 == null)
                {
                    WidthTables.WidthTable06 = new System.Collections.Generic.Dictionary
                                  <string, int>(10)
                                  {
                                      { StringTable5.Lookup(-843719784), 0 },
                                      { StringTable5.Lookup(-843719746), 1 },
                                      { StringTable5.Lookup(-843717556), 2 },
                                      { StringTable5.Lookup(-843717531), 3 },
                                      { StringTable5.Lookup(-843717507), 4 },
                                      { StringTable5.Lookup(-843717606), 5 },
                                      { StringTable5.Lookup(-843717582), 6 },
                                      { StringTable5.Lookup(-843717431), 7 },
                                      { StringTable5.Lookup(-843717408), 8 },
                                      { StringTable5.Lookup(-843717382), 9 }
                                  };
                }

                int index;
                // A name missing from the table leaves index unset and the entry is ignored.
                if (WidthTables.WidthTable06.TryGetValue(key, out index))
                {
                    // Only index 8 leaves the switch through break and so reaches the KerningTable
                    // store after it. Indices 5 and 7 store and then continue, and every other
                    // index continues without storing anything. Example: an entry whose name maps
                    // to 8 goes through break, then its payload goes to KerningTable.
                    switch (index)
                    {
                        case 0:
                        {
                            continue;
                        }

                        case 1:
                        {
                            continue;
                        }

                        case 2:
                        {
                            continue;
                        }

                        case 3:
                        {
                            continue;
                        }

                        case 4:
                        {
                            continue;
                        }

                        case 9:
                        {
                            continue;
                        }

                        case 5:
                        {
                            renderer.ConvertAndStore(operand);
                            continue;
                        }

                        case 7:
                        {
                            renderer.options.ConvertAndStore(operand);
                            continue;
                        }

                        case 8:
                        {
                            break;
                        }

                        default:
                        {
                            continue;
                        }
                    }

                    // Reached only by index 8, through the break above.
                    KerningTable.ConvertAndStore(operand);
                }
            }
        }
    }

    /// <summary>
    /// Writes BuildContent's result, converted with the IsEnabled flag, through a writer into a
    /// fresh memory stream, then returns that stream's buffer. A new buffer is created per call, so
    /// repeated calls do not share output.
    /// </summary>
    public ByteBuffer5 BuildSubset(RenderOptions4 options)
    {
        BufferedMemoryStream buffer = new BufferedMemoryStream();
        StreamWriter2 writer = new StreamWriter2((IOutputSink)buffer);
        writer.Write(BuildContent(options).ToCollection(IsEnabled));
        Flush();
        return buffer.GetBuffer();
    }

    public void Flush()
    {
    }

    /// <summary>
    /// Sets a field chosen by numeric key; the name is used only when the call falls through to the
    /// base class. Values are cast directly, so a value of the wrong type throws
    /// InvalidCastException, and unknown keys are handled by the base class.
    /// </summary>
    public override object SetField(string name, int key, object value, bool strict)
    {
        switch (key)
        {
            case 366143010:
            {
                KerningTable = (ForwardingBinder)value;
                return value;
            }

            case 454225691:
            {
                renderer = (MarkupRenderer)value;
                return value;
            }

            case 918510527:
            {
                cmapTable = (CmapTable2)value;
                return value;
            }

            default:
            {
                return base.SetField(name, key, value, strict);
            }
        }
    }

    /// <summary>
    /// The three field keys shared with SetField return the fields themselves. Every other known
    /// key returns a PropertyAccessor bound to this face, carrying a name and the same key; each
    /// such key also appears in InvokeMethod, so using the accessor dispatches back here. Key
    /// 1248287298 returns the kerning table directly instead of an accessor.
    /// </summary>
    public override object GetField(string name, int key, bool isStatic, bool ignoreCase, bool throwIfMissing)
    {
        switch (key)
        {
            case 340545364:
            {
                return new PropertyAccessor(this, StringTable5.Lookup(-843717210), 340545364);
            }

            case 366143010:
            {
                return KerningTable;
            }

            case 454225691:
            {
                return renderer;
            }

            case 803639430:
            {
                return new PropertyAccessor(this, StringTable5.Lookup(-843717200), 803639430);
            }

            case 918510527:
            {
                return cmapTable;
            }

            case 1214453688:
            {
                return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
            }

            case 1238895540:
            {
                return new PropertyAccessor(this, StringTable5.Lookup(-843720949), 1238895540);
            }

            case 1842537900:
            {
                return new PropertyAccessor(this, StringTable5.Lookup(-843717122), 1842537900);
            }

            case 1236534218:
            {
                return new PropertyAccessor(this, StringTable5.Lookup(-845008034), 1236534218);
            }

            case 988727819:
            {
                return new PropertyAccessor(this, StringTable5.Lookup(-843717225), 988727819);
            }

            case 1248287298:
            {
                return GetKerningTable();
            }

            default:
            {
                return base.GetField(name, key, isStatic, ignoreCase, throwIfMissing);
            }
        }
    }

    /// <summary>
    /// Dispatches a call by numeric key, with the same keys that GetField wraps in accessors. The
    /// BuildSubset and BuildContent keys read args[0] without a length check, so they need at least
    /// one argument of type RenderOptions4.
    /// </summary>
    public override object InvokeMethod(string name, int key, object[] args)
    {
        switch (key)
        {
            case 340545364:
            {
                return GetFullName();
            }

            case 803639430:
            {
                return GetFamilyName();
            }

            case 988727819:
            {
                return GetKerningTable();
            }

            case 1214453688:
            {
                Flush();
                return null;
            }

            case 1238895540:
            {
                return BuildSubset((RenderOptions4)args[0]);
            }

            case 1842537900:
            {
                return BuildContent((RenderOptions4)args[0]);
            }

            case 1236534218:
            {
                // Missing trailing arguments become null, so Load can be called with zero to three
                // arguments. The first argument is converted to text before it is used as a path.
                Load(ValueConverter2.ToText(args.Length > 0 ? args[0] : null),
                    (ByteBuffer5)(args.Length > 1 ? args[1] : null),
                    (PropertyBag3)(args.Length > 2 ? args[2] : null));
                return null;
            }

            default:
            {
                return base.InvokeMethod(name, key, args);
            }
        }
    }

    /// <summary>
    /// Adds this face's four names first, then the base class's names after them.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-844733218));
        names.Add(StringTable5.Lookup(-844726724));
        names.Add(StringTable5.Lookup(-843717045));
        names.Add(StringTable5.Lookup(-843728439));
        base.ListProperties(names);
    }
}


/// <summary>
/// Turns a string and a sparse table of per-position positioning specs into a list of text runs
/// that carry characters, glyph widths, offsets and, in glyph mode, outline paths. Layout fills the
/// list and then places the runs, so GetRuns has content only after Layout.
/// </summary>
internal sealed class TextLayout
{
    /// <summary>
    /// Runs are appended by AddGlyph and AddText. A new run starts when the layout is vertical,
    /// when the list is empty, when the last run refuses the glyph, or when the writing direction
    /// changes.
    /// </summary>
    private System.Collections.Generic.List<TextRun> runs;
    private readonly string text;
    /// <summary>
    /// Keys are glyph positions counted from 0 and may have gaps. Layout visits every position from
    /// 0 to the largest key; a gap is treated as a plain character.
    /// </summary>
    private readonly System.Collections.Generic.SortedList<int, PositionSpec> positions;
    private readonly System.Drawing.PointF origin;
    private readonly StyledFont styledFont;
    private readonly bool isVertical;
    private readonly bool isRightToLeft;
    private readonly bool useGlyphIndices;
    private readonly bool preserveText;

    internal TextLayout(string text, System.Collections.Generic.SortedList<int, PositionSpec> positions,
        System.Drawing.PointF origin, StyledFont styledFont,
        bool isVertical, bool isRightToLeft, bool useGlyphIndices, bool preserveText)
    {
        runs = new System.Collections.Generic.List<TextRun>();
        this.text = text;
        this.positions = positions;
        this.origin = origin;
        this.styledFont = styledFont;
        this.isVertical = isVertical;
        this.isRightToLeft = isRightToLeft;
        this.useGlyphIndices = useGlyphIndices;
        this.preserveText = preserveText;
    }

    /// <summary>
    /// Returns the list itself, so changes made by the caller affect this layout's runs.
    /// </summary>
    internal System.Collections.Generic.IList<TextRun> GetRuns()
    {
        return runs;
    }

    /// <summary>
    /// Has two modes. With preserveText or useGlyphIndices, specs may carry anchors that group
    /// characters and glyphs into clusters, and glyph outlines are built. Otherwise each glyph id
    /// is remapped through MapGlyph to a character code that is written as text. Both modes emit
    /// any text left after the last position as plain characters, then ArrangeRuns places the runs
    /// and AdjustRuns folds in offsets.
    /// </summary>
    internal void Layout()
    {
        // Glyph outlines are used only when they are requested and the font has glyph ids.
        bool useGlyphs = useGlyphIndices && styledFont.Font().HasGlyphIds();
        int textIndex = 0;
        int position = 0;
        // pendingGlyphs counts glyphs still owed by the current cluster; pendingChars counts its
        // characters still to be emitted as text.
        int pendingGlyphs = 0;
        int pendingChars = 0;
        bool rightToLeft = isRightToLeft;

        if (preserveText || useGlyphIndices)
        {
            position = 0;
            // Keys are sorted, so the last key is the largest position. With a null or empty table
            // the loop is skipped, and the trailing loop emits all of the text.
            while ((positions != null) && (positions.Count > 0) && (position <= positions.Keys[positions.Keys.Count - 1]))
            {
                // A position without a spec is a plain character, but only outside glyph mode.
                // Hitting such a position while a cluster still owes glyphs is rejected.
                if (!positions.ContainsKey(position) && !useGlyphs)
                {
                    if (pendingGlyphs > 0)
                    {
                        ThrowInvalidPositions();
                    }

                    // With empty text the direction falls back to left-to-right, but textIndex
                    // still advances.
                    rightToLeft = false;
                    if (!string.IsNullOrEmpty(text))
                    {
                        rightToLeft = CharClassifier.IsRightToLeft(text[textIndex]);
                        AddText(text[textIndex].ToString(), -1f, styledFont.GetCharWidth(text[textIndex]), rightToLeft);
                    }

                    textIndex++;
                }
                else
                {
                    pendingChars = 0;
                    // A position starts a new cluster only when no glyphs are pending. Only a
                    // cluster start recomputes the direction and consumes characters; continuation
                    // glyphs keep the direction of the start.
                    bool startsCluster = (text.Length > 0) && (pendingGlyphs == 0);
                    if (startsCluster)
                    {
                        rightToLeft = CharClassifier.IsRightToLeft(text[textIndex]);
                    }

                    // Outside glyph mode, a continuation glyph must carry an anchor.
                    if ((pendingGlyphs > 0) && !useGlyphs && (positions[position].GetAnchor() == null))
                    {
                        ThrowInvalidPositions();
                    }

                    if (pendingGlyphs > 0)
                    {
                        pendingGlyphs--;
                    }

                    // -1 marks "not set". Values are percentages of the font size: a uniform of 50
                    // at size 12 gives 6.
                    float uniform = -1f;
                    if (positions.ContainsKey(position) && !positions[position].GetUniform().Equals(-1f))
                    {
                        uniform = (positions[position].GetUniform() * styledFont.Size()) / 100f;
                    }

                    // Same percentage scaling: an offset of 25 at size 20 gives 5. In glyph mode
                    // the spec may be missing, and the offset is then 0.
                    float offsetX = positions.ContainsKey(position) ? ((positions[position].GetOffsetX() * styledFont.Size()) / 100f) : 0f;
                    float offsetY = positions.ContainsKey(position) ? ((positions[position].GetOffsetY() * styledFont.Size()) / 100f) : 0f;
                    // Without an anchor, a position is one character and one glyph.
                    int charCount = (!positions.ContainsKey(position) || (positions[position].GetAnchor() == null)) ? 1 : positions[position].GetAnchor().GetCharCount();
                    int glyphCount = (!positions.ContainsKey(position) || (positions[position].GetAnchor() == null)) ? 1 : positions[position].GetAnchor().GetGlyphCount();
                    int glyphId = (positions.ContainsKey(position) && (positions[position].GetAnchor() != null))
                        ? positions[position].GetAnchor().GetGlyphId()
                        : -1;
                    // In glyph mode, a position without an anchor glyph id takes its glyph from
                    // the font's character map.
                    if ((glyphId == -1 & useGlyphs) && (text.Length > 0))
                    {
                        glyphId = styledFont.Font().GetCmap().Lookup(text[textIndex]).GetGlyphIndex();
                    }

                    float width = -1f;
                    // The || short-circuits, so the spec is read only when useGlyphs is false. In
                    // that case the position is known to exist, because the branch above handles
                    // missing keys. Without glyph mode or an anchor, the path is null and width
                    // stays -1.
                    PathElement glyphPath = (useGlyphs || (positions[position].GetAnchor() != null))
                        ? GetGlyphPath(glyphId, out width)
                        : null;
                    // Outside glyph mode, an anchored glyph must have an outline.
                    if ((glyphPath == null) && !useGlyphs && (positions[position].GetAnchor() != null))
                    {
                        ThrowInvalidPositions();
                    }

                    // With no outline, a cluster start falls back to the character's width.
                    if ((glyphPath == null) & startsCluster)
                    {
                        width = styledFont.GetCharWidth(text[textIndex]);
                    }

                    // With an outline and no uniform, both width arguments are the outline's
                    // advance. With a uniform of 6, the width is 6 and the measured width is -1.
                    // With neither, the width is -1 and the measured width is the fallback width,
                    // or -1 on continuation glyphs.
                    AddGlyph(charCount, glyphCount,
                         glyphId,
                         (glyphPath != null) && uniform.Equals(-1f) ? width : uniform,
                         !uniform.Equals(-1f) ? -1f : width,
                         offsetX,
                         offsetY,
                         glyphPath,
                         rightToLeft);
                    // Example: an anchor with 3 characters and 2 glyphs at a cluster start leaves
                    // pendingChars 2 and pendingGlyphs 1. The loop then emits 3 characters
                    // (pendingChars 2, 1, 0) and advances textIndex by 3. The next position is the
                    // owed glyph and emits no text.
                    pendingChars += charCount - 1;
                    pendingGlyphs += glyphCount - 1;
                    while (startsCluster && (pendingChars >= 0))
                    {
                        AddText(text[textIndex].ToString(), rightToLeft);
                        pendingChars--;
                        textIndex++;
                    }
                }

                position++;
            }

            // Characters beyond the last position: in glyph mode each gets a glyph looked up
            // through the character map plus its text; otherwise each is plain text.
            while (textIndex < text.Length)
            {
                char ch = text[textIndex];
                rightToLeft = CharClassifier.IsRightToLeft(ch);
                float charWidth = styledFont.GetCharWidth(ch);
                if (!useGlyphs)
                {
                    AddText(ch.ToString(), -1f, charWidth, rightToLeft);
                }
                else
                {
                    int glyphIndex = styledFont.Font().GetCmap().Lookup(text[textIndex]).GetGlyphIndex();
                    float glyphWidth = -1f;
                    // The character's width is passed as the glyph width; the outline's advance is
                    // discarded.
                    AddGlyph(1, 1, glyphIndex, charWidth, -1f, 0f, 0f, GetGlyphPath(glyphIndex, out glyphWidth), rightToLeft);
                    AddText(ch.ToString(), rightToLeft);
                }

                textIndex++;
            }
        }
        else
        {
            // Ensures, once per font, that the metric cache holds an entry under uint.MaxValue
            // before any glyph is mapped.
            if (styledFont.Font().HasGlyphIds() && (GlyphSubsetCache.GetInstance().GetGlyphMetric(styledFont.Font(), uint.MaxValue) == null))
            {
                GlyphSubsetCache.GetInstance().AddGlyphMetric(styledFont.Font(), uint.MaxValue, 0u, 0.0);
            }

            position = 0;
            while ((positions != null) && (positions.Count > 0) && (position <= positions.Keys[positions.Keys.Count - 1]))
            {
                // A position without a spec emits the next character as plain text.
                if (!positions.ContainsKey(position))
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        AddText(text[textIndex].ToString(), -1f, styledFont.GetCharWidth(text[textIndex]),
                             CharClassifier.IsRightToLeft(text[textIndex]));
                    }

                    textIndex++;
                }
                else
                {
                    int charCount = (positions[position].GetAnchor() == null)
                                                       ? 1
                                                       : positions[position].GetAnchor().GetCharCount();
                    int glyphCount = (positions[position].GetAnchor() == null)
                                                       ? 1
                                                       : positions[position].GetAnchor().GetGlyphCount();
                    int glyphId = positions[position].GetAnchor() != null ? positions[position].GetAnchor().GetGlyphId() : -1;
                    float uniform = positions[position].GetUniform().Equals(-1f)
                                           ? -1f
                                           : ((positions[position].GetUniform() * styledFont.Size()) / 100f);
                    float offsetX = (positions[position].GetOffsetX() * styledFont.Size()) / 100f;
                    float offsetY = (positions[position].GetOffsetY() * styledFont.Size()) / 100f;
                    // No anchor glyph id means a plain one-to-one position, and a character must
                    // remain. Example: an anchor with 2 characters and no glyph id throws.
                    if (glyphId == -1)
                    {
                        if ((charCount > 1) || (glyphCount > 1) || (textIndex >= text.Length))
                        {
                            ThrowInvalidPositions();
                        }

                        // In this mode rightToLeft is never reassigned, so every glyph here uses
                        // the layout-wide direction.
                        AddGlyph(1, 1, -1, uniform, uniform.Equals(-1f) ? styledFont.GetCharWidth(text[textIndex]) : -1f,
                             offsetX,
                             offsetY, null, rightToLeft);
                        AddText(text[textIndex].ToString(), rightToLeft);
                        textIndex++;
                    }
                    else
                    {
                        float width = -1f;
                        // The current character is passed only for one-character clusters that
                        // still have text; otherwise 0 is passed.
                        int charCode = (charCount != 1 || text == null || textIndex >= text.Length) ? 0 : text[textIndex];
                        // The text stored for this glyph is the code MapGlyph returns, cast to a
                        // char, not the source character.
                        uint glyph = MapGlyph((uint)charCode, glyphId, out width);
                        AddGlyph(1, 1, -1, uniform, !uniform.Equals(-1f) ? -1f : width, offsetX, offsetY, null, rightToLeft);
                        AddText(((char)glyph).ToString(), rightToLeft);
                        // The cluster consumes charCount characters. Each extra glyph takes the
                        // next position's spec and maps the same glyph id again. Example:
                        // glyphCount 3 at position 4 consumes positions 5 and 6 here, and the
                        // outer increment moves on to 7.
                        textIndex += charCount;
                        for (int extra = 1; extra < glyphCount; extra++)
                        {
                            position++;
                            uniform = !positions.ContainsKey(position) || positions[position].GetUniform().Equals(-1f)
                                           ? -1f
                                           : ((positions[position].GetUniform() * styledFont.Size()) / 100f);
                            offsetX = positions.ContainsKey(position) ? ((positions[position].GetOffsetX() * styledFont.Size()) / 100f) : 0f;
                            offsetY = positions.ContainsKey(position) ? ((positions[position].GetOffsetY() * styledFont.Size()) / 100f) : 0f;
                            width = -1f;
                            // Recomputed after textIndex has moved past the cluster's characters.
                            charCode = (charCount != 1 || text == null || textIndex >= text.Length) ? 0 : text[textIndex];
                            glyph = MapGlyph((uint)charCode, glyphId, out width);
                            AddGlyph(1, 1, -1, uniform, !uniform.Equals(-1f) ? -1f : width, offsetX, offsetY, null, rightToLeft);
                            AddText(((char)glyph).ToString(), rightToLeft);
                        }
                    }
                }

                position++;
            }

            // Characters beyond the last position become plain text.
            while (textIndex < text.Length)
            {
                char ch = text[textIndex];
                AddText(ch.ToString(), -1f, styledFont.GetCharWidth(ch), CharClassifier.IsRightToLeft(ch));
                textIndex++;
            }
        }

        // ArrangeRuns must run first: AdjustRuns starts from the positions it sets.
        ArrangeRuns();
        AdjustRuns();
    }

    /// <summary>
    /// Builds the exception message from the text and the table's ToString result, which for
    /// SortedList is the type name.
    /// </summary>
    private void ThrowInvalidPositions()
    {
        string[] parts = new string[5];
        parts[0] = StringTable5.Lookup(-844221402);
        parts[1] = text;
        parts[2] = StringTable5.Lookup(-844221221);
        parts[3] = positions != null ? positions.ToString() : null;
        parts[4] = StringTable5.Lookup(-844745277);
        throw new System.ArgumentException(string.Concat(parts));
    }

    /// <summary>
    /// Parses each font's file at most once while the cache keeps it. On a miss, the whole file is
    /// read into memory, parsed as TrueType and stored under the font.
    /// </summary>
    private ElementBase5 GetFontProgram()
    {
        ElementBase5 program;
        if (GlyphSubsetCache.GetInstance().TryGetFont(styledFont.Font(), out program))
        {
            return program;
        }

        using (System.IO.Stream stream = styledFont.Font().GetFontFile().OpenStream())
        {
            program = ElementBase5.Create(new FontFile3(FontFormat2.TTF, new ByteArraySource2(new System.IO.BinaryReader(stream).ReadBytes((int)stream.Length))));
            GlyphSubsetCache.GetInstance().AddFont(styledFont.Font(), program);
            return program;
        }
    }

    /// <summary>
    /// Outlines are cached per parsed font and glyph id. On a miss, the glyph is drawn through
    /// GlyphPathBuilder into a new winding-filled path, using six values derived from units per em
    /// and ascent. The width is recomputed on every call as advance × size ÷ units per em: 1000 ×
    /// 12 ÷ 2048 ≈ 5.86.
    /// </summary>
    private PathElement GetGlyphPath(int glyphId, out float width)
    {
        ElementBase5 program = GetFontProgram();
        PathElement glyphPath;
        if (!GlyphSubsetCache.GetInstance().TryGetGlyph(program, glyphId, out glyphPath))
        {
            glyphPath = new PathElement();
            glyphPath.SetFillMode(System.Drawing.Drawing2D.FillMode.Winding);
            ((IDrawingSink)new MemberEmitter(new GlyphPathBuilder(glyphPath)))
                .DrawGlyph(program, (uint)glyphId, new EmitContext2(new[] { styledFont.Font().GetUnitsPerEm() * 10.0,
            
            0.0, 0.0, -styledFont.Font().GetUnitsPerEm() * 10.0,
            
            0.0, (styledFont.Font().GetAscent() - styledFont.Font().GetUnitsPerEm()) * 10.0 }));
            GlyphSubsetCache.GetInstance().AddGlyph(program, glyphId, glyphPath);
        }

        GlyphMetrics metrics = program.GetGlyphMetrics(new Version2((uint)glyphId));
        width = (float)(metrics.GetAdvanceWidth() * styledFont.Size() / styledFont.Font().GetUnitsPerEm());
        return glyphPath;
    }

    /// <summary>
    /// Picks a character code to stand for a glyph, trying three sources in order. First, a cached
    /// metric for the font and glyph. Second, the indices the cache finds for the glyph, preferring
    /// one equal to charCode and otherwise taking the first. Third, a newly allocated code whose
    /// encoding entry is free. The width is advance × size ÷ units per em in every case.
    /// </summary>
    private uint MapGlyph(uint charCode, int glyphId, out float width)
    {
        uint next;
        GlyphMetrics metrics;
        System.Collections.Generic.List<uint> indices;
        GlyphSubsetCache.GlyphMetric cached = GlyphSubsetCache.GetInstance().GetGlyphMetric(styledFont.Font(), (uint)glyphId);
        if (cached != null)
        {
            width = (float)(cached.advanceWidth * styledFont.Size() / styledFont.Font().GetUnitsPerEm());
            return cached.glyphIndex;
        }

        ElementBase5 program = GetFontProgram();
        metrics = program.GetGlyphMetrics(new Version2((uint)glyphId));
        indices = GlyphSubsetCache.GetInstance().FindGlyphIndices(styledFont.Font(), new Version2((uint)glyphId));
        Version2 entry;
        if (indices != null)
        {
            // Only glyph 0 records metrics for each found index. For other ids on this path
            // nothing is cached, so each call repeats the lookup.
            if (glyphId == 0)
            {
                foreach (uint index in indices)
                {
                    GlyphSubsetCache.GetInstance().AddGlyphMetric(styledFont.Font(), 0u, index, metrics.GetAdvanceWidth());
                }
            }

            width = (float)(metrics.GetAdvanceWidth() * styledFont.Size() / styledFont.Font().GetUnitsPerEm());
            foreach (uint index in indices)
            {
                if (index == charCode)
                {
                    return index;
                }
            }

            return indices[0];
        }

        // A per-font counter remembers the next candidate code; 0 means none has been allocated
        // yet, and the search starts at 256. Example: on the first call, the entry at 256 is
        // missing, so the loop stops with next 257. The counter is set to 257 and 256 is returned.
        next = GlyphSubsetCache.GetInstance().GetRevision(styledFont.Font());
        if (next == 0)
        {
            next = 256;
        }

        GlyphMapper3 mapper = program.GetEncoding() as GlyphMapper3;
        // An entry is skipped only when it exists with a non-zero value; a missing entry or a zero
        // value ends the search.
        do
        {
            entry = mapper.FindEntry(next++) as Version2;
        }
        while (entry != null && entry.GetValue() != 0);
        GlyphSubsetCache.GetInstance().SetRevision(styledFont.Font(), next);
        GlyphSubsetCache.GetInstance().AddGlyphMetric(styledFont.Font(), (uint)glyphId, next - 1, metrics.GetAdvanceWidth());
        width = (float)(metrics.GetAdvanceWidth() * styledFont.Size() / styledFont.Font().GetUnitsPerEm());
        return next - 1u;
    }

    /// <summary>
    /// Vertical text gives every glyph and standalone character its own run. Otherwise the last run
    /// decides whether it can take these offsets and path.
    /// </summary>
    private bool NeedsNewRun(float offsetX, float offsetY, PathElement glyphPath)
    {
        if (isVertical || runs.Count == 0)
        {
            return true;
        }

        return !runs[runs.Count - 1].Accepts(offsetX, offsetY, glyphPath);
    }

    /// <summary>
    /// Reads the last run, so a run must already exist. In the four-argument AddText and in
    /// AddGlyph, the NeedsNewRun check short-circuits this on an empty list.
    /// </summary>
    private bool DirectionChanged(bool rightToLeft)
    {
        return runs[runs.Count - 1].IsRightToLeft() != rightToLeft;
    }

    private void AddGlyph(int charCount, int glyphCount, int glyphId, float width, float measuredWidth, float offsetX, float offsetY, PathElement glyphPath, bool rightToLeft)
    {
        if (NeedsNewRun(offsetX, offsetY, glyphPath) || DirectionChanged(rightToLeft))
        {
            // The new run gets the layout-wide direction; the glyph's own direction is passed to
            // the run's AddGlyph.
            runs.Add(new TextRun(styledFont, isRightToLeft));
        }

        runs[runs.Count - 1].AddGlyph(charCount, glyphCount, glyphId, width, measuredWidth, offsetX, offsetY, glyphPath, rightToLeft);
    }

    /// <summary>
    /// Appends text with no width to an existing run. Every call site in Layout comes right after
    /// AddGlyph, so a run exists.
    /// </summary>
    private void AddText(string value, bool rightToLeft)
    {
        if (DirectionChanged(rightToLeft))
        {
            runs.Add(new TextRun(styledFont, isRightToLeft));
        }

        runs[runs.Count - 1].AddText(value, rightToLeft);
    }

    /// <summary>
    /// A standalone character, tested against the last run as having zero offsets and no outline.
    /// </summary>
    private void AddText(string value, float width, float advance, bool rightToLeft)
    {
        if (NeedsNewRun(0f, 0f, null) || DirectionChanged(rightToLeft))
        {
            runs.Add(new TextRun(styledFont, isRightToLeft));
        }

        runs[runs.Count - 1].AddText(value, width, advance, rightToLeft);
    }

    /// <summary>
    /// Places the runs end to end from origin.X, stepping by each run's width, and leftwards for
    /// right-to-left text. Example: widths 10 and 5 from x 100 give 100 and 110 left-to-right, and
    /// 100 and 90 right-to-left.
    /// </summary>
    private void ArrangeRuns()
    {
        int index;
        float x = origin.X;
        TextRun run;
        {
            float direction = isRightToLeft ? -1 : 1;
            for (index = 0; index < runs.Count; index++)
            {
                run = runs[index];
                run.SetPosition(new System.Drawing.PointF(x, origin.Y));
                x += direction * run.GetWidth();
            }
        }
    }

    /// <summary>
    /// Folds per-run offsets and shifts into run positions, then clears them so they count once.
    /// </summary>
    private void AdjustRuns()
    {
        TextRun run;
        int index;
        if (isVertical)
        {
            // Vertical layout stacks runs from the font's ascent. Each run's coordinate combines
            // the running distance with its first shift and offset. The distance grows by the
            // run's first advance, or by the font size when the run has none: ascent 9 and size 12
            // give 9 for the first run, then 21. Only index 0 of each array is used and then
            // zeroed.
            float y = (float)GetFontProgram().GetFormat().GetAscent(styledFont.Size());
            index = 0;
            while (index < runs.Count)
            {
                run = runs[index];
                float x = y + run.GetShiftsX()[0] + run.GetOffsetX();
                float height = run.GetWidths()[0].Equals(-1f)
                    ? styledFont.MeasureString(run.GetText())
                    : run.GetWidths()[0];
                run.SetPosition(new System.Drawing.PointF(x, height / 2f - run.GetShiftsY()[0] - run.GetOffsetY()));
                y += !run.HasAdvance() ? styledFont.Size() : run.GetAdvances()[0];
                run.GetWidths()[0] = 0f;
                run.GetAdvances()[0] = 0f;
                run.SetOffsetX(0f);
                run.SetOffsetY(0f);
                run.GetShiftsX()[0] = 0f;
                run.GetShiftsY()[0] = 0f;
                index++;
            }

            return;
        }

        // For right-to-left text, the run order is reversed and the method returns without folding
        // offsets into positions.
        if (isRightToLeft)
        {
            runs.Reverse();
            return;
        }

        // Left-to-right: the x offset is added to the position and the y offset subtracted, then
        // both are zeroed.
        for (index = 0; index < runs.Count; index++)
        {
            run = runs[index];
            System.Drawing.PointF position = run.GetPosition();
            float x = position.X + ((isRightToLeft ? -1 : 1) * run.GetOffsetX());
            position = run.GetPosition();

            run.SetPosition(new System.Drawing.PointF(x, position.Y - run.GetOffsetY()));
            run.SetOffsetX(0f);
            run.SetOffsetY(0f);
        }
    }

    /// <summary>
    /// Receives outline drawing calls and appends them to the target path as connected figures. A
    /// move starts a new figure, and lines and cubic curves continue from the current point.
    /// </summary>
    internal sealed class GlyphPathBuilder : IElementVisitor2, ITransformTarget
    {
        private PathElement targetPath;
        private PathBuilder7 currentPath;
        private System.Drawing.PointF currentPoint = System.Drawing.PointF.Empty;

        public GlyphPathBuilder(PathElement targetPath)
        {
            this.targetPath = targetPath;
        }

        /// <summary>
        /// A move only starts a figure and sets the pen position; it draws nothing.
        /// </summary>
        public void VisitNode(FieldMember point)
        {
            currentPath = StartFigure();
            currentPoint = new System.Drawing.PointF((float)point.GetX(), (float)point.GetY());
        }

        /// <summary>
        /// A line without a prior move starts a figure from the current point, which is initially
        /// (0, 0).
        /// </summary>
        public void LineTo(Point2D point)
        {
            currentPath = currentPath ?? StartFigure();
            System.Drawing.PointF end = new System.Drawing.PointF((float)point.GetX(), (float)point.GetY());
            currentPath.AddLine(currentPoint, end);
            currentPoint = end;
        }

        /// <summary>
        /// A cubic Bezier from the current point through the two control points to the end point,
        /// which becomes the new current point.
        /// </summary>
        public void VisitReference(EventMember curve)
        {
            if (currentPath == null)
            {
                currentPath = StartFigure();
            }

            System.Drawing.PointF first = new System.Drawing.PointF((float)curve.GetX1(), (float)curve.GetY1());
            System.Drawing.PointF second = new System.Drawing.PointF((float)curve.GetX2(), (float)curve.GetY2());
            System.Drawing.PointF end = new System.Drawing.PointF((float)curve.GetX3(), (float)curve.GetY3());
            System.Drawing.PointF[] points = new System.Drawing.PointF[]
            {
                currentPoint,
                first,
                second,
                end
            };

            currentPath.AddBezier(points);
            currentPoint = end;
        }

        /// <summary>
        /// When any figure has been started, appends one more empty figure.
        /// </summary>
        public void Finish()
        {
            if (currentPath != null)
            {
                currentPath = StartFigure();
            }
        }

        /// <summary>
        /// The figure is added to the target immediately, so segments added to it later end up in
        /// the target path.
        /// </summary>
        private PathBuilder7 StartFigure()
        {
            PathBuilder7 figure = new PathBuilder7();
            figure.SetConnected(true);
            targetPath.AddPath(figure);
            return figure;
        }
    }
}
