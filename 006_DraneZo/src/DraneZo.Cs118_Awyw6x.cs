/*
 * Collects independent internal helpers that share no state, looking up most names and markers
 * from StringTable5 by number. The larger ones pack list entries into a ChainTable two ints each,
 * copy an XML element's children and attributes into settings, and load an archive into path-keyed
 * entry streams with content types and numbered piece reassembly. A stack-based depth-first
 * enumerator walks IQueryNode trees. The rest are small: a layout descriptor element, a
 * one-character holder, a routine styling each node of an annotation chain, a flag holder and a
 * color conversion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

/// <summary>
/// Fixed-length list in which entry i occupies ChainTable slots 2i and 2i+1; only Count, the
/// indexer and CopyEntries work, and every other IList member throws NotSupportedException.
/// </summary>
internal sealed class PackedEntryList : DisposableBase, IList<SizedValue>
{
    /// <summary>
    /// Number of entries, fixed at construction; the table holds twice this many slots.
    /// </summary>
    private readonly int count;
    private readonly ChainTable values;

    public PackedEntryList(int capacity)
    {
        count = capacity;
        values = new ChainTable(capacity * 2);
    }

    public int Count => count;

    public bool IsReadOnly => true;

    /// <summary>
    /// Slot 2i packs kind into bits 16 and up and extra into the low 16 bits; slot 2i+1 holds the
    /// raw value. Example: kind 3, extra -2 is stored as 3 &lt;&lt; 16 | 0xFFFE = 0x0003FFFE;
    /// reading back, the short cast gives -2 and &gt;&gt; 16 then the byte cast gives 3.
    /// </summary>
    public SizedValue this[int index]
    {
        get
        {
            // The short cast keeps only the low 16 bits and sign-extends them, undoing the ushort
            // packing done by the setter.
            var extra = (short)values[index * 2];
            var raw = values[index * 2 + 1];
            var kind = (byte)(values[index * 2] >> 0x10);

            // The returned entry keeps the table and index so raw-value writes through it land
            // back in slot 2i+1.
            return new PackedEntry(kind, extra, raw, values, index);
        }
        set
        {
            // Extra is cast to ushort first so a negative value cannot sign-extend into the kind
            // bits; << binds tighter than |, so kind is shifted before the merge.
            values[index * 2] = value.GetKind() << 0x10 | (ushort)value.GetExtra();
            values[(index * 2) + 1] = value.ReadRawValue();
        }
    }
   
   System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
   {
       return GetEnumerator();
   }
   
   public IEnumerator<SizedValue> GetEnumerator()
   {
       throw new System.NotSupportedException();
   }

   public void Add(SizedValue item)
   {
       throw new NotSupportedException();
   }

   public void Clear()
   {
       throw new NotSupportedException();
   }

   public bool Contains(SizedValue item)
   {
       throw new NotSupportedException();
   }

   public void CopyTo(SizedValue[] array, int arrayIndex)
   {
       throw new NotSupportedException();
   }

   public bool Remove(SizedValue item)
   {
       throw new NotSupportedException();
   }

   public int IndexOf(SizedValue item)
   {
       throw new NotSupportedException();
   }

   public void Insert(int index, SizedValue item)
   {
       throw new NotSupportedException();
   }

   public void RemoveAt(int index)
   {
       throw new NotSupportedException();
   }

   /// <summary>
   /// Indices and length count entries, so each is doubled to address two slots per entry; copying
   /// 3 entries from index 1 moves slots 2 through 7.
   /// </summary>
   public static void CopyEntries(PackedEntryList source, int sourceIndex, PackedEntryList target, int targetIndex, int length)
   {
       ChainTable.CopyRange(source.values, sourceIndex * 2, target.values, targetIndex * 2, length * 2);
   }

    protected override void DisposeManaged()
    {
        base.DisposeManaged();
    }

    // Simple wrapper over the array data.
    private sealed class PackedEntry : SizedValue
    {
        /// <summary>
        /// Table shared with the owning list; position is the entry index, not the slot index.
        /// </summary>
        private readonly IIndexable store;
        private readonly int position;

        public PackedEntry(byte kind, short extra, int raw, IIndexable store, int position) : base(kind, extra, raw)
        {
            this.store = store;
            this.position = position;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override int ReadRawValue()
        {
            return base.ReadRawValue();
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void WriteRawValue(int value)
        {
            // Updates the base copy and writes the value through to slot 2*position+1 so the list
            // sees the change; reads still come from the copy taken when the indexer built this
            // entry.
            base.WriteRawValue(value);
            store[position * 2 + 1] = value;
        }
    }
}

/// <summary>
/// Supplies a fixed name taken from the string table.
/// </summary>
internal sealed class DefaultNameProvider : DescriptionBase
{
    public override string GetName()
    {
        return StringTable5.Lookup(-843728420);
    }
}

/// <summary>
/// Built through FromXmlNode, which fills settings from an element's children and then its
/// attributes. Names are compared ignoring case, unknown names are skipped, and a value that fails
/// to parse leaves its setting untouched instead of throwing.
/// </summary>
internal sealed class XmlConfigReader : ConfigSettings
{
    /// <summary>
    /// Set only from a parsed attribute; stays 0 when that attribute is absent or not a valid
    /// unsigned integer.
    /// </summary>
    private UInt32 version;

    internal UInt32 GetVersion()
    {
        return version;
    }

    internal void SetVersion(UInt32 value)
    {
        version = value;
    }
    /// <summary>
    /// The node must be an element: XmlNode.Attributes is null for other node types, and the
    /// attribute loop would then throw.
    /// </summary>
    internal static XmlConfigReader FromXmlNode(System.Xml.XmlNode node)
    {
        var reader = new XmlConfigReader();
        ReadChildNodes(node, reader);
        ReadAttributes(node, reader);
        return reader;
    }

    /// <summary>
    /// Two recognized children are parsed as borders, one supplies its inner text, and two hand
    /// their own child nodes to ChildParser; a repeated child calls its setter again.
    /// </summary>
    private static void ReadChildNodes(XmlNode node, XmlConfigReader target)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable5.Lookup(-844457090), StringComparison.OrdinalIgnoreCase))
            {
                target.SetBorder(BorderParser.Parse(child));
            }
            else if (child.LocalName.Equals(StringTable5.Lookup(-844292748), StringComparison.OrdinalIgnoreCase))
            {
                target.SetHighlightBorder(BorderParser.Parse(child));
            }
            else if (child.LocalName.Equals(StringTable5.Lookup(-844455758), StringComparison.OrdinalIgnoreCase))
            {
                target.SetText(child.InnerText);
            }
            else if (child.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
            {
                target.SetItems(ChildParser.ParseItems(child.ChildNodes));
            }
            else if (child.LocalName.Equals(StringTable5.Lookup(-844455684), StringComparison.OrdinalIgnoreCase))
            {
                target.SetSelectedItems(ChildParser.ParseSelection(child.ChildNodes));
            }
        }
    }
    /// <summary>
    /// Only two values are recognized, mapping to the zero format and to JPEG; any other value
    /// leaves the format as it was.
    /// </summary>
    private static void ApplyFormat(XmlConfigReader target, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-845079867), StringComparison.OrdinalIgnoreCase))
        {
            target.SetFormat(0);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844455604), StringComparison.OrdinalIgnoreCase))
        {
            target.SetFormat(XMPThumbnailFormat.JPEG);
        }
    }

    /// <summary>
    /// Three recognized values map to 0, Choice and Date, and anything else leaves the line cap
    /// unchanged; the Choice value uses the same table key as the Choice value in ApplyAlignment.
    /// </summary>
    private static void ApplyLineCap(XmlConfigReader target, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-844184696), StringComparison.OrdinalIgnoreCase))
        {
            target.SetLineCap(0);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
        {
            target.SetLineCap(LineCap2.Choice);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-845079303), StringComparison.OrdinalIgnoreCase))
        {
            target.SetLineCap(LineCap2.Date);
        }
    }

    /// <summary>
    /// Same pattern as ApplyLineCap for alignment: 0, Choice or Date, with other values ignored.
    /// </summary>
    private static void ApplyAlignment(XmlConfigReader target, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-845079328), StringComparison.OrdinalIgnoreCase))
        {
            target.SetAlignment(0);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
        {
            target.SetAlignment(TextAlign.Choice);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-845079332), StringComparison.OrdinalIgnoreCase))
        {
            target.SetAlignment(TextAlign.Date);
        }
    }

    /// <summary>
    /// Attributes are matched by local name, so any prefix is ignored. Integers use default
    /// current-culture parsing: the UInt32 settings reject negatives such as -1, while the tab
    /// index accepts them.
    /// </summary>
    private static void ReadAttributes(XmlNode node, XmlConfigReader target)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
            {
                if (UInt32.TryParse(attribute.Value, out var parsedVersion))
                {
                    target.SetVersion(parsedVersion);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844220893), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out var visible))
                {
                    target.SetVisible(visible);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-845079711), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out var readOnly))
                {
                    target.SetReadOnly(readOnly);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455587), StringComparison.OrdinalIgnoreCase))
            {
                ApplyFormat(target, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457688), StringComparison.OrdinalIgnoreCase))
            {
                target.SetName(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
            {
                target.SetDefaultValue(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457495), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out var required))
                {
                    target.SetRequired(required);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844454579), StringComparison.OrdinalIgnoreCase))
            {
                target.SetValue(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
            {
                if (UInt32.TryParse(attribute.Value, out var maxLength))
                {
                    target.SetMaxLength(maxLength);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
            {
                // AllowDecimalPoint alone with the invariant culture accepts "12.5" but rejects
                // "-3", "1,000", "1e3" and surrounding spaces, so such widths are skipped.
                if (Double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint,
                        System.Globalization.CultureInfo.InvariantCulture, out var number))
                {
                    target.SetWidth(number);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844184743), StringComparison.OrdinalIgnoreCase))
            {
                ApplyLineCap(target, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455792), StringComparison.OrdinalIgnoreCase))
            {
                ApplyAlignment(target, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457173), StringComparison.OrdinalIgnoreCase))
            {
                // Height and font size use the same strict number format as width.
                if (Double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint,
                        System.Globalization.CultureInfo.InvariantCulture, out var number))
                {
                    target.SetHeight(number);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
            {
                if (Double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint,
                        System.Globalization.CultureInfo.InvariantCulture, out var number))
                {
                    target.SetFontSize(number);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
            {
                target.SetFontName(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844868219), StringComparison.OrdinalIgnoreCase))
            {
                if (int.TryParse(attribute.Value, out var tabIndex))
                {
                    target.SetTabIndex(tabIndex);
                }
            }
        }
    }
}

/// <summary>
/// Layout element with a fixed element name and required-name list, a settable owner, and a
/// position kind that is always Position.
/// </summary>
internal sealed class DescriptorProvider : BaseElement2, LayoutSource
{
    private LayoutElement2 owner;

    /// <summary>
    /// Returns a fresh instance carrying none of this object's state, such as its owner.
    /// </summary>
    internal override ConfigNode2 CreateNew()
    {
        return new DescriptorProvider();
    }

    internal override string GetElementName()
    {
        return StringTable5.Lookup(-844424324);
    }

    /// <summary>
    /// Ten names, four from other providers and six from the string table; a new array is built on
    /// each call.
    /// </summary>
    internal override string[] GetRequiredNames()
    {
        return new[]
        {
            NameProvider2.GetName(), KeyProvider2.GetKey(), DimensionValue.GetName2(), NameSource.GetName(), StringTable5.Lookup(-844763948), StringTable5.Lookup(-844425072),
            StringTable5.Lookup(-844423859), StringTable5.Lookup(-844356434), StringTable5.Lookup(-844176840), StringTable5.Lookup(-844176692)
        };
    }

    /// <summary>
    /// Reads the value of the item found under a fixed table name and casts it to PageParity.
    /// </summary>
    internal ValueParser.PageParity GetSourceProvider()
    {
        return (ValueParser.PageParity)FindItem(StringTable5.Lookup(-844420052)).GetValue();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ValueParser.LayoutDirection GetPositionKind()
    {
        return ValueParser.LayoutDirection.Position;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public LayoutElement2 Owner()
    {
        return owner;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void Owner(LayoutElement2 value)
    {
        owner = value;
    }

    internal override bool IsEnabled()
    {
        return true;
    }
}

/// <summary>
/// Holds one character; MatchChar reports whether the first character of text differs from it and,
/// if so, stores the new one.
/// </summary>
internal sealed class CharTokenMatcher : ConverterBase4
{
    /// <summary>
    /// Returns true only on a change. Example: with 'a' held, "bc" stores 'b' and returns true,
    /// then "bx" returns false. An empty string throws IndexOutOfRangeException at text[0].
    /// </summary>
    public override bool MatchChar(string text)
    {
        var ch = text[0];
        if ((char)GetValue() != ch)
        {
            SetValue(ch);
            return true;
        }

        return false;
    }

    public override string GetValueText()
    {
        return GetValue().ToString();
    }

    /// <summary>
    /// Copies only the held value into a new matcher.
    /// </summary>
    protected override ConverterBase4 CloneCore()
    {
        var copy = new CharTokenMatcher();
        copy.SetValue(GetValue());
        return copy;
    }
}

internal sealed class ChainBuilder
{
    /// <summary>
    /// A null container is allowed; the reset, range marking, width and Complete steps are then
    /// skipped.
    /// </summary>
    public static void LinkSegments(ContainerBase2 container, IValueCell<AnnotationEntry> cells, ShapeStyle4 style)
    {
        // One style object is reused for every node; each pass reassigns its flags and copied
        // values so they do not carry over from the previous node.
        var segmentStyle = new ShapeStyle4(0, style);
        AnnotationEntry first = null, last = null, current;
        ITreeNode firstNode = null, lastNode = null, node;

        container?.ResetLayout();
        var entries = new System.Collections.Generic.List<AnnotationEntry>();
        // Reads every cell. first and last track only entries with GetOrder() >= 0, while the node
        // list collects callback targets and span markers regardless of order.
        while (cells.HasValue())
        {
            current = cells.GetValue(); // Get the current element
            if (current != null)
            {
                if (current.GetOrder() >= 0)
                {
                    if (first == null)
                    {
                        first = current;
                    }

                    last = current;
                }
            }

            // Type patterns never match null, so a null cell adds nothing; entries of other types
            // are not styled.
            switch (current)
            {
                // A callback item contributes its target, whose node becomes lastNode; firstNode
                // keeps the first such node.
                case ItemCallbackImpl _:
                {
                    entries.Add(current.GetTarget());
                    lastNode = current.GetTarget().GetNode();
                    firstNode = firstNode ?? lastNode;
                }
                break;
                case EditResolver.SpanEditMarker _:
                    entries.Add(current);
                    break;
            }
        }

        // With no entry of non-negative order nothing is marked or styled, even when the node list
        // is not empty.
        if (first == null)
        {
            return;
        }

        if (container != null)
        {
            // The range runs from the start of the first ordered entry to the end of the last and
            // is unmarked with the same bounds after styling.
            container.MarkRange(true, container.GetStartIndex(first), container.GetEndIndex(last));
        }

        var cursor = new EntryCursor<AnnotationEntry>(new ListIterator<AnnotationEntry>(entries));
        while ((node = cursor.Next()) != null)
        {
            // Flag 32 goes only on the first callback node and flag 128 only on the last, so a
            // single such node gets both; padding likewise applies only to the first node, others
            // getting 0.
            segmentStyle.SetFlag(32, ReferenceEquals(node, firstNode));
            segmentStyle.SetFlag(128, ReferenceEquals(node, lastNode));
            segmentStyle.SetMiterLimit(style.GetMiterLimit());
            segmentStyle.SetPadding((ReferenceEquals(node, firstNode) ? style.GetPadding() : 0));
            segmentStyle.SetMargin(style.GetMargin());
            segmentStyle.SetLineKind(style.GetLineKind());
            // Without a container, opacity is never set here and keeps what the constructor gave
            // it.
            if (container != null)
            {
                segmentStyle.SetOpacity(container.GetWidth());
            }

            node.Apply(cursor, segmentStyle);
        }

        if (container != null)
        {
            container.MarkRange(false, container.GetStartIndex(first), container.GetEndIndex(last));
            // Complete receives the last ordered entry, after the range is unmarked.
            container.Complete(last);
        }
    }
}

internal sealed class FlagHolder3
{
    private bool flag;

    internal bool GetFlag()
    {
        return flag;
    }

    internal void SetFlag(bool value)
    {
        flag = value;
    }
}

/// <summary>
/// Archive of path-keyed entry streams read from a file or stream; loading reads entries, then
/// resolves content types, then builds the index.
/// </summary>
internal sealed class ResourcePack : PathResolver
{
    public ResourcePack(string path)
    {
        // The file is opened read-only and closed once Load returns, by which point every entry
        // has been copied into its own stream.
        using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            Load(stream);
        }
    }

    public ResourcePack(Stream input)
    {
        // The caller keeps ownership of input; it is read but not closed here.
        Load(input);
    }

    /// <summary>
    /// Each stream is rewound first because earlier reads may have left it at the end; leading '/'
    /// characters are trimmed from stored paths, and Save runs once after all entries.
    /// </summary>
    public override void WriteTo(Stream output)
    {
        var writer = new ArchiveWriter(output);
          foreach (ArchiveEntry2 item in GetEntries())
          {
              item.GetStream().Position = 0;
              writer.AddEntry(TrimLeadingSlash(item.GetPath()), item.GetStream());
          }
          writer.Save();
    }

    /// <summary>
    /// Writes every entry's bytes back to back in entry order with no names or separators, closing
    /// each entry's stream after copying it.
    /// </summary>
    public void WriteMerged(Stream output)
    {
        foreach (ArchiveEntry2 entry in GetEntries())
        {
            entry.GetStream().Position = 0;
            var data = new byte[entry.GetStream().Length];
            entry.GetStream().Read(data, 0, data.Length);
            entry.GetStream().Close();
            output.Write(data, 0, data.Length);
        }

        output.Flush();
    }

    /// <summary>
    /// ReadEntries must run first, since ReadContentTypes reads the content-type part from the
    /// loaded entries through OpenResourceStream; types are applied before BuildIndex.
    /// </summary>
    private void Load(Stream input)
    {
        ReadEntries(input);
        var contentTypes = ReadContentTypes();
        ApplyContentTypes(contentTypes);
        BuildIndex();
    }

    /// <summary>
    /// Each name is normalized by ToInternalPath, its data copied into the entry's stream, and that
    /// stream rewound so later readers start at offset 0.
    /// </summary>
    private void ReadEntries(Stream input)
    {
        var reader = new ItemReader(input);
        while (reader.MoveNext())
        {
            var entry = new StreamEntry(ToInternalPath(reader.ReadString()));
            reader.CopyTo(entry.GetStream());
            entry.GetStream().Position = 0;
            GetEntries().Add(entry);
        }
    }

    /// <summary>
    /// A null basePath skips relative resolution; otherwise a leading table prefix is resolved
    /// against basePath before the exact lookup and the numbered-piece fallback.
    /// </summary>
    public Stream OpenResourceStream(string path, string basePath)
    {
        if (basePath != null && path.StartsWith(StringTable5.Lookup(-845048301)))
        {
            var baseFolder = basePath;
            if (baseFolder.EndsWith(StringTable5.Lookup(-844751364)))
            {
                baseFolder = baseFolder.TrimEnd('/');
            }

            // Each pass drops three characters from path and the last separator-delimited segment
            // of baseFolder; once baseFolder has no separator left, LastIndexOf returns -1 and
            // Substring throws.
            while (path.StartsWith(StringTable5.Lookup(-845048301)))
            {
                path = path.Substring(3);
                baseFolder = baseFolder.Substring(0, baseFolder.LastIndexOf(StringTable5.Lookup(-844751364)));
            }

            path = baseFolder + StringTable5.Lookup(-844751364) + path;
        }

        // An exact match returns the entry's stream at whatever position it currently has.
        if (GetEntries().Contains(path))
        {
            return GetEntry(path).GetStream();
        }

        // Three substrings of path are replaced with table strings before path is inserted into
        // the format string that becomes the regex.
        var pattern = string.Format(StringTable5.Lookup(-845000564),
            path.Replace(StringTable5.Lookup(-844757322), StringTable5.Lookup(-845000544))
            .Replace(StringTable5.Lookup(-844752421), StringTable5.Lookup(-845000521))
            .Replace(StringTable5.Lookup(-844753667), StringTable5.Lookup(-845000514)));
        // Keyed by the number captured from each matching path, so pieces join in ascending
        // numeric order whatever the entry order: pieces 10, 2, 1 join as 1, 2, 10. A repeated
        // number makes Add throw ArgumentException, and a non-numeric capture makes int.Parse
        // throw.
        var parts = new System.Collections.Generic.SortedList<int, Stream>();
        foreach (ArchiveEntry2 item in GetEntries())
        {
            var match = Regex.Match(item.GetPath(), pattern, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                parts.Add(int.Parse(match.Groups[StringTable5.Lookup(-844727039)].Captures[0].Value), item.GetStream());
            }
        }

        // When nothing matches, an empty stream is returned rather than null.
        var merged = new MemoryStream();
        foreach (var item in parts.Values)
        {
            StreamCopier.Copy(item, merged);
        }

        // Rewound so the caller reads the joined data from the start.
        merged.Seek(0, SeekOrigin.Begin);
        return merged;
    }

    /// <summary>
    /// Reads the content types keyed by extension and by part name.
    /// </summary>
    private System.Collections.Generic.IDictionary<string, string> ReadContentTypes()
    {
        System.Collections.Generic.IDictionary<string, string> contentTypes = new System.Collections.Generic.Dictionary<string, string>();
        // Opened with no base path, so no relative resolution occurs; reading stops at the end of
        // the table-named element, and elements of other kinds are skipped.
        var stream = OpenResourceStream(StringTable5.Lookup(-844732523), null);
        var reader = new XmlReaderWrapper(stream);
        while (reader.AdvanceToEnd(StringTable5.Lookup(-844732502)))
        {
            var name = reader.GetLocalName();
            if (name == StringTable5.Lookup(-844734412))
            {
                ReadDefault(reader, contentTypes);
            }
            else if (name == StringTable5.Lookup(-844734236))
            {
                ReadOverride(reader, contentTypes);
            }
            else
            {
                reader.SkipCurrentElement();
            }
        }

        return contentTypes;
    }

    /// <summary>
    /// Stores key to content type only when both attributes are present and non-empty; a later
    /// element with the same key replaces the earlier one.
    /// </summary>
    private static void ReadDefault(XmlReaderWrapper reader, System.Collections.Generic.IDictionary<string, string> contentTypes)
    {
        string contentType = null, key = null;
        while (reader.MoveToNextNonNamespaceAttribute())
        {
            var name = reader.GetLocalName();
            if (name == StringTable5.Lookup(-844734266))
            {
                key = reader.GetValue();
            }
            else if (name == StringTable5.Lookup(-844734250))
            {
                contentType = reader.GetValue();
            }
        }

        if (!string.IsNullOrEmpty(contentType) && !string.IsNullOrEmpty(key))
        {
            contentTypes[key] = contentType;
        }
    }

    /// <summary>
    /// Same as ReadDefault but takes the key from a different attribute; both kinds share one
    /// dictionary.
    /// </summary>
    private static void ReadOverride(XmlReaderWrapper reader, System.Collections.Generic.IDictionary<string, string> contentTypes)
    {
        string contentType = null, key = null;
        while (reader.MoveToNextNonNamespaceAttribute())
        {
            var name = reader.GetLocalName();
            if (name == StringTable5.Lookup(-844734219))
            {
                key = reader.GetValue();
            }
            else if (name == StringTable5.Lookup(-844734250))
            {
                contentType = reader.GetValue();
            }
        }

        if (!string.IsNullOrEmpty(contentType) && !string.IsNullOrEmpty(key))
        {
            contentTypes[key] = contentType;
        }
    }

    /// <summary>
    /// An exact path match wins over an extension match; with neither, the entry's type is set to
    /// null. TryGetValue always writes its out value, so no type carries over from the previous
    /// entry.
    /// </summary>
    private void ApplyContentTypes(System.Collections.Generic.IDictionary<string, string> contentTypes)
    {
        string contentType;
        foreach (ArchiveEntry2 item in GetEntries())
        {
            if (!contentTypes.TryGetValue(item.GetPath(), out contentType))
            {
                contentTypes.TryGetValue(item.GetExtension(), out contentType);
            }

            item.SetContentType(contentType);
        }
    }

    private static string TrimLeadingSlash(string path)
    {
        char[] separators = new[] { '/' };
        return path.TrimStart(separators);
    }

    /// <summary>
    /// Converts backslashes to '/' and prepends the table prefix, so "a\b.xml" becomes the prefix
    /// followed by "a/b.xml".
    /// </summary>
    private static string ToInternalPath(string path)
    {
        string prefix = StringTable5.Lookup(-844751364);
        string name = path;
        return prefix + name.Replace('\\', '/');
    }
}

/// <summary>
/// Depth-first walk without recursion that yields only leaves: an empty node is yielded itself,
/// while a terminal node is recorded with a null node and so appears as null in Current. Inner
/// nodes are passed through but never yielded.
/// </summary>
internal sealed class TreeEnumerator : System.Collections.Generic.IEnumerator<IQueryNode>
{
    /// <summary>
    /// Next node to visit; null means the walk must climb back up through frames.
    /// </summary>
    private IQueryNode current;
    /// <summary>
    /// Position of current within its parent's child list, saved in the frame pushed for it.
    /// </summary>
    private int index;
    /// <summary>
    /// One frame per node on the path from the root; a terminal's null frame sits on top only until
    /// the next pass pops it.
    /// </summary>
    private readonly System.Collections.Generic.Stack<TraversalFrame> frames;
    /// <summary>
    /// The head is what Current reports; MoveNext drops it before looking for more.
    /// </summary>
    private readonly System.Collections.Generic.LinkedList<IQueryNode> pending;
    private readonly IQueryNode root;

    internal TreeEnumerator(IQueryNode start)
    {
        this.current = start;
        frames = new System.Collections.Generic.Stack<TraversalFrame>();
        pending = new System.Collections.Generic.LinkedList<IQueryNode>();
        root = start;
    }

    /// <summary>
    /// A node counts as terminal when IsEmpty throws any exception, or when its kind is Character.
    /// </summary>
    private bool IsTerminal()
    {
        try
        {
            current.IsEmpty();
        }
        catch (Exception)
        {
            return true;
        }

        return current.GetKind() == NodeKind.Character;
    }

    /// <summary>
    /// Example: root R with a Character child A and an empty child B. The first call pushes R,
    /// visits A, pops A's null frame, queues null and moves to B, so Current is null. The second
    /// call pushes and pops B, queues B, then pops R since B was its last child, so Current is B.
    /// The third call finds no frames and returns false.
    /// </summary>
    public bool MoveNext()
    {
        if (pending.Count > 0)
        {
            pending.RemoveFirst();
        }

        if (pending.Count > 0)
        {
            return true;
        }

        while (current != null || frames.Count != 0)
        {
            if (current != null)
            {
                if (IsTerminal())
                {
                    frames.Push(new TraversalFrame(null, index));
                    current = null;
                    index = 0;
                }
                else
                {
                    frames.Push(new TraversalFrame(current, index));
                    index = 0;
                    if (!current.IsEmpty()
                        && current.GetKind() != NodeKind.Character
                        && current.ToList().Count >= 1)
                    {
                        current = current.ToList()[0];
                    }
                    else
                    {
                        current = null;
                    }
                }
            }
            else
            {
                var frame = frames.Pop();
                if (frame.Node == null || frame.Node.IsEmpty())
                {
                    pending.AddLast(frame.Node);
                }

                // Pops every ancestor whose finished child was its last, discarding an inner
                // node's frame once all its children are done; the top frame here is never a null
                // terminal frame.
                while (frames.Count != 0 && frame.Index == frames.Peek().Node.ToList().Count - 1)
                {
                    frame = frames.Pop();
                }

                if (frames.Count != 0)
                {
                    // Moves to the next sibling; when no frames remain, current stays null and the
                    // outer loop ends.
                    current = frames.Peek().Node.ToList()[(frame.Index) + 1];
                    index = frame.Index + 1;
                }

                if (pending.Count > 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Restores the start state so the walk can run again from root.
    /// </summary>
    public void Reset()
    {
        current = root;
        index = 0;
        frames.Clear();
        pending.Clear();
    }

    public IQueryNode Current
    {
        get
        {
            // Null before the first MoveNext, after the walk ends, and for terminal leaves.
            if (pending.First != null)
            {
                return pending.First.Value;
            }

            return null;
        }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Saved node and its index within its parent's child list.
    /// </summary>
    private sealed class TraversalFrame
    {
        public IQueryNode Node;
        public int Index;

        public TraversalFrame(IQueryNode node, int index)
        {
            Node = node;
            Index = index;
        }
    }
}

internal sealed class ColorMapper
{
    /// <summary>
    /// Conversion is delegated entirely to ColorValue6.FromColor.
    /// </summary>
    internal static ColorValue6 ToZplColor(Color color)
    {
        return ColorValue6.FromColor(color);
    }
}
