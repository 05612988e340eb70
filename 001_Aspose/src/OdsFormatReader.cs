/*
 * Reads an XML entry of a zip archive and records, for each listed file element, its media type,
 * path, version, size and any encryption settings. LoadManifest is the only method that fills this
 * state, so the getters are meaningful only after it runs. For each file element, the attribute
 * values go into MediaTypes and an EncryptedEntry keyed by path goes into the entries table. A
 * NamedRange carrying the same EncryptionKey goes into definitions. Encryption settings come from
 * a nested element whose children override the defaults of a CryptoFactory.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
internal sealed class OdsFormatReader
{
    /// <summary>
    /// Marked as Ods in the constructor. LoadManifest may update it through FileFormatUtil.cfcl and
    /// sets cfcg to true once an encryption element is seen.
    /// </summary>
    private Aspose.Cells.FileFormatInfo formatInfo;
    /// <summary>
    /// Keyed by file path; holds the first EncryptedEntry seen for each path.
    /// </summary>
    private System.Collections.Hashtable entries;
    /// <summary>
    /// NamedRange objects in document order, one per distinct path.
    /// </summary>
    private System.Collections.ArrayList definitions;
    private string documentTitle;
    private string documentSubject;
    /// <summary>
    /// Path-to-media-type map written for every file element, duplicates included, so a later
    /// duplicate overwrites the earlier media type.
    /// </summary>
    internal System.Collections.Hashtable MediaTypes;
    internal OdsFormatReader()
    {
        formatInfo = new Aspose.Cells.FileFormatInfo();
        formatInfo.cfcf = Aspose.Cells.FileFormatType.Ods;
        entries = new System.Collections.Hashtable();
        definitions = new System.Collections.ArrayList();
        MediaTypes = new System.Collections.Hashtable();
    }
    internal Aspose.Cells.FileFormatInfo GetFormatInfo()
    {
        return this.formatInfo;
    }
    /// <summary>
    /// Returns the live table, not a copy; changes a caller makes show up in this reader.
    /// </summary>
    internal System.Collections.Hashtable GetProcessedNames()
    {
        return this.entries;
    }
    internal string GetDocumentTitle()
    {
        return this.documentTitle;
    }
    internal string GetDocumentSubject()
    {
        return this.documentSubject;
    }
    internal System.Collections.ArrayList GetDefinitions()
    {
        return this.definitions;
    }
    internal void LoadManifest(ZipArchive archive)
    {
        // A null reader means the entry could not be opened, and every field then keeps its
        // constructor default.
        XmlTokenReader reader = StreamHelper.OpenEntry(archive, StringTable.xjd(-301405299), true);
        if (reader == null)
        {
            return;
        }
        try
        {
        // The root element supplies title and subject. Subject is read with the same attribute key
        // that each file element uses for its version.
        reader.MoveToContent();
        this.documentTitle = reader.GetAttributeValue(StringTable.xjd(-301424889), (string)null);
        this.documentSubject = reader.GetAttributeValue(StringTable.xjd(-301424990), (string)null);
        // An empty root has no file elements, so parsing ends here; the finally block still closes
        // the reader.
        if (!reader.IsEmptyElement())
        {
            // Declared once outside the loop. fullPath, mediaType and key are reset for each file
            // element, while crypto is assigned only when an encryption element appears.
            CryptoFactory crypto;
            string fullPath;
            string mediaType;
            EncryptionKey key;
            reader.Read();
            // Once cfcl returns true for one media type, later media types are no longer passed to
            // it.
            bool formatDetected = false;
            // AdvanceToStart drives each sibling loop. Elements with any other name are skipped
            // whole by SkipElementContent, which keeps the nesting aligned.
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301400603))
                {
                    string version = null;
                    // Stays -1 when the element has no size attribute.
                    int size = -1;
                    fullPath = null;
                    mediaType = null;
                    // Clearing key here stops an encryption key from one file element carrying
                    // over to a later unencrypted one.
                    key = null;
                    if (reader.HasAttributes())
                    {
                        while (reader.MoveToNextAttribute())
                        {
                            if (reader.GetQualifiedName() == StringTable.xjd(-301424727))
                            {
                                mediaType = reader.ReadValueString();
                                if (!formatDetected)
                                {
                                    formatDetected = Aspose.Cells.FileFormatUtil.cfcl(this.formatInfo, mediaType);
                                }
                            }
                            else if (reader.GetQualifiedName() == StringTable.xjd(-301424711))
                            {
                                fullPath = reader.ReadValueString();
                            }
                            else if (reader.GetQualifiedName() == StringTable.xjd(-301424990))
                            {
                                version = reader.ReadValueString();
                            }
                            else if (reader.GetQualifiedName() == StringTable.xjd(-301266055))
                            {
                                size = reader.ReadValueInt(0);
                            }
                        }
                        // Called after the attribute scan, before IsEmptyElement and Read are used
                        // on the element itself.
                        reader.ResetToRoot();
                    }
                    // Assigned before the duplicate check, so a repeated path overwrites the media
                    // type while entries and definitions keep the first one. With no path
                    // attribute fullPath is null, and the Hashtable indexer throws
                    // ArgumentNullException for a null key.
                    this.MediaTypes[fullPath] = mediaType;
                    if (!reader.IsEmptyElement())
                    {
                        reader.Read();
                        while (DocumentHelpers.AdvanceToStart(reader))
                        {
                            if (reader.GetQualifiedName() == StringTable.xjd(-301400635))
                            {
                                // A fresh factory per encryption element is seeded with defaults
                                // through the overloaded setters. Attributes missing from the file
                                // keep these values, and attributes that are present call the
                                // matching setter again below.
                                crypto = new CryptoFactory();
                                crypto.avnh((string)null);
                                crypto.avnh((byte[])null);
                                crypto.avnj(StringTable.xjd(-301427394));
                                crypto.avnj((byte[])null);
                                crypto.avnl(StringTable.xjd(-301427457));
                                crypto.avnh(16);
                                crypto.avnj(1024);
                                crypto.avnl((byte[])null);
                                crypto.avnp(StringTable.xjd(-301380311));
                                crypto.avnl(20);
                                if (reader.HasAttributes())
                                {
                                    while (reader.MoveToNextAttribute())
                                    {
                                        if (reader.GetQualifiedName() == StringTable.xjd(-301305009))
                                        {
                                            crypto.avnh(reader.ReadValueString());
                                        }
                                        else if (reader.GetQualifiedName() == StringTable.xjd(-301305677))
                                        {
                                            crypto.avnh(reader.GetValueBytes());
                                        }
                                    }
                                    reader.ResetToRoot();
                                }
                                // Each child element adds its attributes to the same factory;
                                // children with other names are skipped.
                                if (!reader.IsEmptyElement())
                                {
                                    reader.Read();
                                    while (DocumentHelpers.AdvanceToStart(reader))
                                    {
                                        if (reader.GetQualifiedName() == StringTable.xjd(-301305684))
                                        {
                                            if (reader.HasAttributes())
                                            {
                                                while (reader.MoveToNextAttribute())
                                                {
                                                    if (reader.GetQualifiedName() == StringTable.xjd(-301305700))
                                                    {
                                                        crypto.avnj(reader.ReadValueString());
                                                    }
                                                    else if (reader.GetQualifiedName() == StringTable.xjd(-301305721))
                                                    {
                                                        crypto.avnj(reader.GetValueBytes());
                                                    }
                                                }
                                                reader.ResetToRoot();
                                            }
                                            reader.SkipElementContent();
                                        }
                                        else if (reader.GetQualifiedName() == StringTable.xjd(-301305629))
                                        {
                                            if (reader.HasAttributes())
                                            {
                                                while (reader.MoveToNextAttribute())
                                                {
                                                    if (reader.GetQualifiedName() == StringTable.xjd(-301305642))
                                                    {
                                                        crypto.avnl(reader.ReadValueString());
                                                    }
                                                    else if (reader.GetQualifiedName() == StringTable.xjd(-301305796))
                                                    {
                                                        crypto.avnh(reader.ReadValueInt(128));
                                                    }
                                                    else if (reader.GetQualifiedName() == StringTable.xjd(-301305811))
                                                    {
                                                        crypto.avnj(reader.ReadValueInt(10000));
                                                    }
                                                    else if (reader.GetQualifiedName() == StringTable.xjd(-301305833))
                                                    {
                                                        crypto.avnl(reader.GetValueBytes());
                                                    }
                                                    else if (reader.GetQualifiedName() == StringTable.xjd(-301305844))
                                                    {
                                                        crypto.avnp(reader.ReadValueInt(3));
                                                    }
                                                    else if (reader.GetQualifiedName() == StringTable.xjd(-301305740))
                                                    {
                                                        crypto.avni(reader.ReadValueInt(65536));
                                                    }
                                                    else if (reader.GetQualifiedName() == StringTable.xjd(-301305768))
                                                    {
                                                        crypto.avnk(reader.ReadValueInt(4));
                                                    }
                                                }
                                                reader.ResetToRoot();
                                            }
                                            reader.SkipElementContent();
                                        }
                                        else if (reader.GetQualifiedName() == StringTable.xjd(-301305779))
                                        {
                                            if (reader.HasAttributes())
                                            {
                                                while (reader.MoveToNextAttribute())
                                                {
                                                    if (reader.GetQualifiedName() == StringTable.xjd(-301305430))
                                                    {
                                                        crypto.avnp(reader.ReadValueString());
                                                    }
                                                    else if (reader.GetQualifiedName() == StringTable.xjd(-301305796))
                                                    {
                                                        // The attribute key also read in the second child
                                                        // goes to avnl here instead of avnh.
                                                        crypto.avnl(reader.ReadValueInt(128));
                                                    }
                                                }
                                                reader.ResetToRoot();
                                            }
                                            reader.SkipElementContent();
                                        }
                                        else
                                        {
                                            reader.SkipElementContent();
                                        }
                                    }
                                }
                                else
                                {
                                    // An empty encryption element still marks the format as
                                    // encrypted and yields a key built from the defaults alone.
                                    reader.SkipElementContent();
                                }
                                // If one file element has several encryption children, each
                                // replaces key, so the last one is kept.
                                this.formatInfo.cfcg = true;
                                key = new EncryptionKey(crypto);
                            }
                            else
                            {
                                reader.SkipElementContent();
                            }
                        }
                    }
                    else
                    {
                        reader.SkipElementContent();
                    }
                    // Only the first element for a path creates an entry and a definition; later
                    // duplicates leave only the MediaTypes overwrite above.
                    if (!this.entries.Contains(fullPath))
                    {
                        EncryptedEntry entry = new EncryptedEntry(fullPath, key, archive);
                        this.entries.Add(fullPath, entry);
                        // key is null for files with no encryption element, and the same key
                        // object is shared by the EncryptedEntry and the NamedRange.
                        NamedRange range = new NamedRange(mediaType, fullPath, version, size);
                        range.Scope(key);
                        this.definitions.Add(range);
                    }
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        }
        finally
        {
            // Closing in finally releases the entry even when parsing throws partway through.
            reader.Close();
        }
    }
}
