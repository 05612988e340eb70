/*
 * Collects the resources one generation context needs, in four groups: fonts, drawables, effects
 * and images. The GetOrCreate methods reuse an entry when its key matches. The image methods also
 * consult the context's shared CodeGen image table, so equal images are built once across caches,
 * and they still record each image locally. WriteAll then emits one dictionary per non-empty
 * group, mapping item names to their index references. WriteEntries asks each item to write its
 * own body, with groups in the same fixed order.
 */
using System;
using System.Text;

internal sealed class FontCache7
{
    #region Fields
    /// <summary>
    /// Each group is a SortedList, so enumeration and writing follow key order rather than
    /// insertion order.
    /// </summary>
    private readonly System.Collections.Generic.SortedList<string, FontBase2> fonts = new NameTable9<FontBase2>();
    private readonly System.Collections.Generic.SortedList<string, DrawableBase> drawables = new NameTable9<DrawableBase>();
    private readonly System.Collections.Generic.SortedList<string, ScaleEffect> effects = new NameTable9<ScaleEffect>();
    private readonly System.Collections.Generic.SortedList<int, KindOverride> images = new System.Collections.Generic.SortedList<int, KindOverride>();
    private readonly GenerationContext context;
    private readonly TextureRegistry textures = new TextureRegistry();
    /// <summary>
    /// Maps each of the four kinds to a pair of strings: GetKindName returns the Key and
    /// GetKindAlias the second value, and any other kind throws KeyNotFoundException on lookup.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<FontType, NameValuePair> kindNames;
    #endregion

    #region Constructors
    internal FontCache7(GenerationContext generationContext)
    {
        context = generationContext;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Copies the whole group just to count it; CountOf gives the same number for the four kinds
    /// without copying.
    /// </summary>
    internal int CountFor(FontType kind) => GetItems(kind).Count;

    internal int CountOf(FontType kind)
    {
        switch (kind)
        {
        case FontType.Font:
            return fonts.Count;
        case FontType.Pattern:
            return drawables.Count;
        case FontType.ExtGState:
            return effects.Count;
        case FontType.XObject:
            return images.Count;
        default:
            throw new InvalidOperationException(StringDecoder2.GetString(1580250549));
        }
    }

    internal FontBase2 FindFont(string key)
    {
        if (fonts.ContainsKey(key))
        {
            return fonts[key];
        }
        return null;
    }

    /// <summary>
    /// Writes the title and then every font key, one per line, to standard output in sorted key
    /// order.
    /// </summary>
    internal void DumpKeys(string title)
    {
        global::System.Console.Out.WriteLine(title);
        foreach (string key in fonts.Keys)
        {
            global::System.Console.Out.WriteLine(key);
        }
    }

    /// <summary>
    /// The font kind is chosen first: when fvat() holds, fvav() picks Type0 over TrueType;
    /// otherwise the standard flag picks Standard over Type1. Because the kind is part of the key,
    /// the same font and style asked for as different kinds get separate entries. byteOrder is used
    /// only when an entry is first created.
    /// </summary>
    internal FontBase2 GetOrCreateFont(TextFont textFont, bool standard, ByteOrder2 byteOrder)
    {
        FontKind3 kind;
        if (textFont.GetFont().fvat())
        {
            if (textFont.GetFont().fvav())
            {
                kind = FontKind3.Type0;
            }
            else
            {
                kind = FontKind3.TrueType;
            }
        }
        else if (standard)
        {
            kind = FontKind3.Standard;
        }
        else
        {
            kind = FontKind3.Type1;
        }
        string key = BuildFontKey(textFont, textFont.GetStyle(), kind);
        FontBase2 font = null;
        fonts.TryGetValue(key, out font);
        if (font == null)
        {
            font = FontBase2.CreateFont(context, textFont.GetStyle(), textFont.GetFont(), kind, byteOrder);
            fonts[key] = font;
        }
        return font;
    }

    /// <summary>
    /// Appends fuyt() and fuys() when each is non-null and non-empty, then the value from fvax(),
    /// then the numeric style and numeric kind after dashes. For parts "A", empty and "X" with
    /// FontStyle.Bold (1) and a kind whose value is 2, the key is "AX-1-2".
    /// </summary>
    private static string BuildFontKey(TextFont textFont, global::System.Drawing.FontStyle style, FontKind3 kind)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (textFont.GetFont().fuyt() != null)
        {
            if (textFont.GetFont().fuyt() != string.Empty)
            {
                builder.Append(textFont.GetFont().fuyt());
            }
        }
        if (textFont.GetFont().fuys() != null && textFont.GetFont().fuys() != string.Empty)
        {
            builder.Append(textFont.GetFont().fuys());
        }
        builder.Append(textFont.GetFont().fvax().__naf62cd763b5bb1b5db9887fb());
        builder.Append('-').Append((int)style);
        builder.Append('-').Append((int)kind);
        return builder.ToString();
    }

