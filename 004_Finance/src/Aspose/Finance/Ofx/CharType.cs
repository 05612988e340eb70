/*
 * Wraps a string value read by the base type and writes it back as one element carrying the given
 * name.
 */
using System.Xml;
namespace Aspose.Finance.Ofx
{
    public class CharType: AbstractStringType
    {
        public CharType() : base() { }

        internal CharType(XmlNode xmlNode) : base(xmlNode) { }
        internal void WriteCharType(XmlTextWriter writer, string name)
        {
            writer.WriteElementString(name, Value);
        }
    }
}
