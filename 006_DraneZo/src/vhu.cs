/// <summary>
/// Provides the pieces of a document and graphics engine, each working on its own: a directive
/// parser that registers itself in a parser table, and SVG-style dash patterns, fragment references
/// and lighting-primitive attributes. It also holds an XML manifest that loads and saves numbered
/// pages and their scope bindings in a resource pack, a clustering separation score, and a part
/// collection that stamps a header. The rest is byte-level typed-array and padded-record access, a
/// table reader that picks a handler by format, dependency-failure checks and direction-name
/// conversion. The types share no state; order matters only inside one, as in the manifest, which
/// loads bindings before reading pages and writes pages before their bindings. The parser here is
/// registered by Load under its prefix, selected by CanParse and then run through ParseCore, which
/// stores the resolved braced argument as the current name.
/// </summary>
internal sealed class ImportDirective : ParserBase2
{
    public override CommandResult ParseCore(string line)
    {
        // Skips a fixed six characters of the line plus any whitespace after them, leaving the
        // argument text.
        string rest = line.Substring(6).TrimStart();
        // Only the first element ReadEnclosed returns is used; rest is passed by ref, so
        // ReadEnclosed can advance it past what it read.
        string token = Source.ReadEnclosed(ref rest, TextUtils.BracketPair.Braces)[0];
        // The resolved reference replaces rest and is what becomes the current name.
        rest = Source.ResolveReference(token, rest);
        this.SetCurrentName(rest);
        // The result is null; the directive's effect is the name set just above.
        return null;
    }

    /// <summary>
    /// Matches by prefix with the culture-sensitive StartsWith overload, against the same key that
    /// Load registers under.
    /// </summary>
    public override bool CanParse(string line) => line.StartsWith(StringTable5.Lookup(-843789316));

    /// <summary>
    /// Dictionary.Add throws ArgumentException if a parser already holds this key, so Load can
    /// succeed only once per table.
    /// </summary>
    internal override void Load(System.Collections.Generic.Dictionary<string, ParserBase2> parsers) => parsers.Add(StringTable5.Lookup(-843789316), this);
}

/// <summary>
/// Dash pattern kept as an ordered list of dash/gap segments, written to a pen as a custom dash
/// style.
/// </summary>
internal sealed class DashedPathElement : DashableElement
{
    /// <summary>
    /// Created lazily by GetSegments; SetSegments may replace it, even with null, after which the
    /// next GetSegments call makes a new empty list.
    /// </summary>
    private System.Collections.Generic.List<DashSegment> segments;
    public override void ApplyDashes(PenSettings pen)
    {
        // Two entries per segment, dash then gap: segments (3,1) and (5,2) give the pattern
        // [3,1,5,2]. With no segments the pattern is empty.
        float[] pattern = new float[this.GetSegments().Count * 2];
        for (int index = 0; index < this.GetSegments().Count; index++)
        {
            DashSegment segment = this.GetSegments()[index];
            pattern[index * 2] = (float)segment.GetDashLength().GetValue();
            pattern[index * 2 + 1] = (float)segment.GetGapLength().GetValue();
        }

        // Custom is the System.Drawing dash style under which a caller-supplied pattern is drawn.
        pen.SetDashStyle(System.Drawing.Drawing2D.DashStyle.Custom);
        pen.SetDashPattern(pattern);
    }

    /// <summary>
    /// The copy gets its own list, sized to the current count, holding a Clone of each segment in
    /// the same order.
    /// </summary>
    public override DashableElement CloneElement()
    {
        DashedPathElement copy = new DashedPathElement();
        copy.SetSegments(new System.Collections.Generic.List<DashSegment>(this.GetSegments().Count));
        for (int index = 0; index < this.GetSegments().Count; index++)
        {
            copy.GetSegments().Add(this.GetSegments()[index].Clone());
        }

        return copy;
    }

    /// <summary>
    /// Never returns null, because a missing list is created and stored on first access.
    /// </summary>
    public System.Collections.Generic.List<DashSegment> GetSegments() => this.segments ?? (this.segments = new System.Collections.Generic.List<DashSegment>());

    public void SetSegments(System.Collections.Generic.List<DashSegment> value) => this.segments = value;
}

