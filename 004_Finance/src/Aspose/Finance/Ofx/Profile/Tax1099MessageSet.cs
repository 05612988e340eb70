/*
 * Holds the version-1 block of the 1099 tax message set and converts it to and from XML. Parsing
 * keeps the last child with the expected name and skips the rest. Writing always emits the outer
 * element and adds the block only when one is set.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class Tax1099MessageSet : AbstractMessageSet
	{
		private Tax1099MessageSetV1 tax1099MessageSetV1;

		public Tax1099MessageSet()
		{
		}

		internal Tax1099MessageSet(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901562549)))
				{
                    tax1099MessageSetV1 = new Tax1099MessageSetV1(child);
                }
            }
		}

		public Tax1099MessageSetV1 Tax1099MessageSetV1
		{
			get
			{
				return tax1099MessageSetV1;
			}
			set
			{
				tax1099MessageSetV1 = value;
			}
		}

		internal void WriteTax1099MessageSet(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// With no block, an empty outer element is still written.
			if (tax1099MessageSetV1 != null)
			{
                tax1099MessageSetV1.WriteTax1099MessageSetV1(writer, StringTable2.fmp(1901562549));
			}
			writer.WriteEndElement();
		}
    }
}
