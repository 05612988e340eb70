/*
 * Reads the XMP packet header from the processing instruction that must be the first node of an
 * XmlDocument. It returns an XmpHeaderPI built from the attribute read into id. The instruction's
 * target must match an expected name, ignoring case. The attribute read into begin is compared
 * with one known value. A missing, empty or different begin value is accepted only when
 * allowUnknown is true; otherwise XmpException is thrown.
 */
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Standards.Xmp;
using System;
using System.Globalization;
using System.Xml;

internal sealed class XmpPacketHeaderParser : StorageBase, IXmpHeaderFactory
{
    #region  Methods 
    public XmpHeaderPI CreateHeader(XmlDocument document, bool throwIfMissing, bool allowUnknown)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510148030));
        }
        // When the first node is not a processing instruction, throwIfMissing chooses between
        // returning null and throwing. A wrong target below always throws, whatever throwIfMissing
        // says.
        if (document.FirstChild.NodeType != XmlNodeType.ProcessingInstruction)
        {
            if (!throwIfMissing)
            {
                return null;
            }
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510148017), document.InnerXml));
        }
        XmlProcessingInstruction instruction = (XmlProcessingInstruction)document.FirstChild;
        if (!instruction.Target.Equals(StringTable.GetTagName(-510148069), StringComparison.OrdinalIgnoreCase))
        {
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510148123), document.InnerXml));
        }
        bool isKnown = false;
        string begin;
        store.TryGetAttribute(instruction, StringTable.GetTagName(-510148176), out begin);
        string id;
        store.TryGetAttribute(instruction, StringTable.GetTagName(-510282360), out id);
        if (!string.IsNullOrEmpty(begin))
        {
            if (begin == StringTable.GetTagName(-510280822))
            {
                isKnown = true;
            }
        }
        if (!(isKnown || allowUnknown))
        {
            throw new XmpException(string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510148164), document.InnerXml));
        }
        return new XmpHeaderPI(id);
    }
    #endregion
}