internal static class FragmentResolver
{
    /// <summary>
    /// Returns an element only for a reference into this same document. Empty references, other
    /// documents, references with no fragment and ids that don't match an SvgElement all give null.
    /// </summary>
    public static SvgElement ResolveFragment(DocumentContext document, string reference)
    {
        if (string.IsNullOrEmpty(reference))
            return null;
        // Relative references are resolved against the document's BaseURI.
        Hyperlink2 link = new Hyperlink2(reference, document.BaseURI);
        if (Hyperlink2.UriComparer.AreSameDocument(DocumentContext.DocumentKeys.GetDocumentUri(document), link, true))
        {
            // A same-document link whose fragment is empty names no element.
            if (link.Hash == string.Empty)
                return null;
            // Drops Hash's first character before the id lookup, so a Hash of "#icon" looks up
            // "icon".
            return document.GetElementById(link.Hash.Substring(1)) as SvgElement;
        }

        return null;
    }
}

internal sealed partial class OptionSet : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable
{
    /// <summary>
    /// Hands the base an empty FilterBlock array and places OptionDefaults.Default first among the
    /// children.
    /// </summary>
    public OptionSet(params OptionSet.OptionValue[] values) : base(StringTable5.Lookup(-844220024), new FilterBlock[0])
    {
        InsertChild(0, OptionDefaults.Default);
    }

    public sealed partial class OptionValue : XmlElementRule
    {
        /// <summary>
        /// Shared instances, each built from its own table string when the type is first
        /// initialized.
        /// </summary>
        public static OptionSet.OptionValue Primary = new OptionSet.OptionValue(StringTable5.Lookup(-844219947));
        public static OptionSet.OptionValue Secondary = new OptionSet.OptionValue(StringTable5.Lookup(-844219936));
        public static OptionSet.OptionValue Tertiary = new OptionSet.OptionValue(StringTable5.Lookup(-844219110));
        public static OptionSet.OptionValue Quaternary = new OptionSet.OptionValue(StringTable5.Lookup(-844219907));
    }
}

/// <summary>
/// Page manifest kept as one XML part in a ResourcePack. The loading constructor reads page entries
/// and scope names, and Save writes them back with numbered page names plus a separate bindings
/// part.
/// </summary>
internal sealed class PackageManifest2 : AppearanceProvider
{
    /// <summary>
    /// Resolved part name in the pack; it is the key for opening the stream, loading bindings and
    /// finding the archive entry.
    /// </summary>
    private string manifestPath;
    /// <summary>
    /// Pages in manifest order; Save numbers them from 1 in this order.
    /// </summary>
    private System.Collections.Generic.IList<PageDocument2> entries = new System.Collections.Generic.List<PageDocument2>();
    /// <summary>
    /// Leaves manifestPath null and entries empty.
    /// </summary>
    internal PackageManifest2()
    {
    }

