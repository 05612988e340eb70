/*
 * Payee delete response whose only content is the inherited payee list identifier. The base node
 * constructor parses it, and the write method places it inside a caller-named element.
 */
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class PayeeDeleteResponse : AbstractPayeeResponse
    {
        #region public Constructors
        public PayeeDeleteResponse()
        {
        }
        #endregion
        internal PayeeDeleteResponse(XmlNode node) : base(node)
        {
        }
        internal void WritePayeeDeleteResponse(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            // A null identifier leaves the element empty.
            WritePayeeListId(writer);
            writer.WriteEndElement();
        }
    }
}
