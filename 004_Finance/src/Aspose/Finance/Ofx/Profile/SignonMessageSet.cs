/*
 * Holds the version-1 sign-on block and moves it between XML and objects. Only a child with the
 * expected name is parsed, with the last one winning if it repeats. The writer always emits the
 * outer element and nests the block only when it exists.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class SignonMessageSet : AbstractMessageSet
	{
		private SignonMessageSetV1 signonMessageSetV1;

		public SignonMessageSet()
		{
		}

		internal SignonMessageSet(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901562852)))
				{
                    signonMessageSetV1 = new SignonMessageSetV1(child);
                }
            }
		}

		public SignonMessageSetV1 SignonMessageSetV1
		{
			get
			{
				return signonMessageSetV1;
			}
			set
			{
				signonMessageSetV1 = value;
			}
		}

		internal void WriteSignonMessageSet(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// A null block still leaves an empty outer element behind.
			if (signonMessageSetV1 != null)
			{
                signonMessageSetV1.WriteSignonMessageSetV1(writer, StringTable2.fmp(1901562852));
			}
			writer.WriteEndElement();
		}
    }
}
