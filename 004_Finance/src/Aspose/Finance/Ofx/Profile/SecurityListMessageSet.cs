/*
 * Holds one version-1 block of the security list message set and converts it to and from XML.
 * Parsing keeps only the child with the expected name, the last one if it repeats. Writing always
 * emits the outer element, and adds the inner block only when one is present.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class SecurityListMessageSet : AbstractMessageSet
	{
		private SecurityListMessageSetV1 securityListMessageSetV1;

		public SecurityListMessageSet()
		{
		}

		internal SecurityListMessageSet(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901563150)))
				{
                    securityListMessageSetV1 = new SecurityListMessageSetV1(child);
                }
            }
		}

		public SecurityListMessageSetV1 SecurityListMessageSetV1
		{
			get
			{
				return securityListMessageSetV1;
			}
			set
			{
				securityListMessageSetV1 = value;
			}
		}

		internal void WriteSecurityListMessageSet(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// A missing inner block still leaves an empty outer element in the output.
			if (securityListMessageSetV1 != null)
			{
                securityListMessageSetV1.WriteSecurityListMessageSetV1(writer, StringTable2.fmp(1901563150));
			}
			writer.WriteEndElement();
		}
    }
}
