/*
 * Adds a single download flag to the common version fields handled by AbstractMessageSetVersion.
 * The base constructor reads the shared part of the node, and WriteCore writes it out before the
 * flag. The flag is always written, as false when it was never parsed or set.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class SecurityListMessageSetV1 : AbstractMessageSetVersion
	{
		private bool securityListRequestDownload;

		public SecurityListMessageSetV1()
		{
		}

		internal SecurityListMessageSetV1(XmlNode node)
			: base(node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901563172)))
				{
                    // A repeated flag element keeps its last value; other child names are left to
                    // the base class.
                    securityListRequestDownload = InvariantFormatter.ParseBoolean(child.InnerText);
                }
            }
		}

		public bool SecurityListRequestDownload
		{
			get
			{
				return securityListRequestDownload;
			}
			set
			{
				securityListRequestDownload = value;
			}
		}

		internal void WriteSecurityListMessageSetV1(XmlTextWriter writer, string elementName)
		{
            writer.WriteStartElement(elementName);
            WriteCore(writer);
            // There is no presence marker here, so a missing input element still produces the flag
            // on output.
            writer.WriteElementString(StringTable2.fmp(1901563172), InvariantFormatter.ToInvariantString(securityListRequestDownload));
            writer.WriteEndElement();
		}
    }
}
