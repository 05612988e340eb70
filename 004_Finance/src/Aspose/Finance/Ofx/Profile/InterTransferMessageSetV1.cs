/*
 * Holds one version entry of the inter-transfer message set and moves it between an XmlNode and an
 * XmlTextWriter. The internal constructor passes the node to the base and then picks out five
 * kinds of child element by local name. The writer mirrors this. It emits the base's WriteCore
 * output first, then the same element names in a fixed order, so a parsed object can be written
 * back out.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    /// <summary>
    /// Each field maps to one child element. The same StringTable2.fmp key names that element in
    /// both the constructor and the writer, so the two must be changed together.
    /// </summary>
    public class InterTransferMessageSetV1 : AbstractMessageSetVersion
    {
        private TransferProfile transferProfile;
        private bool canBillPay;
        private string cancelWindow;
        private string domesticTransferFee;
        private string internationalTransferFee;

        public InterTransferMessageSetV1()
        {
        }

        /// <summary>
        /// Children whose names match none of the five keys are skipped. A repeated element
        /// overwrites the earlier value, so the last one wins.
        /// </summary>
        internal InterTransferMessageSetV1(XmlNode node) : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.LocalName;
                if (name.Equals(StringTable2.fmp(1901560780)))
                {
                    transferProfile = new TransferProfile(child);
                }
                else if (name.Equals(StringTable2.fmp(1901560083)))
                {
                    // canBillPay has no presence flag. If its element is absent the field stays
                    // false, and the writer still emits it as false.
                    canBillPay = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560066)))
                {
                    cancelWindow = child.InnerText;
                }
                else if (name.Equals(StringTable2.fmp(1901560114)))
                {
                    domesticTransferFee = child.InnerText;
                }
                else if (name.Equals(StringTable2.fmp(1901560101)))
                {
                    internationalTransferFee = child.InnerText;
                }
            }
        }

        public TransferProfile TransferProfile
        {
            get { return transferProfile; }
            set { transferProfile = value; }
        }

        public bool CanBillPay
        {
            get { return canBillPay; }
            set { canBillPay = value; }
        }

        public string CancelWindow
        {
            get { return cancelWindow; }
            set { cancelWindow = value; }
        }

        public string DomesticTransferFee
        {
            get { return domesticTransferFee; }
            set { domesticTransferFee = value; }
        }

        public string InternationalTransferFee
        {
            get { return internationalTransferFee; }
            set { internationalTransferFee = value; }
        }

        internal void WriteInterTransferElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            WriteCore(writer);
            // The nested profile and the three strings are optional on output and are written only
            // when non-null. An empty string is still written as an element.
            if (transferProfile != null)
            {
                transferProfile.WriteTransferProfile(writer, StringTable2.fmp(1901560780));
            }
            writer.WriteElementString(StringTable2.fmp(1901560083), InvariantFormatter.ToInvariantString(canBillPay));
            if (cancelWindow != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901560066), cancelWindow);
            }
            if (domesticTransferFee != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901560114), domesticTransferFee);
            }
            if (internationalTransferFee != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901560101), internationalTransferFee);
            }
            writer.WriteEndElement();
        }
    }
}