    internal PackageManifest2(string path, ResourcePack pack, DocumentContext4 context)
    {
        // The name is normalized first so the stream, the bindings and the archive entry all use
        // the same key.
        manifestPath = XpsParsingHelpers.ResolvePartName(path);
        System.IO.Stream stream = pack.OpenResourceStream(manifestPath, null);
        // A missing or zero-length part is rejected, with the path in the message, before any XML
        // parsing.
        if (stream == null || stream.Length == 0)
            throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844205042), manifestPath));
        // Bindings for this manifest are loaded before the page entries are read.
        context.LoadBindings(this, manifestPath, pack);
        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
        // With no resolver, external entities and DTDs named in the XML are not fetched.
        document.XmlResolver = null;
        XpsParsingHelpers.AppendXmlDeclaration(document);
        document.Load(stream);
        // Name is compared, not LocalName, so the root's prefix must match too.
        if (document.DocumentElement.Name != StringTable5.Lookup(-845078879))
            throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844205002), manifestPath));
        foreach (System.Xml.XmlNode node in document.DocumentElement)
        {
            // Children are matched by LocalName; entries with the attribute absent or empty are
            // skipped rather than failing the load.
            if (node.LocalName == StringTable5.Lookup(-845079247) && node.Attributes[StringTable5.Lookup(-845079089)] != null && !string.IsNullOrEmpty(node.Attributes[StringTable5.Lookup(-845079089)].Value))
            {
                // Each page is built from the attribute value relative to manifestPath and added
                // before its scope names are registered.
                PageDocument2 page = new PageDocument2(node.Attributes[StringTable5.Lookup(-845079089)].Value, pack, manifestPath, context);
                entries.Add(page);
                this.RegisterScopeNames(context, node);
                // When the context reports loaded, a timestamped message with the running page
                // count goes to ReportInvalidValue.
                if (context.GetLoaded())
                    XpsParsingHelpers.ReportInvalidValue(System.DateTime.Now.ToString() + StringTable5.Lookup(-844204827) + entries.Count.ToString() + StringTable5.Lookup(-844207418));
            }
        }

        // Resources are loaded only after every page entry is in place, using the archive entry
        // for manifestPath.
        this.LoadResources(pack, pack.GetEntry(manifestPath), context);
    }

    /// <summary>
    /// Looks only at the page node's first child and, inside it, at children with the expected
    /// local name; each non-empty attribute value is registered as a scope name owned by this
    /// manifest.
    /// </summary>
    private void RegisterScopeNames(DocumentContext4 context, System.Xml.XmlNode node)
    {
        // A page entry with no children, or whose first child is empty, adds no scope names.
        if (!node.HasChildNodes)
            return;
        System.Xml.XmlNode container = node.FirstChild;
        if (!container.HasChildNodes)
            return;
        foreach (System.Xml.XmlNode child in container)
        {
            if (child.LocalName != StringTable5.Lookup(-845079154))
                continue;
            // The ?. operator covers an absent attribute as well as an empty value.
            if (!string.IsNullOrEmpty(child.Attributes[StringTable5.Lookup(-844739806)]?.Value))
                context.EnsureScopeName(child.Attributes[StringTable5.Lookup(-844739806)].Value, this);
        }
    }

    internal System.Collections.Generic.IList<PageDocument2> GetEntries() => this.entries;

    internal string GetManifestPath() => this.manifestPath;

    internal void SetManifestPath(string value) => this.manifestPath = value;

    /// <summary>
    /// Pages are written numbered from 1, then the manifest XML is saved and the bindings part
    /// follows. The save comes after the loop, so pages handled before a depth stop are still kept.
    /// </summary>
    internal void Save(DocumentContext4 context, ResourcePack pack, string basePath)
    {
        // The entry joins the archive before it has content; the XML is saved into its stream at
        // the end.
        ArchiveEntry2 entry = new ArchiveEntry2(basePath + StringTable5.Lookup(-844204816), StringTable5.Lookup(-845078808));
        pack.GetArchive().AddEntry(entry);
        this.EnsureAppearance(context, pack, entry);
        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
        XpsParsingHelpers.AppendXmlDeclaration(document);
        document.AppendChild(document.CreateElement(StringTable5.Lookup(-845078879), StringTable5.Lookup(-845078851)));
        // Numbering starts at 1, so three pages get names formatted with 1, 2 and 3.
        int number = 1;
        foreach (PageDocument2 page in this.entries)
        {
            // Each page takes this manifest's filters before it is written.
            page.filters = this.filters;
            System.Xml.XmlElement pageElement = (System.Xml.XmlElement)document.DocumentElement.AppendChild(document.CreateElement(StringTable5.Lookup(-845079247), StringTable5.Lookup(-845078851)));
            string pageName = string.Format(StringTable5.Lookup(-845079086), number);
            pageElement.SetAttribute(StringTable5.Lookup(-845079089), pageName);
            // A scopes container is written only for pages whose resources include Scope items.
            if (page.GetResources().GetItemsByKind().ContainsKey(ItemKind4.Scope))
            {
                System.Xml.XmlElement scopes = (System.Xml.XmlElement)pageElement.AppendChild(document.CreateElement(StringTable5.Lookup(-845079060), StringTable5.Lookup(-845078851)));
                foreach (BuildItem item in page.GetResources().GetItemsByKind()[ItemKind4.Scope])
                {
                    System.Xml.XmlElement scope = (System.Xml.XmlElement)scopes.AppendChild(document.CreateElement(StringTable5.Lookup(-845079154), StringTable5.Lookup(-845078851)));
                    // The scope value stored in the context wins; the item's own Name is the
                    // fallback.
                    scope.SetAttribute(StringTable5.Lookup(-844739806), context.GetScopeValue(item.Name) ?? item.Name);
                }
            }

            // The page's source path becomes basePath plus its generated name, matching the
            // attribute just written.
            page.SetSourcePath(basePath + pageName);
            number++;
            // Each page adds one to the context depth. Once IsTooDeep is true, the remaining pages
            // get no element, number or new source path.
            context.IncrementDepth();
            if (context.IsTooDeep())
                break;
        }

        document.Save(entry.GetStream());
        this.SaveBindings(context, pack, entry, basePath);
    }

    /// <summary>
    /// Writes a bindings part only when the context holds bindings for this manifest, then links it
    /// to the manifest entry through a relationship.
    /// </summary>
    private void SaveBindings(DocumentContext4 context, ResourcePack pack, ArchiveEntry2 manifestEntry, string basePath)
    {
        if (!context.GetScopeBindings().ContainsKey(this))
            return;
        ArchiveEntry2 entry = new ArchiveEntry2(basePath + StringTable5.Lookup(-844204905), StringTable5.Lookup(-845080545));
        pack.GetArchive().AddEntry(entry);
        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
        XpsParsingHelpers.AppendXmlDeclaration(document);
        document.AppendChild(document.CreateElement(StringTable5.Lookup(-845080364), StringTable5.Lookup(-845080340)));
        // Two nested wrappers sit under the root; binding elements go into the inner one, which
        // also carries a fixed attribute.
        System.Xml.XmlElement parent = (System.Xml.XmlElement)document.DocumentElement.AppendChild(document.CreateElement(StringTable5.Lookup(-845080405), StringTable5.Lookup(-845080340)));
        parent = (System.Xml.XmlElement)parent.AppendChild(document.CreateElement(StringTable5.Lookup(-845080245), StringTable5.Lookup(-845080340)));
        parent.SetAttribute(StringTable5.Lookup(-844710217), StringTable5.Lookup(-844749351));
        foreach (Annotation7 binding in context.GetScopeBindings()[this])
        {
            ItemNode2 node = binding.GetTarget() as ItemNode2;
            if (node != null)
            {
                // A binding whose target is an ItemNode2 is dropped when its name is empty. That
                // name is the attached item's Name, or else the context's scope value for the item
                // name. Other targets are always written.
                if (string.IsNullOrEmpty(node.GetItem() != null ? node.GetItem().Name : context.GetScopeValue(node.GetItemName())))
                    continue;
            }

            System.Xml.XmlElement element = (System.Xml.XmlElement)parent.AppendChild(document.CreateElement(StringTable5.Lookup(-845080219), StringTable5.Lookup(-845080340)));
            // Each binding is stored as its index, its label and its target serialized through the
            // context.
            element.SetAttribute(StringTable5.Lookup(-845080206), binding.GetIndex().ToString());
            element.SetAttribute(StringTable5.Lookup(-844764663), binding.GetLabel());
            element.SetAttribute(StringTable5.Lookup(-845080305), binding.GetTarget().Serialize(context));
        }

        // The XML is saved before the relationship is added; the relationship target uses the same
        // basePath and name as the entry.
        document.Save(entry.GetStream());
        manifestEntry.GetRelationships().AddRelationship(StringTable5.Lookup(-845080340), basePath + StringTable5.Lookup(-844204905), false);
    }

    internal override XmlConfigCollection LoadAppearanceStream(string name, System.IO.Stream stream) => new ManifestConfigCollection(name, stream);

    /// <summary>
    /// A context override for the config's source path wins. Otherwise the name is formatted from
    /// the key of the context's current state, so state key 3 feeds 3 into the format string.
    /// </summary>
    internal override string GetAppearanceName(DocumentContext4 context, XmlConfigCollection config)
    {
        string name = config.GetSourcePath() != null ? context.GetOverride(config.GetSourcePath()) : null;
        if (name != null)
            return name;
        System.Collections.Generic.KeyValuePair<int, PageDocument2> state = context.GetCurrentState();
        string result = string.Format(StringTable5.Lookup(-844204877), state.Key);
        return result;
    }

    /// <summary>
    /// Reads the override that GetFieldName stores under the same key.
    /// </summary>
    internal override string GetExistingValue(DocumentContext4 context) => context.GetOverride(StringTable5.Lookup(-845078987));

    /// <summary>
    /// Records the fixed name as an override mapped to itself, then returns it; GetExistingValue
    /// reads this key back.
    /// </summary>
    internal override string GetFieldName(DocumentContext4 context)
    {
        context.SetOverride(StringTable5.Lookup(-845078987), StringTable5.Lookup(-845078987));
        return StringTable5.Lookup(-845078987);
    }

    /// <summary>
    /// A new appearance starts as an empty ManifestConfigCollection.
    /// </summary>
    internal override XmlConfigCollection CreateAppearance(DocumentContext4 context, ArchiveEntry2 entry) => new ManifestConfigCollection(new ICatalogSerializable[0]);

    /// <summary>
    /// Each page is reset before the list is cleared, then the base state; the manifest can be
    /// refilled afterwards.
    /// </summary>
    internal override void Reset()
    {
        foreach (PageDocument2 page in this.entries)
            page.Reset();
        this.entries.Clear();
        base.Reset();
    }
}

