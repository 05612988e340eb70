/*
 * Adds package parts to an archive. Each method creates a ContentFile, adds it to the archive
 * entries, fills its stream with XML or raw bytes and records a relationship on the root store,
 * mainPart or tablePart. mainPart and tablePart are created lazily and shared, so methods that
 * link from mainPart without a null check need WriteRootPart, WriteThemePart or AddMediaPart to
 * run first. Font data goes through GetOrCreatePart, which derives a key from the name, XORs the
 * data with it and reuses the part for repeated names. WriteRelationships lists every part added
 * so far, so it comes last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class PackageWriter
{
    private readonly PackageArchive archive;
    /// <summary>
    /// Shared source of most relationships. It is created on first use by WriteRootPart,
    /// WriteThemePart or AddMediaPart and reused after that.
    /// </summary>
    private ContentFile mainPart;
    /// <summary>
    /// Created by WriteWorksheet or GetOrCreatePart, whichever runs first. Font relationships are
    /// recorded on it.
    /// </summary>
    private ContentFile tablePart;
    /// <summary>
    /// Running number for media part names. It is incremented before use, so the first media part
    /// gets 1.
    /// </summary>
    private int mediaCount;
    /// <summary>
    /// Maps a font name to its generated key. Its Count also numbers the font parts.
    /// </summary>
    private readonly Dictionary<string, string> fontKeys = new Dictionary<string, string>();
    /// <summary>
    /// Maps a generated font key to the relationship id returned for that font's part.
    /// </summary>
    private readonly Dictionary<string, string> relationshipIds = new Dictionary<string, string>();

    public PackageWriter(PackageArchive archive)
    {
        this.archive = archive;
    }

    /// <summary>
    /// Builds an XmlDocument with a declaration, lets XmlTreeWriter render the node tree into it,
    /// and saves it to the stream as UTF-8 without indentation.
    /// </summary>
    private static void SaveXml(ConfigNode2 node, Stream stream)
    {
        XmlDocument document = new XmlDocument();
        // A null resolver keeps the document from fetching external resources.
        document.XmlResolver = null;
        XmlDeclaration declaration = document.CreateXmlDeclaration(StringDecoder2.GetString(1580670058), null, null);
        declaration.Encoding = StringDecoder2.GetString(1580272168);
        declaration.Standalone = StringDecoder2.GetString(1580272188);
        document.AppendChild(declaration);
        // The declaration is appended first so that it precedes the root element written by the
        // tree writer.
        XmlTreeWriter treeWriter = new XmlTreeWriter();
        treeWriter.SetDocument(document);
        treeWriter.WriteNode(node);
        XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
        writer.Formatting = Formatting.None;
        document.Save(writer);
    }

    /// <summary>
    /// Requires mainPart to be set already, since the relationship is added to its index without a
    /// null check.
    /// </summary>
    internal void WriteCoreProperties(Container4 content)
    {
        ContentFile part = new ContentFile(StringDecoder2.GetString(1580713222), StringDecoder2.GetString(1580713263));
        archive.GetEntries().AddPart(part);
        SaveXml(new ConfigNode2(StringDecoder2.GetString(1580713471), content), part.GetContentStream());
        mainPart.GetIndex().AddRelationship(StringDecoder2.GetString(1580713458), StringDecoder2.GetString(1580713222), false);
    }

    /// <summary>
    /// Reuses a mainPart that AddMediaPart may have created, so image relationships recorded
    /// earlier stay on the part written here. The link to the part goes on the archive root store.
    /// </summary>
    internal void WriteRootPart(EmptyContent content)
    {
        if (mainPart == null)
        {
            mainPart = new ContentFile(StringDecoder2.GetString(1580726991), StringDecoder2.GetString(1580726998));
        }
        archive.GetEntries().AddPart(mainPart);
        SaveXml(new ConfigNode2(StringDecoder2.GetString(1580720089), content), mainPart.GetContentStream());
        archive.GetRootStore().AddRelationship(StringDecoder2.GetString(1580726975), StringDecoder2.GetString(1580726991), false);
    }

    /// <summary>
    /// Same part name, content type and relationship as WriteRootPart, but takes a
    /// ResourceProvider5 as content. Both fill mainPart and link it from the root store.
    /// </summary>
    internal void WriteThemePart(ResourceProvider5 content)
    {
        if (mainPart == null)
        {
            mainPart = new ContentFile(StringDecoder2.GetString(1580726991), StringDecoder2.GetString(1580726998));
        }
        archive.GetEntries().AddPart(mainPart);
        SaveXml(new ConfigNode2(StringDecoder2.GetString(1580720089), content), mainPart.GetContentStream());
        archive.GetRootStore().AddRelationship(StringDecoder2.GetString(1580726975), StringDecoder2.GetString(1580726991), false);
    }

    /// <summary>
    /// The table part may already exist if GetOrCreatePart ran first and attached font
    /// relationships to it. The link to it is recorded on mainPart, which must already be set.
    /// </summary>
    internal void WriteWorksheet(ResourceList2 content)
    {
        if (tablePart == null)
        {
            tablePart = new ContentFile(StringDecoder2.GetString(1580713053), StringDecoder2.GetString(1580713063));
        }
        archive.GetEntries().AddPart(tablePart);
        SaveXml(new ConfigNode2(StringDecoder2.GetString(1580713008), content), tablePart.GetContentStream());
        mainPart.GetIndex().AddRelationship(StringDecoder2.GetString(1580713156), StringDecoder2.GetString(1580713053), false);
    }

    internal void WriteOptionalPart(ChangeTracker2 content)
    {
        // An empty tracker produces no part and no relationship.
        if (content.IsEmpty())
        {
            return;
        }
        ContentFile part = new ContentFile(StringDecoder2.GetString(1580713104), StringDecoder2.GetString(1580713146));
        archive.GetEntries().AddPart(part);
        SaveXml(new ConfigNode2(StringDecoder2.GetString(1580713735), content), part.GetContentStream());
        mainPart.GetIndex().AddRelationship(StringDecoder2.GetString(1580713751), StringDecoder2.GetString(1580713104), false);
    }

    /// <summary>
    /// Maps the image format to a content type and extension, and names the part from the running
    /// media count. It stores the bytes as the part's stream and returns the relationship id from
    /// mainPart's index for the caller to reference.
    /// </summary>
    internal string AddMediaPart(byte[] data, ImageFormatter format)
    {
        // These defaults cover any format that has no case below.
        string contentType = StringDecoder2.GetString(1580723888);
        string extension = StringDecoder2.GetString(1580697491);
        switch (format)
        {
            case ImageFormatter.Png:
                contentType = StringDecoder2.GetString(1580723841);
                extension = StringDecoder2.GetString(1580697593);
                break;
            case ImageFormatter.Wmf:
                contentType = StringDecoder2.GetString(1580713955);
                extension = StringDecoder2.GetString(1580697535);
                break;
            case ImageFormatter.Pict:
                contentType = StringDecoder2.GetString(1580713869);
                extension = StringDecoder2.GetString(1580713887);
                break;
            case ImageFormatter.Emf:
                contentType = StringDecoder2.GetString(1580713873);
                extension = StringDecoder2.GetString(1580697509);
                break;
            case ImageFormatter.Tiff:
                contentType = StringDecoder2.GetString(1580713891);
                extension = StringDecoder2.GetString(1580713907);
                break;
            case ImageFormatter.Svg:
                contentType = StringDecoder2.GetString(1580722496);
                extension = StringDecoder2.GetString(1580697587);
                break;
            // Jpeg and Exif share one content type and extension.
            case ImageFormatter.Jpeg:
            case ImageFormatter.Exif:
                contentType = StringDecoder2.GetString(1580723857);
                extension = StringDecoder2.GetString(1580697476);
                break;
        }

        // Incremented before formatting, so the first call gets 1 and the second gets 2, and names
        // do not repeat within one writer.
        mediaCount++;
        string partName = string.Format(StringDecoder2.GetString(1580713541), mediaCount, extension);
        ContentFile part = new ContentFile(partName, contentType);
        archive.GetEntries().AddPart(part);
        part.SetContentStream(new MemoryStream(data));
        // Creates mainPart here when no main-part writer has run yet, so relationships can be
        // collected before the main XML is written.
        if (mainPart == null)
        {
            mainPart = new ContentFile(StringDecoder2.GetString(1580726991), StringDecoder2.GetString(1580726998));
        }
        return mainPart.GetIndex().AddRelationship(StringDecoder2.GetString(1580713578), partName, false);
    }

    /// <summary>
    /// Sorts each existing part into a default entry keyed by its extension or an override keyed by
    /// its source path, as IsDefaultContentType decides, then writes the listing as a new part.
    /// Parts added after this call are not listed.
    /// </summary>
    internal void WriteRelationships()
    {
        LookupTable3<string> defaults = new LookupTable3<string>();
        LookupTable3<string> overrides = new LookupTable3<string>();
        foreach (ContentFile part in archive.GetEntries())
        {
            string contentType = part.GetTitle();
            // Parts with this content type are skipped because a fixed default entry for it is
            // written after the loop.
            if (contentType == StringDecoder2.GetString(1580713530))
            {
                continue;
            }
            if (IsDefaultContentType(contentType))
            {
                defaults[part.GetExtension()] = part.GetTitle();
            }
            else
            {
                overrides.Add(part.GetSourcePath(), part.GetTitle());
            }
        }

        // Added after the loop, so the listing part does not list itself.
        ContentFile typesPart = new ContentFile(StringDecoder2.GetString(1580713638), string.Empty);
        archive.GetEntries().AddPart(typesPart);
        XmlDocumentWriter2 writer = new XmlDocumentWriter2(typesPart.GetContentStream(), false);
        writer.WriteDocumentStart(StringDecoder2.GetString(1580712267));
        writer.WriteAttribute(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580712275));
        foreach (KeyValuePair<string, string> entry in defaults)
        {
            WriteDefault(entry.Key, entry.Value, writer);
        }
        // Two fixed default entries follow the collected ones and come before all overrides.
        WriteDefault(StringDecoder2.GetString(1580712236), StringDecoder2.GetString(1580713530), writer);
        WriteDefault(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580712251), writer);
        foreach (KeyValuePair<string, string> entry in overrides)
        {
            WriteOverride(entry.Key, entry.Value, writer);
        }
        writer.EndDocument();
    }

    /// <summary>
    /// Content types that are listed by extension. They include the types AddMediaPart uses for the
    /// default case, Png, Emf, Pict, Wmf and Jpeg/Exif, plus the font type from GetOrCreatePart.
    /// Tiff and Svg are not among them, so those media parts get per-part overrides.
    /// </summary>
    private static bool IsDefaultContentType(string contentType)
    {
        return contentType == StringDecoder2.GetString(1580723888)
            || contentType == StringDecoder2.GetString(1580723872)
            || contentType == StringDecoder2.GetString(1580723841)
            || contentType == StringDecoder2.GetString(1580713873)
            || contentType == StringDecoder2.GetString(1580713869)
            || contentType == StringDecoder2.GetString(1580713955)
            || contentType == StringDecoder2.GetString(1580723857)
            || contentType == StringDecoder2.GetString(1580717905);
    }

    private static void WriteDefault(string extension, string contentType, XmlDocumentWriter2 writer)
    {
        writer.StartElement(StringDecoder2.GetString(1580712385));
        writer.WriteAttribute(StringDecoder2.GetString(1580712407), extension);
        writer.WriteAttribute(StringDecoder2.GetString(1580712423), contentType);
        writer.EndElement();
    }

    private static void WriteOverride(string partName, string contentType, XmlDocumentWriter2 writer)
    {
        writer.StartElement(StringDecoder2.GetString(1580712433));
        writer.WriteAttribute(StringDecoder2.GetString(1580712326), partName);
        writer.WriteAttribute(StringDecoder2.GetString(1580712423), contentType);
        writer.EndElement();
    }

    internal void WriteCustomXml()
    {
        // Stores a fixed string, encoded as UTF-8, as the part body. Requires mainPart to be set.
        ContentFile part = new ContentFile(StringDecoder2.GetString(1580712343), StringDecoder2.GetString(1580712382));
        archive.GetEntries().AddPart(part);
        byte[] content = Encoding.UTF8.GetBytes(StringDecoder2.GetString(1580711944));
        part.SetContentStream(new MemoryStream(content));
        mainPart.GetIndex().AddRelationship(StringDecoder2.GetString(1580715843), StringDecoder2.GetString(1580712343), false);
    }

    internal void WriteStylesPart()
    {
        // Same pattern as WriteCustomXml, with a different fixed body and relationship. Requires
        // mainPart to be set.
        ContentFile part = new ContentFile(StringDecoder2.GetString(1580715820), StringDecoder2.GetString(1580715824));
        archive.GetEntries().AddPart(part);
        byte[] content = Encoding.UTF8.GetBytes(StringDecoder2.GetString(1580715935));
        part.SetContentStream(new MemoryStream(content));
        mainPart.GetIndex().AddRelationship(StringDecoder2.GetString(1580714339), StringDecoder2.GetString(1580715820), false);
    }

    /// <summary>
    /// Writes its XML directly with XmlTextWriter instead of SaveXml, and links the part from the
    /// root store.
    /// </summary>
    internal void WriteDatesPart()
    {
        ContentFile part = new ContentFile(StringDecoder2.GetString(1580714441), StringDecoder2.GetString(1580714448));
        part.SetContentStream(new MemoryStream());
        archive.GetEntries().AddPart(part);
        archive.GetRootStore().AddRelationship(StringDecoder2.GetString(1580714387), StringDecoder2.GetString(1580714441), false);
        XmlTextWriter writer = new XmlTextWriter(part.GetContentStream(), Encoding.UTF8) { Formatting = Formatting.None };
        writer.WriteStartDocument();
        writer.WriteStartElement(StringDecoder2.GetString(1580714103), StringDecoder2.GetString(1580713986));
        writer.WriteStartElement(StringDecoder2.GetString(1580714192), StringDecoder2.GetString(1580714219), StringDecoder2.GetString(1580714233));
        writer.WriteValue(StringTable8.Label1);
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580714134));
        writer.WriteValue(StringTable8.Label1);
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580714173));
        writer.WriteValue(StringDecoder2.GetString(1580726572));
        writer.WriteEndElement();
        // Captured once so both timestamp elements carry the same local time.
        DateTime now = DateTime.Now;
        writer.WriteStartElement(StringDecoder2.GetString(1580714162), StringDecoder2.GetString(1580714816), StringDecoder2.GetString(1580714838));
        writer.WriteAttributeString(StringDecoder2.GetString(1580714870), StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580714760), StringDecoder2.GetString(1580714808));
        writer.WriteValue(now.ToString(StringDecoder2.GetString(1580714951)));
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580714162), StringDecoder2.GetString(1580714984), StringDecoder2.GetString(1580714838));
        writer.WriteAttributeString(StringDecoder2.GetString(1580714870), StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580714760), StringDecoder2.GetString(1580714808));
        writer.WriteValue(now.ToString(StringDecoder2.GetString(1580714951)));
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndDocument();
        // Flush pushes buffered output into the stream and the seek rewinds it, so a later reader
        // starts at the first byte.
        writer.Flush();
        writer.BaseStream.Seek(0L, SeekOrigin.Begin);
    }

    /// <summary>
    /// Same direct-writing pattern as WriteDatesPart, linked from the root store. The element tree
    /// is fixed apart from the three StringTable8 labels.
    /// </summary>
    internal void WriteWorkbookPart()
    {
        ContentFile part = new ContentFile(StringDecoder2.GetString(1580715001), StringDecoder2.GetString(1580714881));
        part.SetContentStream(new MemoryStream());
        archive.GetEntries().AddPart(part);
        archive.GetRootStore().AddRelationship(StringDecoder2.GetString(1580714581), StringDecoder2.GetString(1580715001), false);
        XmlTextWriter writer = new XmlTextWriter(part.GetContentStream(), Encoding.UTF8) { Formatting = Formatting.None };
        writer.WriteStartDocument();
        writer.WriteStartElement(StringDecoder2.GetString(1580714555), StringDecoder2.GetString(1580714698));
        writer.WriteStartElement(StringDecoder2.GetString(1580714650));
        writer.WriteValue(StringDecoder2.GetString(1580714667));
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580272182));
        writer.WriteValue(StringTable8.Label1);
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580717116));
        writer.WriteValue(StringTable8.Label2);
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580272324));
        writer.WriteValue(StringTable8.Label3);
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580714686));
        writer.WriteValue(StringDecoder2.GetString(1580717390));
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580717519));
        writer.WriteValue(StringDecoder2.GetString(1580717535));
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580717523));
        writer.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717559), StringDecoder2.GetString(1580717450));
        writer.WriteAttributeString(StringDecoder2.GetString(1580717151), StringDecoder2.GetString(1580708995));
        writer.WriteAttributeString(StringDecoder2.GetString(1580717136), StringDecoder2.GetString(1580717153));
        writer.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717153), StringDecoder2.GetString(1580717450));
        writer.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717175), StringDecoder2.GetString(1580717450));
        writer.WriteValue(StringDecoder2.GetString(1580717067));
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717153), StringDecoder2.GetString(1580717450));
        writer.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717081), StringDecoder2.GetString(1580717450));
        writer.WriteValue(StringDecoder2.GetString(1580726572));
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580717072));
        writer.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717559), StringDecoder2.GetString(1580717450));
        writer.WriteAttributeString(StringDecoder2.GetString(1580717151), StringDecoder2.GetString(1580726572));
        writer.WriteAttributeString(StringDecoder2.GetString(1580717136), StringDecoder2.GetString(1580717175));
        writer.WriteStartElement(StringDecoder2.GetString(1580717564), StringDecoder2.GetString(1580717175), StringDecoder2.GetString(1580717450));
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580717106));
        writer.WriteValue(StringDecoder2.GetString(1580717535));
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580717283));
        writer.WriteValue(StringDecoder2.GetString(1580717535));
        writer.WriteEndElement();
        writer.WriteStartElement(StringDecoder2.GetString(1580717299));
        writer.WriteValue(StringDecoder2.GetString(1580717535));
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Flush();
        writer.BaseStream.Seek(0L, SeekOrigin.Begin);
    }

    /// <summary>
    /// Hashes the font name in rounds of 4 characters. Characters 0 and 1 of each round feed hash1
    /// and characters 2 and 3 feed hash2, with missing characters counted as 0. A round with only 1
    /// or 2 characters left updates hash1 and stops. Arithmetic wraps in the default unchecked
    /// context.
    /// </summary>
    private static int ComputeKeyHash(string text)
    {
        int hash1 = 352654597;
        int hash2 = hash1;
        int index = 0;
        // With 5 characters, round one (remaining 5) uses indices 0 to 3 for both halves, and
        // round two (remaining 1) mixes text[4] with 0 into hash1 and breaks. An empty name skips
        // the loop, giving 352654597 + 352654597 * 1566083941, wrapped.
        for (int remaining = text.Length; remaining > 0; remaining -= 4)
        {
            int c0 = text[index];
            int c1 = remaining > 1 ? text[index + 1] : 0;
            int c2 = remaining > 2 ? text[index + 2] : 0;
            int c3 = remaining > 3 ? text[index + 3] : 0;
            // hash >> 27 is an arithmetic shift on a signed int, so a negative hash brings in one
            // bits from the top.
            hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ ((c1 << 16) + c0);
            if (remaining <= 2)
            {
                break;
            }
            hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ ((c3 << 16) + c2);
            index += 4;
        }
        return hash1 + hash2 * 1566083941;
    }

    /// <summary>
    /// XORs the first 32 bytes of data in place with the key bytes, taken from the last one
    /// backwards. The caller's array is changed and then returned, and data shorter than 32 bytes
    /// throws.
    /// </summary>
    private static byte[] ObfuscateFontData(byte[] data, string key)
    {
        // new Guid throws if the key text does not parse.
        byte[] keyBytes = DataHelpers.GuidToBigEndianBytes(new Guid(key));
        for (int i = 0; i < 32; i++)
        {
            // With a 16-byte key, i=0 uses keyBytes[15], i=15 uses keyBytes[0], and i=16 wraps
            // back to keyBytes[15].
            data[i] ^= keyBytes[keyBytes.Length - i % keyBytes.Length - 1];
        }
        return data;
    }

    /// <summary>
    /// Returns the key and relationship id for a font name, creating the part only the first time a
    /// name is seen. Later calls with the same name ignore data and return the stored values.
    /// </summary>
    internal void GetOrCreatePart(string name, byte[] data, out string key, out string relationshipId)
    {
        if (!fontKeys.TryGetValue(name, out key))
        {
            key = null;
        }
        if (key == null)
        {
            // Only the first 4 of the 16 bytes carry the hash, written little-endian, and the rest
            // stay zero, so the same name always yields the same key.
            byte[] keyBytes = new byte[16];
            DataHelpers.WriteInt32LittleEndian(ComputeKeyHash(name), keyBytes, 0);
            string guidText = new Guid(keyBytes).ToString(StringDecoder2.GetString(1580717241)).ToUpperInvariant();
            key = StringDecoder2.GetString(1580711842) + guidText + StringDecoder2.GetString(1580711058);
            // Added before the part name is built, so fontKeys.Count is 1 for the first font and 2
            // for the second.
            fontKeys.Add(name, key);
            string partName = string.Format(StringDecoder2.GetString(1580717233), fontKeys.Count);
            ContentFile part = new ContentFile(partName, StringDecoder2.GetString(1580717905));
            archive.GetEntries().AddPart(part);
            // Writes the XORed bytes into the part's existing stream, whereas AddMediaPart
            // replaces the stream.
            byte[] obfuscated = ObfuscateFontData(data, key);
            part.GetContentStream().Write(obfuscated, 0, obfuscated.Length);
            // Creates tablePart if needed so the font relationship has a source. WriteWorksheet
            // then reuses that part.
            if (tablePart == null)
            {
                tablePart = new ContentFile(StringDecoder2.GetString(1580713053), StringDecoder2.GetString(1580713063));
            }
            relationshipId = tablePart.GetIndex().AddRelationship(StringDecoder2.GetString(1580717842), partName, false);
            relationshipIds.Add(key, relationshipId);
        }
        // Read back from the map on both paths, so new and cached fonts return their id the same
        // way.
        relationshipId = relationshipIds[key];
    }
}
