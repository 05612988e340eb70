/// <summary>
/// Builds a composite font dictionary from an array of component fonts and a base font, registers
/// it in the local binding table under a key operand, and pushes it. Process takes the base font
/// either directly from a dictionary operand or by looking up a name in a directory table. That
/// table comes from the global table or, outside global mode, the system table. BuildCompositeFont
/// writes fixed entries, then resolves each array element to a dictionary and normalizes its flags
/// entry. For components of type 42 with a one-element encoding, it also splits the glyph strings
/// with SplitGlyphStrings and rebuilds the encoding with BuildEncoding.
/// </summary>
[global::System.Serializable]
internal sealed class StreamDictionaryBuilder : global::FontSubsetter4
{
    private bool typesInitialized = false;

    public StreamDictionaryBuilder()
    {
        if (!typesInitialized)
        {
            InitAllowedTypes();
            typesInitialized = true;
        }
    }

    public StreamDictionaryBuilder(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

    public override global::System.String GetKindName()
    {
        return global::StringDecoder2.GetString(1580236264);
    }

    private void InitAllowedTypes()
    {
        allowedTypes = new global::System.Type[] { typeof(global::StringLiteral), typeof(global::ProtocolMessage), typeof(global::ArrayNode) };
    }

    public override bool Process(global::ExecutionContext context)
    {
        global::ArrayNode fonts = context.PeekAnb();
        string fontName = null;
        global::ConfigTable baseFont = null;
        // Operand forms are tried in order: a text segment, then a string literal, then a
        // dictionary. Any other operand is reported as a type error.
        if (context.CheckOperandTypes(typeof(global::TextSegment2)))
        {
            fontName = context.PeekAbei().ToText();
        }
        else if (context.CheckOperandTypes(typeof(global::StringLiteral)))
        {
            fontName = context.PeekIxt().GetText();
        }
        else if (context.CheckOperandTypes(typeof(global::ConfigTable)))
        {
            baseFont = context.PeekConfigTable();
            // A dictionary operand becomes the base font directly, after FillMetrics receives a
            // fresh SegmentedText2.
            FillMetrics(baseFont, new global::SegmentedText2());
        }
        else
        {
            global::ProtocolMessage.SendError(context, new global::NameOnlyHandler());
            return true;
        }

        // Only a name is resolved through the directory; a dictionary operand skips the lookup.
        if (baseFont == null && fontName != null)
        {
            global::ConfigTable fontDirectory = context.GetBindingTable().GetGlobalTable().GetChildTable(global::StringDecoder2.GetString(1580233263));
            // The system table is consulted only when the global table has no directory and the
            // context is not in global mode.
            if (fontDirectory == null && !context.IsGlobalMode())
            {
                fontDirectory = context.GetBindingTable().GetSystemTable().GetChildTable(global::StringDecoder2.GetString(1580233263));
            }
            // If neither table yields a directory, an error is reported.
            if (fontDirectory == null)
            {
                global::ProtocolMessage.SendError(context, new global::DisplayNameSupplement());
                return true;
            }
            // The lookup key is a new StringLiteral built from the name text, whichever text form
            // supplied it.
            global::ProtocolMessage found = fontDirectory.Get(new global::StringLiteral(fontName));
            if (found != null)
            {
                baseFont = (global::ConfigTable)found;
            }
            else
            {
                global::ProtocolMessage.SendError(context, new global::DisplayNameSupplement());
                return true;
            }
        }
        else if (baseFont == null)
        {
            global::ProtocolMessage.SendError(context, new global::DisplayNameSupplement());
            return true;
        }

        // The key is peeked as a string literal. It becomes the composite's name entry and also
        // the key under which the composite is bound in the local table.
        global::StringLiteral key = context.PeekIxt();
        global::ConfigTable font = BuildCompositeFont(fonts, baseFont, key, context);
        if (font == null)
        {
            return true;
        }
        // The font is registered before it is pushed. Process returns true both on success and on
        // every error path.
        AppendEntry(context.GetBindingTable().GetLocalTable(), key, font);
        context.Push(font);
        return true;
    }

    /// <summary>
    /// Returns null, after reporting an error, when any element resolves to no dictionary or lacks
    /// the type entry; the caller then stops without registering or pushing anything.
    /// </summary>
    private global::ConfigTable BuildCompositeFont(global::ArrayNode fonts, global::ConfigTable baseFont, global::StringLiteral name, global::ExecutionContext context)
    {
        // The fixed entries go into a new local table. The component and index arrays are attached
        // only after every element passes, so an early null return leaves the half-built table
        // unused.
        global::ConfigTable result = new global::ConfigTable(context.IsGlobalMode());
        result.SetEntry(global::StringDecoder2.GetString(1580571882), name);
        result.SetEntry(global::StringDecoder2.GetString(1580472787), 0);
        result.SetEntry(global::StringDecoder2.GetString(1580233641), 9);
        result.SetEntry(global::StringDecoder2.GetString(1580233263), baseFont);
        // A fixed six-number array, created with the same global-mode setting as the context.
        result.SetEntry(global::StringDecoder2.GetString(1580572494), new global::PayloadNode2(new float[] { 1f, 0f, 0f, 1f, 0f, 0f }, context.IsGlobalMode()));
        result.SetEntry(global::StringDecoder2.GetString(1580236282), 0);

        // The base font's metrics entry is cast to SegmentedText2 and read once per element, so
        // the base font needs that entry.
        global::SegmentedText2 metrics = (global::SegmentedText2)baseFont.Get(global::StringDecoder2.GetString(1580233248));
        // Both output arrays are sized to the input. Each slot is filled at the same index as its
        // source element.
        global::ArrayNode fontArray = new global::PayloadNode2(fonts.length, context.IsGlobalMode());
        global::ArrayNode indices = new global::PayloadNode2(fonts.length, context.IsGlobalMode());

        for (int index = 0; index < fonts.length; index++)
        {
            global::ConfigTable fontDict = null;
            global::ProtocolMessage item = fonts.GetElement(index);
            // An element that carries a payload is used directly. Any other element is treated as
            // a key: it is looked up in the local table first, then in a child table of the global
            // table.
            if (item != null && item.HasPayload())
            {
                fontDict = item.GetPayload();
            }
            else
            {
                global::ProtocolMessage found = context.GetBindingTable().GetLocalTable().Get(item);
                if (found == null)
                {
                    found = context.GetBindingTable().GetGlobalTable().GetChildTable(global::StringDecoder2.GetString(1580236174)).Get(item);
                }
                // An unresolved key leaves fontDict null, which the check below reports as an
                // error.
                fontDict = found != null ? found.GetPayload() : null;
            }

            if (fontDict == null || fontDict.Get(global::StringDecoder2.GetString(1580472787)) == null)
            {
                global::ProtocolMessage.SendError(context, new global::DisplayNameSupplement());
                return null;
            }

            global::ProtocolMessage flagsEntry = fontDict.GetChildTable(global::StringDecoder2.GetString(1580212074));
            // The new flags object is stored only when the dictionary had no flags entry. An
            // existing entry is cast and reused instead.
            global::PageFlags flags = new global::PageFlags(fontDict.IsEmpty());
            if (flagsEntry != null)
            {
                flags = (global::PageFlags)flagsEntry;
            }
            else
            {
                fontDict.SetEntry(global::StringDecoder2.GetString(1580212074), flags);
            }
            // When the base metrics report IsEnabled8, the header flag is turned on for every
            // component. This also keeps the flags entry from being removed further down.
            if (metrics.IsEnabled8())
            {
                flags.SetShowHeader(true);
            }

            int fontType = fontDict.GetInt(global::StringDecoder2.GetString(1580472787));
            global::ArrayNode encoding = fontDict.GetNode(global::StringDecoder2.GetString(1580571784));
            // Glyph rebuilding runs only when the type is 42, the encoding has exactly one
            // element, and a further entry is absent. Other components pass through with only
            // their flags adjusted.
            if (fontType == 42 && encoding != null && encoding.Count() == 1 && fontDict.Get(global::StringDecoder2.GetString(1580211350)) == null)
            {
                int glyphCount = fontDict.GetInt(global::StringDecoder2.GetString(1580571801));
                int glyphWidth = fontDict.GetInt(global::StringDecoder2.GetString(1580236188));
                global::ProtocolMessage strings = fontDict.Get(global::StringDecoder2.GetString(1580236178));
                // A zero glyph count, a zero width or missing strings throws CanvasException
                // rather than reporting an error. The width check also prevents division by zero
                // in the splits below.
                if (glyphCount == 0 || glyphWidth == 0 || strings == null)
                {
                    throw new global::CanvasException(global::StringDecoder2.GetString(1580236193));
                }

                int available = 0;
                global::ArrayNode glyphNames = null;
                if (strings is global::ArrayNode)
                {
                    global::ArrayNode stringArray = (global::ArrayNode)strings;
                    // A one-element array must hold a single text longer than one glyph width,
                    // which is then cut into width-sized pieces. An array of any other length is
                    // taken as the glyph names as they stand.
                    if (stringArray.Count() == 1)
                    {
                        global::ProtocolMessage first = stringArray.GetElement(0);
                        if (first is global::TextSegment2 && ((global::TextSegment2)first).Size() > glyphWidth)
                        {
                            global::TextSegment2 text = (global::TextSegment2)first;
                            // For example, a 12-character text with width 4 gives available 3.
                            // glyphCount must also be 3, or SplitGlyphStrings throws.
                            available = text.Size() / glyphWidth;
                            glyphNames = SplitGlyphStrings(text, glyphCount, glyphWidth, context.IsGlobalMode());
                        }
                        else
                        {
                            throw new global::CanvasException(global::StringDecoder2.GetString(1580235820));
                        }
                    }
                    else
                    {
                        available = stringArray.Count();
                        glyphNames = stringArray;
                    }
                }
                else if (strings is global::TextSegment2)
                {
                    global::TextSegment2 text = (global::TextSegment2)strings;
                    available = text.Size() / glyphWidth;
                    glyphNames = SplitGlyphStrings(text, glyphCount, glyphWidth, context.IsGlobalMode());
                }

                // glyphCount must exceed 1 and equal the number of pieces found, otherwise
                // CanvasException is thrown. This also covers strings that are neither an array
                // nor text, where available stays 0.
                if (glyphCount > 1 && glyphCount == available)
                {
                    if (!(result is global::FontDictionary))
                    {
                        // From here on, both this block and the output array use the replacement
                        // FontDictionary built from the old entries.
                        fontDict = new global::FontDictionary(fontDict.GetEntries(), context.IsGlobalMode());
                    }
                    global::ProtocolMessage fontNameEntry = fontDict.Get(global::StringDecoder2.GetString(1580233181));
                    if (fontNameEntry == null)
                    {
                        throw new global::CanvasException(global::StringDecoder2.GetString(1580236013));
                    }
                    // The font-name value is copied under the same key used for the composite's
                    // own name entry.
                    fontDict.SetEntry(new global::StringLiteral(global::StringDecoder2.GetString(1580571882)), fontNameEntry);
                    if (glyphNames != null && glyphNames.Count() > 0)
                    {
                        // The encoding is rebuilt only when glyph names exist. BuildEncoding may
                        // change the header or footer flag on the same flags object.
                        BuildEncoding(fontDict, glyphNames, flags);
                    }
                    global::FontSubsetter4.LoadFont((global::FontDictionary)fontDict, context);
                    // Flags are written back after LoadFont, so the dictionary holds the object
                    // that BuildEncoding updated.
                    fontDict.SetEntry(global::StringDecoder2.GetString(1580212074), flags);
                    global::StringLiteral hashKey = new global::StringLiteral(global::StringDecoder2.GetString(1580211343));
                    // A hash is computed only when the dictionary lacks one, so an existing value
                    // is kept.
                    if (!fontDict.HasKey(hashKey))
                    {
                        int hash = global::FontSubsetter3.ComputeFontHash(fontDict);
                        fontDict.SetEntry(hashKey, new global::CodeToken(hash));
                    }
                }
                else
                {
                    throw new global::CanvasException(global::StringDecoder2.GetString(1580235920));
                }
            }

            // The flags entry is removed unless the header flag ended up set, whether that came
            // from the metrics, BuildEncoding or an existing entry.
            if (!flags.GetShowHeader())
            {
                fontDict.Remove(global::StringDecoder2.GetString(1580212074));
            }
            fontArray.SetElement(index, fontDict);
            // Each position maps to itself; for example, three components give indices 0, 1, 2.
            indices.SetInt(index, index);
        }

        result.SetEntry(global::StringDecoder2.GetString(1580233662), fontArray);
        result.SetEntry(global::StringDecoder2.GetString(1580571784), indices);
        return result;
    }

    /// <summary>
    /// Each name's code comes from its bytes in ISO-8859-1, reversed on
    /// little-endian machines; names of 1, 2 or 4 characters are accepted and other lengths throw.
    /// </summary>
    private void BuildEncoding(global::ConfigTable fontDict, global::ArrayNode glyphNames, global::PageFlags flags)
    {
        // The name array and the name-to-code table are built side by side, both created with the
        // dictionary's IsEmpty result.
        global::ArrayNode names = new global::ArrayNode(glyphNames.Count(), fontDict.IsEmpty());
        global::ConfigTable codes = new global::ConfigTable(glyphNames.Count(), fontDict.IsEmpty());
        for (int index = 0; index < glyphNames.Count(); index++)
        {
            string text = ((global::TextSegment2)glyphNames.GetElement(index)).ToText();
            int length = text.Length;
            global::StringLiteral name = new global::StringLiteral(text);
            // Positions 1 to 31 and 127 set the header flag, and positions above 127 set the
            // footer flag. Position 0 and positions 32 to 126 set neither.
            if (index > 0 && index < 32 || index == 127)
            {
                flags.SetShowHeader(true);
            }
            else if (index > 127)
            {
                flags.SetShowFooter(true);
            }
            names.SetElement(index, name);

            // For example, "AB" gives bytes 0x41 0x42. On a little-endian machine these are
            // reversed to 0x42 0x41, so ToInt16 reads 0x4142 and the first character ends up as
            // the high byte.
            byte[] bytes = global::System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(text);
            if (global::System.BitConverter.IsLittleEndian)
            {
                global::System.Array.Reverse(bytes);
            }
            int code;
            // The length checked is in characters, and the encoding yields one byte per
            // character.
            if (length == 1)
            {
                code = bytes[0];
            }
            else if (length == 2)
            {
                code = global::System.BitConverter.ToInt16(bytes, 0);
            }
            else if (length == 4)
            {
                // ToInt16 and ToInt32 are signed, so a two- or four-character name whose first
                // character is 0x80 or above gives a negative code.
                code = global::System.BitConverter.ToInt32(bytes, 0);
            }
            else
            {
                throw new global::CanvasException(global::StringDecoder2.GetString(1580236629));
            }
            codes.SetEntry(name, new global::IntegerValue6(code));
        }

        // When both flags were set, the footer flag is cleared so that only the header flag
        // remains.
        if (flags.GetShowHeader() && flags.GetShowFooter())
        {
            flags.SetShowFooter(false);
        }
        // Both results are assigned directly through the entries indexer rather than through
        // SetEntry.
        fontDict.entries[new global::StringLiteral(global::StringDecoder2.GetString(1580571784))] = names;
        fontDict.entries[new global::StringLiteral(global::StringDecoder2.GetString(1580572541))] = codes;
    }

    private global::ArrayNode SplitGlyphStrings(global::TextSegment2 text, int count, int width, bool globalMode)
    {
        // The text must split into exactly count pieces. Integer division drops any leftover
        // characters, so size 13 with width 4 still gives 3.
        if (count != text.Size() / width)
        {
            throw new global::CanvasException(global::StringDecoder2.GetString(1580236589));
        }
        global::ArrayNode parts = new global::ArrayNode(count, globalMode);
        for (int part = 0; part < count; part++)
        {
            char[] chars = new char[width];
            for (int offset = 0; offset < width; offset++)
            {
                // Piece p takes characters p*width to p*width+width-1; for example, with width 4,
                // piece 2 takes characters 8 to 11.
                chars[offset] = text.CharAt(part * width + offset);
            }
            parts.SetElement(part, new global::TextSegment2(chars, globalMode));
        }
        return parts;
    }
}