    /// <summary>
    /// Only texture sources are shared through the registry; every other source yields a new entry
    /// on each call. A registered ScaledImageNode is normalized on each lookup, and the result is
    /// stored in drawables under its own name, replacing any entry already there.
    /// </summary>
    internal DrawableBase GetOrCreateEntry(ScaledSource source, TransformMatrix4 matrix)
    {
        if (!TextureRegistry.IsTexture(source))
        {
            return CreateEntry(source, matrix);
        }
        DrawableBase entry = textures.Find(source);
        if (entry != null)
        {
            if (entry is ScaledImageNode)
            {
                entry = ((ScaledImageNode)(object)entry).Normalize();
                drawables[entry.GetName()] = entry;
            }
            return entry;
        }
        entry = CreateEntry(source, matrix);
        textures.Register(source, entry);
        return entry;
    }

    private DrawableBase CreateEntry(ScaledSource source, TransformMatrix4 matrix)
    {
        DrawableBase entry = DrawableBase.Create(source, context, matrix);
        // Drawables are keyed by name, so a new entry whose name is already present replaces the
        // earlier one.
        drawables[entry.GetName()] = entry;
        return entry;
    }

    /// <summary>
    /// Never reuses: each call adds a fresh effect under its own name.
    /// </summary>
    internal ScaleEffect CreateTransient()
    {
        ScaleEffect effect = new ScaleEffect(context);
        effects[effect.GetName()] = effect;
        return effect;
    }

    internal EncodedImage GetOrCreateBitmap(byte[] data, CropMargins margins, ColorRange range, EditableImage editable)
    {
        // Entries are matched by this hash alone. The shared table is checked first, so one
        // EncodedImage serves every cache using the same CodeGen, and the image is always added to
        // this cache's images as well, so WriteAll and WriteEntries include it here.
        int key = CropMargins.ComputeHashCode(data, margins, range);
        KindOverride image = null;
        if (!context.GetCodeGen().images.TryGetValue(key, out image))
        {
            image = new EncodedImage(context, data, margins, range, editable);
            context.GetCodeGen().images[key] = image;
        }
        images[key] = image;
        return (EncodedImage)image;
    }

    internal EncodedImage GetOrCreateBitmapSet(byte[][] data, CropMargins margins, ColorRange range, EditableImage editable)
    {
        // Every frame goes into the key, so only sets with equal frames, margins and range share
        // one entry.
        int key = CropMargins.ComputeHashCode(data[0], margins, range);
        for (int i = 1; i < data.Length; i++)
        {
            // Each further frame is folded in as key*31 plus its hash, with overflow wrapping.
            // Frame hashes 5 and 7 give 5*31+7 = 162, and the reverse order gives 222, so frame
            // order matters. data must hold at least one frame, or data[0] throws.
            key = unchecked(key * 31 + CropMargins.ComputeHashCode(data[i], margins, range));
        }
        KindOverride cached = null;
        context.GetCodeGen().images.TryGetValue(key, out cached);
        EncodedImage image = (EncodedImage)cached;
        if (image == null)
        {
            image = new EncodedImage(context, data, margins, range, editable);
            context.GetCodeGen().images[key] = image;
        }
        images[key] = image;
        return image;
    }

