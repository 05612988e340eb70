/*
 * Holds the version-1 block of the W-2 tax message set and converts it to and from XML. Parsing
 * keeps the last child with the expected name. Writing always emits the outer element and asks the
 * block to write itself under the same key only when it is present.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class TaxW2MessageSet : AbstractMessageSet
	{
		private TaxW2MessageSetV1 taxW2MessageSetV1;

		public TaxW2MessageSet()
		{
		}

		internal TaxW2MessageSet(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901562445)))
				{
                    taxW2MessageSetV1 = new TaxW2MessageSetV1(child);
                }
            }
		}

		public TaxW2MessageSetV1 TaxW2MessageSetV1
		{
			get
			{
				return taxW2MessageSetV1;
			}
			set
			{
				taxW2MessageSetV1 = value;
			}
		}

		internal void WriteTaxW2MessageSet(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// A null block leaves an empty outer element in the output.
			if (taxW2MessageSetV1 != null)
			{
                taxW2MessageSetV1.WriteTaxW2MessageSet(writer, StringTable2.fmp(1901562445));
			}
			writer.WriteEndElement();
		}
    }
}