/// <summary>
/// Scores a clustering level as the smallest distance between points in different clusters divided
/// by the largest distance between two points in one cluster. Higher means tighter,
/// better-separated clusters.
/// </summary>
internal sealed class SeparationRatio<T0> : IGenericTransform<T0>
{
    /// <summary>
    /// Distance function used for every pairwise comparison.
    /// </summary>
    private readonly IDistanceMetric<T0> metric;
    public SeparationRatio(IDistanceMetric<T0> metric) => this.metric = metric;

    public IDistanceMetric<T0> GetData() => this.metric;

    public double ComputeScore(ClusterLevel<T0> level)
    {
        // Fewer than two clusters leave no separation to measure, so the score is NaN.
        if (level.GetClusterCount() < 2)
            return double.NaN;
        // Start values that the first real distance replaces.
        double minSeparation = double.MaxValue;
        double maxDiameter = double.MinValue;
        for (int clusterIndex = 0; clusterIndex < level.GetClusterCount(); clusterIndex++)
        {
            Cluster<T0> cluster = level[clusterIndex];
            for (int pointIndex = 0; pointIndex < cluster.GetCount(); pointIndex++)
            {
                T0 point = cluster[pointIndex];
                // Starting after pointIndex compares each unordered pair inside a cluster once.
                for (int otherIndex = pointIndex + 1; otherIndex < cluster.GetCount(); otherIndex++)
                {
                    maxDiameter = System.Math.Max(maxDiameter, GetData().GetDistance(point, cluster[otherIndex]));
                }

                // Only later clusters are scanned, so each cross-cluster pair is measured once.
                for (int otherCluster = clusterIndex + 1; otherCluster < level.GetClusterCount(); otherCluster++)
                {
                    foreach (T0 other in level[otherCluster])
                    {
                        minSeparation = System.Math.Min(minSeparation, GetData().GetDistance(point, other));
                    }
                }
            }
        }

        // With absolute difference on a line, clusters {0,1} and {4} give diameter 1 and
        // separation 3, so the score is 3.
        return minSeparation / maxDiameter;
    }
}

