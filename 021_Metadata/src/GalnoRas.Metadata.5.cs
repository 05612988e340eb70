/*
 * Reads metadata from several container formats. ReplayFilter records numbers from matching child
 * elements of a media stream and later uses them to pick which content elements to parse in a
 * special way. ModeKind maps a fixed set of mode codes to display strings. XmpTrailerReader reads
 * the processing instruction at the end of an XMP document and turns its attribute into a trailer
 * object. PdfMetadataHandler checks whether a stream is a PDF and builds its root package.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Document;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.Xmp;

internal sealed class ReplayFilter
{
    /// <summary>
    /// Set or cleared only when a level-1 element is visited, so it stays as it is while deeper
    /// elements are read.
    /// </summary>
    private bool enabled;

    /// <summary>
    /// Only ever added to and never cleared, so duplicates can appear and keys from earlier level-1
    /// sections stay.
    /// </summary>
    private readonly IList<ulong> keys = new List<ulong>();

    /// <summary>
    /// Calls at any level other than 1 are ignored, so entering a nested element never changes the
    /// flag.
    /// </summary>
    public void UpdateEnabled(EbmlMasterElement element, int level)
    {
        if (level != 1)
            return;
        enabled = ((MatroskaElement)element).GetElementId() == 374648427L || ((MatroskaElement)element).GetElementId() == 524531317L;
    }

    /// <summary>
    /// Adds a key only for a master element with ID 174 whose child 131 holds 17 and which has a
    /// child 215. Any missing or differently typed child skips it quietly.
    /// </summary>
    public void CollectKeys(EbmlMasterElement element)
    {
        if (!enabled || ((MatroskaElement)element).GetElementId() != 174L)
            return;
        UnsignedLongTag typeTag = element.FindChild(131L) as UnsignedLongTag;
        if (typeTag == null || typeTag.GetSourceValue() != 17UL)
            return;
        UnsignedLongTag numberTag = element.FindChild(215L) as UnsignedLongTag;
        if (numberTag == null)
            return;
        keys.Add(numberTag.GetSourceValue());
    }

    /// <summary>
    /// Needs CollectKeys to have run on earlier elements, or no key will match. Elements other than
    /// IDs 163 and 161, or any element while disabled, go to the plain reader.
    /// </summary>
    public bool TryWriteCached(StreamElementReader reader, long size, ReadableElement target)
    {
        if (!enabled || ((BaseElement)target).GetElementId() != 163L && ((BaseElement)target).GetElementId() != 161L)
            return reader.ReadContent(target);
        long start = reader.GetPosition();
        // Reading the key moves the reader forward, even when it then returns false.
        ulong key = TiffRecord.ParseLongValue(reader);
        if (!keys.Contains(key))
            return false;
        // Subtracts the bytes the key used. With a size of 100 and a 2-byte key, 98 bytes are left
        // for the record.
        long remaining = size - (reader.GetPosition() - start);
        target.SetValue(TiffRecord.ParseRecord(reader, (int)remaining, key));
        return true;
    }
}

internal sealed class ModeKind
{
    public static ModeKind Primary = new ModeKind(ModeCode.Primary);

    public static ModeKind Secondary = new ModeKind(ModeCode.Secondary);

    public static ModeKind Tertiary = new ModeKind(ModeCode.Tertiary);

    public static ModeKind Quaternary = new ModeKind(ModeCode.Quaternary);

    private ModeCode mode;

    private ModeKind(ModeCode code)
    {
        SetMode(code);
    }

    public ModeCode GetMode()
    {
        return this.mode;
    }

    public void SetMode(ModeCode code)
    {
        mode = code;
    }

    /// <summary>
    /// Secondary and Tertiary give the same string. A code outside the four cases throws.
    /// </summary>
    public string GetDisplayName()
    {
        switch (GetMode())
        {
            case ModeCode.Primary:
                return GetDefaultName();
            case ModeCode.Secondary:
                return "net";
            case ModeCode.Tertiary:
                return "net";
            case ModeCode.Quaternary:
                return "core";
        }

        throw new System.NotSupportedException("1");
    }

    private static string GetDefaultName()
    {
        return "";
    }
}

internal sealed class XmpTrailerReader : StorageBase, IXmpTrailerFactory
{
    public XmpTrailerPI CreateTrailer(XmlDocument document, bool throwIfMissing)
    {
        if (document == null)
            throw new System.ArgumentNullException("1");
        // Looks at the last node, or at the node just before it when the last node is whitespace.
        XmlNode lastNode = document.LastChild;
        XmlNode piNode = null;
        XmlNodeType nodeType = lastNode.NodeType;
        switch (nodeType)
        {
            case XmlNodeType.ProcessingInstruction:
                piNode = lastNode;
                break;

            case XmlNodeType.Whitespace:
                break;
        }
        if (nodeType == XmlNodeType.Whitespace && lastNode.PreviousSibling != null && lastNode.PreviousSibling.NodeType == XmlNodeType.ProcessingInstruction)
            piNode = lastNode.PreviousSibling;
        if (piNode == null)
        {
            if (!throwIfMissing)
                return null;
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, "2", document.InnerXml));
        }
        XmlProcessingInstruction instruction = (XmlProcessingInstruction)piNode;
        if (!instruction.Target.Equals("3", StringComparison.OrdinalIgnoreCase))
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, "4", document.InnerXml));
        string attributeValue;
        // Throws when the attribute is missing, and also when it is present but empty.
        if (!PiAttributeReader.TryGetAttribute(instruction, "5", out attributeValue))
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, "6", document.InnerXml));
        if (string.IsNullOrEmpty(attributeValue))
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, "4", document.InnerXml));
        // The value is lowercased first, so the match below ignores case.
        string mode = attributeValue.ToLower();
        if (mode == "7")
            return new XmpTrailerPI(false);
        else if (mode == "8")
            return new XmpTrailerPI(true);
        else
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, "9", document.InnerXml));
    }
}

internal sealed class PdfMetadataHandler : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Pdf;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions options)
    {
        try
        {
            // fileInfo is disposed when this block ends. The package gets the stream itself, not
            // fileInfo.
            using (DraneZo.Facades.PdfFileInfo fileInfo = new DraneZo.Facades.PdfFileInfo(stream))
            {
                // A password-protected file is accepted even if it is not reported as a PDF.
                if (fileInfo.IsPdfFile || fileInfo.HasOpenPassword)
                    return new PdfRootPackage(stream, fileInfo.HasOpenPassword, options);
                else
                    return null;
            }
        }
        catch
        {
            // Any failure while probing is treated as "not this format" instead of being passed
            // on.
            return null;
        }
    }
}
