/// <summary>
/// Holds the parts of a zip-packaged document: an index, groups, numbered ProfileReport entries,
/// sections paired with tables, watchers and a tracker, alongside base members such as contextPart
/// and contentTypes. Construction fills defaults and then either loads an existing package from a
/// path, a buffer or an ItemCollection22, or, with no source, creates a PageRenderer5. BuildReport
/// registers every part under numbered names, and CreateResult writes them into a zip in memory.
/// The overrides at the end expose fields and methods through numeric ids, so dynamic callers can
/// read, set or invoke them by id.
/// </summary>
internal sealed class ScriptContext4 : ReportBuilder
{
    public SourceWriter groups;
    public DynamicArray<object> entries;
    public FieldCodeBuilder index;
    public DynamicArray<object> sections;
    public ReportSettings2 watchers;
    public ProxyObject tracker;
    /// <summary>
    /// Created by Load, not by InitializeState, so it stays null for an instance built without a
    /// source until it is set through SetObjectWithFlag.
    /// </summary>
    public DynamicArray<object> tables;
    public Strategy options;
    public bool verbose;
    public bool strict;
    /// <summary>
    /// maxSize and bufferSize get 1048576 and 16384 in InitializeState; the shown code only reads
    /// or sets them through the id-based overrides.
    /// </summary>
    public int maxSize;
    public int bufferSize;

    /// <summary>
    /// Passes a default Handle3 to the base and leaves all setup to InitializeState.
    /// </summary>
    public ScriptContext4(string path, ByteBuffer data, ItemCollection22 collection, OptionalValue<bool> verbose, OptionalValue<bool> strict, Strategy options)
        : base(default(Handle3))
    {
        InitializeState(this, path, data, collection, verbose, strict, options);
    }

    /// <summary>
    /// Order matters: plain defaults first, then base members via ReportBuilder.InitializeMembers,
    /// then the part objects, so that Load, called last, fills objects that already exist.
    /// </summary>
    protected static void InitializeState(ScriptContext4 state, string path, ByteBuffer data, ItemCollection22 collection, OptionalValue<bool> verbose, OptionalValue<bool> strict, Strategy options)
    {
        state.bufferSize = 16384;
        state.maxSize = 1048576;
        state.strict = false;
        state.verbose = false;
        ReportBuilder.InitializeMembers(state);
        state.index = new FieldCodeBuilder();
        state.entries = new DynamicArray<object>();
        state.watchers = new ReportSettings2();
        state.tracker = new ProxyObject();
        state.sections = new DynamicArray<object>();
        // verbose and strict take the Value of their OptionalValue arguments, overwriting the
        // false written above.
        state.verbose = verbose.Value;
        state.strict = strict.Value;
        state.SetEnabled(false);
        state.groups = new SourceWriter();
        // A null options falls back to Strategy.Compact, the same strategy GetRootText always
        // uses.
        state.options = options ?? Strategy.Compact;

        // Any non-null source triggers Load and returns early, so the renderer is only created for
        // an instance without a source.
        if (path != null || data != null || collection != null)
        {
            state.Load(path, data, collection);
            return;
        }

        state.renderer = new PageRenderer5(state);
    }

    public bool IsStrict()
    {
        return strict;
    }

    public bool IsVerbose()
    {
        return verbose;
    }

    public string GetIndexText()
    {
        return index.GetValue(null);
    }

    /// <summary>
    /// Always builds with Strategy.Compact, whereas BuildReport builds the same part with the
    /// options field.
    /// </summary>
    public string GetRootText()
    {
        return contextPart.BuildSource(Strategy.Compact);
    }

    /// <summary>
    /// Returns whatever index.AddEntry gives back for the node.
    /// </summary>
    public int FindIndex(ChartNode node)
    {
        return index.AddEntry(node);
    }

    /// <summary>
    /// The entry's position in entries fixes its number in BuildReport: the first one added becomes
    /// number 1.
    /// </summary>
    public ProfileReport AddEntry()
    {
        ProfileReport entry = new ProfileReport(this);
        entries.Add(entry);
        return entry;
    }

    public DynamicArray<object> GetEntries()
    {
        return entries;
    }

    public SourceWriter GetGroups()
    {
        return groups;
    }

