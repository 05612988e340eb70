/*
 * Reads and writes one request element with two values: a routing choice stored as a
 * ClientRoutingEnum member and an update date kept as raw text. The internal constructor fills
 * both fields from an existing node, and WriteProfileRequest writes them back under the same keys
 * in a fixed order.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class ProfileRequest
	{
		private ClientRoutingEnum clientRouting;

		private string profileUpdateDate;

		public ProfileRequest()
		{
		}

		internal ProfileRequest(XmlNode node)
		{
			XmlNodeList childNodes = node.ChildNodes;
            foreach(XmlNode child in childNodes)
			{
                // Children that match neither key are skipped. A repeated child overwrites the
                // value read before it.
                if (!child.LocalName.Equals(StringTable2.fmp(1901563362)))
				{
                    if (!child.LocalName.Equals(StringTable2.fmp(1901563286)))
                    {
                        continue;
                    }
                    profileUpdateDate = child.InnerText;
                }
                else
				{
                    // Enum.Parse matches names case-sensitively by default and throws for text
                    // that names no ClientRoutingEnum member, which ends the whole constructor.
                    clientRouting = (ClientRoutingEnum)Enum.Parse(typeof(ClientRoutingEnum), child.InnerText);
                }
            }
		}

		public ClientRoutingEnum ClientRouting
		{
			get
			{
				return clientRouting;
			}
			set
			{
				clientRouting = value;
			}
		}

		public string ProfileUpdateDate
		{
			get
			{
				return profileUpdateDate;
			}
			set
			{
				profileUpdateDate = value;
			}
		}

		internal void WriteProfileRequest(XmlTextWriter writer, string elementName)
		{
            writer.WriteStartElement(elementName);
            // The routing element is always written; when the field was never set it holds the
            // enum's default value.
            writer.WriteElementString(StringTable2.fmp(1901563362), Enum.GetName(typeof(ClientRoutingEnum), clientRouting));
			// The date is optional on output, so an unset date leaves no element rather than an
			// empty one.
			if (profileUpdateDate != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563286), profileUpdateDate);
            }
            writer.WriteEndElement();
		}
    }
}
