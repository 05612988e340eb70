/*
 * Wraps a FindBillerResponse in a transaction response and adds an optional extension block. The
 * base constructor first reads the shared transaction fields from the node. This constructor then
 * picks out OfxExtension and FindBillerResponse children. Writing mirrors that order: inherited
 * content, then the extension, then the response, each only when present.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.BillerDirectory
{
    public class FindBillerTransactionResponse : AbstractTransactionResponse
    {
        public FindBillerTransactionResponse() : base() { }

        internal FindBillerTransactionResponse(XmlNode xmlNode) : base(xmlNode)
        {
            // Only the two element names below are handled here; others are left to the base
            // constructor or ignored, and a repeated one replaces the earlier object.
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                if (childXmlNode.LocalName.Equals(nameof(OfxExtension)))
                {
                    OfxExtension = new OfxExtensionType(childXmlNode);
                }
                else if (childXmlNode.LocalName.Equals(nameof(FindBillerResponse)))
                {
                    FindBillerResponse = new FindBillerResponse(childXmlNode);
                }
            }
        }
        public OfxExtensionType OfxExtension { get; set; }
        public FindBillerResponse FindBillerResponse { get; set; }
        internal void WriteFindBillerTransactionResponse(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            // Base content is written right after the start element, so it precedes the extension
            // and the response in the output.
            WriteXml(writer);
            if (OfxExtension != null)
            {
                OfxExtension.SerializeExtension(writer, nameof(OfxExtension));
            }
            if (FindBillerResponse != null)
            {
                FindBillerResponse.WriteFindBillerResponse(writer, nameof(FindBillerResponse));
            }
            writer.WriteEndElement();
        }
    }
}
