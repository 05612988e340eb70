/*
 * Holds a document as a set of named package entries and converts it to and from that form.
 * DocumentModel3 creates its parts in Initialize and then either starts empty or fills them
 * through LoadDocument from a file path, a byte buffer or an existing PropertyBag3. BuildPackage
 * walks the pages and their bands to write numbered entries and then a fixed set of trailing
 * entries, and SaveToStream serializes that package into a buffer. Fields and methods can also be
 * reached by integer id through the overridden SetField, GetField and InvokeMethod. The smaller
 * types are a line-break node, two stack-evaluated commands, a text-style holder, a resource
 * reference parsed from a node collection, and an operator instruction holding a name and an
 * operand dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

/// <summary>
/// Exposes the document's parts as public fields so the id-dispatch overrides below can read and
/// replace them directly; most are created in Initialize, but Annotations is only created by
/// LoadDocument.
/// </summary>
internal sealed class DocumentModel3 : DocumentSettings
{
    public ScriptEmitter Resources;
    public ElementList3<object> Pages;
    public ReportBuilder2 Metadata;
    public ElementList3<object> Images;
    public TextBuilder3 Operators;
    public LayoutEngine3 Layout2;
    public ElementList3<object> Annotations;
    public CompareOptions2 Options;
    public bool IsCompressed;
    public bool IsLinearized;
    /// <summary>
    /// BufferSize and MaxStreamLength get their defaults in Initialize; in this class they are only
    /// read or written through the id-dispatch methods.
    /// </summary>
    public int MaxStreamLength;
    public int BufferSize;

    /// <summary>
    /// The base receives default(BaseArgs), and all real setup happens in the static Initialize so
    /// the same steps can be applied to any model passed in.
    /// </summary>
    public DocumentModel3(string path, ByteBuffer5 data, PropertyBag3 package, Tolerance<bool> compressed,
        Tolerance<bool> linearized, CompareOptions2 options) : base(default(BaseArgs))
    {
        Initialize(this, path, data, package, compressed, linearized, options);
    }

    /// <summary>
    /// Order matters: the numeric defaults and flags come first, then base members, then the parts,
    /// and only then an optional load, because LoadDocument writes into Metadata, Resources, Pages
    /// and Images and needs them to exist.
    /// </summary>
    protected static void Initialize(DocumentModel3 model, string path, ByteBuffer5 data, PropertyBag3 package,
        Tolerance<bool> compressed, Tolerance<bool> linearized, CompareOptions2 options)
    {
        model.BufferSize = 16384;
        model.MaxStreamLength = 1048576;
        model.IsLinearized = false;
        model.IsCompressed = false;
        DocumentSettings.InitializeMembers(model);
        model.Metadata = new ReportBuilder2();
        model.Pages = new ElementList3<object>();
        model.Operators = new TextBuilder3();
        model.Layout2 = new LayoutEngine3();
        model.Images = new ElementList3<object>();
        // The flags are first cleared and then overwritten from the caller's Tolerance values, so
        // the earlier false assignments only hold until this point.
        model.IsCompressed = compressed.Value;
        model.IsLinearized = linearized.Value;
        // IsEnabled starts as false here; SaveToStream later passes it to ToCollection when
        // converting the package.
        model.SetEnabled(false);
        model.Resources = new ScriptEmitter();
        // A null options argument falls back to CompareOptions2.Default, so Options is never left
        // null by construction.
        if (options != null)
        {
            model.Options = options;
        }
        else
        {
            model.Options = CompareOptions2.Default;
        }
        // Any non-null source triggers a load; LoadDocument then prefers path over data over
        // package. The early return means a loaded model does not get the ProxyEntity target
        // below.
        if (path != null || data != null || package != null)
        {
            model.LoadDocument(path, data, package);
            return;
        }
        // Only a model built with no source at all gets a ProxyEntity that wraps itself as its
        // Target.
        model.Target = new ProxyEntity(model);
    }

    public bool GetIsLinearized()
    {
        return IsLinearized;
    }

    public bool GetIsCompressed()
    {
        return IsCompressed;
    }

    public string ReadMetadata()
    {
        // Passes null to ReadText, the same argument BuildPackage uses for the metadata entry.
        return Metadata.ReadText(null);
    }

    /// <summary>
    /// Formats Fonts with CompareOptions2.Default rather than this model's Options, which
    /// BuildPackage uses for the same call.
    /// </summary>
    public string GetDefaultName()
    {
        return Fonts.Format(CompareOptions2.Default);
    }

    public int GetIndex(PriceBand band)
    {
        return Metadata.GetIndex(band);
    }

    /// <summary>
    /// The new page is owned by this model and appended at the end; its position in Pages fixes its
    /// number in BuildPackage, starting at 1.
    /// </summary>
    public SessionReport AddPage()
    {
        SessionReport page = new SessionReport(this);
        Pages.Add(page);
        return page;
    }

    /// <summary>
    /// Returns the live list, so pages a caller adds or removes here change what BuildPackage
    /// writes.
    /// </summary>
    public ElementList3<object> GetPages()
    {
        return Pages;
    }

    public ScriptEmitter GetResources()
    {
        return Resources;
    }

    /// <summary>
    /// Builds the package in page order: one text entry per page, an optional options-id entry,
    /// band and header entries plus one data entry per flagged change for pages with a band, then
    /// trailing entries for resources, operators, theme, metadata and layout.
    /// </summary>
    public PropertyBag3 BuildPackage()
    {
        // The package starts from the descriptor for the current Options; the first added entry
        // holds Fonts formatted with the same Options.
        PropertyBag3 package = BuildDescriptor(Options);
        package.AddEntry(StringTable5.Lookup(-843930212), StringTable5.Lookup(-843717333), Fonts.Format(Options), null);
        SessionReport page;
        int pageNumber = 1;
        ChangeEvent change;
        // Band numbers count only pages that have a band. With three pages where only pages 2 and
        // 3 have one, those bands are numbered 1 and 2 while their pages are 2 and 3.
        int bandNumber = 1;
        int index, changeIndex;
        // Declared outside the page loop, so duplicate change names are suppressed across the
        // whole package, not per band.
        ElementList3<string> writtenNames = new ElementList3<string>();
        index = 0;
        ElementList3<object> pages = Pages;
        while (index < pages.Count)
        {
            page = (SessionReport)pages[index];
            index++;
            package.AddEntry(StringTable5.Lookup(-843930196),
                ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843718848), ValueConverter2.ToText((object)pageNumber)), StringTable5.Lookup(-844711502)),
                page.ReadText(this), null);
            // Each page opens a theme section, appends one operator line and advances the layout
            // by one step, in page order, so those parts accumulate one record per page.
            Theme.WriteStart(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843930041), ValueConverter2.ToText((object)pageNumber)), StringTable5.Lookup(-844711502)));
            Operators.AppendLine(ValueConverter2.Concat(StringTable5.Lookup(-843930020), ValueConverter2.ToText((object)pageNumber)));
            Layout2.Advance();
            // The options-id entry is written only when the page has one; GetOptionsId is called
            // twice, once to test and once for the value.
            if (page.GetOptionsId() != null)
            {
                package.AddEntry(StringTable5.Lookup(-843930016),
                    ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843718848), ValueConverter2.ToText((object)pageNumber)), StringTable5.Lookup(-843930107)),
                    page.GetOptionsId(), null);
            }
            // A band yields two text entries, one for the band and one for its header, both named
            // from bandNumber rather than pageNumber.
            if (page.Band != null)
            {
                package.AddEntry(StringTable5.Lookup(-843930091),
                    ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-845097067), ValueConverter2.ToText((object)bandNumber)), StringTable5.Lookup(-844711502)),
                    page.Band.ReadText(null), null);
                package.AddEntry(StringTable5.Lookup(-843930078),
                    ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-845097067), ValueConverter2.ToText((object)bandNumber)), StringTable5.Lookup(-843930107)),
                    page.Band.Header.ReadText(null), null);
                changeIndex = 0;
                // Each flagged change is written as a data entry: the text argument is null and
                // change.Data is passed as the fourth argument, with the entry name built from
                // change.Index and change.Name.
                ElementList3<object> changes = page.Band.CollectFlaggedItems();
                while (changeIndex < changes.Count)
                {
                    change = (ChangeEvent)changes[changeIndex];
                    changeIndex++;
                    package.AddEntry(StringTable5.Lookup(-843930055),
                        ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-844764385), ValueConverter2.ToText((object)change.Index)), StringTable5.Lookup(-844757322)), change.Name),
                        null, change.Data);
                    // IndexOf returns -1 only for a name not yet written, so Theme.WriteValue runs
                    // once per distinct change name; a second band with the same name adds its
                    // entry but no theme value.
                    if (writtenNames.IndexOf(change.Name, default(Tolerance<int>)) == -1)
                    {
                        Theme.WriteValue(change.Name);
                        writtenNames.Add(change.Name);
                    }
                }
                // Closes the band's theme section under a name built from the band number, and
                // bandNumber then moves on for the next page that has a band.
                Theme.WriteEnd(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843929911), ValueConverter2.ToText((object)bandNumber)), StringTable5.Lookup(-844711502)));
                bandNumber++;
            }
            pageNumber++;
        }
        package.AddEntry(StringTable5.Lookup(-843929874), StringTable5.Lookup(-843717362), Resources.ReadText(this), null);
        package.AddEntry(StringTable5.Lookup(-843929874), StringTable5.Lookup(-843929868), Operators.BuildDocument(), null);
        package.AddEntry(string.Empty, StringTable5.Lookup(-843719784), Theme.Format(Options), null);
        package.AddEntry(StringTable5.Lookup(-843929874), StringTable5.Lookup(-843930347), Metadata.ReadText(null), null);
        package.AddEntry(StringTable5.Lookup(-843929983), StringTable5.Lookup(-843929967), Layout2.Format(), null);
        // The five entries just above are added after the page loop so that Operators, Theme and
        // Layout2 already hold every page's contributions; the theme entry is the only one with an
        // empty first argument.
        return package;
    }

    /// <summary>
    /// Serializes the built package into an in-memory buffer and returns that buffer's contents.
    /// </summary>
    public ByteBuffer5 SaveToStream()
    {
        BufferedMemoryStream buffer = new BufferedMemoryStream();
        StreamWriter2 writer = new StreamWriter2((IOutputSink)buffer);
        // The package is converted with the current IsEnabled flag, which Initialize sets to
        // false.
        writer.Write(BuildPackage().ToCollection(IsEnabled));
        // Metadata is reset only after the bytes are written, so the saved output still contains
        // it while the model's Metadata afterwards holds whatever ConvertToText(null) leaves.
        ResetMetadata();
        return buffer.GetBuffer();
    }

    /// <summary>
    /// Reads archive entries from one source, dispatches each by exact name or by name prefix into
    /// the model's parts, then pairs the images added by this call with annotations by position.
    /// </summary>
    public void LoadDocument(string path, ByteBuffer5 data, PropertyBag3 package)
    {
        // Annotations is replaced on every load, while Pages and Images are appended to, so a
        // second load adds to the existing pages and images but pairs them with freshly numbered
        // annotations.
        Annotations = new ElementList3<object>();
        ByteBuffer5 entryData;
        LinkedPropertyBag<object> entries = null;
        ChainNode2<object> node;
        string entryName;
        int imageIndex, annotationIndex;
        InputStream stream;
        object entry;
        SessionReport page;
        FormNode2 image;
        RowBuffer annotation;
        ElementList3<object> images;
        SegmentReader reader;
        // The image count before loading marks where this call's images start, so the pairing step
        // below skips images loaded earlier.
        imageIndex = Images.Count;
        if (path != null)
        {
            // The path source takes priority; data is used only when path is null, and the package
            // only when both are.
            stream = FileHelper.OpenRead(path, default(Tolerance<bool>));
            try
            {
                entries = ZipEntryReader.OpenEntries(stream);
            }
            finally
            {
                // The file stream is closed as soon as the entries have been opened, or when
                // opening them fails. The byte-array path has no stream to close.
                stream.Close();
            }
        }
        else if (data != null)
        {
            // Both extra SegmentReader arguments are left at their default Tolerance<int> values.
            reader = new SegmentReader(data, default(Tolerance<int>), default(Tolerance<int>));
            entries = ZipEntryReader.OpenEntries(reader);
        }
        else
        {
            // Reached only when path and data are both null, so package has to be non-null here;
            // the Initialize call site guarantees at least one source is non-null.
            entries = package.ToCollection(false);
        }
        node = entries.Head;
        string key;
        FormNode2 loadedImage;
        while (node != null)
        {
            entry = node.Value;
            // The cursor moves on before the entry is processed, so handling an entry never
            // affects the traversal.
            node = node.Next;
            entryName = ValueConverter2.ToText(ValueConverter2.GetMember(entry, StringTable5.Lookup(-844749187), 1648581351, true));
            // Every entry is decrypted, including ones whose names match nothing below.
            entryData = ZipEntryReader.DecryptEntry(entry);
            if ((key = entryName) != null)
            {
                // The name-to-kind table is built once and cached in a shared static field, so
                // later loads in any model reuse the same nine mappings.
                if (WidthTables.WidthTable05 == null)
                {
                    Dictionary<string, int> table = new Dictionary<string, int>(9);
                    // This key uses the same lookup id as the theme entry BuildPackage writes with
                    // an empty first argument, so that entry maps to kind 0 and is ignored on
                    // load.
                    table.Add(StringTable5.Lookup(-843719784), 0);
                    table.Add(StringTable5.Lookup(-843719746), 1);
                    table.Add(StringTable5.Lookup(-843717556), 2);
                    table.Add(StringTable5.Lookup(-843717531), 3);
                    table.Add(StringTable5.Lookup(-843929943), 4);
                    table.Add(StringTable5.Lookup(-843929784), 5);
                    table.Add(StringTable5.Lookup(-843929747), 6);
                    table.Add(StringTable5.Lookup(-843929735), 7);
                    table.Add(StringTable5.Lookup(-843945546), 8);
                    WidthTables.WidthTable05 = table;
                }
                int kind;
                // Names missing from the table are not an error; they fall through to the prefix
                // checks below.
                if (WidthTables.WidthTable05.TryGetValue(key, out kind))
                {
                    switch (kind)
                    {
                        // Kinds 0 to 4 and 8 are recognized but deliberately do nothing; only
                        // kinds 5, 6 and 7 load content, into Metadata, Resources and Fonts.
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 8:
                            break;
                        case 5:
                            Metadata.ConvertToText(entryData);
                            break;
                        case 6:
                            Resources.ConvertToText(entryData);
                            break;
                        case 7:
                            Fonts.Load(entryData);
                            break;
                    }
                }
            }
            // The three prefix checks are independent rather than else-if, so one entry matching
            // several prefixes creates an object for each, even if the table above already handled
            // it.
            if (entryName.StartsWith(StringTable5.Lookup(-843929825)))
            {
                // Loaded pages are owned by this model and appended in archive entry order.
                page = new SessionReport(this);
                page.ConvertToText(entryData);
                Pages.Add(page);
            }
            if (entryName.StartsWith(StringTable5.Lookup(-843929803)))
            {
                image = new FormNode2(new ElementList3<object>());
                image.ConvertToText(entryData);
                Images.Add(image);
            }
            if (entryName.StartsWith(StringTable5.Lookup(-843929653)))
            {
                annotation = new RowBuffer();
                annotation.ConvertToText(entryData);
                Annotations.Add(annotation);
            }
        }
        annotationIndex = 0;
        images = Images;
        // Walks only the images added by this call, starting at the pre-load count saved earlier.
        while (imageIndex < images.Count)
        {
            loadedImage = (FormNode2)images[imageIndex];
            imageIndex++;
            // Images and annotations are paired by position: the Nth image added by this load takes
            // its header text from annotation N, both counted in archive entry order. Each new image
            // therefore expects an annotation at the same index.
            loadedImage.Header.ConvertToText(((RowBuffer)Annotations[annotationIndex]).ReadText(null));
            annotationIndex++;
        }
    }

    public void ResetMetadata()
    {
        // Clearing works by passing null to ConvertToText; SaveToStream calls this after each
        // save.
        Metadata.ConvertToText(null);
    }

    /// <summary>
    /// Two ids map to the integer fields; the double is truncated toward zero, so 2.9 stores 2, yet
    /// the original 2.9 is returned. Other ids go to the base class.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool option)
    {
        switch (id)
        {
            case 1230155041:
                BufferSize = (int)value;
                return value;
            case 1921050799:
                MaxStreamLength = (int)value;
                return value;
        }
        return base.SetNumberField(name, id, value, option);
    }

    /// <summary>
    /// Each recognized id assigns one field and returns the value unchanged; the casts throw when
    /// the value has the wrong type. List fields are unwrapped from an IAttributeMap2 rather than
    /// stored as passed.
    /// </summary>
    public override object SetField(string name, int id, object value, bool option)
    {
        switch (id)
        {
            case 534050365:
                Metadata = (ReportBuilder2)value;
                return value;
            case 618495672:
                // Boolean and integer fields go through ValueConverter2, so they accept
                // convertible values, while the object fields need the exact type.
                IsCompressed = ValueConverter2.ToBoolean(value);
                return value;
            case 698210220:
                IsLinearized = ValueConverter2.ToBoolean(value);
                return value;
            case 1224569717:
                Images = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            case 1230155041:
                BufferSize = ValueConverter2.ToInt32(value);
                return value;
            case 1233100408:
                Annotations = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            case 1921050799:
                MaxStreamLength = ValueConverter2.ToInt32(value);
                return value;
            case 2106494775:
                Options = (CompareOptions2)value;
                return value;
            case 1873065719:
                Layout2 = (LayoutEngine3)value;
                return value;
            case 1417095866:
                Operators = (TextBuilder3)value;
                return value;
            case 1415240980:
                Pages = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            case 1248287298:
                Resources = (ScriptEmitter)value;
                return value;
        }
        return base.SetField(name, id, value, option);
    }

    /// <summary>
    /// Field ids return the field itself, boxed for bool and int. The other ids return a
    /// PropertyAccessor bound to this model with the same id, and those same ids select methods in
    /// InvokeMethod, so 20417087 yields an accessor here and GetResources there.
    /// </summary>
    public override object GetField(string name, int id, bool option1, bool option2, bool option3)
    {
        switch (id)
        {
            case 20417087:
                return new PropertyAccessor(this, StringTable5.Lookup(-843929621), 20417087);
            case 534050365:
                return Metadata;
            case 618495672:
                return IsCompressed;
            case 698210220:
                return IsLinearized;
            case 1155681501:
                return new PropertyAccessor(this, StringTable5.Lookup(-843929608), 1155681501);
            case 1214453688:
                return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
            case 1224569717:
                return Images;
            case 1230155041:
                return BufferSize;
            case 1233100408:
                return Annotations;
            case 1238895540:
                return new PropertyAccessor(this, StringTable5.Lookup(-843720949), 1238895540);
            case 1248287298:
                return Resources;
            case 1248817431:
                return new PropertyAccessor(this, StringTable5.Lookup(-843937028), 1248817431);
            case 1496353029:
                return new PropertyAccessor(this, StringTable5.Lookup(-843950529), 1496353029);
            case 1842537900:
                return new PropertyAccessor(this, StringTable5.Lookup(-843717122), 1842537900);
            case 1971128510:
                return new PropertyAccessor(this, StringTable5.Lookup(-843955960), 1971128510);
            case 1372972599:
                return new PropertyAccessor(this, StringTable5.Lookup(-843929705), 1372972599);
            case 1609131056:
                return new PropertyAccessor(this, StringTable5.Lookup(-843929692), 1609131056);
            case 1847071854:
                return new PropertyAccessor(this, StringTable5.Lookup(-843929670), 1847071854);
            case 1956060598:
                return new PropertyAccessor(this, StringTable5.Lookup(-843933906), 1956060598);
            case 1921050799:
                return MaxStreamLength;
            case 2106494775:
                return Options;
            case 1873065719:
                return Layout2;
            case 1417095866:
                return Operators;
            case 1415240980:
                return Pages;
        }
        return base.GetField(name, id, option1, option2, option3);
    }

    /// <summary>
    /// Only the two integer fields are handled; they are widened to double, and every other id goes
    /// to the base class.
    /// </summary>
    public override double GetNumberField(string name, int id, bool option1, bool option2)
    {
        switch (id)
        {
            case 1230155041:
                return BufferSize;
            case 1921050799:
                return MaxStreamLength;
        }
        return base.GetNumberField(name, id, option1, option2);
    }

    /// <summary>
    /// Dispatches by id to the public methods and returns null for the void ones. Arguments are
    /// positional: LoadDocument accepts short arrays, but GetIndex needs args[0] to be present.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 20417087:
                return GetResources();
            case 1155681501:
                return GetPages();
            case 1214453688:
                ResetMetadata();
                return null;
            case 1238895540:
                return SaveToStream();
            case 1248817431:
                return GetIndex((PriceBand)args[0]);
            case 1372972599:
                return GetDefaultName();
            case 1496353029:
                // Missing arguments become null, so calling with an empty array passes three nulls
                // to LoadDocument.
                LoadDocument(ValueConverter2.ToText(args.Length > 0 ? args[0] : null), (ByteBuffer5)(args.Length > 1 ? args[1] : null), (PropertyBag3)(args.Length > 2 ? args[2] : null));
                return null;
            case 1842537900:
                return BuildPackage();
            case 1971128510:
                return AddPage();
            case 1609131056:
                return ReadMetadata();
            case 1847071854:
                return GetIsCompressed();
            case 1956060598:
                return GetIsLinearized();
        }
        return base.InvokeMethod(name, id, args);
    }

    /// <summary>
    /// Adds twelve names before the base class adds its own, so this class's properties come first
    /// in the list.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843931548));
        names.Add(StringTable5.Lookup(-843931523));
        names.Add(StringTable5.Lookup(-843931639));
        names.Add(StringTable5.Lookup(-843931606));
        names.Add(StringTable5.Lookup(-844729575));
        names.Add(StringTable5.Lookup(-843931434));
        names.Add(StringTable5.Lookup(-843931410));
        names.Add(StringTable5.Lookup(-843931400));
        names.Add(StringTable5.Lookup(-843931511));
        names.Add(StringTable5.Lookup(-843931494));
        names.Add(StringTable5.Lookup(-843931466));
        names.Add(StringTable5.Lookup(-843728439));
        base.ListProperties(names);
    }
}

/// <summary>
/// A node that stands for a single line break: its name and text are one newline character, and
/// attaching it asks the render context to break the line.
/// </summary>
internal sealed class LineBreakToken : DomNodeBase
{
    public static readonly string NewLine;

    /// <summary>
    /// Builds the one-character "\n" string once, when the type is first used.
    /// </summary>
    static LineBreakToken()
    {
        char[] a = new char[1];
        a[0] = '\n';
        NewLine = new string(a);
    }

    public override string Name()
    {
        return NewLine;
    }

    public override void Attach(RenderContext2 context)
    {
        context.BreakLine();
    }

    /// <summary>
    /// Returns 0 for any text, including null.
    /// </summary>
    public override int IndexOf(string text)
    {
        return 0;
    }

    public override string ToString()
    {
        return NewLine;
    }
}

/// <summary>
/// A command that pushes a size for the value on top of the stack, using whichever of four types it
/// matches; other types report an UnsupportedError.
/// </summary>
[Serializable]
internal sealed class ObjectSerializer : ArrayCommandBase
{
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844736312);
    }

    public override bool TryWriteValue(EvalStack stack)
    {
        // The type checks run in order and the first match wins, so only one count is pushed per
        // call.
        if (stack.MatchesTypes(typeof(ValueList3)))
        {
            ValueList3 list = stack.PeekAsOperation();
            stack.Push(list.Size());
        }
        else if (stack.MatchesTypes(typeof(ConfigSection)))
        {
            ConfigSection section = stack.PeekAsBinding();
            stack.Push(section.NodeCount());
        }
        else if (stack.MatchesTypes(typeof(TextSegment6)))
        {
            TextSegment6 segment = stack.PeekAsArrayRef();
            stack.Push(segment.GetCount());
        }
        else if (stack.MatchesTypes(typeof(NamedKey)))
        {
            NamedKey key = stack.PeekAsName();
            stack.Push(key.Length());
        }
        else
        {
            // The error goes through DocumentItem.ReportError, and the method still returns true
            // below.
            DocumentItem.ReportError(stack, new UnsupportedError());
        }
        return true;
    }
}

/// <summary>
/// A command whose execution is entirely ReadFromStream with false as its flag.
/// </summary>
[Serializable]
internal sealed class DefaultSerializer : ShadingImage
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844764385);
    }

    public override bool Execute(EvalStack stack)
    {
        return ReadFromStream(stack, false);
    }
}

/// <summary>
/// A mutable holder of text, font, size, style flags, dimensions and colors, with one getter and
/// setter for each; floats start at 0, flags at false, and text and font at null.
/// </summary>
internal class TextStyle2 : IResultSink
{
    private string text;
    private StyledFont font;
    private bool isUnderlined;
    private float size;
    private bool isBold;
    private float width;
    private float height;
    private bool isItalic;
    /// <summary>
    /// Color.Empty, unlike Color.Black, reports IsEmpty as true, so an unset color can be told
    /// apart from an explicit black.
    /// </summary>
    private Color foreColor = Color.Empty;
    private Color backColor = Color.Empty;

    public TextStyle2()
    {
    }

    public bool IsBold()
    {
        return isBold;
    }

    public void SetIsBold(bool value)
    {
        isBold = value;
    }

    public bool IsItalic()
    {
        return isItalic;
    }

    public void SetIsItalic(bool value)
    {
        isItalic = value;
    }

    public bool IsUnderlined()
    {
        return isUnderlined;
    }

    public void SetIsUnderlined(bool value)
    {
        isUnderlined = value;
    }

    public string Text()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public Color ForeColor()
    {
        return foreColor;
    }

    public void SetForeColor(Color value)
    {
        foreColor = value;
    }

    public Color BackColor()
    {
        return backColor;
    }

    public void SetBackColor(Color value)
    {
        backColor = value;
    }

    /// <summary>
    /// Size, Font and Height are internal, while the other accessors are public.
    /// </summary>
    internal float Size()
    {
        return size;
    }

    internal void SetSize(float value)
    {
        size = value;
    }

    public float Width()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    internal StyledFont Font()
    {
        return font;
    }

    internal void SetFont(StyledFont value)
    {
        font = value;
    }

    internal float Height()
    {
        return height;
    }

    internal void SetHeight(float value)
    {
        height = value;
    }

    /// <summary>
    /// Double dispatch: the visitor receives this object and picks its own overload; the method is
    /// virtual so subclasses can change it.
    /// </summary>
    public virtual void Accept(IShapeVisitor visitor)
    {
        visitor.Visit(this);
    }

    public override string ToString()
    {
        // Returns the text field, so it returns null until SetText is called.
        return text;
    }
}

/// <summary>
/// A reference identified by a string key together with an index taken from the root of the node
/// tree it was parsed from.
/// </summary>
internal sealed class ResourceReference2 : ResourceBase6
{
    private string key;
    private int index;
    private int revision;

    public ResourceReference2(string key, int index)
    {
        this.key = key;
        this.index = index;
    }

    public string Key()
    {
        return key;
    }

    public int Index()
    {
        return index;
    }

    /// <summary>
    /// Returns null when the key is absent, when its value is neither a name nor a string, or when
    /// extraction yields null; otherwise the index comes from the parent's root.
    /// </summary>
    public static ResourceReference2 Parse(INamedNodeCollection nodes)
    {
        ResourceReference2 result = null;
        string name = null;
        if (nodes.Contains(StringTable5.Lookup(-844739806)))
        {
            PdfObject value = nodes.Get(StringTable5.Lookup(-844739806));
            // A name value is checked before a string value, so the name form wins if a value
            // reports both.
            if (value.IsName())
            {
                name = value.AsName().GetName();
            }
            else if (value.IsString())
            {
                name = value.AsString().ExtractString();
            }
            if (name != null)
            {
                result = new ResourceReference2(name, nodes.GetParent().GetRoot().GetIndex());
            }
        }
        return result;
    }

    public override ResourceBase6 Clone()
    {
        return new ResourceReference2(key, index);
    }

    /// <summary>
    /// Objects of other types defer to the base implementation; two references compare by key alone
    /// with ordinal string equality, so ("a", 1) equals ("a", 5).
    /// </summary>
    public override bool Equals(object obj)
    {
        ResourceReference2 other = obj as ResourceReference2;
        if (other == null)
        {
            return base.Equals(obj);
        }
        return Key() == other.Key();
    }

    public int Revision()
    {
        return revision;
    }
}

internal sealed partial class OperatorInstruction : OperatorBase
{
    private string operatorName;
    private Dictionary<string, OperandValue> operands;

    /// <summary>
    /// Chains to the parameterless constructor first, then stores the name and operand dictionary
    /// through the private setters.
    /// </summary>
    public OperatorInstruction(string name, Dictionary<string, OperandValue> operands) : this()
    {
        SetOperatorName(name);
        SetOperands(operands);
    }

    public string OperatorName()
    {
        return operatorName;
    }

    private void SetOperatorName(string value)
    {
        operatorName = value;
    }

    public Dictionary<string, OperandValue> Operands()
    {
        return operands;
    }

    private void SetOperands(Dictionary<string, OperandValue> value)
    {
        operands = value;
    }

    /// <summary>
    /// Empty on purpose: this instruction leaves the graphics state unchanged.
    /// </summary>
    protected override void Reset(GraphicsState4 state)
    {
    }

    public override DraneZo.Operator CreateOperator(int index)
    {
        return new DraneZo.Operators.DP(index, this);
    }

    /// <summary>
    /// Operands are positional: the first sets the name and the second the dictionary. A list with
    /// one value keeps the current dictionary, and values after the second are ignored.
    /// </summary>
    public override void LoadOperands(IList<OperandValue> values)
    {
        if (values.Count > 0)
        {
            SetOperatorName(values[0].AsString());
        }
        if (values.Count > 1)
        {
            SetOperands(values[1].AsDictionary());
        }
    }

    /// <summary>
    /// The name is written before the dictionary; a reader of this layout depends on that order.
    /// </summary>
    protected override void WriteContent(IBinaryStream stream)
    {
        WriteName(stream, OperatorName());
        WriteDictionary(stream, Operands());
    }

    /// <summary>
    /// Writes the name, a space, the formatted operand dictionary, a space, and the name again, so
    /// the name appears at both ends of the text.
    /// </summary>
    public override void AppendTo(StringBuilder builder)
    {
        builder.Append(OperatorName()).Append(' ');
        builder.Append(OperatorBase.FormatText(OperandFormatter.Format(new OperandValue(Operands()), GetOptions()))).Append(' ');
        builder.Append(OperatorName());
    }
}
