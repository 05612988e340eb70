/*
 * Wraps a ProfileResponse and an optional extension inside a transaction response whose shared
 * parts are handled by AbstractTransactionResponse. The base constructor reads the node first,
 * then this class picks out the extension and response children by name. The writer emits the base
 * content through WriteXml, then the extension and the response, and leaves out whichever is null.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class ProfileTransactionResponse : AbstractTransactionResponse
	{
		private OfxExtensionType ofxExtension;

		private ProfileResponse profileResponse;

		public ProfileTransactionResponse()
		{
		}

		internal ProfileTransactionResponse(XmlNode node)
			: base(node)
		{
            // Children that match neither key are ignored here. A repeated element leaves only the
            // last object built.
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(child);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563139)))
				{
					profileResponse = new ProfileResponse(child);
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

		public ProfileResponse ProfileResponse
		{
			get
			{
				return profileResponse;
			}
			set
			{
				profileResponse = value;
			}
		}

		internal void WriteProfileTransactionResponse(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// The base fields go first inside the element, ahead of the extension and the profile
			// payload.
			WriteXml(writer);
			if (ofxExtension != null)
			{
                ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
            }
			if (profileResponse != null)
			{
                profileResponse.WriteProfileResponse(writer, StringTable2.fmp(1901563139));
            }
			writer.WriteEndElement();
		}
    }
}