/// <summary>
/// Part collection that fills in one named header before adding a part, leaving a value already
/// present alone.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class ContentTypeHeaderWriter : PartCollection
{
    /// <summary>
    /// Null parts throw; a part without the header gets a default CookieHeader string, then the
    /// base adds it.
    /// </summary>
    public override void AddPart(Part part)
    {
        if (part == null)
            throw new System.ArgumentNullException(StringTable5.Lookup(-845111267));
        // The header is set through a NameValueCollection cast, so GetHeaders must return one or
        // the cast throws.
        if (part.GetHeaders()[StringTable5.Lookup(-845111262)] == null)
            ((System.Collections.Specialized.NameValueCollection)part.GetHeaders())[StringTable5.Lookup(-845111262)] = new CookieHeader(StringTable5.Lookup(-845111283)).ToString();
        base.AddPart(part);
    }

    /// <summary>
    /// Domain-only overload; a null path goes through to SetPath.
    /// </summary>
    public void WriteContentType(Part part, string domain)
    {
        if (part == null)
            throw new System.ArgumentNullException(StringTable5.Lookup(-845111240));
        if (string.IsNullOrEmpty(domain))
            throw new System.ArgumentException(StringTable5.Lookup(-845111091));
        this.WriteHeader(part, domain, null);
    }

    /// <summary>
    /// Needs both domain and path; empty strings are rejected the same as null.
    /// </summary>
    public void WriteContentType(Part part, string domain, string path)
    {
        if (part == null)
            throw new System.ArgumentNullException(StringTable5.Lookup(-845111072));
        if (string.IsNullOrEmpty(domain))
            throw new System.ArgumentException(StringTable5.Lookup(-845111051));
        if (string.IsNullOrEmpty(path))
            throw new System.ArgumentException(StringTable5.Lookup(-845111167));
        this.WriteHeader(part, domain, path);
    }

    /// <summary>
    /// A part with no value for the header gets a CookieHeader with the given domain and path; one
    /// that already has a value keeps it. Either way the part is then added.
    /// </summary>
    private void WriteHeader(Part part, string domain, string path)
    {
        if (part.GetHeaders()[StringTable5.Lookup(-845111262)] == null)
        {
            CookieHeader header = new CookieHeader(StringTable5.Lookup(-845111283));
            if (!string.IsNullOrEmpty(domain))
            {
                // A domain not already starting with the marker string is wrapped with it at both
                // ends, compared ordinally; a prefixed domain is used as is.
                if (!domain.StartsWith(StringTable5.Lookup(-844745277), System.StringComparison.Ordinal))
                    domain = StringTable5.Lookup(-844745277) + domain + StringTable5.Lookup(-844745277);
            }

            header.SetDomain(domain);
            // The path gets the same wrapping; a null or empty path skips it.
            if (!string.IsNullOrEmpty(path) && !path.StartsWith(StringTable5.Lookup(-844745277), System.StringComparison.Ordinal))
                path = StringTable5.Lookup(-844745277) + path + StringTable5.Lookup(-844745277);
            header.SetPath(path);
            ((System.Collections.Specialized.NameValueCollection)part.GetHeaders())[StringTable5.Lookup(-845111262)] = header.ToString();
        }

        base.AddPart(part);
    }
}

