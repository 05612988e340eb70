/*
 * Builds a font description section from a TransformedFont. The constructor stores the font with
 * its transform flipped vertically, a chosen name, fixed defaults and a metrics subsection, then
 * fills the glyph procedures and widths from an encoding or from supplied sections. Setting the
 * differences key through SetEntryByName or SetEntry is redirected into LoadGlyphs, which rebuilds
 * procedures and widths and stores the array itself. CloneTree copies entries, defers references
 * to nodes still being cloned, and patches them once all clones exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed partial class FontMap : ConfigSection, ISerializable
{
    public FontMap(TransformedFont font, string encodingName, ArrayNode differences, ConfigSection charProcs, ConfigSection widths, string fontName, int sourceKind, bool isSymbolic) : base(isSymbolic)
    {
        SetLabel(StringTable5.Lookup(-845023712));
        Matrix transform = font.GetTransform();
        bool flipped = false;
        // Elements[3] is the matrix's vertical scale entry; a value of exactly -1 counts as
        // already flipped.
        if (transform.Elements[3] == -1f)
        {
            flipped = true;
        }
        Matrix flip = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
        // Multiply prepends the flip by default, which negates the second row; for example, a
        // vertical scale of -1 becomes +1.
        transform.Multiply(flip);
        font = font.WithTransform(transform);
        if (font.GetTransform().IsIdentity)
        {
            if (!flipped)
            {
                font = font.WithTransform(flip);
            }
        }
        // The font entry is stored before anything reads it, because LoadGlyphs and RemapGlyphs
        // fetch the font back from this key.
        SetEntryByName(StringTable5.Lookup(-845041637), new FontReference2(font));
        SetInt(StringTable5.Lookup(-844776370), 1);
        SetEntryByName(StringTable5.Lookup(-844877527), new ArrayNode(new float[] { 1f, 0f, 0f, 1f, 0f, 0f }, isSymbolic));
        // The name is chosen in this order: the explicit fontName, else the face's PostScript
        // name, else its family name.
        if (fontName != null)
        {
            SetText(StringTable5.Lookup(-844877483), fontName);
        }
        else if (font.GetDescriptor().GetFace().GetPostScriptName() != null)
        {
            SetText(StringTable5.Lookup(-844877483), font.GetDescriptor().GetFace().GetPostScriptName());
        }
        else
        {
            SetText(StringTable5.Lookup(-844877483), font.GetDescriptor().GetFace().GetFamilyName());
        }
        SetEntryByName(StringTable5.Lookup(-844877500), new ArrayNode(new float[4], isSymbolic));
        SetInt(StringTable5.Lookup(-844877388), 0);
        SetEntryByName(StringTable5.Lookup(-844877577), new ConfigSection(isSymbolic));
        // Supplied charProcs are used only when sourceKind is 42 and charProcs is not null.
        // Otherwise LoadGlyphs generates procedures and widths from the named encoding and the
        // differences array.
        if (sourceKind != 42 || charProcs == null)
        {
            LoadGlyphs(encodingName, differences);
        }
        else
        {
            SetEntryByName(StringTable5.Lookup(-844877348), charProcs);
            // Existing procedures are refreshed against this font, and their widths are rewritten
            // into the supplied widths section before that section is stored.
            RemapGlyphs(charProcs, widths);
            SetEntryByName(StringTable5.Lookup(-844778564), widths);
            SetText(StringTable5.Lookup(-845041624), encodingName);
            StoreEncoding(differences);
        }
        ConfigSection metrics = new ConfigSection(isSymbolic);
        SetEntryByName(StringTable5.Lookup(-845041654), metrics);
        metrics.SetEntryByName(StringTable5.Lookup(-844877202), new DoubleValue(-0.2f));
        metrics.SetEntryByName(StringTable5.Lookup(-844877306), new DoubleValue(0.075f));
    }

    public FontMap(SerializationInfo info, StreamingContext context) : base(true)
    {
        // Restores the entry map, label, weight and symbolic flag by their looked-up keys. The
        // base receives true, and isSymbolic is then overwritten with the stored value.
        Entries = (OrderedMap<DocumentItem, DocumentItem>)info.GetValue(StringTable5.Lookup(-844717856), typeof(OrderedMap<DocumentItem, DocumentItem>));
        Label = (string)info.GetValue(StringTable5.Lookup(-844749392), typeof(string));
        weight = (int)info.GetValue(StringTable5.Lookup(-845027185), typeof(int));
        isSymbolic = (bool)info.GetValue(StringTable5.Lookup(-845023748), typeof(bool));
    }

    internal void LoadGlyphs(string encodingName, ArrayNode differences)
    {
        string glyphName;
        int code, index;
        string name;
        char ch;
        TransformedFont font;
        IValueFormatter encoding = HandlerRegistry.GetInstance().Get(encodingName);
        SetText(StringTable5.Lookup(-845041624), encodingName);
        // Fresh procedure and width sections replace any earlier ones, so each load starts from
        // empty.
        ConfigSection charProcs = new ConfigSection(isSymbolic);
        SetEntryByName(StringTable5.Lookup(-844877348), charProcs);
        ConfigSection widths = new ConfigSection(isSymbolic);
        SetEntryByName(StringTable5.Lookup(-844778564), widths);
        font = ((FontReference2)GetEntryByName(StringTable5.Lookup(-845041637))).GetFont();
        if (differences != null)
        {
            if (!differences.Label.Equals(StringTable5.Lookup(-844778006)) && !differences.Label.Equals(StringTable5.Lookup(-844877449)))
            {
                GetNode(StringTable5.Lookup(-844877577)).SetBool(StringTable5.Lookup(-845040574), true);
            }
        }
        char mapped;
        GlyphInfo glyph;
        TextSpan span;
        // With no usable differences, a new 256-entry array is filled with the encoding's name for
        // each code. Codes with no name get the fallback name and '□'. Codes that share a name
        // overwrite the same entries, so the last code wins.
        if (differences == null || differences.Length == 0)
        {
            differences = new ArrayNode(256, isSymbolic);
            for (code = 0; code < 256; code++)
            {
                glyphName = encoding.ResolveText(code);
                if (glyphName != null)
                {
                    mapped = encoding.Parse(glyphName);
                }
                else
                {
                    glyphName = StringTable5.Lookup(-844715107);
                    mapped = '□';
                }
                glyph = font.GetDescriptor().GetFace().GetGlyphTable().GetGlyph(mapped);
                TextSpan glyphCode = new GlyphCode(glyph, font, glyphName, mapped);
                differences.Set(code, glyphName);
                charProcs.SetEntryByName(glyphName, glyphCode);
                widths.SetDouble(glyphName, glyph.GetWidth());
            }
        }
        else
        {
            // A supplied array is read at indices 0 through 255 and each item is cast to NamedKey,
            // so it must hold at least 256 name entries.
            for (index = 0; index < 256; index++)
            {
                name = ((NamedKey)differences.GetItem(index)).Name();
                if (!StringTable5.Lookup(-844715107).Equals(name))
                {
                    ch = encoding.Parse(name);
                    // 65535 is char.MaxValue. When Parse returns it, the code index itself is used
                    // as the character; for example, index 65 becomes 'A'.
                    if (ch == 65535)
                    {
                        ch = (char)index;
                    }
                }
                else
                {
                    ch = '□';
                }
                span = new GlyphCode(font.GetDescriptor().GetFace().GetGlyphTable().GetGlyph(ch), font, name, ch);
                charProcs.SetEntryByName(name, span);
                widths.SetDouble(name, span.Start());
            }
        }
        StoreEncoding(differences);
    }

    private void StoreEncoding(ArrayNode differences)
    {
        // Writes to Entries directly, because going through SetEntryByName with this key and an
        // ArrayNode would call LoadGlyphs again.
        Entries[new NamedKey(StringTable5.Lookup(-844877449))] = differences;
    }

    private void RemapGlyphs(ConfigSection charProcs, ConfigSection widths)
    {
        char code;
        GlyphInfo glyph;
        GlyphCode glyphCode;
        TransformedFont font = ((FontReference2)GetEntryByName(StringTable5.Lookup(-845041637))).GetFont();
        DocumentItem item;
        // GlyphCode entries are updated in place against the current font, with their width keyed
        // by their text. Integer entries are treated as character codes. Other kinds of entry are
        // skipped.
        foreach (DocumentItem key in charProcs.GetKeys())
        {
            code = '\0';
            item = charProcs.GetEntry(key);
            glyph = null;
            if (item is GlyphCode)
            {
                glyphCode = (GlyphCode)charProcs.GetEntry(key);
                code = glyphCode.GetDelimiter();
                glyph = font.GetDescriptor().GetFace().GetGlyphTable().GetGlyph(code);
                glyphCode.Update(glyph, font);
                widths.SetDouble(glyphCode.GetText(), glyphCode.Start());
            }
            else if (item is IntegerValue)
            {
                code = (char)((IntegerValue)item).AsInt32();
                glyph = font.GetDescriptor().GetFace().GetGlyphTable().GetGlyph(code);
                // Integer entries key their width by the character itself; for example, value 65
                // writes the width under "A".
                widths.SetDouble(code.ToString(), glyph.GetWidth());
            }
        }
    }

    public override void SetEntryByName(string key, DocumentItem value)
    {
        string encodingName;
        // For the differences key with an ArrayNode value, the stored encoding name is read back
        // (it must be a TextSegment6) and the glyphs are rebuilt. LoadGlyphs stores the array, so
        // nothing else is written here.
        if (key.Equals(StringTable5.Lookup(-844877449)) && value != null && value is ArrayNode)
        {
            encodingName = ((TextSegment6)GetEntryByName(StringTable5.Lookup(-845041624))).GetString();
            LoadGlyphs(encodingName, (ArrayNode)value);
            return;
        }
        if (key.Equals(StringTable5.Lookup(-844877527)) && value != null && value.HasChildren())
        {
            value.SetLabel(StringTable5.Lookup(-844877527));
        }
        NamedKey name = new NamedKey(key);
        Entries[name] = value;
        if (StringTable5.Lookup(-845032172) == key)
        {
            Entries.ForgetKey(name);
        }
    }

    public override void SetEntry(DocumentItem key, DocumentItem value)
    {
        // Same redirect as SetEntryByName, but only when the encoding-name entry exists; otherwise
        // the array falls through to the base.
        if (key is NamedKey && ((NamedKey)key).Name().Equals(StringTable5.Lookup(-844877449)) && value != null && value is ArrayNode && GetEntryByName(StringTable5.Lookup(-845041624)) != null)
        {
            ArrayNode differences = (ArrayNode)value;
            string encodingName = ((TextSegment6)GetEntryByName(StringTable5.Lookup(-845041624))).GetString();
            LoadGlyphs(encodingName, differences);
            return;
        }
        base.SetEntry(key, value);
        if (StringTable5.Lookup(-845032172) == key.GetKind())
        {
            Entries.ForgetKey(key);
        }
    }

    public override void CopyEntriesTo(ConfigSection target)
    {
        // The font reference is copied first, so a FontMap target already holds the font its
        // LoadGlyphs reads when the remaining entries arrive.
        FontReference2 fontReference = (FontReference2)GetEntryByName(StringTable5.Lookup(-845041637));
        target.SetEntryByName(StringTable5.Lookup(-845041637), fontReference);
        base.CopyEntriesTo(target);
    }

    public override AttributeBase CreateLayout(bool deep)
    {
        return SnapshotTree(deep, true);
    }

    public override AttributeBase SnapshotTree(bool deep, bool keepDirty)
    {
        // The deep argument is not used; every snapshot starts a fresh cloning pass with empty
        // bookkeeping and resolves at the end.
        return CloneTree(new OrderedMap<int, Dictionary<int, List<DocumentItem>>>(), new Dictionary<int, DocumentItem>(), keepDirty, true);
    }

    public override object Clone()
    {
        return new FontMap(Entries, isSymbolic, options);
    }

    public override string ToString()
    {
        string[] parts = new string[6];
        parts[0] = StringTable5.Lookup(-844955915);
        parts[1] = IsDisabled() ? StringTable5.Lookup(-844755688) : string.Empty;
        parts[2] = Label;
        parts[3] = StringTable5.Lookup(-845040785);
        parts[4] = NodeCount().ToString();
        parts[5] = StringTable5.Lookup(-845023735);
        return string.Concat(parts);
    }

    public override AttributeBase CloneTree(OrderedMap<int, Dictionary<int, List<DocumentItem>>> pending, Dictionary<int, DocumentItem> clones, bool keepDirty, bool resolve = true)
    {
        OrderedMap<DocumentItem, DocumentItem> copies = new OrderedMap<DocumentItem, DocumentItem>();
        // pending maps the hash of a node being cloned to the keys, grouped by owner hash, that
        // wait for its clone. Registering this map first lets nested entries that lead back to it
        // defer instead of recursing.
        if (!pending.ContainsKey(GetHashCode()))
        {
            pending[GetHashCode()] = new Dictionary<int, List<DocumentItem>>();
        }
        FontMap copy;
        foreach (DocumentItem key in Entries.GetKeys())
        {
            DocumentItem value = Entries[key];
            if (value is ILayoutBuilder2)
            {
                ILayoutBuilder2 builder = (ILayoutBuilder2)value;
                // With keepDirty set, a dirty builder is shared as it is rather than cloned; the
                // single & evaluates both operands.
                if (builder.IsDirty() & keepDirty)
                {
                    copies[key] = value;
                }
                else if (pending.ContainsKey(value.GetHashCode()))
                {
                    // The value is still being cloned higher up, so its key is queued under
                    // pending[value hash][this hash] and left out of copies for now.
                    if (!pending[value.GetHashCode()].ContainsKey(GetHashCode()))
                    {
                        pending[value.GetHashCode()][GetHashCode()] = new List<DocumentItem>();
                    }
                    pending[value.GetHashCode()][GetHashCode()].Add(key);
                }
                else
                {
                    // Nested calls always keep dirty builders and pass resolve as false, so only
                    // the outermost call patches deferred keys.
                    copies[key] = builder.CloneTree(pending, clones, true, false);
                }
            }
            else
            {
                copies[key] = Entries[key] == null ? null : (DocumentItem)Entries[key].Clone();
            }
        }
        copy = new FontMap(copies, isSymbolic);
        copy.SetLabel(Label);
        copy.weight = weight;
        clones[GetHashCode()] = copy;
        if (resolve)
        {
            // For each queued key, the owner's clone receives the target's clone through
            // MergeNodes. Both hashes must be in clones by now, since the dictionary indexer
            // throws on a missing key.
            foreach (int target in pending.GetKeys())
            {
                Dictionary<int, List<DocumentItem>> owners = pending[target];
                foreach (int owner in owners.Keys)
                {
                    foreach (DocumentItem key in owners[owner])
                    {
                        ((ILayoutBuilder2)clones[owner]).MergeNodes(key, clones[target]);
                    }
                }
            }
        }
        return copy;
    }
}