    /// <summary>
    /// The caller supplies the key, and size, begin and end are used only when the shared table has
    /// no entry under that key yet.
    /// </summary>
    internal ThumbnailEncoder GetOrCreateRecording(int key, global::System.Drawing.Size size, global::System.Action<global::System.IO.Stream> begin, global::System.Action<global::System.IO.Stream> end)
    {
        KindOverride cached = null;
        context.GetCodeGen().images.TryGetValue(key, out cached);
        ThumbnailEncoder encoder = (ThumbnailEncoder)(object)cached;
        if (encoder == null)
        {
            encoder = new ThumbnailEncoder(size, begin, end, context);
            context.GetCodeGen().images[key] = encoder;
        }
        images[key] = encoder;
        return encoder;
    }

    /// <summary>
    /// Dictionaries are written in the fixed order Font, Pattern, ExtGState, XObject, and empty
    /// groups write nothing.
    /// </summary>
    internal void WriteAll(ContentWriter3 writer)
    {
        WriteKind(FontType.Font, writer);
        WriteKind(FontType.Pattern, writer);
        WriteKind(FontType.ExtGState, writer);
        WriteKind(FontType.XObject, writer);
    }

    internal void WriteEntries(ContentWriter3 writer)
    {
        WriteList(fonts, writer);
        WriteList(drawables, writer);
        WriteList(effects, writer);
        WriteList(images, writer);
    }

    private void WriteKind(FontType kind, ContentWriter3 writer)
    {
        System.Collections.Generic.IList<IndexedItem6> items = GetItems(kind);
        if (items.Count == 0)
        {
            return;
        }
        writer.WriteFormatted(StringDecoder2.GetString(1580293588), GetKindName(kind));
        writer.WriteDictionaryStart();
        foreach (IndexedItem6 item in items)
        {
            writer.WriteNamedString(string.Format(StringDecoder2.GetString(1580293588), item.GetName()), item.FormatIndex());
        }
        writer.WriteDictionaryEnd();
    }

    private static void WriteList<K, V>(System.Collections.Generic.SortedList<K, V> list, ContentWriter3 writer) where V : IndexedItem6
    {
        if (list.Count == 0)
        {
            return;
        }
        foreach (V item in list.Values)
        {
            item.Write(writer);
        }
    }

    internal static string GetKindName(FontType kind)
    {
        return kindNames[kind].Key;
    }

    internal static string GetKindAlias(FontType kind)
    {
        return kindNames[kind].coxv;
    }

    /// <summary>
    /// Copies values in key order into a new list, giving one IndexedItem6 view over any of the
    /// four groups.
    /// </summary>
    private global::System.Collections.Generic.IList<IndexedItem6> ToItemList<TKey, TValue>(global::System.Collections.Generic.SortedList<TKey, TValue> list) where TValue : IndexedItem6
    {
        System.Collections.Generic.IList<IndexedItem6> result = new global::System.Collections.Generic.List<IndexedItem6>(list.Count);
        foreach (System.Collections.Generic.KeyValuePair<TKey, TValue> entry in list)
        {
            result.Add(entry.Value);
        }
        return result;
    }

    private global::System.Collections.Generic.IList<IndexedItem6> GetItems(FontType kind)
    {
        switch (kind)
        {
        case FontType.Font:
            return ToItemList(fonts);
        case FontType.Pattern:
            return ToItemList(drawables);
        case FontType.ExtGState:
            return ToItemList(effects);
        case FontType.XObject:
            return ToItemList(images);
        default:
            throw new InvalidOperationException(StringDecoder2.GetString(1580250549));
        }
    }
    #endregion

    #region Static Constructor
    /// <summary>
    /// Registers the same four kinds that CountOf, GetItems and WriteAll handle, each with a pair
    /// of decoded strings.
    /// </summary>
    static FontCache7()
    {
        kindNames = new System.Collections.Generic.Dictionary<FontType, NameValuePair>();
        kindNames.Add(FontType.Font, new NameValuePair(StringDecoder2.GetString(1580727635), StringDecoder2.GetString(1580565794)));
        kindNames.Add(FontType.Pattern, new NameValuePair(StringDecoder2.GetString(1580292658), StringDecoder2.GetString(1580727666)));
        kindNames.Add(FontType.ExtGState, new NameValuePair(StringDecoder2.GetString(1580250524), StringDecoder2.GetString(1580250540)));
        kindNames.Add(FontType.XObject, new NameValuePair(StringDecoder2.GetString(1580250535), StringDecoder2.GetString(1580565930)));
    }
    #endregion
}
