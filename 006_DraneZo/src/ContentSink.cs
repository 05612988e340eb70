/*
 * Assembles the parts of a package held by a StreamPackage. Each method creates a ResourceEntry5,
 * adds it to the package's item list, fills it and registers a relationship on the package store
 * or on the entry index of the main part or the options part. The constructor creates the main
 * part. Its XML goes through the shared _writer, which CreateXmlStream replaces and WriteToStream
 * drives by letting a RootNode emit back into this sink. The other parts are each filled in one
 * call, through WritePart, raw bytes or an XmlTextWriter. WriteContentTypesPart lists only the
 * items present when it runs, so it belongs after every other part has been added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class ContentSink
{
    private readonly StreamPackage _storage;
    /// <summary>
    /// Created in the constructor; document-level parts such as images, numbering and resources are
    /// linked from its entry index.
    /// </summary>
    private ResourceEntry5 _mainPart;
    /// <summary>
    /// Shared by WriteImagePart and GetOrAddImage, which both create it on first use with the same
    /// name and content type, so relationships added by either land on one entry index.
    /// </summary>
    private ResourceEntry5 _optionsPart;
    /// <summary>
    /// Number of images added so far; AddImagePart pre-increments it, so the first image path is
    /// formatted with 1.
    /// </summary>
    private int _imageCount;
    /// <summary>
    /// Target of StartDocument, WriteNode, WriteContent, FlushWriter and GetMainPart;
    /// CreateXmlStream replaces this instance, discarding whatever the previous one held.
    /// </summary>
    private ReportWriter _writer = new ReportWriter();
    /// <summary>
    /// Maps a part name passed to GetOrAddImage to its derived key, so repeat calls reuse the key
    /// and write the data only once.
    /// </summary>
    private readonly Dictionary<string, string> _fontKeys = new Dictionary<string, string>();
    /// <summary>
    /// Maps each derived key to the relationship id returned when its part was registered.
    /// </summary>
    private readonly Dictionary<string, string> _relationshipIds = new Dictionary<string, string>();
    /// <summary>
    /// Registers the main part both in the package item list and as a relationship on the package
    /// store, using the same decoded string as part name and relationship target.
    /// </summary>
    public ContentSink(StreamPackage storage)
    {
        _storage = storage;
        if (_mainPart == null)
            _mainPart = new ResourceEntry5(StringDecoder2.GetString(1580726991), StringDecoder2.GetString(1580726998));
        _storage.GetItems().Add(_mainPart);
        _storage.GetStore().AddRelationship(StringDecoder2.GetString(1580726975), StringDecoder2.GetString(1580726991), false);
    }
    /// <summary>
    /// Serializes one element tree into the given stream with a writer of its own, leaving _writer
    /// untouched; the document is declared standalone and flushed, but the stream is neither closed
    /// nor rewound.
    /// </summary>
    private static void WritePart(ItemDescriptor4 element, Stream stream)
    {
        ReportWriter writer = new ReportWriter();
        writer.SetOutput(new SafeXmlWriter(stream, false));
        writer.GetOutput().GetWriter().Namespaces = true;
        writer.GetOutput().GetWriter().WriteStartDocument(true);
        writer.WriteNodeTree(element);
        writer.GetOutput().GetWriter().WriteEndDocument();
        writer.GetOutput().GetWriter().Flush();
    }
    /// <summary>
    /// Opens the document on the shared writer; GetMainPart is the matching call that ends and
    /// flushes it.
    /// </summary>
    internal void StartDocument()
    {
        _writer.GetOutput().GetWriter().WriteStartDocument();
    }
    /// <summary>
    /// Besides returning the main part, this ends and flushes the document on the shared writer, so
    /// it must come after all content for that document has been written.
    /// </summary>
    internal ResourceEntry5 GetMainPart()
    {
        _writer.GetOutput().GetWriter().WriteEndDocument();
        _writer.GetOutput().GetWriter().Flush();
        return _mainPart;
    }
    internal void WriteNode(ItemDescriptor4 element)
    {
        _writer.WriteNode(element);
    }
    internal void FlushWriter()
    {
        _writer.FinishDocument();
    }
    /// <summary>
    /// Writes the element with its whole subtree through the shared writer, whereas WriteNode hands
    /// over just the element.
    /// </summary>
    internal void WriteContent(ItemDescriptor4 element)
    {
        _writer.WriteNodeTree(element);
    }
    /// <summary>
    /// Adds a part whose root element wraps the resources and links it from the main part; the
    /// relationship target is the same decoded string used as the part name.
    /// </summary>
    internal void WriteDocumentPart(ResourceCollection2 resources)
    {
        ResourceEntry5 part = new ResourceEntry5(StringDecoder2.GetString(1580713222), StringDecoder2.GetString(1580713263));
        _storage.GetItems().Add(part);
        WritePart(new ItemDescriptor4(StringDecoder2.GetString(1580713471), (IResources)resources), part.OpenStream());
        _mainPart.GetEntryIndex().AddRelationship(StringDecoder2.GetString(1580713458), StringDecoder2.GetString(1580713222), false);
    }
    /// <summary>
    /// Passing null makes CreateXmlStream open the main part's own stream as the target.
    /// </summary>
    internal void WriteToStream(DocumentSession session)
    {
        WriteToStream(session, null);
    }
    /// <summary>
    /// Points a fresh shared writer at stream, or at the main part's stream when it is null, then
    /// writes a standalone document whose content RootNode.Emit produces by calling back into this
    /// sink. The value returned is the main part's stream from OpenStream, not necessarily the
    /// stream passed in.
    /// </summary>
    internal Stream WriteToStream(DocumentSession session, Stream stream)
    {
        Stream temp = CreateXmlStream(stream);
        _writer.GetOutput().GetWriter().WriteStartDocument(true);
        RootNode root = new RootNode();
        root.Emit(session, this);
        _writer.GetOutput().GetWriter().WriteEndDocument();
        _writer.GetOutput().GetWriter().Flush();
        // Rewinding lets a reader of the target start at the document's first byte.
        temp.Position = 0;
        return _mainPart.OpenStream();
    }
    /// <summary>
    /// A new ReportWriter is made on each call, so the previous writer's state is dropped;
    /// namespace support is switched on before anything is written.
    /// </summary>
    internal Stream CreateXmlStream(Stream output)
    {
        Stream outputStream = output != null ? output : _mainPart.OpenStream();
        _writer = new ReportWriter();
        _writer.SetOutput(new SafeXmlWriter(outputStream, false));
        _writer.GetOutput().GetWriter().Namespaces = true;
        return outputStream;
    }
    /// <summary>
    /// Creates the options part on first use, writes the options under a decoded root element name
    /// and links that part from the main part.
    /// </summary>
    internal void WriteImagePart(DocumentOptions3 options)
    {
        if (_optionsPart == null)
            _optionsPart = new ResourceEntry5(StringDecoder2.GetString(1580713053), StringDecoder2.GetString(1580713063));
        _storage.GetItems().Add(_optionsPart);
        WritePart(new ItemDescriptor4(StringDecoder2.GetString(1580713008), (IResources)options), _optionsPart.OpenStream());
        _mainPart.GetEntryIndex().AddRelationship(StringDecoder2.GetString(1580713156), StringDecoder2.GetString(1580713053), false);
    }
    internal void WriteUnlessEmpty(NumberingMapper mapper)
    {
        // An empty mapper adds nothing at all: no part and no relationship.
        if (mapper.IsEmpty())
            return;
        ResourceEntry5 part = new ResourceEntry5(StringDecoder2.GetString(1580713104), StringDecoder2.GetString(1580713146));
        _storage.GetItems().Add(part);
        WritePart(new ItemDescriptor4(StringDecoder2.GetString(1580713735), (IResources)mapper), part.OpenStream());
        _mainPart.GetEntryIndex().AddRelationship(StringDecoder2.GetString(1580713751), StringDecoder2.GetString(1580713104), false);
    }
    /// <summary>
    /// Stores raw image bytes as a new part and returns the relationship id from the main part's
    /// entry index; the content type and extension depend on the blip type.
    /// </summary>
    internal string AddImagePart(byte[] data, BlipType type)
    {
        // These values remain for any BlipType that has no case below.
        string contentType = StringDecoder2.GetString(1580723888);
        string extension = StringDecoder2.GetString(1580697491);
        switch (type)
        {
            case BlipType.MsoblipJpeg:
            case BlipType.MsoblipCmykjpeg:
                contentType = StringDecoder2.GetString(1580723857);
                extension = StringDecoder2.GetString(1580697476);
                break;
            case BlipType.MsoblipPng:
                contentType = StringDecoder2.GetString(1580723841);
                extension = StringDecoder2.GetString(1580697593);
                break;
            case BlipType.MsoblipWmf:
                contentType = StringDecoder2.GetString(1580713955);
                extension = StringDecoder2.GetString(1580697535);
                break;
            case BlipType.MsoblipPict:
                contentType = StringDecoder2.GetString(1580713869);
                extension = StringDecoder2.GetString(1580713887);
                break;
            case BlipType.MsoblipEmf:
                contentType = StringDecoder2.GetString(1580713873);
                extension = StringDecoder2.GetString(1580697509);
                break;
            case BlipType.MsoblipTiff:
                contentType = StringDecoder2.GetString(1580722496);
                extension = StringDecoder2.GetString(1580697587);
                break;
            case BlipType.MsoblipDib:
                contentType = StringDecoder2.GetString(1580713891);
                extension = StringDecoder2.GetString(1580713907);
                break;
            default:
                break;
        }
        // Pre-incrementing numbers images from 1: the first call formats the path with 1 and its
        // extension, the second with 2, and so on.
        string path = string.Format(StringDecoder2.GetString(1580713541), ++_imageCount, extension);
        ResourceEntry5 item = new ResourceEntry5(path, contentType);
        _storage.GetItems().Add(item);
        // A MemoryStream built on an array wraps it without copying, so later changes to data show
        // up in the part.
        item.SetBuffer(new MemoryStream(data));
        if (_mainPart == null)
            _mainPart = new ResourceEntry5(StringDecoder2.GetString(1580726991), StringDecoder2.GetString(1580726998));
        return _mainPart.GetEntryIndex().AddRelationship(StringDecoder2.GetString(1580713578), path, false);
    }
    /// <summary>
    /// Builds the content-type listing from the items present now. Items whose name is one of the
    /// listed content types become Default entries keyed by extension. All others, including items
    /// with a null name, become Override entries keyed by archive path.
    /// </summary>
    internal void WriteContentTypesPart()
    {
        NameTable9<string> defaults = new NameTable9<string>();
        NameTable9<string> overrides = new NameTable9<string>();
        foreach (ResourceEntry5 item in _storage.GetItems())
        {
            string contentType = item.GetName();
            if (contentType != null)
            {
                // Skipped here because a Default for this name is written unconditionally after
                // the loop.
                if (contentType == StringDecoder2.GetString(1580713530))
                    continue;
                // This list shares ids with the default, Png, Emf, Pict, Wmf and Jpeg cases of
                // AddImagePart.
                if (contentType == StringDecoder2.GetString(1580723888)
                    || contentType == StringDecoder2.GetString(1580723872)
                    || contentType == StringDecoder2.GetString(1580723841)
                    || contentType == StringDecoder2.GetString(1580713873)
                    || contentType == StringDecoder2.GetString(1580713869)
                    || contentType == StringDecoder2.GetString(1580713955)
                    || contentType == StringDecoder2.GetString(1580723857)
                    || contentType == StringDecoder2.GetString(1580713723))
                {
                    // Indexer assignment lets a later item with the same extension replace the
                    // earlier value instead of throwing.
                    defaults[item.GetExtension()] = item.GetName();
                    continue;
                }
            }
            overrides.Add(item.GetArchivePath(), item.GetName());
        }
        // The listing part is added with an empty name only after the loop, so this call does not
        // list it.
        ResourceEntry5 rootItem = new ResourceEntry5(StringDecoder2.GetString(1580713638), string.Empty);
        _storage.GetItems().Add(rootItem);
        SafeXmlWriter writer = new SafeXmlWriter(rootItem.OpenStream(), false);
        writer.StartDocument(StringDecoder2.GetString(1580712267));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580712275));
        foreach (KeyValuePair<string, string> entry in defaults)
            WriteDefault(entry.Key, entry.Value, writer);
        // Two fixed Default entries follow the collected ones, before any Override.
        WriteDefault(StringDecoder2.GetString(1580712236), StringDecoder2.GetString(1580713530), writer);
        WriteDefault(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580712251), writer);
        foreach (KeyValuePair<string, string> entry in overrides)
            WriteOverride(entry.Key, entry.Value, writer);
        writer.EndDocument();
    }
    /// <summary>
    /// Writes one element carrying the key and the content type as its two attributes.
    /// </summary>
    private static void WriteDefault(string key, string value, SafeXmlWriter writer)
    {
        writer.StartElement(StringDecoder2.GetString(1580712385));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712407), key);
        writer.WriteAttributeString(StringDecoder2.GetString(1580712423), value);
        writer.EndElement();
    }
    /// <summary>
    /// Same shape as WriteDefault, but with a different element name and key attribute; the value
    /// attribute name is shared.
    /// </summary>
    private static void WriteOverride(string key, string value, SafeXmlWriter writer)
    {
        writer.StartElement(StringDecoder2.GetString(1580712433));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712326), key);
        writer.WriteAttributeString(StringDecoder2.GetString(1580712423), value);
        writer.EndElement();
    }
    /// <summary>
    /// Adds a part whose content is a fixed UTF-8 string and links it from the main part.
    /// </summary>
    internal void WriteRootRelationships()
    {
        ResourceEntry5 item = new ResourceEntry5(StringDecoder2.GetString(1580712343), StringDecoder2.GetString(1580712382));
        _storage.GetItems().Add(item);
        byte[] content = Encoding.UTF8.GetBytes(StringDecoder2.GetString(1580711944));
        item.SetBuffer(new MemoryStream(content));
        _mainPart.GetEntryIndex().AddRelationship(StringDecoder2.GetString(1580715843), StringDecoder2.GetString(1580712343), false);
    }
    /// <summary>
    /// Same pattern as WriteRootRelationships, with another fixed string, part name and
    /// relationship type.
    /// </summary>
    internal void WriteBlankPart()
    {
        ResourceEntry5 item = new ResourceEntry5(StringDecoder2.GetString(1580715820), StringDecoder2.GetString(1580715824));
        _storage.GetItems().Add(item);
        byte[] content = Encoding.UTF8.GetBytes(StringDecoder2.GetString(1580715935));
        item.SetBuffer(new MemoryStream(content));
        _mainPart.GetEntryIndex().AddRelationship(StringDecoder2.GetString(1580714339), StringDecoder2.GetString(1580715820), false);
    }
    /// <summary>
    /// Writes a properties part holding the current user name twice, a fixed string and two
    /// timestamps. Unlike the document-level parts, it is linked from the package store.
    /// </summary>
    internal void WriteCorePropertiesPart()
    {
        ResourceEntry5 item = new ResourceEntry5(StringDecoder2.GetString(1580714441), StringDecoder2.GetString(1580714448));
        item.SetBuffer(new MemoryStream());
        _storage.GetItems().Add(item);
        _storage.GetStore().AddRelationship(StringDecoder2.GetString(1580714387), StringDecoder2.GetString(1580714441), false);
        XmlTextWriter outputStream = new XmlTextWriter(item.OpenStream(), Encoding.UTF8) { Formatting = Formatting.None };
        outputStream.WriteStartDocument();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714103), StringDecoder2.GetString(1580713986));
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580714219), StringDecoder2.GetString(1580714233));
        // Environment.UserName is the user name of the account running the process.
        outputStream.WriteString(Environment.UserName);
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714134));
        outputStream.WriteString(Environment.UserName);
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714173));
        outputStream.WriteString(StringDecoder2.GetString(1580726572));
        outputStream.WriteEndElement();
        // Read once so that both timestamp elements carry the same value, in local time.
        DateTime current = DateTime.Now;
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714162), StringDecoder2.GetString(1580714816), StringDecoder2.GetString(1580714838));
        outputStream.WriteAttributeString(StringDecoder2.GetString(1580714870), StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580714760), StringDecoder2.GetString(1580714808));
        outputStream.WriteString(current.ToString(StringDecoder2.GetString(1580714951)));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714162), StringDecoder2.GetString(1580714984), StringDecoder2.GetString(1580714838));
        outputStream.WriteAttributeString(StringDecoder2.GetString(1580714870), StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580714760), StringDecoder2.GetString(1580714808));
        outputStream.WriteString(current.ToString(StringDecoder2.GetString(1580714951)));
        outputStream.WriteEndElement();
        outputStream.WriteEndElement();
        outputStream.WriteEndDocument();
        // The writer is flushed but not closed, since closing an XmlTextWriter closes its
        // underlying stream as well; the stream is then rewound so the part is read from its
        // start.
        outputStream.Flush();
        outputStream.BaseStream.Seek(0, SeekOrigin.Begin);
    }
    /// <summary>
    /// Writes an application-properties part, linked from the package store, with page, word,
    /// character, line and paragraph counts from the owner's statistics plus part.RecordCount; the
    /// other values are fixed strings.
    /// </summary>
    internal void WriteExtendedProperties(DocumentPart part)
    {
        ResourceEntry5 item = new ResourceEntry5(StringDecoder2.GetString(1580715001), StringDecoder2.GetString(1580714881));
        item.SetBuffer(new MemoryStream());
        _storage.GetItems().Add(item);
        _storage.GetStore().AddRelationship(StringDecoder2.GetString(1580714581), StringDecoder2.GetString(1580715001), false);
        XmlTextWriter outputStream = new XmlTextWriter(item.OpenStream(), Encoding.UTF8) { Formatting = Formatting.None };
        outputStream.WriteStartDocument();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714555), StringDecoder2.GetString(1580714698));
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714650));
        outputStream.WriteString(StringDecoder2.GetString(1580714667));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580714686));
        outputStream.WriteString(StringDecoder2.GetString(1580717390));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717382));
        outputStream.WriteString(part.GetOwner().GetStatistics().GetPageCount().ToString());
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717402));
        outputStream.WriteString(part.GetOwner().GetStatistics().GetWordCount().ToString());
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717422));
        outputStream.WriteString(part.GetOwner().GetStatistics().GetCharacterCount().ToString());
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717433));
        outputStream.WriteString(StringDecoder2.GetString(1580717323));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717342));
        outputStream.WriteString(StringDecoder2.GetString(1580706923));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717352));
        outputStream.WriteString(part.GetOwner().GetStatistics().GetLineCount().ToString());
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717372));
        outputStream.WriteString(part.GetOwner().GetStatistics().GetParagraphCount().ToString());
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717519));
        outputStream.WriteString(StringDecoder2.GetString(1580717535));
        outputStream.WriteEndElement();
        // Opens a nested block: an element with two attributes holding two child pairs, each
        // ending in a fixed string; the four end calls further down close it level by level.
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717523));
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717559), StringDecoder2.GetString(1580717450));
        outputStream.WriteAttributeString(StringDecoder2.GetString(1580717151), StringDecoder2.GetString(1580708995));
        outputStream.WriteAttributeString(StringDecoder2.GetString(1580717136), StringDecoder2.GetString(1580717153));
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717153), StringDecoder2.GetString(1580717450));
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717175), StringDecoder2.GetString(1580717450));
        outputStream.WriteString(StringDecoder2.GetString(1580717067));
        outputStream.WriteEndElement();
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717153), StringDecoder2.GetString(1580717450));
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717081), StringDecoder2.GetString(1580717450));
        outputStream.WriteString(StringDecoder2.GetString(1580726572));
        outputStream.WriteEndElement();
        outputStream.WriteEndElement();
        outputStream.WriteEndElement();
        outputStream.WriteEndElement();
        // A second block of the same form, with a single empty inner element.
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717072));
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717559), StringDecoder2.GetString(1580717450));
        outputStream.WriteAttributeString(StringDecoder2.GetString(1580717151), StringDecoder2.GetString(1580726572));
        outputStream.WriteAttributeString(StringDecoder2.GetString(1580717136), StringDecoder2.GetString(1580717175));
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717175), StringDecoder2.GetString(1580717450));
        outputStream.WriteEndElement();
        outputStream.WriteEndElement();
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717116));
        outputStream.WriteString(StringDecoder2.GetString(1580717323));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717106));
        outputStream.WriteString(StringDecoder2.GetString(1580717535));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717278));
        outputStream.WriteString(part.RecordCount.ToString());
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717283));
        outputStream.WriteString(StringDecoder2.GetString(1580717535));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717299));
        outputStream.WriteString(StringDecoder2.GetString(1580717535));
        outputStream.WriteEndElement();
        outputStream.WriteStartElement(StringDecoder2.GetString(1580717211));
        outputStream.WriteString(StringDecoder2.GetString(1580717226));
        outputStream.WriteEndElement();
        // Closes the root element opened at the top of the part.
        outputStream.WriteEndElement();
        outputStream.WriteEndDocument();
        outputStream.Flush();
        outputStream.BaseStream.Seek(0, SeekOrigin.Begin);
    }
    /// <summary>
    /// Folds the string four characters at a time into two running hashes and combines them;
    /// positions past the end read as 0.
    /// </summary>
    private static int ComputeHash(string value)
    {
        // Both accumulators start with 5381 in each 16-bit half.
        int hash1 = (5381 << 16) + 5381;
        int hash2 = hash1;

        for (int i = 0; i < value.Length; i += 4)
        {
            uint pos1 = value[i];
            uint pos2 = 0;
            if (i < value.Length - 1)
                pos2 = value[i + 1];
            uint pos3 = 0;
            if (i < value.Length - 2)
                pos3 = value[i + 2];
            uint pos4 = 0;
            if (i < value.Length - 3)
                pos4 = value[i + 3];
            // Packs character pairs into 32-bit words, with the second character in the high half
            // and the first in the low half.
            uint value1 = pos2 << 16;
            value1 += pos1;
            uint value2 = pos4 << 16;
            value2 += pos3;
            hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ (int)value1;
            // For a two-character string, i is 0 and 0 >= 0 breaks, so hash2 keeps its seed; with
            // four characters both hashes change and the loop ends at i = 4.
            if (i >= value.Length - 2)
                break;

            hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ (int)value2;
        }

        // The multiplication and addition wrap around on int overflow in an unchecked context.
        return hash1 + hash2 * 1566083941;
    }
    /// <summary>
    /// XORs the first 32 bytes of value with the key's GUID bytes in reverse order, changing the
    /// array in place and returning it; value needs at least 32 bytes and key must parse as a Guid.
    /// </summary>
    private static byte[] ObfuscateFontData(byte[] value, string key)
    {
        byte[] keyBytes = UtilityHelpers.GuidToBigEndianBytes(new Guid(key));
        int i = 0;
        while (i < 32)
        {
            // With a 16-byte key, i = 0 uses keyBytes[15], i = 15 uses keyBytes[0] and i = 16
            // wraps back to keyBytes[15].
            int pos1 = keyBytes.Length - (i % keyBytes.Length) - 1;
            value[i] ^= (keyBytes[pos1]);
            i++;
        }
        return value;
    }
    /// <summary>
    /// Returns a key and a relationship id for a part name, deriving and storing both on the first
    /// call for that name; later calls with the same name reuse them and ignore fontData.
    /// </summary>
    internal void GetOrAddImage(string partName, byte[] fontData, out string key, out string rId)
    {
        if (_fontKeys.ContainsKey(partName))
            key = _fontKeys[partName];
        else
            key = null;
        if (key == null)
        {
            byte[] guidBytes = new byte[16];
            // Only the first four GUID bytes come from the hash, in little-endian order; the other
            // twelve stay zero.
            UtilityHelpers.WriteInt32LittleEndian(ComputeHash(partName), guidBytes, 0);
            Guid partGuid = new Guid(guidBytes);
            string tmpKey = partGuid.ToString(StringDecoder2.GetString(1580717241)).ToUpperInvariant();
            key = StringDecoder2.GetString(1580711842) + tmpKey + StringDecoder2.GetString(1580711058);
            _fontKeys.Add(partName, key);

            // The count is read after the key was added, so the first new name gives 1.
            string path = string.Format(StringDecoder2.GetString(1580717233), (_fontKeys.Count));
            ResourceEntry5 item = new ResourceEntry5(path, StringDecoder2.GetString(1580717905));
            _storage.GetItems().Add(item);

            // fontData itself is changed in place before its bytes are written to the new part's
            // stream.
            byte[] cryptData = ObfuscateFontData(fontData, key);
            Stream stream = item.OpenStream();
            stream.Write(cryptData, 0, cryptData.Length);

            if (_optionsPart == null)
                _optionsPart = new ResourceEntry5(StringDecoder2.GetString(1580713053), StringDecoder2.GetString(1580713063));
            // Registered on the options part, which is created here if WriteImagePart has not run
            // yet.
            rId = _optionsPart.GetEntryIndex().AddRelationship(StringDecoder2.GetString(1580717842), path, false);
            _relationshipIds.Add(key, rId);
        }
        // Read back on both paths, so a cached name returns the id stored when it was first added.
        rId = _relationshipIds[key];
    }
}
