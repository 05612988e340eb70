/*
 * Builds and maintains a font dictionary as a table of protocol entries. The constructor stores a
 * y-flipped derived font, several fixed numeric entries, a name and an empty child table. It then
 * either generates glyph and width tables through AddGlyphs or, for fontType 42 with a supplied
 * dictionary, reuses that dictionary and refreshes its widths with UpdateWidths. Setting the
 * encoding entry through SetEntry regenerates the glyphs instead of storing the value, and
 * AddGlyphs writes the encoding back through SetEncoding so that path does not recurse. AddGlyphs
 * and UpdateWidths both read the font entry, so it has to be set first.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed partial class FontDictionary : ConfigTable, ISerializable
{
    public FontDictionary(FontReference font, string name, PayloadNode2 parameters, ConfigTable fontDict, ConfigTable fontDescDict, string base14FontName, int fontType, bool isShared) : base(isShared)
    {
        SetLabel(StringDecoder2.GetString(1580225195));
        Matrix transform = font.GetTransform();
        bool flipped = false;
        // Element 3 of a Matrix's Elements is the y scale (m22), so a value of exactly -1 means
        // the incoming transform is already flipped vertically.
        if (transform.Elements[3] == -1f)
        {
            flipped = true;
        }
        Matrix flip = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
        // Multiply prepends by default, so the flip is applied before the font's own transform;
        // for example, an identity transform becomes (1,0,0,-1,0,0) and (2,0,0,-1,0,0) becomes
        // (2,0,0,1,0,0).
        transform.Multiply(flip);
        font = font.Derive(transform);
        // When the derived transform comes out as identity and the original was not flipped, the
        // flip is applied once more so the stored font still carries it.
        if (font.GetTransform().IsIdentity && !flipped)
        {
            font = font.Derive(flip);
        }
        SetEntry(StringDecoder2.GetString(1580211350), new StateOperator(font));
        SetEntry(StringDecoder2.GetString(1580472787), 1);
        // The values 1,0,0,1,0,0 are the identity in the same six-element order as the matrix
        // above.
        SetEntry(StringDecoder2.GetString(1580572494), new PayloadNode2(new float[] { 1f, 0f, 0f, 1f, 0f, 0f }, isShared));

        // The name entry prefers the explicit base-14 name, then the font's base font name, then
        // its plain font name.
        if (base14FontName != null)
            SetEntry(StringDecoder2.GetString(1580571882), base14FontName);
        else if (font.GetFontSpec().GetFont().GetBaseFontName() != null)
            SetEntry(StringDecoder2.GetString(1580571882), font.GetFontSpec().GetFont().GetBaseFontName());
        else
            SetEntry(StringDecoder2.GetString(1580571882), font.GetFontSpec().GetFont().GetFontName());
        SetEntry(StringDecoder2.GetString(1580571861), new PayloadNode2(new float[4], isShared));
        SetEntry(StringDecoder2.GetString(1580572613), 0);
        SetEntry(StringDecoder2.GetString(1580571656), new ConfigTable(isShared));

        // Glyphs are generated from the encoding unless fontType is 42 and a dictionary is
        // supplied; in that case the supplied dictionary is stored as is and only its widths are
        // recomputed against the derived font.
        if (fontType != 42 || fontDict == null)
        {
            AddGlyphs(name, parameters);
        }
        else
        {
            SetEntry(StringDecoder2.GetString(1580572541), fontDict);
            UpdateWidths(fontDict, fontDescDict);
            SetEntry(StringDecoder2.GetString(1580472797), fontDescDict);
            SetEntry(StringDecoder2.GetString(1580211363), name);
            // SetEncoding writes straight into entries, because going through SetEntry with a
            // PayloadNode2 would call AddGlyphs and rebuild the glyphs this branch keeps.
            SetEncoding(parameters);
        }
        ConfigTable textSettings = new ConfigTable(isShared);
        SetEntry(StringDecoder2.GetString(1580211329), textSettings);
        textSettings.SetEntry(StringDecoder2.GetString(1580572659), new NumericValue5(-0.2f));
        textSettings.SetEntry(StringDecoder2.GetString(1580572571), new NumericValue5(0.075f));
    }

    /// <summary>
    /// Restores the entries, label, level and sharing flag saved under fixed keys; the true passed
    /// to the base is overwritten by the stored isShared value.
    /// </summary>
    public FontDictionary(SerializationInfo info, StreamingContext context) : base(true)
    {
        entries = (OrderedMap<ProtocolMessage, ProtocolMessage>)info.GetValue(StringDecoder2.GetString(1580663181), typeof(OrderedMap<ProtocolMessage, ProtocolMessage>));
        label = (string)info.GetValue(StringDecoder2.GetString(1580696750), typeof(string));
        CurrentLevel = (int)info.GetValue(StringDecoder2.GetString(1580226314), typeof(int));
        isShared = (bool)info.GetValue(StringDecoder2.GetString(1580225143), typeof(bool));
    }

    /// <summary>
    /// Replaces the name, glyph and width entries with fresh tables and fills them for all 256
    /// codes of the encoding named by name. With no parameters, or an empty one, a new 256-slot
    /// array is filled with glyph names from the encoding. Otherwise the given array supplies the
    /// name for each code and must hold a StringLiteral in each of its first 256 slots. Each glyph
    /// is a TransformedShape built from the font entry, which must already be set.
    /// </summary>
    internal void AddGlyphs(string name, PayloadNode2 parameters)
    {
        IStringFormatter2 encodingTable = FontRegistry.GetInstance().GetEncoding(name);
        SetEntry(StringDecoder2.GetString(1580211363), name);
        ConfigTable glyphStructure = new ConfigTable(isShared);
        SetEntry(StringDecoder2.GetString(1580572541), glyphStructure);
        ConfigTable glyphSize = new ConfigTable(isShared);
        SetEntry(StringDecoder2.GetString(1580472797), glyphSize);
        FontReference font = ((StateOperator)GetEntry(StringDecoder2.GetString(1580211350))).GetState();

        // A parameter array whose label matches neither of the two known labels marks the child
        // table created in the constructor with a true flag.
        if (parameters != null && !parameters.label.Equals(StringDecoder2.GetString(1580471055)) && !parameters.label.Equals(StringDecoder2.GetString(1580571784)))
        {
            GetChildTable(StringDecoder2.GetString(1580571656)).SetEntry(StringDecoder2.GetString(1580208329), true);
        }

        if (parameters == null || parameters.itemCount == 0)
        {
            parameters = new PayloadNode2(256, isShared);
            for (int code = 0; code < 256; code++)
            {
                string glyphName = encodingTable.NameForCode(code);
                char ch;
                if (glyphName != null)
                {
                    ch = encodingTable.LookupChar(glyphName);
                }
                else
                {
                    // Codes the encoding has no name for get the fallback glyph name and the '□'
                    // character.
                    glyphName = StringDecoder2.GetString(1580668227);
                    ch = '□';
                }
                // This branch, like the branch below, looks up the glyph by the mapped character.
                CodeRange range = font.GetFontSpec().GetFont().GetGlyphTable().Lookup(ch);
                TextItem glyph = new TransformedShape(range, font, glyphName, ch);
                parameters.SetText(code, glyphName);
                glyphStructure.SetEntry(glyphName, glyph);
                // In this branch the width is the end of the looked-up code range, while the other
                // branch stores the shape's GetRed value.
                glyphSize.SetEntry(glyphName, range.GetEnd());
            }
        }
        else
        {
            for (int code = 0; code < 256; code++)
            {
                string glyphName = ((StringLiteral)parameters.GetElement(code)).GetText();
                char ch;
                if (!StringDecoder2.GetString(1580668227).Equals(glyphName))
                {
                    ch = encodingTable.LookupChar(glyphName);
                    if (ch == '\uffff')
                    {
                        ch = (char)code;
                    }
                }
                else
                {
                    ch = '□';
                }
                CodeRange range = font.GetFontSpec().GetFont().GetGlyphTable().Lookup(ch);
                TextItem glyph = new TransformedShape(range, font, glyphName, ch);
                glyphStructure.SetEntry(glyphName, glyph);
                glyphSize.SetEntry(glyphName, (double)glyph.GetRed());
            }
        }
        // The array, possibly newly built, becomes the encoding entry through SetEncoding, which
        // avoids re-entering SetEntry.
        SetEncoding(parameters);
    }

    private void SetEncoding(PayloadNode2 parameters)
    {
        entries[new StringLiteral(StringDecoder2.GetString(1580571784))] = parameters;
    }

    /// <summary>
    /// Rebinds each glyph in glyphs to the current font and writes its width into widths. A
    /// TransformedShape is looked up again by its delimiter character, reset, and its GetRed value
    /// stored under its text. An IntegerValue6 is read as a character code and the range end is
    /// stored under that single character. Values of any other type are left out of widths.
    /// </summary>
    private void UpdateWidths(ConfigTable glyphs, ConfigTable widths)
    {
        FontReference font = ((StateOperator)GetEntry(StringDecoder2.GetString(1580211350))).GetState();
        foreach (ProtocolMessage key in glyphs.GetKeys())
        {
            char ch;
            CodeRange range;
            ProtocolMessage value = glyphs.GetEntry(key);
            if (value is TransformedShape)
            {
                TransformedShape shape = (TransformedShape)glyphs.GetEntry(key);
                ch = shape.GetDelimiter();
                range = font.GetFontSpec().GetFont().GetGlyphTable().Lookup(ch);
                shape.Reset(range, font);
                widths.SetEntry(shape.GetText(), (double)shape.GetRed());
            }
            else if (value is IntegerValue6)
            {
                ch = (char)((IntegerValue6)value).ToInt32();
                range = font.GetFontSpec().GetFont().GetGlyphTable().Lookup(ch);
                widths.SetEntry(ch.ToString(), range.GetEnd());
            }
        }
    }

    public override void SetEntry(string name, ProtocolMessage value)
    {
        // The encoding key with a PayloadNode2 value is not stored directly; the glyphs are
        // rebuilt from it using the current name entry, which must be a TextSegment2.
        if (name.Equals(StringDecoder2.GetString(1580571784)) && value != null && value is PayloadNode2)
        {
            string fname = ((TextSegment2)GetEntry(StringDecoder2.GetString(1580211363))).ToText();
            AddGlyphs(fname, (PayloadNode2)value);
            return;
        }

        // A compound value under the matrix key is relabelled with that key before it is stored.
        if (name.Equals(StringDecoder2.GetString(1580572494)) && value != null && value.IsCompound())
        {
            value.SetLabel(StringDecoder2.GetString(1580572494));
        }

        StringLiteral key = new StringLiteral(name);
        entries[key] = value;

        // Only the key whose name equals this one string is also passed to entries.Observe after
        // it is stored.
        if (StringDecoder2.GetString(1580233631) == name)
            entries.Observe(key);
    }

    public override void SetEntry(ProtocolMessage key, ProtocolMessage value)
    {
        // Unlike the string overload, this one regenerates glyphs only when a name entry exists;
        // otherwise the encoding array goes to the base SetEntry like any other value.
        if (key is StringLiteral && ((StringLiteral)key).GetText().Equals(StringDecoder2.GetString(1580571784)) && value != null && value is PayloadNode2 && GetEntry(StringDecoder2.GetString(1580211363)) != null)
        {
            PayloadNode2 fontTable = (PayloadNode2)value;
            string fname = ((TextSegment2)GetEntry(StringDecoder2.GetString(1580211363))).ToText();
            AddGlyphs(fname, fontTable);
        }
        else
        {
            base.SetEntry(key, value);

            if (StringDecoder2.GetString(1580233631) == key.GetSummary())
                entries.Observe(key);
        }
    }

    public override void CopyTo2(ConfigTable target)
    {
        // The font entry is set on the target before the base copy runs; if the target is a
        // FontDictionary, setting an encoding there can run AddGlyphs, which casts the font entry
        // and fails if it is absent.
        StateOperator fontMatrix = (StateOperator)GetEntry(StringDecoder2.GetString(1580211350));
        target.SetEntry(StringDecoder2.GetString(1580211350), fontMatrix);
        base.CopyTo2(target);
    }

    public override ConformanceLevelBase CreateLayout(bool newObj)
    {
        ConformanceLevelBase r = CreateCopy(newObj, true);
        return r;
    }

    public override ConformanceLevelBase CreateCopy(bool newObj, bool skipEmpty)
    {
        // Starts a deep copy with empty pending and copies maps, so this call is the outermost one
        // and resolves references at the end.
        ConformanceLevelBase r = DeepCopy(new OrderedMap<int, Dictionary<int, List<ProtocolMessage>>>(), new Dictionary<int, ProtocolMessage>(), skipEmpty, true);
        return r;
    }

    public override object Clone()
    {
        // Hands this instance's own entries map, sharing and lock flags to the new object, without
        // the per-entry cloning that DeepCopy does.
        object r = new FontDictionary(entries, isShared, isLocked);
        return r;
    }

    public override string ToString()
    {
        int count = EntryCount();

        // The text carries an extra marker only when IsModified is true, followed by the label and
        // the entry count.
        string s = StringDecoder2.GetString(1580423844) + (IsModified() ? StringDecoder2.GetString(1580707054) : string.Empty) + label + StringDecoder2.GetString(1580210666) + count.ToString() + StringDecoder2.GetString(1580225152);
        return s;
    }

    /// <summary>
    /// Copies entries into a new FontDictionary, tracking objects by GetHashCode. pending maps a
    /// source hash to holder hashes and, for each holder, the keys that still point at that source;
    /// copies maps each hash to its finished copy. Nested calls pass resolve as false, so only the
    /// outermost call patches references.
    /// </summary>
    public override ConformanceLevelBase DeepCopy(OrderedMap<int, Dictionary<int, List<ProtocolMessage>>> pending, Dictionary<int, ProtocolMessage> copies, bool skipEmpty, bool resolve = true)
    {
        OrderedMap<ProtocolMessage, ProtocolMessage> copiedEntries = new OrderedMap<ProtocolMessage, ProtocolMessage>();
        // Registering this object before walking its entries lets a nested layout that refers back
        // to it find it in pending instead of recursing without end.
        if (!pending.ContainsKey(GetHashCode()))
        {
            pending[GetHashCode()] = new Dictionary<int, List<ProtocolMessage>>();
        }
        foreach (ProtocolMessage key in entries.GetKeys())
        {
            ProtocolMessage value = entries[key];
            if (value is IColumnLayout)
            {
                IColumnLayout layout = (IColumnLayout)value;
                // With skipEmpty set, empty layouts are shared by reference rather than copied;
                // the single & evaluates IsEmpty even when skipEmpty is false.
                if (layout.IsEmpty() & skipEmpty)
                {
                    copiedEntries[key] = value;
                }
                else if (pending.ContainsKey(value.GetHashCode()))
                {
                    // A layout already in pending is still being copied further up, so the key is
                    // parked under pending[layoutHash][thisHash] to be swapped once its copy
                    // exists.
                    if (!pending[value.GetHashCode()].ContainsKey(GetHashCode()))
                    {
                        pending[value.GetHashCode()][GetHashCode()] = new List<ProtocolMessage>();
                    }
                    pending[value.GetHashCode()][GetHashCode()].Add(key);
                }
                else
                {
                    // Nested layouts are copied with skipEmpty forced to true and resolve false,
                    // which leaves reference patching to the outer call.
                    copiedEntries[key] = layout.DeepCopy(pending, copies, true, false);
                }
            }
            else
            {
                // Other values are cloned one by one, and null values stay null.
                copiedEntries[key] = entries[key] == null ? null : (ProtocolMessage)entries[key].Clone();
            }
        }
        FontDictionary copy = new FontDictionary(copiedEntries, isShared);
        copy.SetLabel(label);
        copy.CurrentLevel = CurrentLevel;
        copies[GetHashCode()] = copy;
        // For example, if key K here holds layout X whose hash was already pending,
        // pending[X][this] is [K]; once copies holds X's copy, copies[this].SwapItems(K,
        // copies[X]) points K at that copy instead of the original X. Every source and holder in
        // pending needs an entry in copies by this point.
        if (resolve)
        {
            foreach (int source in pending.GetKeys())
            {
                Dictionary<int, List<ProtocolMessage>> holders = pending[source];
                foreach (int holder in holders.Keys)
                {
                    foreach (ProtocolMessage holderKey in holders[holder])
                    {
                        ((IColumnLayout)copies[holder]).SwapItems(holderKey, copies[source]);
                    }
                }
            }
        }
        return copy;
    }
}
