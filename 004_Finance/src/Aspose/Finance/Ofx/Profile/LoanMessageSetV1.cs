/*
 * Models one version entry of the loan message set as four capability flags and an optional image
 * profile. The internal constructor lets the base read the node, then fills fields from children
 * matched by local name. WriteLoanVersion writes the base's WriteCore output, then the four flags
 * in a fixed order, then the image profile when present.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    /// <summary>
    /// closingAvailable here has no presence field, unlike in the investment statement version, so
    /// it is always written.
    /// </summary>
    public class LoanMessageSetV1 : AbstractMessageSetVersion
    {
        private bool transactionDownload;
        private bool closingAvailable;
        private bool amortizationAvailable;
        private bool canEmail;
        private ImageProfile imageProfile;

        public LoanMessageSetV1()
        {
        }

        /// <summary>
        /// A missing flag element leaves its field false. A repeated element overwrites the earlier
        /// value, and unknown children are skipped.
        /// </summary>
        internal LoanMessageSetV1(XmlNode node) : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.LocalName;
                if (name.Equals(StringTable2.fmp(1901560013)))
                {
                    transactionDownload = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560870)))
                {
                    closingAvailable = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901559976)))
                {
                    amortizationAvailable = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560311)))
                {
                    canEmail = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560732)))
                {
                    imageProfile = new ImageProfile(child);
                }
            }
        }

        public bool TransactionDownload
        {
            get { return transactionDownload; }
            set { transactionDownload = value; }
        }

        public bool ClosingAvailable
        {
            get { return closingAvailable; }
            set { closingAvailable = value; }
        }

        public bool AmortizationAvailable
        {
            get { return amortizationAvailable; }
            set { amortizationAvailable = value; }
        }

        public bool CanEmail
        {
            get { return canEmail; }
            set { canEmail = value; }
        }

        public ImageProfile ImageProfile
        {
            get { return imageProfile; }
            set { imageProfile = value; }
        }

        internal void WriteLoanVersion(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            WriteCore(writer);
            // All four flags are written unconditionally. Reading and rewriting a node that lacked
            // one of them adds that element with the value false.
            writer.WriteElementString(StringTable2.fmp(1901560013), InvariantFormatter.ToInvariantString(transactionDownload));
            writer.WriteElementString(StringTable2.fmp(1901560870), InvariantFormatter.ToInvariantString(closingAvailable));
            writer.WriteElementString(StringTable2.fmp(1901559976), InvariantFormatter.ToInvariantString(amortizationAvailable));
            writer.WriteElementString(StringTable2.fmp(1901560311), InvariantFormatter.ToInvariantString(canEmail));
            // Only the image profile is optional on output.
            if (imageProfile != null)
            {
                imageProfile.WriteImageProfile(writer, StringTable2.fmp(1901560732));
            }
            writer.WriteEndElement();
        }
    }
}
