/*
 * Wraps a ProfileRequest and an optional extension inside a transaction request whose common parts
 * are handled by AbstractTransactionRequest. The base constructor reads the node first, then this
 * constructor picks out the extension and request children. The writer emits the base content
 * through WriteXml before those two, and leaves out either one when it is null.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class ProfileTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType ofxExtension;

		private ProfileRequest profileRequest;

		public ProfileTransactionRequest()
		{
		}

		internal ProfileTransactionRequest(XmlNode node)
			: base(node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                // Children that match neither key are left to the base class. A repeated element
                // replaces the object built before it.
                if (child.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(child);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563156)))
				{
					profileRequest = new ProfileRequest(child);
				}
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		public ProfileRequest ProfileRequest
		{
			get
			{
				return profileRequest;
			}
			set
			{
				profileRequest = value;
			}
		}

		internal void WriteProfileTransactionRequest(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// The base content is written first, so it comes before the extension and the request
			// inside the element.
			WriteXml(writer);
			if (ofxExtension != null)
			{
                ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
            }
			if (profileRequest != null)
			{
                profileRequest.WriteProfileRequest(writer, StringTable2.fmp(1901563156));
            }
			writer.WriteEndElement();
		}
    }
}
