/*
 * Reads a contiguous run of character-to-glyph ids from a big-endian reader and expands it into a
 * symbol map. Alongside it are: a node that wraps a single encoding and forwards to it; a style
 * builder that reads a tag rule and rewinds the cursor when the rule yields nothing; a query over
 * a provider looked up by name; a list of handlers matched by upper-cased name; a writer that
 * records a resource tree's entries as an XML record added to that tree; a filter on a stream
 * context; and a plain width-height pair. The types do not call one another. Until CharacterMap3's
 * reading override runs, firstCode and entryCount are zero, so every lookup returns 0 and the
 * built map is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal sealed class CharacterMap3
    : CharEncoder
{
    /// <summary>
    /// Character code of glyphIds[0]; codes below it map to glyph 0.
    /// </summary>
    private ushort firstCode;

    private ushort entryCount;

    /// <summary>
    /// Glyph ids for firstCode, firstCode + 1 and onward, entryCount entries in all.
    /// </summary>
    private ushort[] glyphIds;

    [
        SkipPort(true)]
    internal override void
        __n4deed728285d7e8fddd012cd(
        ReaderAdapter reader)
    {
        // The two 16-bit fields before firstCode are read only to move the reader past them.
        reader.ReadBigEndianUInt16();
        reader.ReadBigEndianUInt16();
        firstCode =
            reader.ReadBigEndianUInt16();

        entryCount =
            reader.ReadBigEndianUInt16();

        // entryCount sizes the array exactly, so a count of 0 gives an empty array and no further
        // reads.
        glyphIds = new ushort[entryCount];
        for (int i = 0;
             i <
             entryCount;
             i++)
        {
            glyphIds[i] =
                reader.ReadBigEndianUInt16();
        }

        // The base reader carries on from the position just after the last glyph id.
        base.__n4deed728285d7e8fddd012cd(reader);
    }

    // Determine whether the input character is in the sub-table.
    // Arguments:
    //  [in] character - The input character
    // Returns:
    //  Mapped Glyph ID of the input character.
    public override int MeasureChar(
        char character)
    {
        char code =
            character;

        // Codes in the half-open range [firstCode, firstCode + entryCount) index glyphIds
        // directly, and every other code gives 0. With firstCode 32 and entryCount 3, code 33
        // returns glyphIds[1] and code 35 returns 0.
        if (code <
            firstCode)
        {
            return 0;
        }

        if (character <
            firstCode +
            entryCount)
        {
            return glyphIds[character -
                        firstCode];
        }

        return 0;
    }

    internal override SymbolMap
        __naffe9d6c082526b6b57bf92b(
        PackedTable table)
    {
        char
            c;
        // The cast throws InvalidCastException when the target is not a LookupSet. Its
        // vertical-subtable flag is passed into the new map.
        SymbolMap arrayOfChars =
            new SymbolMap(
                ((LookupSet)(GetTarget())).HasVerticalSubtables());

        // The loop runs up to and including firstCode + entryCount. That last code lies past the
        // table, so MeasureChar returns 0 for it and it adds nothing.
        for (c = (char)
            firstCode;
             c <=
             firstCode + entryCount;
             c++)
        {
            int glyphID =
                MeasureChar(
                    c);

            // Glyph 0 means no mapping, so such codes get no entry in the map.
            if (glyphID != 0)
            {
                CodeRange characterInfo;

                // The index and dgir recorded for the character come from the table passed in,
                // looked up by glyph id.
                WordPair
                    pair
                        =
                        table.
                            GetEntry(
                                glyphID);

                characterInfo
                    =
                    new
                        CodeRange(
                        c,
                        glyphID,
                        pair.Index,
                        pair.dgir);

                arrayOfChars.
                    AddEntry(
                        characterInfo);

                //Для нулевых символов
                if (characterInfo.GetStart() ==
                    0)
                    arrayOfChars.
                        SetFallback(
                            characterInfo);
            }
        }

        return arrayOfChars;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed class ContainerWrapper
    : RenderProcessorBase
{
    /// <summary>
    /// The one wrapped encoding. It is set once and is also appended as the node's child.
    /// </summary>
    private readonly TreeNode18 encoding;

    /// <summary>
    /// Private constructor.
    /// </summary>
    private ContainerWrapper(Exporter font,
                  TreeNode18 encoding) :
                      base(font)
    {
        AppendChild(encoding);
        this.encoding = encoding;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal override string GetNodeName()
    {
        return
            StringDecoder2.GetString(1580269348);
    }

    // Factory method.
    // Arguments:
    //  [in] font - Current font
    //  [in] encoding - Encoding
    internal static ContainerWrapper Create(
        Exporter font,
        TreeNode18 encoding)
    {
        // The constructor is private, so this is the only way to build a wrapper.
        return new
            ContainerWrapper(font,
                  encoding);
    }

    protected override void
        ValidateChild(
        TreeNode18
            child)
    {
        // Any child offered while the node already has one is refused with the ExportException
        // from CreateUnsupported, which keeps the wrapper to a single child.
        if (GetChildren().Count !=
            0)
        {

            throw
                ExportException.
                    CreateUnsupported
                    ();
        }
    }

    // Gets the wrapped encoding
    public TreeNode18
        GetOwner()
    {
        return encoding;
    }

    public override void
        __n8434553e4cedd6c23429b2a2(
        NodeVisitor7
            visitor)
    {
        // Visiting the wrapper visits only the encoding; the wrapper adds nothing of its own to
        // the visit.
        encoding.
            __n8434553e4cedd6c23429b2a2
            (visitor);
    }

    public override void
        __na0468dedb8280cfd70f362e5(
        NotifyingTextWriter
            writer)
    {
        // Writing is likewise handed unchanged to the encoding.
        encoding.
            __na0468dedb8280cfd70f362e5
            (writer);
    }
}

internal sealed class ContextualResolver
    : PageElementHandler
{
    public override bool CanHandle(
            IDocumentModel2 model)
    {
        IDocumentModel2 savedModel =
            model;

        return
            HtmlLexer.
                IsTagStart
                    (savedModel);
    }

    public override SlotKey BuildStyle(
            IDocumentModel2 model)
    {
        // Reads a tag rule from the model. If the rule yields a key other than KindZero, that key
        // is returned, and the rule is attached to the top node when that node belongs to this
        // resolver. Every refusal returns SlotKey.KindZero.
        HtmlLexer.
            HtmlTagRule
            rule
                = HtmlLexer.
                    ReadTag
                    (model);

        // Without a rule there is nothing to read.
        if (rule ==
            null)
            return
                SlotKey.
                    KindZero;


        HostObject host;

        // For rules of kind 7, the top node is checked first. If its frame is a TargetWrapper, the
        // rule is refused before rule.Read runs.
        if (rule.
            Kind() ==
            7)
        {
            host =
                model.
                    PeekNode();

            if (host !=
                null)
            {
                if (host.GetFrame() is TargetWrapper)
                    return
                        SlotKey.
                            KindZero;
            }
        }

        SlotKey result;

        // The cursor position is saved only after ReadTag and the kind check. A failed Read is
        // therefore undone back to this point and no further.
        int pos =
            model.
                GetCursor().
                    GetPosition();

        result =
            rule.
                Read(
                    model);

        if (result ==
            SlotKey.
                KindZero)
        {
            // Rewinding means a rule that yields KindZero consumes no input from the model's
            // cursor.
            return RestorePosition(model,
                          pos);
        }

        host =
            model.
                PeekNode();

        // The top node is read again after Read. The rule is stored only on a node whose context
        // is this very resolver instance, compared by reference.
        if (host !=
            null &&
            host.
                GetContext() ==
                (object)this)
        {
            host.
                SetProperty
                (StringDecoder2.GetString(1580268115),
                    rule);
        }

        return result;
    }

    private SlotKey RestorePosition(IDocumentModel2 model,
                         int pos)
    {
        IDocumentModel2
            port =
                model;

        // Seeks back to the saved position and always answers KindZero.
        port.
            GetCursor().
                Seek(pos);

        SlotKey result =
            SlotKey.
                KindZero;

        return result;
    }
}

internal sealed class SourceQuery
{
    private readonly ProviderBase3 provider;

    public
        SourceQuery(string
            name)
    {
        // The provider is looked up once here and kept for the life of the query.
        provider =
            ProviderBase3.
                FindByName
                    (name);
    }

    internal SourceQuery(
        ProviderBase3 source)
    {
        provider = source;
    }

    internal IIdentityProvider GetSource()
    {
        return provider;
    }

    internal System.Collections.Generic.
        IList<EncodingSource>
        Query(Document8
        document)
    {
        // A null provider gives a new empty list on each call. Otherwise the provider's children
        // for document are returned as the provider supplies them.
        return provider == null
                   ?
                   new
                       System.Collections.
                           Generic.
                           List<EncodingSource>()
                   :
                   provider.
                       GetChildren
                       (document);
    }
}

/// <summary>
/// Supports case insensitive keys.
/// </summary>
internal sealed class HandlerRegistry4
{
    /// <summary>
    /// CI objects storage.
    /// </summary>
    private System.Collections.Generic.
        List
        <HandlerEntry> entries =
        new
            System.Collections.Generic.
            List
            <HandlerEntry>();

    /// <summary>
    /// Constructor.
    /// </summary>	
    public
        HandlerRegistry4()
    {
    }

    /// <summary>
    /// Adds key value pair CI.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public void Add(
        string key,
        ByteOrder2 value)
    {
        // No duplicate check is made, so adding a key that already matches leaves two entries.
        // Lookups then find the one added first.
        Add(new
                 HandlerEntry(key,
                       value));
    }

    /// <summary>
    /// Removes key value pair CI.
    /// </summary>
    /// <param name="key">Key.</param>
    public void Remove(
        string
            key)
    {
        // Only the first matching entry is removed; a key with no match is ignored.
        HandlerEntry
            element =
                Find
                    (key);

        if (element !=
            null)
            entries.
                Remove
                (element);
    }

    /// <summary>
    /// Determines whether the collection contains an element with the specified key.
    /// </summary>
    /// <param name="key">The key to locate in the collection.</param>
    /// <returns>true if the collection contains an element with the key; otherwise, false.</returns>
    public bool Contains(
        string
            key)
    {
        return
            Find
                (key) !=
            null;
    }

    /// <summary>
    /// Adds key value pair CI.
    /// </summary>
    private void Add(
        HandlerEntry
            entry)
    {
        entries.
            Add
            (entry);
    }

    /// <summary>
    /// Assigns key value pair CI.
    /// Element will be added if the key doesn't exist.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    private void Assign(
        string key,
        ByteOrder2 value)
    {
        // Updates the first entry whose name matches key, ignoring case, or appends a new one when
        // none does. Setting "key" after Add("Key", a) replaces a instead of adding a second
        // entry.
        HandlerEntry
            existed_element
                =
                Find(
                    key);

        if (existed_element ==
            null)
        {
            Add(
                key,
                value);
        }
        else
        {
            existed_element.
                SetHandler
                (
                    value);
        }
    }

    private HandlerEntry Find(
        string key)
    {
        // A linear scan in insertion order, so lookup time grows with the number of entries.
        foreach (HandlerEntry entry in entries)
        {
            if (entry.MatchesName(key))
            {
                return entry;
            }
        }

        return null;
    }

    /// <summary>
    /// Gets or sets the value by key.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public ByteOrder2 this[
        string
            key]
    {
        get
        {
            // For a key with no match, Find returns null, so reading it throws
            // NullReferenceException instead of returning null.
            return
                Find(
                    key).
                    GetHandler
                    ();
        }
        set
        {
            // Setting goes through Assign, so the indexer both adds and replaces.
            Assign(
                key,
                value);
        }
    }

    private void CopyTo(
        HandlerEntry[]
            array,
        int index)
    {
        entries.
            CopyTo
            (array,
                index);
    }

    /// <summary>
    /// Gets total number of elements in the collection.
    /// </summary>
    public int GetCount()
    {
        return entries.Count;
    }

    /// <summary>
    /// Supports private collection elements
    /// </summary>
    private sealed class HandlerEntry
    {
        /// <summary>
        /// Value.
        /// </summary>
        private ByteOrder2 handler;

        /// <summary>
        /// Case insensitive key.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Hash code cache.
        /// </summary>
        private int hashCode = -1;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public HandlerEntry(string key,
                     ByteOrder2 value)
        {
            handler = value;
            // The name keeps its original casing; only comparisons use the upper-cased form.
            name = key;

            // The key is matched through a cached hash of its upper-cased form, followed by a
            // comparison of the upper-cased strings themselves. ToUpper uses the
            // current culture.
            hashCode = key.
                    ToUpper
                    ().
                    GetHashCode();
        }

        /// <summary>
        /// Case insensitive key.
        /// </summary>
        public string GetName()
        {
            HandlerRegistry4.HandlerEntry
                entry =
                    this;

            string
                result =
                    entry.
                        name;

            return result;
        }

        /// <summary>
        /// Value.
        /// </summary>
        public ByteOrder2 GetHandler()
        {
            return handler;
        }

        /// <summary>
        /// Value.
        /// </summary>
        public void SetHandler(ByteOrder2 value)
        {
            handler =
                value;
        }

        /// <summary>
        /// Determines whether this instance and a specified key are case insensitive equal.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>true if the current object is equal to the key; otherwise, false.</returns>
        public bool MatchesName(
            string key)
        {
            HandlerRegistry4.HandlerEntry
                entry =
                    this;

            int cached =
                entry.
                    hashCode;

            string
                text =
                    key;

            // For an entry named "Key", MatchesName("KEY") and MatchesName("key") both succeed,
            // because each upper-cases to "KEY". A null key throws NullReferenceException.
            bool
                result =
                    cached ==
                    text.
                        ToUpper
                        ().
                        GetHashCode
                        () &&
                    entry.name.ToUpper() == text.ToUpper();

            return result;
        }

        /// <summary>
        /// Determines whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>true if obj and this instance are the same type and represent the same value; otherwise, false.</returns>
        public override bool Equals(
            object
            obj)
        {
            // check for null
            if (obj is
                HandlerEntry && null != obj)
            {
                HandlerRegistry4.HandlerEntry
                    check
                        =
                        obj as
                            HandlerEntry;

                // Two distinct entries count as equal whenever their cached hash codes match;
                // names and handlers are not compared.
                if (check !=
                    null)
                {
                    // check for same references
                    if (object.
                            ReferenceEquals
                            (this,
                                check))
                        return true;

                    // check for same hash codes
                    return
                        hashCode ==
                        check.
                            GetHashCode
                            ();
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the case insensitive hash code.
        /// </summary>
        public override int GetHashCode()
        {
            HandlerRegistry4.HandlerEntry entry = this;

            int hashcode;

            // Returns the value cached at construction, so it never changes for the entry.
            hashcode =
                entry.hashCode;

            return hashcode;
        }
    }
}

internal static class CatalogWriter
{
    public static void
        WriteCatalog(ResourceTree
            tree, bool indent)
    {
        NameTable9<string> knownNames = new
            NameTable9
            <string>();

        NameTable9<string> otherNames =
            new
                NameTable9
                <string>();

        ResourceEntry5 nameRecord;

        string name;

        // Sorts the tree's entries into three groups. One name is left out of both tables, eleven
        // specific names are collected by lower-cased extension, and every other entry, including
        // those with a null name, is collected by archive path.
        foreach (ResourceEntry5 n in tree.GetItems())
        {
            nameRecord
                = n;
            name
                =
                nameRecord.GetName();
            if (name !=
                null)
            {
                // Entries with this name are not listed one by one. The same name is written later
                // as the value of a fixed extension element.
                if (name ==
                    StringDecoder2.GetString(1580713530))
                {
                    continue;
                }

                if (name == StringDecoder2.GetString(1580723888) ||
                    name == StringDecoder2.GetString(1580723872) ||
                    name == StringDecoder2.GetString(1580723841) ||
                    name == StringDecoder2.GetString(1580723857) ||
                    name == StringDecoder2.GetString(1580713873) ||
                    name == StringDecoder2.GetString(1580713869) ||
                    name == StringDecoder2.GetString(1580713955) ||
                    name == StringDecoder2.GetString(1580251529) ||
                    name == StringDecoder2.GetString(1580713723) ||
                    name == StringDecoder2.GetString(1580251671) ||
                    name == StringDecoder2.GetString(1580251834))
                {
                    // The extension is lower-cased with the invariant culture, so "XML" and "xml"
                    // share one key.
                    knownNames[
                        nameRecord.
                            GetExtension().
                            ToLowerInvariant()] = nameRecord.
                        GetName();
                    continue;
                }
            }

            otherNames.
                Add
                (nameRecord.
                    GetArchivePath(),
                    nameRecord.
                        GetName());
        }

        {
            // The new record is added only after the scan, so it does not list itself.
            ResourceEntry5 newRec =
                new
                    ResourceEntry5
                    (StringDecoder2.GetString(1580713638),
                        string.
                            Empty);
            tree.
                GetItems().
                flfv
                (newRec);

            // The XML is written into the new record's own stream.
            SafeXmlWriter writer =
                new
                    SafeXmlWriter
                    (newRec.
                        OpenStream(),
                        indent);

            // start the record
            writer.
                StartDocument
                (StringDecoder2.GetString(1580712267));

            writer.
                WriteAttributeString
                (StringDecoder2.GetString(1580712287),
                    StringDecoder2.GetString(1580712275));

            // Elements come in a fixed order: first every collected extension, then the two fixed
            // extension elements, then one path element for each remaining entry.
            foreach (
                System.Collections.Generic.
                    KeyValuePair
                    <string,
                        string>
                entry in
                knownNames)
            {
                WriteByExtension(
                    entry.Key,
                    entry.Value,
                    writer);
            }

            WriteByExtension(
                StringDecoder2.GetString(1580712236),
                StringDecoder2.GetString(1580713530),
                writer);

            WriteByExtension(
                StringDecoder2.GetString(1580712225),
                StringDecoder2.GetString(1580712251),
                writer);


            foreach (
                System.Collections.Generic.
                    KeyValuePair
                    <string,
                        string>
                entry in otherNames)
            {
                WriteByPath(
                    entry.Key,
                    entry.Value,
                    writer);
            }

            writer.
                EndDocument
                ();
        }
    }

    private static void
        WriteByExtension(
            string key,
            string value,
            SafeXmlWriter writer)
    {
        // Writes one element with no content, holding key and value as attributes. WriteByPath
        // does the same under a different element and key-attribute name, but uses the same
        // attribute name for value.
        writer.
            StartElement
            (StringDecoder2.GetString(1580712385));

        writer.
            WriteAttributeString
            (StringDecoder2.GetString(1580712407),
                key);

        writer.
            WriteAttributeString
            (StringDecoder2.GetString(1580712423),
                value);

        writer.
            EndElement
            ();
    }

    private static void
        WriteByPath(
            string key,
            string value,
            SafeXmlWriter writer)
    {
        writer.
            StartElement
            (StringDecoder2.GetString(1580712433));

        writer.
            WriteAttributeString
            (StringDecoder2.GetString(1580712326),
                key);

        writer.
            WriteAttributeString
            (StringDecoder2.GetString(1580712423),
                value);

        writer.
            EndElement
            ();
    }
}

internal sealed class HiddenStateFilter
    :
        NotifierBase
{
    public override bool Accept(
        StreamContext context)
    {
        StreamContext process =
            context;
        // Contexts for which gcby returns true are rejected, whatever gcbt gives.
        if (process.
            GetContext().
            gcby())
        {
            return false;
        }

        // Any other context is accepted only when gcbt equals Config2.Tokens.Token03.
        bool
            result =
                process.
                    GetContext().
                    gcbt() ==
                Config2.
                    Tokens.
                    Token03;

        return result;
    }
}

internal sealed class Dimensions4
{
    private int width;
    private int height;

    public
        Dimensions4(
        int width,
        int
            height)
    {
        // Values are stored as given, with no check for zero or negative sizes, and nothing
        // changes them afterwards.
        this.width = width;
        this.height = height;
    }

    public int GetWidth()
    {
        Dimensions4
            self =
                this;

        int result =
            self.width;

        return result;
    }

    public int GetHeight()
    {
        Dimensions4
            self =
                this;

        int result =
            self.height;

        return result;
    }
}