    /// <summary>
    /// Starts from the base BuildReport with options and registers the root part first, then the
    /// per-entry parts, and the shared parts last, because contentTypes only gathers the entry
    /// parts and glyph extensions inside the loop and must be built after it.
    /// </summary>
    public ItemCollection22 BuildReport()
    {
        ItemCollection22 report = BuildReport(options);
        report.Register(StringDecoder2.GetString(1579379136), StringDecoder2.GetString(1579395411), contextPart.BuildSource(options), null);

        // reportNumber advances for every entry, so it is always i + 1; sinkNumber advances only
        // for entries with a Sink, so sinks are numbered without gaps. Example: entries 1 to 3
        // where only 2 and 3 have a sink give sinks 1 and 2.
        int reportNumber = 1;
        int sinkNumber = 1;
        DynamicArray<string> registeredTexts = new DynamicArray<string>();

        for (int i = 0; i < entries.Count; i++)
        {
            ProfileReport entry = (ProfileReport)entries[i];
            string reportText = StringOps.ToText(reportNumber);

            report.Register(
                StringDecoder2.GetString(1579379152),
                StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579393268), reportText), StringDecoder2.GetString(1580669796)),
                entry.GetValue(this),
                null);
            // Each entry also adds a content-type part, a watchers entry and a tracker
            // registration, whether or not it has a report or a sink.
            contentTypes.AddPart(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579379199), reportText), StringDecoder2.GetString(1580669796)));
            watchers.AppendEntry(StringOps.Concat(StringDecoder2.GetString(1579379072), reportText));
            tracker.Register();

            // An entry's report part is registered only when GetReport is non-null, under the same
            // number as its entry.
            if (entry.GetReport() != null)
            {
                report.Register(
                    StringDecoder2.GetString(1579379092),
                    StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579393268), reportText), StringDecoder2.GetString(1579379129)),
                    entry.GetReport(),
                    null);
            }

            if (entry.Sink != null)
            {
                string sinkText = StringOps.ToText(sinkNumber);

                report.Register(
                    StringDecoder2.GetString(1579378761),
                    StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580301732), sinkText), StringDecoder2.GetString(1580669796)),
                    entry.Sink.ToString(null),
                    null);
                report.Register(
                    StringDecoder2.GetString(1579378778),
                    StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580301732), sinkText), StringDecoder2.GetString(1579379129)),
                    entry.Sink.Settings.GetValue(null),
                    null);

                // Each glyph is registered with null text and its Data as content, under a name
                // built from its Column and Text.
                DynamicArray<object> glyphs = entry.Sink.GetEntries();
                for (int j = 0; j < glyphs.Count; j++)
                {
                    Glyph2 glyph = (Glyph2)glyphs[j];
                    report.Register(
                        StringDecoder2.GetString(1579378813),
                        StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580688911), StringOps.ToText(glyph.Column)), StringDecoder2.GetString(1580704052)), glyph.Text),
                        null,
                        glyph.Data);

                    // registeredTexts is local to this call, so within one build each distinct
                    // glyph Text adds its extension to contentTypes once; the IndexOf scan is
                    // linear in the texts seen so far.
                    if (registeredTexts.IndexOf(glyph.Text, default(OptionalValue<int>)) == -1)
                    {
                        contentTypes.AddExtension(glyph.Text);
                        registeredTexts.Add(glyph.Text);
                    }
                }

                contentTypes.AddRelatedPart(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579378701), sinkText), StringDecoder2.GetString(1580669796)));
                sinkNumber++;
            }

            reportNumber++;
        }

        // These shared parts are registered after the loop so that watchers, tracker and
        // contentTypes already hold what the entries added.
        report.Register(StringDecoder2.GetString(1579378710), StringDecoder2.GetString(1579396790), groups.GetValue(this), null);
        report.Register(StringDecoder2.GetString(1579378710), StringDecoder2.GetString(1579378728), watchers.BuildSummary(), null);
        report.Register(string.Empty, StringDecoder2.GetString(1579397084), contentTypes.BuildSource(options), null);
        report.Register(StringDecoder2.GetString(1579378710), StringDecoder2.GetString(1579379017), index.GetValue(null), null);
        report.Register(StringDecoder2.GetString(1579378741), StringDecoder2.GetString(1579378885), tracker.BuildSource(), null);
        return report;
    }

    /// <summary>
    /// Writes the full report into a zip over an in-memory ChunkBuffer, passing isEnabled to
    /// ToRegistry, and only then calls Close; the index text was already captured into the report
    /// as a string, so Close does not change the returned bytes.
    /// </summary>
    public ByteBuffer CreateResult()
    {
        ChunkBuffer buffer = new ChunkBuffer();
        ZipArchiveWriter writer = new ZipArchiveWriter(buffer);
        ItemCollection22 report = BuildReport();
        writer.WriteEntries(report.ToRegistry(isEnabled));
        Close();
        return buffer.ToBuffer();
    }

    public void Load(string path, ByteBuffer data, ItemCollection22 collection)
    {
        // tables is replaced on every Load, while sections and entries keep growing; firstSection
        // marks where this load's sections begin.
        tables = new DynamicArray<object>();
        int firstSection = sections.Count;

        ListenerRegistry<object> registry;
        // Source precedence is path, then data, then collection; only the first non-null one is
        // read.
        if (path != null)
        {
            FileStreamWrapper stream = FileHelper.OpenRead(path, default(OptionalValue<bool>));
            try
            {
                registry = ZipArchiveReader.Parse(stream);
            }
            finally
            {
                // The stream is closed whether or not parsing succeeds.
                stream.Close();
            }
        }
        else if (data != null)
        {
            registry = ZipArchiveReader.Parse(new BufferStream2(data, default(OptionalValue<int>), default(OptionalValue<int>)));
        }
        else
        {
            registry = collection.ToRegistry(false);
        }

        // Walks the records in registry order, reading each record's name through
        // StringOps.GetMember and its bytes through ZipArchiveReader.ApplyRecord.
        for (LinkedNode4<object> node = registry.First; node != null; node = node.Next)
        {
            object record = node.Value;
            string name = StringOps.ToText(StringOps.GetMember(record, StringDecoder2.GetString(1580697451), 1648581351, true));
            ByteBuffer content = ZipArchiveReader.ApplyRecord(record);

            // The three single parts match by exact name in an else-if chain, while the prefix
            // tests below are independent, so one record could both fill a single part and add a
            // list item.
            if (name == StringDecoder2.GetString(1579378838))
            {
                index.ConvertToString(content);
            }
            else if (name == StringDecoder2.GetString(1579378875))
            {
                groups.ConvertToString(content);
            }
            else if (name == StringDecoder2.GetString(1579378925))
            {
                contextPart.LoadContent(content);
            }

            if (name.StartsWith(StringDecoder2.GetString(1579379527)))
            {
                // Reports are appended in archive order, which becomes their numbering on the next
                // BuildReport.
                ProfileReport report = new ProfileReport(this);
                report.ConvertToString(content);
                entries.Add(report);
            }

            if (name.StartsWith(StringDecoder2.GetString(1579379561)))
            {
                TrackReport section = new TrackReport(new DynamicArray<object>());
                section.ConvertToString(content);
                sections.Add(section);
            }

            if (name.StartsWith(StringDecoder2.GetString(1579379571)))
            {
                TableState table = new TableState();
                table.ConvertToString(content);
                tables.Add(table);
            }
        }

        // Pairs each newly loaded section with the table at the same position among this load's
        // tables, so the archive must list tables in the same order as their sections and at least
        // as many of them.
        for (int i = firstSection; i < sections.Count; i++)
        {
            TrackReport section = (TrackReport)sections[i];
            section.Settings.ConvertToString(((TableState)tables[i - firstSection]).GetValue(null));
        }
    }

    /// <summary>
    /// Only passes null to index.ConvertToString; CreateResult calls it, and so can Invoke.
    /// </summary>
    public void Close()
    {
        index.ConvertToString(null);
    }

    /// <summary>
    /// Numeric writes for bufferSize and maxSize truncate toward zero through the int cast, so 2.9
    /// stores 2; the value is returned unchanged and other ids go to the base.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 1230155041:
                bufferSize = (int)value;
                return value;
            case 1921050799:
                maxSize = (int)value;
                return value;
            default:
                return base.GetDoubleWithFlag(name, id, value, flag);
        }
    }

    /// <summary>
    /// Object writes by id: bufferSize, maxSize, strict and verbose are converted through
    /// StringOps, the three list fields go through DynamicArray ResolveObject after an
    /// IDynamicObject cast, and the rest are cast directly, so a value of the wrong type throws
    /// InvalidCastException.
    /// </summary>
    public override object SetObjectWithFlag(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 1230155041:
                bufferSize = StringOps.ToInt(value);
                return value;
            case 1921050799:
                maxSize = StringOps.ToInt(value);
                return value;
            case 698210220:
                strict = StringOps.ToBool(value);
                return value;
            case 618495672:
                verbose = StringOps.ToBool(value);
                return value;
            case 2106494775:
                options = (Strategy)value;
                return value;
            case 1233100408:
                tables = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            case 1873065719:
                tracker = (ProxyObject)value;
                return value;
            case 1417095866:
                watchers = (ReportSettings2)value;
                return value;
            case 1224569717:
                sections = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            case 534050365:
                index = (FieldCodeBuilder)value;
                return value;
            case 1415240980:
                entries = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            case 1248287298:
                groups = (SourceWriter)value;
                return value;
            default:
                return base.SetObjectWithFlag(name, id, value, flag);
        }
    }

    /// <summary>
    /// Field ids return the field value itself; the other ids return a TargetMethodBinding holding
    /// this object, a name and the same id, and each such id is also a case in Invoke. Unknown ids
    /// go to the base.
    /// </summary>
    public override object GetFlags(string name, int id, bool flagA, bool flagB, bool flagC)
    {
        switch (id)
        {
            case 20417087:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579379475), 20417087);
            case 534050365:
                return index;
            case 618495672:
                return verbose;
            case 698210220:
                return strict;
            case 1155681501:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579379516), 1155681501);
            case 1214453688:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580917258), 1214453688);
            case 1224569717:
                return sections;
            case 1230155041:
                return bufferSize;
            case 1233100408:
                return tables;
            case 1238895540:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579440307), 1238895540);
            case 1248287298:
                return groups;
            case 1248817431:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579359264), 1248817431);
            case 1372972599:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579379663), 1372972599);
            case 1415240980:
                return entries;
            case 1417095866:
                return watchers;
            case 1496353029:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579407463), 1496353029);
            case 1609131056:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579379672), 1609131056);
            case 1842537900:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579395366), 1842537900);
            case 1847071854:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579379682), 1847071854);
            case 1873065719:
                return tracker;
            case 1921050799:
                return maxSize;
            case 1956060598:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579359062), 1956060598);
            case 1971128510:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579406668), 1971128510);
            case 2106494775:
                return options;
            default:
                return base.GetFlags(name, id, flagA, flagB, flagC);
        }
    }

    /// <summary>
    /// Numeric reads of bufferSize and maxSize, the counterpart of GetDoubleWithFlag.
    /// </summary>
    public override double GetNumberWithFlags(string name, int id, bool flagA, bool flagB)
    {
        switch (id)
        {
            case 1230155041:
                return bufferSize;
            case 1921050799:
                return maxSize;
            default:
                return base.GetNumberWithFlags(name, id, flagA, flagB);
        }
    }

    /// <summary>
    /// Dispatches method ids to the methods above; value results are boxed, and the Close case
    /// returns null.
    /// </summary>
    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            case 20417087:
                return GetGroups();
            case 1155681501:
                return GetEntries();
            case 1214453688:
                Close();
                return null;
            case 1238895540:
                return CreateResult();
            case 1248817431:
                return FindIndex((ChartNode)args[0]);
            case 1372972599:
                return GetRootText();
            case 1496353029:
                // Load arguments are optional: a missing position becomes null, so a single
                // argument loads from that path with data and collection null.
                Load(
                    StringOps.ToText(args.Length != 0 ? args[0] : null),
                    (ByteBuffer)(args.Length > 1 ? args[1] : null),
                    (ItemCollection22)(args.Length > 2 ? args[2] : null));
                return null;
            case 1609131056:
                return GetIndexText();
            case 1842537900:
                return BuildReport();
            case 1847071854:
                return IsVerbose();
            case 1956060598:
                return IsStrict();
            case 1971128510:
                return AddEntry();
            default:
                return base.Invoke(name, id, args);
        }
    }

    /// <summary>
    /// Adds twelve names ahead of those the base adds.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1579379608));
        names.Add(StringDecoder2.GetString(1579379617));
        names.Add(StringDecoder2.GetString(1579379277));
        names.Add(StringDecoder2.GetString(1579379282));
        names.Add(StringDecoder2.GetString(1580716602));
        names.Add(StringDecoder2.GetString(1579379214));
        names.Add(StringDecoder2.GetString(1579379222));
        names.Add(StringDecoder2.GetString(1579379260));
        names.Add(StringDecoder2.GetString(1579379405));
        names.Add(StringDecoder2.GetString(1579379394));
        names.Add(StringDecoder2.GetString(1579379438));
        names.Add(StringDecoder2.GetString(1579437325));
        base.SetHandler(names);
    }
}
