/*
 * Carries only the AbstractOpenOrder fields. The parse constructor adds nothing to the base, and
 * writing wraps the base fields in an element whose tag the caller names.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for SELLDEBT element.
    /// </summary>
    public class OpenOrderSellDebt : AbstractOpenOrder
    {
        public OpenOrderSellDebt()
        {
        }

        internal OpenOrderSellDebt(XmlNode elem)
            : base(elem)
        {
        }

        internal void WriteOpenOrderSellDebt(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteOpenOrder(w);
            w.WriteEndElement();
        }

    }

}
