/*
 * Adds no fields of its own. The constructor defers entirely to the base, and the writer wraps
 * WriteCore's output in the given element.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class SignonMessageSetV1 : AbstractMessageSetVersion
	{
		public SignonMessageSetV1()
		{
		}

		internal SignonMessageSetV1(XmlNode node)
			: base(node)
		{
		}

		internal void WriteSignonMessageSetV1(XmlTextWriter writer, string elementName)
		{
            writer.WriteStartElement(elementName);
            WriteCore(writer);
			writer.WriteEndElement();
		}
    }
}
