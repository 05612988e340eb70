/*
 * Collects part identifiers and entry registrations, then wraps an output stream. A header, a
 * computed version, the formats of all registered parts and the chosen part id are written through
 * three nested PrefetchStream writers. Part names and their layer streams must be registered
 * first: CreateEncryptingStream sets locked, and after that only names already known are accepted.
 * Data written to the returned EncryptingStream goes into a stream combined from the optional copy
 * stream, the optional compressor and one EncryptionLayerStream per registered part.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

internal sealed partial class ProtectedPackageWriter : ExportContextBase
{
    public ProtectedPackageWriter()
    {
    }

    public ProtectedPackageWriter(RandomSource3 random) : base(random)
    {
    }

    public void SetCompressionLevel(int level)
    {
        // Used only when CreateEncryptingStream is asked to compress, as the level passed to
        // compressor.CreateStream.
        this.compressionLevel = level;
    }

    public void AddPartNameArray(string[] partNames)
    {
        // Each name gets both a part name and a layer stream. Names already present are skipped,
        // and after locking an unknown name throws.
        foreach (string text in partNames)
        {
            this.RegisterPartStream(new ObjectIdentifier(text));
        }
    }

    public void AddPartNameSequence(IEnumerable<string> partNames)
    {
        foreach (string text in partNames)
        {
            this.RegisterPartStream(new ObjectIdentifier(text));
        }
    }

    public void AddEntryFromSource(FlagOperand operand, DataSource source, string typeName)
    {
        // The default overloads pass a new empty AttributeMap, so EntryRegistration always takes
        // its handler branch for them.
        this.AddEntryWithHandlers(operand, source, typeName, new AttributeMap(), null);
    }

    public void AddNamedEntryFromSource(FlagOperand operand, DataSource source, string entryName, string typeName)
    {
        this.AddNamedEntryWithHandlers(operand, source, entryName, typeName, new AttributeMap(), null);
    }

    public void AddEntryWithTransforms(FlagOperand operand, DataSource source, string typeName, KeyedEntries firstEntries, KeyedEntries secondEntries)
    {
        this.AddEntryWithHandlers(operand, source, typeName, new AttributeMap(firstEntries), new ConstantResolver(secondEntries));
    }

    public void AddNamedEntryWithTransforms(FlagOperand operand, DataSource source, string entryName, string typeName, KeyedEntries firstEntries, KeyedEntries secondEntries)
    {
        this.AddNamedEntryWithHandlers(operand, source, entryName, typeName, new AttributeMap(firstEntries), new ConstantResolver(secondEntries));
    }

    public void AddEntryWithHandlers(FlagOperand operand, DataSource source, string typeName, ITemplateRenderer firstHandler, ITemplateRenderer secondHandler)
    {
        // The entry name is the aush() of the key MemberNameMap finds for operand and typeName, or
        // null when no key is found.
        string text = MemberNameMap.FindKeyForSymbol(operand, typeName)?.aush();
        this.AddNamedEntryWithHandlers(operand, source, text, typeName, firstHandler, secondHandler);
    }

    public void AddNamedEntryWithHandlers(FlagOperand operand, DataSource source, string entryName, string typeName, ITemplateRenderer firstHandler, ITemplateRenderer secondHandler)
    {
        // Content is wrapped by WrapByteContent here and by WrapBytes in the byte-array variant;
        // both paths meet in AddEntry.
        this.AddEntry(operand, ExportContextBase.WrapByteContent(source), new ObjectIdentifier(entryName), new ObjectIdentifier(typeName), firstHandler, secondHandler);
    }

    public void AddBytesEntry(FlagOperand operand, byte[] data, string typeName)
    {
        this.AddBytesEntryWithHandlers(operand, data, typeName, new AttributeMap(), null);
    }

    public void AddNamedBytesEntry(FlagOperand operand, byte[] data, string entryName, string typeName)
    {
        this.AddNamedBytesEntryWithHandlers(operand, data, entryName, typeName, new AttributeMap(), null);
    }

    public void AddBytesEntryWithTransforms(FlagOperand operand, byte[] data, string typeName, KeyedEntries firstEntries, KeyedEntries secondEntries)
    {
        this.AddBytesEntryWithHandlers(operand, data, typeName, new AttributeMap(firstEntries), new ConstantResolver(secondEntries));
    }

    public void AddBytesEntryWithHandlers(FlagOperand operand, byte[] data, string typeName, ITemplateRenderer firstHandler, ITemplateRenderer secondHandler)
    {
        string text = MemberNameMap.FindKeyForSymbol(operand, typeName)?.aush();
        this.AddNamedBytesEntryWithHandlers(operand, data, text, typeName, firstHandler, secondHandler);
    }

    public void AddNamedBytesEntryWithHandlers(FlagOperand operand, byte[] data, string entryName, string typeName, ITemplateRenderer firstHandler, ITemplateRenderer secondHandler)
    {
        this.AddEntry(operand, ExportContextBase.WrapBytes(data), new ObjectIdentifier(entryName), new ObjectIdentifier(typeName), firstHandler, secondHandler);
    }

    private void AddEntry(FlagOperand operand, ByteSource source, ObjectIdentifier entryId, ObjectIdentifier typeId, ITemplateRenderer firstHandler, ITemplateRenderer secondHandler)
    {
        // The type id is registered before the registration is built, so a locked writer rejects
        // an unknown type first. The entry is added to the list only if the EntryRegistration
        // constructor does not throw.
        this.RegisterPartStream(typeId);
        ProtectedPackageWriter.EntryRegistration item = new ProtectedPackageWriter.EntryRegistration(this, operand, source, typeId, entryId, firstHandler, secondHandler);
        this.entries.Add(item);
    }

    internal override void OnPartAdded(BindingSource part)
    {
        // Added parts only record their name, not a layer stream, and follow the same lock rule.
        this.RegisterPartName(part.lim().GetExpression());
    }

    public Stream WrapStream(Stream output)
    {
        // Uses Defaults.busj as the part id, with no compression and no copy stream.
        return this.WrapStreamWithFlag(output, false);
    }

    public Stream WrapStreamWithFlag(Stream output, bool compress)
    {
        return this.WrapPartStream(output, Defaults.busj, compress);
    }

    public Stream WrapStreamWithOutput(Stream output, bool compress, Stream copyStream)
    {
        return this.CreateEncryptingStream(output, Defaults.busj, compress, copyStream);
    }

    public Stream WrapNamedStream(Stream output, string partName, bool compress)
    {
        return this.WrapPartStream(output, new ObjectIdentifier(partName), compress);
    }

    public Stream WrapNamedStreamWithOutput(Stream output, string partName, bool compress, Stream copyStream)
    {
        return this.CreateEncryptingStream(output, new ObjectIdentifier(partName), compress, copyStream);
    }

    public Stream WrapPartStream(Stream output, ObjectIdentifier partId, bool compress)
    {
        return this.CreateEncryptingStream(output, partId, compress, null);
    }

    public Stream CreateEncryptingStream(Stream output, ObjectIdentifier partId, bool compress, Stream copyStream)
    {
        // Checks output and copyStream, then sets locked before anything is written, so
        // registering a new name afterwards throws.
        if (output == null)
        {
            throw new ArgumentNullException("dest");
        }
        if (!output.CanWrite)
        {
            throw new ArgumentException("CannotWrite", "dest");
        }
        if (copyStream != null && !copyStream.CanWrite)
        {
            throw new ArgumentException("CannotWrite", "zipFileStream");
        }
        this.locked = true;
        // The writers nest. headerWriter wraps output and writes Defaults.busk; contentWriter is
        // built on headerWriter's GetStream() and dataWriter on contentWriter's.
        PrefetchStream headerWriter = new PrefetchStream(output);
        headerWriter.WriteTo(Defaults.busk);
        PrefetchStream contentWriter = new PrefetchStream(headerWriter.GetStream(), 0, true);
        // The version comes first, then the format of every registered part name, mapped through
        // GetFormat().nhc.
        contentWriter.WriteTo(this.CalculateVersion(partId));
        contentWriter.WriteTo(ElementGroup.aesq<ObjectIdentifier>(this.partNames, delegate(ObjectIdentifier id)
        {
            return this.GetFormat().nhc(id);
        }));
        PrefetchStream dataWriter = new PrefetchStream(contentWriter.GetStream());
        dataWriter.WriteTo(partId);
        BufferedWriterStream compressor = null;
        Stream compressedStream = null;
        if (compress)
        {
            compressor = new BufferedWriterStream(dataWriter.GetStream(), 0, true);
            compressedStream = compressor.CreateStream(this.compressionLevel);
        }
        // With neither copyStream nor compression, Combine yields Stream.Null, and the layer
        // streams are still attached after it.
        Stream combinedStream = ProtectedPackageWriter.Combine(copyStream, compressedStream);
        Stream layeredStream = ProtectedPackageWriter.AttachLayers(this.partStreams.Values, combinedStream);
        // The three writers and the compressor are handed to EncryptingStream, which keeps
        // references to them.
        return new ProtectedPackageWriter.EncryptingStream(this, layeredStream, partId, headerWriter, contentWriter, dataWriter, compressor);
    }

    private void RegisterPartName(ObjectIdentifier id)
    {
        // Before locking, ids are simply added to the set; after locking, an id must already be in
        // it or InvalidOperationException is thrown.
        if (!this.locked)
        {
            this.partNames.Add(id);
            return;
        }
        if (!this.partNames.Contains(id))
        {
            throw new InvalidOperationException("לא ניתן היה באופן ישיר ליצור block-ים שלא הוגדרו לפני הגדרת customizer");
        }
    }

    private void RegisterPartStream(ObjectIdentifier id)
    {
        // The name check runs first. A locked writer also throws when a known name has no layer
        // stream yet. New streams come from BinaryHelper.kyy.
        this.RegisterPartName(id);
        if (!this.partStreams.ContainsKey(id))
        {
            if (this.locked)
            {
                throw new InvalidOperationException("לא ניתן היה באופן ישיר ליצור block-ים שלא הוגדרו לפני הגדרת customizer");
            }
            this.partStreams[id] = BinaryHelper.kyy(id);
        }
    }

    internal void WriteEncryptedStream(Stream output, ObjectIdentifier partId, bool compress, Stream copyStream, IStreamConsumer consumer)
    {
        // The using block disposes the encrypting stream even when the consumer throws. A null
        // consumer writes no data of its own.
        using (Stream stream = this.CreateEncryptingStream(output, partId, compress, copyStream))
        {
            if (consumer != null)
            {
                consumer.yso(stream);
            }
        }
    }

    private Asn1Integer CalculateVersion(ObjectIdentifier partId)
    {
        // Picks the version integer in priority order. A primary CellRangeExpression with 3
        // columns, or any secondary CellRangeExpression, gives axfq. Otherwise one with 2 columns
        // gives axfp. Otherwise one with 1 column, a part id other than Defaults.busj, or
        // RequiresVersion3 gives axfo; with none of these the result is axfm. Example: primary
        // ranges of 1 and 2 columns and no secondary ones give axfp.
        bool hasVersion3Item = false;
        bool hasSecondaryRange = false;
        bool hasVersion1Item = false;
        bool hasVersion2Item = false;
        if (this.PrimaryItems != null)
        {
            foreach (WritableContent item in this.PrimaryItems)
            {
                CellRangeExpression range = item as CellRangeExpression;
                if (range != null)
                {
                    if (range.Columns() == 1)
                    {
                        hasVersion1Item = true;
                    }
                    else if (range.Columns() == 2)
                    {
                        hasVersion2Item = true;
                    }
                    else if (range.Columns() == 3)
                    {
                        hasVersion3Item = true;
                        // Stopping here is enough, since a 3-column range fixes the result to
                        // axfq.
                        break;
                    }
                }
            }
        }
        if (hasVersion3Item)
        {
            return Asn1Integer.axfq;
        }
        if (this.SecondaryItems != null)
        {
            foreach (WritableContent item in this.SecondaryItems)
            {
                if (item is CellRangeExpression)
                {
                    hasSecondaryRange = true;
                    break;
                }
            }
        }
        if (hasSecondaryRange)
        {
            return Asn1Integer.axfq;
        }
        if (hasVersion2Item)
        {
            return Asn1Integer.axfp;
        }
        if (hasVersion1Item || !Defaults.busj.IsSameAs(partId) || ProtectedPackageWriter.RequiresVersion3(this.aock, this.entries))
        {
            return Asn1Integer.axfo;
        }
        return Asn1Integer.axfm;
    }

    private static Stream AttachLayers(IEnumerable<IByteStream> layers, Stream inner)
    {
        // Adds one EncryptionLayerStream per layer after the current stream, in the dictionary's
        // enumeration order. With no layers, inner is returned unchanged.
        Stream stream = inner;
        foreach (IByteStream layer in layers)
        {
            stream = ProtectedPackageWriter.Combine(stream, new EncryptionLayerStream(layer));
        }
        return stream;
    }

    private static bool RequiresVersion3(IList<BindingSource> parts, IList<ProtectedPackageWriter.EntryRegistration> registrations)
    {
        // True when any part's liv().aqak().axfu(3) holds or any registration's bpfl() returns 3.
        foreach (BindingSource part in parts)
        {
            if (part.liv().aqak().axfu(3))
            {
                return true;
            }
        }
        foreach (ProtectedPackageWriter.EntryRegistration registration in registrations)
        {
            if (registration.bpfl() == 3)
            {
                return true;
            }
        }
        return false;
    }

    private static Stream GetStreamOrNull(Stream stream)
    {
        if (stream == null)
        {
            return Stream.Null;
        }
        return stream;
    }

    private static Stream Combine(Stream first, Stream second)
    {
        // Both null gives Stream.Null and one null gives the other; otherwise the result is a
        // ConcatenatedStream with first before second.
        if (first == null)
        {
            return ProtectedPackageWriter.GetStreamOrNull(second);
        }
        if (second == null)
        {
            return ProtectedPackageWriter.GetStreamOrNull(first);
        }
        return new ConcatenatedStream(first, second);
    }

    /// <summary>
    /// Set by CreateEncryptingStream; once it is set, new part names are rejected.
    /// </summary>
    private bool locked;

    private int compressionLevel;

    /// <summary>
    /// Entries in registration order, checked by RequiresVersion3.
    /// </summary>
    private readonly IList<ProtectedPackageWriter.EntryRegistration> entries = new List<ProtectedPackageWriter.EntryRegistration>();

    /// <summary>
    /// All part names; CreateEncryptingStream writes their formats.
    /// </summary>
    private readonly ISet<ObjectIdentifier> partNames = new HashSet<ObjectIdentifier>();

    /// <summary>
    /// One layer stream per part id, attached around the data stream in CreateEncryptingStream.
    /// </summary>
    private readonly IDictionary<ObjectIdentifier, IByteStream> partStreams = new Dictionary<ObjectIdentifier, IByteStream>();

    private sealed partial class EncryptingStream : WriteOnlyStream
    {
        internal EncryptingStream(ProtectedPackageWriter owner, Stream output, ObjectIdentifier partId, PrefetchStream headerWriter, PrefetchStream contentWriter, PrefetchStream dataWriter, BufferedWriterStream compressor)
        {
            this.owner = owner;
            this.output = output;
            this.partId = partId;
            this.headerWriter = headerWriter;
            this.contentWriter = contentWriter;
            this.dataWriter = dataWriter;
            this.compressor = compressor;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Writes go straight to the layered stream built in CreateEncryptingStream.
            this.output.Write(buffer, offset, count);
        }

        public override void WriteByte(byte value)
        {
            this.output.WriteByte(value);
        }

        protected override void Dispose(bool disposing)
        {
            // bpfb runs only on an explicit dispose, before the base class disposes.
            if (disposing)
            {
                this.bpfb();
            }
            base.Dispose(disposing);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ProtectedPackageWriter owner;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Stream output;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ObjectIdentifier partId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PrefetchStream headerWriter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PrefetchStream contentWriter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PrefetchStream dataWriter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BufferedWriterStream compressor;
    }

    private sealed partial class EntryRegistration
    {
        internal EntryRegistration(ProtectedPackageWriter owner, FlagOperand operand, ByteSource source, ObjectIdentifier typeId, ObjectIdentifier entryId, ITemplateRenderer firstHandler, ITemplateRenderer secondHandler)
        {
            // partName is the type's primary name, then /_rels/, then the entry's display name.
            // With a handler, the channel uses that path. Without one, only the display names rels
            // and xml.rels are accepted, and both open a channel named rels; any other name throws
            // DataFormatException before any field is set.
            string text = MemberNameMap.GetDisplayName(entryId);
            string partName = MemberNameMap.GetPrimaryName(typeId) + "/_rels/" + text;
            IBinaryChannel item;
            if (firstHandler != null)
            {
                item = NamespaceLookup.anhy(partName, true, operand, owner.Provider);
            }
            else if ("rels" == text)
            {
                item = NamespaceLookup.anhy("rels", true, operand, owner.Provider);
            }
            else
            {
                if (!("xml.rels" == text))
                {
                    throw new DataFormatException("ExtensionBlocksConfiguration: " + text + " whith non-null selectors ");
                }
                item = NamespaceLookup.anhy("rels", true, operand, owner.Provider);
            }
            this.owner = owner;
            this.source = source;
            // The format is looked up for the type id the same way CreateEncryptingStream maps
            // part names.
            this.format = owner.GetFormat().nhc(typeId);
            this.entryId = entryId;
            this.firstHandler = firstHandler;
            this.secondHandler = secondHandler;
            this.extension = text;
            this.channel = item;
        }

        private readonly ProtectedPackageWriter owner;

        private readonly ByteSource source;

        private readonly FunctionWrapper format;

        private readonly ObjectIdentifier entryId;

        private readonly ITemplateRenderer firstHandler;

        private readonly ITemplateRenderer secondHandler;

        /// <summary>
        /// The entry's display name, also used to choose the channel.
        /// </summary>
        private readonly string extension;

        private readonly IBinaryChannel channel;
    }
}