/// <summary>
/// Signed-byte view over a buffer, one byte per element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("Int8Array")]
[Priority(PriorityLevel.Low)]
internal sealed class Int8ArrayView : TypedArrayBase<sbyte>
{
    [DomName("BYTES_PER_ELEMENT")]
    public static readonly byte BytesPerElement = 1;

    public override sbyte this[int index]
    {
        // Element index maps to ByteOffset + index, so with ByteOffset 8, element 3 is byte 11.
        get => ByteBuffer3.ReadInt8(this.Buffer, this.ByteOffset + index * Int8ArrayView.BytesPerElement);
        set => ByteBuffer3.WriteInt8(this.Buffer, this.ByteOffset + index * Int8ArrayView.BytesPerElement, value);
    }
}

/// <summary>
/// Record holding a 16-bit id and content padded to an even byte count.
/// </summary>
internal sealed class PaddedRecord : RecordBase
{
    private ushort recordId;
    private RecordContent content = new RecordContent();
    public PaddedRecord()
    {
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        // The id is read before the start position is taken, so only the content counts toward
        // padding.
        this.recordId = reader.ReadUInt16();
        long start = reader.BaseStream.Position;
        this.content.Read(reader);
        // An odd content length is followed by one pad byte, so 5 content bytes consume 6;
        // BaseStream must report Position.
        if ((reader.BaseStream.Position - start) % 2 != 0)
            reader.ReadByte();
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        writer.Write(this.recordId);
        long start = writer.BaseStream.Position;
        this.content.Write(writer);
        // Writes a zero pad byte matching ReadContent, so written records read back with the same
        // alignment.
        if ((writer.BaseStream.Position - start) % 2 != 0)
            writer.Write((byte)0);
    }
}

