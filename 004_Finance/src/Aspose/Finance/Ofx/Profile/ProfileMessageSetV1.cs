/*
 * A version entry with no fields of its own. The base reads the node, and writing wraps the base's
 * WriteCore output in an element named by the caller.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class ProfileMessageSetV1 : AbstractMessageSetVersion
    {
        public ProfileMessageSetV1()
        {
        }

        internal ProfileMessageSetV1(XmlNode node) : base(node)
        {
        }

        internal void WriteProfileVersion(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            WriteCore(writer);
            writer.WriteEndElement();
        }
    }
}
