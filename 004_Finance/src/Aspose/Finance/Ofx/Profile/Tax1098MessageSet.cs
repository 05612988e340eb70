/*
 * Holds the version-1 block of the 1098 tax message set and converts it to and from XML. Parsing
 * keeps the last child with the expected name. Writing always emits the outer element and nests
 * the block only when it exists.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class Tax1098MessageSet : AbstractMessageSet
	{
		private Tax1098MessageSetV1 tax1098MessageSetV1;

		public Tax1098MessageSet()
		{
		}

		internal Tax1098MessageSet(XmlNode node)
		{
            foreach(XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901562605)))
				{
                    tax1098MessageSetV1 = new Tax1098MessageSetV1(child);
                }
            }
		}

		public Tax1098MessageSetV1 Tax1098MessageSetV1
		{
			get
			{
				return tax1098MessageSetV1;
			}
			set
			{
				tax1098MessageSetV1 = value;
			}
		}

		internal void WriteTax1098MessageSet(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// A missing block still leaves an empty outer element in the output.
			if (tax1098MessageSetV1 != null)
			{
                tax1098MessageSetV1.WriteTax1098MessageSetV1(writer, StringTable2.fmp(1901562605));
			}
			writer.WriteEndElement();
		}
    }
}
