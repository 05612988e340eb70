/*
 * Base for XMP packet storage that keeps the packet as an XML string, built from bytes decoded as
 * UTF-8 or from a string passed through XmlEscaper.eed and checked to parse. Both constructors
 * leave the packet read-only, unpadded and non-strict, and GetWrapper defers to the subclass's
 * CreateWrapper on every call.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Standards.Xmp;
internal abstract class XmpPacketBase : StorageBase
{
    private bool readOnly;
    private bool padded;
    private bool strict;
    protected readonly string packetXml;
    private readonly Encoding encoding = Encoding.UTF8;
    public string GetXml()
    {
        return packetXml;
    }
    public bool IsReadOnly()
    {
        return readOnly;
    }
    public void SetReadOnly(bool b)
    {
        readOnly = b;
    }
    public bool IsPadded()
    {
        return padded;
    }
    public void SetPadded(bool b)
    {
        padded = b;
    }
    public bool IsStrict()
    {
        return strict;
    }
    public void SetStrict(bool b)
    {
        strict = b;
    }
    public XmpPacketWrapper GetWrapper()
    {
        return CreateWrapper();
    }
    protected abstract XmpPacketWrapper CreateWrapper();
    protected XmpPacketBase(byte[] bytes)
    {
        SetReadOnly(true);
        SetPadded(false);
        SetStrict(false);
        // Null and empty arrays are rejected separately; unlike the string constructor, the
        // decoded text is not checked to parse as XML.
        if (bytes == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510146755));
        }
        if (bytes.Length == 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510146806));
        }
        packetXml = encoding.GetString(bytes);
    }
    protected XmpPacketBase(string xmpPacket)
    {
        SetReadOnly(true);
        SetPadded(false);
        SetStrict(false);
        ArgumentGuard.ThrowIfNullOrEmpty(xmpPacket, StringTable.GetTagName(-510272816));
        packetXml = XmlEscaper.eed(xmpPacket);
        try
        {
            // XmlResolver is null so parsing resolves no external resources; the document is
            // discarded, and a parse failure becomes an XmpException carrying the packet text.
            new XmlDocument
            {
                XmlResolver = null
            }.LoadXml(packetXml);
        }
        catch (XmlException)
        {
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510146793), packetXml));
        }
    }
}