/// <summary>
/// Script-visible element exposing the region, result, input and lighting attributes of a
/// diffuse-lighting filter primitive, each backed by a wrapper built once in the constructor.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGFEDiffuseLightingElement")]
[Priority(PriorityLevel.High)]
internal sealed class DiffuseLightingElement : SvgElement, ISvgPrimitiveAttributes
{
    private readonly AnimatedLength2 x;
    private readonly AnimatedLength2 y;
    private readonly AnimatedLength2 width;
    private readonly AnimatedLength2 height;
    private readonly AttributeValue3 result;
    private readonly AttributeValue3 in1;
    private readonly LengthAttribute surfaceScale;
    private readonly LengthAttribute diffuseConstant;
    /// <summary>
    /// One helper supplies both kernelUnitLengthX and kernelUnitLengthY.
    /// </summary>
    private readonly KernelUnitLengthHelper kernelUnitLength;
    internal DiffuseLightingElement(ElementContext2 context, DocumentContext document) : base(context, document)
    {
        // x and y share one second argument and width and height share another; each wrapper takes
        // this element and its attribute name.
        this.x = new AnimatedLength2(this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844703343));
        this.y = new AnimatedLength2(this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844703343));
        this.width = new AnimatedLength2(this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844745428));
        this.height = new AnimatedLength2(this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844745428));
        this.result = new AttributeValue3(this, StringTable5.Lookup(-845014896));
        this.in1 = new AttributeValue3(this, StringTable5.Lookup(-844740166));
        this.surfaceScale = new LengthAttribute(this, StringTable5.Lookup(-844925545), StringTable5.Lookup(-844736497));
        this.diffuseConstant = new LengthAttribute(this, StringTable5.Lookup(-844925532), StringTable5.Lookup(-844736497));
        this.kernelUnitLength = new KernelUnitLengthHelper(this);
    }

    /// <summary>
    /// Each property forwards to its wrapper's GetAnimated.
    /// </summary>
    public LengthValue4 X => this.x.GetAnimated();

    public LengthValue4 Y => this.y.GetAnimated();

    public LengthValue4 Width => this.width.GetAnimated();

    public LengthValue4 Height => this.height.GetAnimated();

    public AnimatedString Result => this.result.GetAnimated();

    [DomName("in1")]
    public AnimatedString In1 => this.in1.GetAnimated();

    [DomName("surfaceScale")]
    public AnimatedLength3 SurfaceScale => this.surfaceScale.GetAnimated();

    [DomName("diffuseConstant")]
    public AnimatedLength3 DiffuseConstant => this.diffuseConstant.GetAnimated();

    [DomName("kernelUnitLengthX")]
    public AnimatedLength3 KernelUnitLengthX => this.kernelUnitLength.GetX();

    [DomName("kernelUnitLengthY")]
    public AnimatedLength3 KernelUnitLengthY => this.kernelUnitLength.GetY();
}

/// <summary>
/// Base for tables read at a fixed offset whose first 16-bit field picks a handler: format 1 runs
/// the primary handler, format 2 the secondary, anything else throws. Subclasses fill mappings
/// through AddMapping and query them with FindMappedValue.
/// </summary>
internal abstract class DispatchableEvent : TableBase
{
    /// <summary>
    /// Key-ordered lookup shared with subclasses; Initialize makes it empty again in each
    /// constructor.
    /// </summary>
    protected System.Collections.Generic.SortedDictionary<int, int> mappings;
    protected int format;
    /// <summary>
    /// Decides how AddMapping treats duplicate keys: false throws, true ignores them.
    /// </summary>
    private bool initialized;
    private DispatchableEvent.PrimaryHandler primaryHandler;
    private DispatchableEvent.SecondaryHandler secondaryHandler;
    protected abstract string GetTableName();

    internal delegate void SecondaryHandler(BigEndianReader2 reader);

    internal delegate void PrimaryHandler(BigEndianReader2 reader);

    protected DispatchableEvent(long offset, long length) : base(offset, length)
    {
        this.Initialize();
    }

    protected DispatchableEvent(long offset) : base(offset)
    {
        this.Initialize();
    }

    internal bool IsInitialized() => this.initialized;

    internal void SetInitialized(bool value) => this.initialized = value;

    internal DispatchableEvent.PrimaryHandler GetPrimaryHandler() => this.primaryHandler;

    internal void SetPrimaryHandler(DispatchableEvent.PrimaryHandler value) => this.primaryHandler = value;

    internal DispatchableEvent.SecondaryHandler GetSecondaryHandler() => this.secondaryHandler;

    internal void SetSecondaryHandler(DispatchableEvent.SecondaryHandler value) => this.secondaryHandler = value;

