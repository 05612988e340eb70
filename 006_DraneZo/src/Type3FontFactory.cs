/*
 * Builds a composite font dictionary from a list of fonts and a cmap, registers it under a name
 * and pushes it onto the stack. The cmap arrives as a string or a name, which is looked up in a
 * resource dictionary, or directly as a dictionary. BuildCompositeFont writes fixed entries and
 * then resolves each listed font. A font of one particular type, whose array entry holds exactly
 * one element, is rebuilt as a FontMap with tables produced by SetEncodingTables from codes cut by
 * SplitCodes. Failures are either reported on the stack or thrown as MessageException.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;

[Serializable]
internal sealed class Type3FontFactory
    : FontEmbedder
{
    private bool initialized;
    public Type3FontFactory()
    {
        // A fresh instance always starts with initialized false, so the operand types are always
        // set here.
        if (!initialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string Name()
    {
        return StringTable5.Lookup(-845031583);
    }

    private void InitializeOperandTypes()
    {
        operandTypes = new Type[] {
        typeof(NamedKey),
        typeof(DocumentItem),
        typeof(ValueList3)};
    }

    /// <summary>
    /// The font list is read first, then the cmap operand, then the name. Every path returns true;
    /// failures go through ReportError rather than the return value.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack stack)
    {
        ValueList3 fonts = stack.PeekAsOperation();
        ConfigSection cmap = null;
        string cmapName = null;
        // The operand's type decides how the cmap is read. Any other type reports
        // UnsupportedError.
        if (stack.MatchesTypes(typeof(TextSegment6)))
        {
            cmapName = stack.PeekAsArrayRef().GetString();
        }
        else if (stack.MatchesTypes(typeof(NamedKey)))
        {
            cmapName = stack.PeekAsName().Name();
        }
        else if (stack.MatchesTypes(typeof(ConfigSection)))
        {
            cmap = stack.PeekAsBinding();
            FillMetadata(cmap, new NamedTargetGroup());
        }
        else
        {
            DocumentItem.ReportError(stack, new UnsupportedError());
            return true;
        }
        // A name lookup runs only when no dictionary came from the stack. Local resources are
        // tried first.
        if (cmap == null && cmapName != null)
        {
            ConfigSection font_dict = (stack.GetSessionState()
                .GetLocalResources()
                .GetNode(StringTable5.Lookup(-845032028))
                ) as ConfigSection;
            // Global resources are searched only when the local dictionary is missing and the
            // stack is not busy.
            if (font_dict == null &&
                !stack.IsBusy())
            {
                font_dict = (stack.GetSessionState()
                    .GetGlobalResources()
                    .GetNode(StringTable5.Lookup(-845032028))
                    ) as ConfigSection;
            }
            if (font_dict == null)
            {
                DocumentItem.ReportError(stack, new ErrorResult());
                return true;
            }
            DocumentItem temp = font_dict.GetEntry(new NamedKey(cmapName));
            if (temp != null)
            {
                // An entry that is not a ConfigSection throws InvalidCastException here instead of
                // being reported.
                cmap = (ConfigSection)temp;
            }
            else
            {
                DocumentItem.ReportError(stack, new ErrorResult());
                return true;
            }
        }
        else if (cmap == null)
        {
            DocumentItem.ReportError(stack, new ErrorResult());
            return true;
        }
        NamedKey name = stack.PeekAsName();
        ConfigSection sub =
            BuildCompositeFont(fonts, cmap, name, stack);
        // A null result means BuildCompositeFont has already reported the error.
        if (sub == null)
        {
            return true;
        }
        // The font is registered before it is pushed, so a later lookup by the same name finds it.
        SetDefaultLink(stack.GetSessionState().GetFontRegistry(),
            name, sub);
        stack.Push(sub);
        return true;
    }

    /// <summary>
    /// The result gets the name, two integers, the cmap, an identity matrix [1 0 0 1 0 0] and
    /// another integer. Then each font is resolved in list order. One unresolved font abandons the
    /// whole build.
    /// </summary>
    private ConfigSection BuildCompositeFont(ValueList3 fonts, ConfigSection cmap, NamedKey name, EvalStack stack)
    {
        ConfigSection font;
        ConfigSection result = new ConfigSection(stack.IsBusy());
        result.SetEntryByName(StringTable5.Lookup(-844877483), name);
        result.SetInt(StringTable5.Lookup(-844776370), 0);
        result.SetInt(StringTable5.Lookup(-845032158), 9);
        result.SetEntryByName(StringTable5.Lookup(-845032028), cmap);
        result.SetEntryByName(
            StringTable5.Lookup(-844877527),
            new ArrayNode(new float[] { 1, 0, 0, 1, 0, 0 }, stack.IsBusy()));
        result.SetInt(StringTable5.Lookup(-845031553), 0);
        NamedTargetGroup ffb = (NamedTargetGroup)cmap.GetEntryByName(StringTable5.Lookup(-845032023));
        ValueList3 widths = new ArrayNode(fonts.Length, stack.IsBusy());
        ValueList3 first_chars_list = new ArrayNode(fonts.Length, stack.IsBusy());
        for (int i = 0; i < fonts.Length; ++i)
        {
            font = null;
            DocumentItem ft_obj = fonts.GetItem(i);
            // A hidden item supplies its own details. Any other item is looked up in the font
            // registry and then in a local resource dictionary.
            if (ft_obj != null && ft_obj.IsHidden() == true)
            {
                font = ft_obj.GetDetails();
            }
            else
            {
                DocumentItem temp = null;
                temp = stack.GetSessionState()
                    .GetFontRegistry().
                    GetEntry(ft_obj);
                if (temp == null)
                {
                    temp = stack.GetSessionState()
                        .GetLocalResources()
                        .GetNode(StringTable5.Lookup(-845031677))
                        .GetEntry(ft_obj);
                }
                font = temp == null ? null : temp.GetDetails();
            }
            // A font without the type entry is rejected with the same error as a font that is
            // missing.
            if (font == null || font.GetEntryByName(StringTable5.Lookup(-844776370)) == null)
            {
                DocumentItem.ReportError(stack, new ErrorResult());
                return null;
            }
            // The font's existing descriptor is reused. Otherwise a new one is stored on the font,
            // so the flags set below take effect either way.
            FlaggedNode font_descriptor =
                new FlaggedNode(font.IsDirty());
            DocumentItem obj_fontdescr = font.GetNode(StringTable5.Lookup(-845041425));
            if (obj_fontdescr != null)
            {
                font_descriptor = (FlaggedNode)obj_fontdescr;
            }
            else
            {
                font.SetEntryByName(StringTable5.Lookup(-845041425), font_descriptor);
            }
            if (ffb.IsReady())
            {
                font_descriptor.SetIsActive(true);
            }
            int fncss_type = font.GetInt(StringTable5.Lookup(-844776370));
            ValueList3 fncss_widths = font.GetArray(StringTable5.Lookup(-844877449));
            // The rebuild applies only to type 42 with a single-element array and with the checked
            // entry absent. All other fonts pass through unchanged.
            if (fncss_type == 42 &&
                fncss_widths != null &&
                fncss_widths.Size() == 1 &&
                font.GetEntryByName(StringTable5.Lookup(-845041637)) == null)
            {
                int entryCount = font.GetInt(StringTable5.Lookup(-844877448));
                int entryLength = font.GetInt(StringTable5.Lookup(-845031659));
                DocumentItem widths_font_obj =
                    font.GetEntryByName(StringTable5.Lookup(-845031641));
                // Missing counts or code data throw rather than being reported on the stack.
                if (entryCount == 0 || entryLength == 0 ||
                    widths_font_obj == null)
                {
                    throw new MessageException(StringTable5.Lookup(-845031638));
                }
                int cidCount = 0;
                ValueList3 widths_arr = null;
                // A single string longer than one entry is split into entries. A longer array is
                // used as it is, one item per entry. Example: entryLength 2 and a 6-character
                // string give cidCount 3.
                if (widths_font_obj as ValueList3 != null)
                {
                    ValueList3 fncss_widths_arr =
                        widths_font_obj as ValueList3;
                    if (fncss_widths_arr.Size() == 1)
                    {
                        DocumentItem tt =
                            fncss_widths_arr.GetItem(0);
                        if (tt as TextSegment6 != null &&
                            ((TextSegment6)tt).GetCount() > entryLength)
                        {
                            TextSegment6 widths_string =
                                (TextSegment6)tt;
                            cidCount = widths_string
                                .GetCount() / entryLength;
                            widths_arr =
                                SplitCodes(widths_string,
                                entryCount, entryLength, stack.IsBusy());
                        }
                        else
                        {
                            throw new MessageException(StringTable5.Lookup(-845031515));
                        }
                    }
                    else
                    {
                        cidCount =
                            fncss_widths_arr.Size();
                        widths_arr = fncss_widths_arr;
                    }
                }
                else if (widths_font_obj as TextSegment6 != null)
                {
                    TextSegment6 widths_string =
                        widths_font_obj as TextSegment6;
                    cidCount =
                        widths_string.GetCount() / entryLength;
                    widths_arr =
                        SplitCodes(widths_string,
                        entryCount, entryLength, stack.IsBusy());
                }
                // If the code data was neither an array nor a string, cidCount stays 0 and this
                // throws. The same happens when entryCount is 1.
                if (entryCount > 1 && entryCount == cidCount)
                {
                    font = new FontMap(font.GetEntries(), stack.IsBusy());
                    DocumentItem fncss_encoding_obj =
                        font.GetEntryByName(StringTable5.Lookup(-845034666));
                    if (fncss_encoding_obj == null)
                    {
                        throw new MessageException(StringTable5.Lookup(-845033370));
                    }
                    // The encoding object is stored under the key that BuildCompositeFont uses for
                    // the composite's name.
                    font.SetEntry(
                        new NamedKey(StringTable5.Lookup(-844877483)),
                        fncss_encoding_obj);
                    if (widths_arr != null &&
                        widths_arr.Size() > 0)
                    {
                        SetEncodingTables(font, widths_arr, font_descriptor);
                    }
                    FontEmbedder.ApplyFontStyle((FontMap)font, stack);
                    font.SetEntryByName(StringTable5.Lookup(-845041425), font_descriptor);
                    NamedKey key_name =
                        new NamedKey(StringTable5.Lookup(-845041660));
                    // An identity hash is added only if the font has none, so an existing one is
                    // kept.
                    if (!font.ContainsKey3(key_name))
                    {
                        int ltc =
                            FontPatcher.ComputeFontHash(font);
                        font.SetEntry(key_name,
                            new FontIdentity(ltc));
                    }
                }
                else
                {
                    throw new MessageException(StringTable5.Lookup(-845033447));
                }
            }
            // The descriptor is dropped unless the cmap flag or an encoding code activated it.
            if (font_descriptor.GetIsActive() == false)
            {
                font.RemoveEntryByName(StringTable5.Lookup(-845041425));
            }
            widths.Set(i, font);
            // Each font is mapped to its own position, so three fonts give [0, 1, 2].
            first_chars_list.Set(i, i);
        }
        result.SetEntryByName(StringTable5.Lookup(-845032141), widths);
        result.SetEntryByName(StringTable5.Lookup(-844877449), first_chars_list);
        return result;
    }

    /// <summary>
    /// Writes an array of code names in order and a map from each name to its integer value,
    /// replacing any existing entries under both keys. Code positions also set the descriptor
    /// flags.
    /// </summary>
    private void SetEncodingTables(ConfigSection font, ValueList3 codes, FlaggedNode descriptor)
    {
        ValueList3 widths_array =
            new ValueList3(codes.Size(),
                font.IsDirty());
        ConfigSection width_map =
            new ConfigSection(codes.Size(),
            font.IsDirty());
        for (int i = 0; i < codes.Size(); i++)
        {
            string width_string = ((TextSegment6)codes.GetItem(i)).GetString();
            int width_string_size = width_string.Length;
            NamedKey key = new NamedKey(width_string);
            // By operator precedence, positions 1–31 and 127 activate the descriptor, and
            // positions above 127 lock it. Position 0 and positions 32–126 change neither flag.
            if (i > 0 && i < 32 ||
                i == 127)
            {
                descriptor.SetIsActive(true);
            }
            else if (i > 127)
            {
                descriptor.SetIsLocked(true);
            }
            widths_array.Set(i, key);
            // Bytes come from ISO-8859-1, one per character. They are reversed on little-endian
            // machines so that the first character ends up most significant. Example: bytes 0x01
            // 0x02 give 0x0102 = 258. ToInt16 is signed, so 0xFF 0xFF gives -1.
            byte[] width_bytes = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(width_string);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(width_bytes);
            }
            int width_value = 0;
            if (width_string_size == 1)
            {
                width_value = width_bytes[0];
            }
            else if (width_string_size == 2)
            {
                width_value = BitConverter.ToInt16(width_bytes, 0);
            }
            else if (width_string_size == 4)
            {
                width_value = BitConverter.ToInt32(width_bytes, 0);
            }
            else
            {
                // Only codes of 1, 2 or 4 characters are accepted; a 3-character code throws.
                throw new MessageException(StringTable5.Lookup(-845033250));
            }
            width_map.SetEntry(key, new IntegerValue(width_value));
        }
        // Active takes priority: a descriptor that is both active and locked ends up only active.
        if (descriptor.GetIsActive() && descriptor.GetIsLocked())
        {
            descriptor.SetIsLocked(false);
        }
        font.Entries[new NamedKey(StringTable5.Lookup(-844877449))] = widths_array;
        font.Entries[new NamedKey(StringTable5.Lookup(-844877348))] = width_map;
    }

    /// <summary>
    /// Cuts the string into count consecutive pieces of length characters each. Example: 6
    /// characters, length 2 and count 3 give characters 0–1, 2–3 and 4–5.
    /// </summary>
    private ValueList3 SplitCodes(TextSegment6 data, int count, int length, bool dirty)
    {
        // The integer division ignores trailing characters. With 7 characters and length 2 a count
        // of 3 passes, and the last character is never copied.
        if (count != data.GetCount() / length)
        {
            throw new MessageException(StringTable5.Lookup(-845033306));
        }
        ValueList3 result =
            new ValueList3(count, dirty);
        for (int i = 0; i < count; i++)
        {
            char[] chars = new char[length];
            for (int j = 0; j < length; j++)
            {
                chars[j] = data.GetCharAt(i * length + j);
            }
            TextSegment6 temp = new TextSegment6(chars, dirty);
            result.Set(i, temp);
        }
        return result;
    }
}
