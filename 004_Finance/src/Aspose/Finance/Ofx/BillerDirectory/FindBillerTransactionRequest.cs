/*
 * Wraps a FindBillerRequest in a transaction request and adds an optional extension block. The
 * base constructor reads the common transaction fields from the same node. This constructor then
 * scans the children again for OfxExtension and FindBillerRequest. When writing, the inherited
 * WriteXml output comes first, then the extension, then the request.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.BillerDirectory
{
    public class FindBillerTransactionRequest : AbstractTransactionRequest
    {
        public FindBillerTransactionRequest() : base() { }

        internal FindBillerTransactionRequest(XmlNode xmlNode) : base(xmlNode)
        {
            // Only the two element names below are handled here; all others are left to the base
            // constructor or ignored, and a repeated one replaces the earlier object.
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                if (childXmlNode.LocalName.Equals(nameof(OfxExtension)))
                {
                    OfxExtension = new OfxExtensionType(childXmlNode);
                }
                else if (childXmlNode.LocalName.Equals(nameof(FindBillerRequest)))
                {
                    FindBillerRequest = new FindBillerRequest(childXmlNode);
                }
            }
        }
        public OfxExtensionType OfxExtension { get; set; }
        public FindBillerRequest FindBillerRequest { get; set; }
        internal void WriteFindBillerTransactionRequest(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            // Base content is written right after the start element, so it precedes the extension
            // and the request in the output.
            WriteXml(writer);
            if (OfxExtension != null)
            {
                OfxExtension.SerializeExtension(writer, nameof(OfxExtension));
            }
            if (FindBillerRequest != null)
            {
                FindBillerRequest.WriteFindBillerRequest(writer, nameof(FindBillerRequest));
            }
            writer.WriteEndElement();
        }
    }
}
