/*
 * Leaf node holding character data in Value. WriteTo passes Value to the writer's WriteString,
 * while InnerText, InnerXml and OuterXml return Value as is, without going through a writer.
 */
namespace Aspose.Cells.Xml
{
    internal class XmlText : XmlNode
    {
        public XmlText(XmlNode parent) : base(parent, XmlNodeType.Text)
        {
        }

        public override void WriteTo(XmlTextWriter w)
        {
            w.WriteString(this.Value);
        }

        public override string InnerText
        {
            get
            {
                return this.Value;
            }
            set
            {
                this.Value = value;
            }
        }

        public override string InnerXml
        {
            get
            {
                return this.Value;
            }
        }

        public override string OuterXml
        {
            get
            {
                return this.Value;
            }
        }
    }
}