    private void Initialize()
    {
        this.mappings = new System.Collections.Generic.SortedDictionary<int, int>();
        this.SetInitialized(false);
    }

    /// <summary>
    /// A duplicate key keeps its first value. Before the table is marked initialized this throws
    /// InvalidOperationException naming the key and table; afterwards the duplicate is silently
    /// dropped.
    /// </summary>
    protected void AddMapping(int key, int value)
    {
        try
        {
            this.mappings.Add(key, value);
        }
        catch (System.ArgumentException exception)
        {
            if (!this.IsInitialized())
            {
                string[] parts = new string[]
                {
                    key.ToString(),
                    StringTable5.Lookup(-844756260),
                    this.GetTableName(),
                    StringTable5.Lookup(-844756260),
                    exception.ToString()
                };
                throw new System.InvalidOperationException(string.Concat(parts));
            }
        }
    }

    protected int FindMappedValue(int key)
    {
        // Missing keys give -1.
        if (!this.mappings.ContainsKey(key))
            return -1;
        return this.mappings[key];
    }

    public override void ProcessEvent(BigEndianReader2 reader)
    {
        // Always reads from the table's own Offset, wherever the reader was.
        reader.Seek(this.Offset);
        this.format = reader.ReadUInt16();
        if (this.format == 1)
        {
            // If no handler is set for a valid format, nothing more is read.
            if (this.GetPrimaryHandler() != null)
                this.GetPrimaryHandler().Invoke(reader);
        }
        else if (this.format == 2)
        {
            if (this.GetSecondaryHandler() != null)
                this.GetSecondaryHandler().Invoke(reader);
        }
        else
        {
            // Any other format, such as 0 or 3, throws with the format and table name.
            throw new System.InvalidOperationException(string.Format(StringTable5.Lookup(-844786571), this.format, this.GetTableName()));
        }
    }
}

internal static partial class DependencyHelper
{
    /// <summary>
    /// Both arguments are checked before any dependency, then each one goes through
    /// RequireDependency in array order with createException passed along.
    /// </summary>
    internal static void RequireDependencies(string[] dependencies, System.Func<System.Exception, DraneZo.MissingOptionalDependencyException> createException)
    {
        if (dependencies == null)
            throw new System.ArgumentNullException(StringTable5.Lookup(-844463077));
        if (createException == null)
            throw new System.ArgumentNullException(StringTable5.Lookup(-844463072));
        foreach (string dependency in dependencies)
        {
            DependencyHelper.RequireDependency(dependency, createException);
        }
    }

    /// <summary>
    /// Counts assembly-load, bad-image, type-load and missing-member failures as missing
    /// dependencies, looking through TypeInitializationException wrappers; null gives false.
    /// </summary>
    internal static bool IsMissingDependency(System.Exception exception)
    {
        if (exception == null)
            return false;
        System.TypeInitializationException initializationException = exception as System.TypeInitializationException;
        // Nested initializer failures are unwrapped recursively; a wrapper with no inner exception
        // gives false.
        if (initializationException != null)
            return DependencyHelper.IsMissingDependency(initializationException.InnerException);
        return exception is System.IO.FileNotFoundException || exception is System.IO.FileLoadException || exception is System.BadImageFormatException || exception is System.TypeLoadException || exception is System.MissingMemberException;
    }
}

/// <summary>
/// Converts between Direction values and their two table names, treating anything unrecognized as
/// L2R.
/// </summary>
internal sealed class DirectionConverter
{
    public static string GetDirectionName(DraneZo.Direction direction)
    {
        if (direction == DraneZo.Direction.L2R)
            return StringTable5.Lookup(-844167624);
        if (direction == DraneZo.Direction.R2L)
            return StringTable5.Lookup(-844167474);
        // Values other than L2R and R2L fall back to the L2R name.
        return StringTable5.Lookup(-844167624);
    }

    public static DraneZo.Direction ParseDirection(string name)
    {
        // The == operator compares ordinally; unknown names and null map to L2R.
        if (name == StringTable5.Lookup(-844167624))
            return DraneZo.Direction.L2R;
        if (name == StringTable5.Lookup(-844167474))
            return DraneZo.Direction.R2L;
        return DraneZo.Direction.L2R;
    }
}
