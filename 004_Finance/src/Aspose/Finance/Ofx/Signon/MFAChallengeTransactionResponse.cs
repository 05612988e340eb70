/*
 * Holds one transaction response with an optional extension block and an optional challenge
 * response, read from an XmlNode and written back with an XmlTextWriter. The node constructor
 * first hands the node to the base class, then scans the same children for the two nested parts.
 * WriteMfaChallengeTransaction opens one element, emits the base part, then the extension, then
 * the challenge response.
 */
namespace Aspose.Finance.Ofx.Signon
{
    using System;
    using System.Xml;

    public class MFAChallengeTransactionResponse : AbstractTransactionResponse
    {
        private OfxExtensionType ofxExtension;

        private MFAChallengeResponse mFAChallengeResponse;

        public MFAChallengeTransactionResponse()
        {}

        internal MFAChallengeTransactionResponse(XmlNode node)
            : base(node)
        {
            // Children may appear in any order. Unrecognized names are skipped, and a repeated
            // element replaces the object built from the earlier one.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
                else if (item.LocalName.Equals(NameTable.MFAChallengeResponse))
                {
                    mFAChallengeResponse = new MFAChallengeResponse(item);
                }
            }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        public MFAChallengeResponse MFAChallengeResponse
        {
            get { return mFAChallengeResponse; }
            set { mFAChallengeResponse = value; }
        }

        /// <summary>
        /// A null extension or challenge response is omitted. A response with neither still yields
        /// a start and end tag around the base part.
        /// </summary>
        internal void WriteMfaChallengeTransaction(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            // The base part is written right after the start tag, so it always comes before the
            // nested parts in the output.
            base.WriteXml(writer);

            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }

            if (mFAChallengeResponse != null)
            {
                mFAChallengeResponse.WriteMfaChallengeResponse(writer, NameTable.MFAChallengeResponse);
            }
            writer.WriteEndElement();
        }
    }
}
