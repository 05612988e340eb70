/// <summary>
/// Writes or reads the zipped export package. Symbols holds the title and the definitions, and Tags
/// holds the metadata stamp.
/// </summary>
internal sealed class ExportWriter : TreeVisitor
{
    internal ReportWriter4 Symbols;

    internal ExportMetadata Tags;

    public bool IsOpen;

    public ExportWriter(string path, ByteBuffer data, ItemCollection22 items)
        : base(default(Handle3))
    {
        Initialize(this, path, data, items);
    }

    /// <summary>
    /// When any source is given, it loads from that source. Otherwise output is forwarded into
    /// Symbols. Symbols is created before Load, because Load writes the title into it.
    /// </summary>
    protected static void Initialize(ExportWriter writer, string path, ByteBuffer data, ItemCollection22 items)
    {
        TreeVisitor.Reset(writer);
        writer.IsOpen = true;
        writer.Symbols = new ReportWriter4();
        if (path != null || data != null || items != null)
        {
            writer.Load(path, data, items);
        }
        else
        {
            ForwardingSink forwardingSink = new ForwardingSink(writer.Symbols);
            writer.Output = forwardingSink;
        }
        writer.Tags = new ExportMetadata();
    }

    public string GetTitle()
    {
        return Symbols.GetName();
    }

    /// <summary>
    /// Registers the fixed metadata entries first, then one part per definition. Each part is named
    /// from the definition's column and text. The content-type dictionary is registered last, after
    /// all the definition pairs have been collected.
    /// </summary>
    public ItemCollection22 BuildDocument()
    {
        ItemCollection22 collection = new ItemCollection22();
        collection.Register(string.Empty, StringDecoder2.GetString(1579407850), Symbols.BuildReport(), null);
        collection.Register(string.Empty, StringDecoder2.GetString(1579396790), VersionInfo.GetVersion(), null);
        collection.Register(string.Empty, StringDecoder2.GetString(1580670401), LabelProvider6.GetLabel(), null);
        collection.Register(string.Empty, StringDecoder2.GetString(1579407860), Tags.BuildStamp(), null);
        collection.Register(string.Empty, StringDecoder2.GetString(1579407749), ComposedNameProvider.GetComposedName(), null);
        PdfDynamicObject dictionary = new PdfDynamicObject();
        int index = 0;
        DynamicArray<object> definitions = Symbols.GetDefinitions();
        while (index < definitions.Count)
        {
            Glyph2 glyph = (Glyph2)definitions[index];
            index++;
            // Entry names differ only by column and text, so two definitions with the same column
            // and text would register the same name.
            string entryName = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580688911), StringOps.ToText(glyph.Column)), StringDecoder2.GetString(1580704052)), glyph.Text);
            dictionary.AppendPair(glyph.Text, StringOps.Concat(StringDecoder2.GetString(1579407766), entryName));
            collection.Register(StringDecoder2.GetString(1579407766), entryName, null, glyph.Data);
        }
        collection.Register(StringDecoder2.GetString(1579407782), StringDecoder2.GetString(1579407798), dictionary.BuildDictionaryText(), null);
        return collection;
    }

    public ByteBuffer ExportStream()
    {
        ChunkBuffer buffer = new ChunkBuffer();
        ZipArchiveWriter archiveWriter = new ZipArchiveWriter(buffer);
        ItemCollection22 document = BuildDocument();
        // IsOpen is passed through to the entry conversion. Load, by contrast, always converts
        // with false.
        archiveWriter.WriteEntries(document.ToEntries(IsOpen));
        Close();
        return buffer.ToBuffer();
    }

    /// <summary>
    /// Sources are tried in order: path, then data, then items. Only the first non-null one is
    /// read, and items must not be null when the other two are. Only the title entry is applied. A
    /// named entry is skipped, and every other entry is read but not used.
    /// </summary>
    public void Load(string path, ByteBuffer data, ItemCollection22 items)
    {
        string name;
        ListenerRegistry<object> entries = null;
        if (path != null)
        {
            FileStreamWrapper file = FileHelper.OpenRead(path, default(OptionalValue<bool>));
            entries = ZipArchiveReader.Parse(file);
            file.Close();
        }
        else if (data != null)
        {
            entries = ZipArchiveReader.Parse(new BufferStream2(data, default(OptionalValue<int>), default(OptionalValue<int>)));
        }
        else
        {
            entries = items.ToEntries(false);
        }
        LinkedNode4<object> node = entries.Head;
        while (node != null)
        {
            object entry = node.Value;
            node = node.Next;
            name = StringOps.ToText(StringOps.GetField(entry, StringDecoder2.GetString(1580697451), 1648581351, true));
            // The record is read before the name checks, so even skipped entries are decoded.
            ByteBuffer content = ZipArchiveReader.ApplyRecord(entry);
            if (name == StringDecoder2.GetString(1579407427))
            {
                continue;
            }
            if (name == StringDecoder2.GetString(1579407850))
            {
                Symbols.SetName(content);
            }
        }
    }

    public void Close()
    {
    }

    public override object SetMember(string name, int hash, object value, bool returnErrorIfFailed)
    {
        switch (hash)
        {
            case 1213811397:
                Tags = (ExportMetadata)value;
                return value;
            case 427265337:
                Symbols = (ReportWriter4)value;
                return value;
            case 1519815392:
                IsOpen = StringOps.ToBool(value);
                return value;
            default:
                return base.SetMember(name, hash, value, returnErrorIfFailed);
        }
    }

    public override object GetFlags(string name, int hash, bool createAllowed, bool raiseErrorIfFailed, bool skipPrivateMembers)
    {
        switch (hash)
        {
            case 427265337:
                return Symbols;
            case 1213811397:
                return Tags;
            case 1214453688:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580917258), 1214453688);
            case 1238895540:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440307), 1238895540);
            case 1496353029:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579407463), 1496353029);
            case 1842537900:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579395366), 1842537900);
            case 1759056707:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579407472), 1759056707);
            case 1519815392:
                return IsOpen;
            default:
                return base.GetFlags(name, hash, createAllowed, raiseErrorIfFailed, skipPrivateMembers);
        }
    }

    public override object Invoke(string name, int hash, object[] callArguments)
    {
        switch (hash)
        {
            case 1496353029:
                // Missing trailing arguments are passed as null.
                Load(StringOps.ToText(callArguments.Length != 0 ? callArguments[0] : null), (ByteBuffer)(callArguments.Length > 1 ? callArguments[1] : null), (ItemCollection22)(callArguments.Length > 2 ? callArguments[2] : null));
                return null;
            case 1842537900:
                return BuildDocument();
            case 1759056707:
                return GetTitle();
            case 1214453688:
                Close();
                return null;
            case 1238895540:
                return ExportStream();
            default:
                return base.Invoke(name, hash, callArguments);
        }
    }

    public override void SetHandler(DynamicArray<string> targets)
    {
        targets.Add(StringDecoder2.GetString(1579420120));
        targets.Add(StringDecoder2.GetString(1580670483));
        targets.Add(StringDecoder2.GetString(1580725538));
        base.SetHandler(targets);
    }
}
