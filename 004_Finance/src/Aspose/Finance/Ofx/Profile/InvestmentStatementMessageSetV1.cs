/*
 * Models one version entry of the investment statement message set: download and email capability
 * flags, two optional flags and an optional image profile. Parsing passes the node to the base and
 * then matches children by local name. Writing emits WriteCore output first, then the flags in a
 * fixed order, then the image profile. Two of the flags carry companion presence fields so the
 * writer can tell an explicit false from a value that was never given. The other flags are always
 * written.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class InvestmentStatementMessageSetV1 : AbstractMessageSetVersion
    {
        /// <summary>
        /// These five flags have no presence field. An absent element reads as false and is written
        /// out as false.
        /// </summary>
        private bool transactionDownload;
        private bool openOrderDownload;
        private bool positionDownload;
        private bool balanceDownload;
        private bool canEmail;
        private bool investment401KDownload;
        /// <summary>
        /// Presence flags are set to true by the constructor when the element is parsed and by the
        /// matching property setter. Nothing resets them to false, so once set the element is
        /// always written.
        /// </summary>
        private bool investment401KDownloadSet;
        private bool closingAvailable;
        private bool closingAvailableSet;
        private ImageProfile imageProfile;

        public InvestmentStatementMessageSetV1()
        {
        }

        /// <summary>
        /// Unrecognized children are ignored, and a repeated element overwrites the earlier value.
        /// </summary>
        internal InvestmentStatementMessageSetV1(XmlNode node) : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.LocalName;
                if (name.Equals(StringTable2.fmp(1901560013)))
                {
                    transactionDownload = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560058)))
                {
                    openOrderDownload = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560041)))
                {
                    positionDownload = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901559959)))
                {
                    balanceDownload = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560311)))
                {
                    canEmail = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901559941)))
                {
                    investment401KDownload = InvariantFormatter.ParseBoolean(child.InnerText);
                    // Recording presence here lets a parsed false value round-trip. A source
                    // element holding false yields investment401KDownload false with the flag
                    // true, so the writer emits the element again.
                    investment401KDownloadSet = true;
                }
                else if (name.Equals(StringTable2.fmp(1901560870)))
                {
                    closingAvailable = InvariantFormatter.ParseBoolean(child.InnerText);
                    closingAvailableSet = true;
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

        public bool OpenOrderDownload
        {
            get { return openOrderDownload; }
            set { openOrderDownload = value; }
        }

        public bool PositionDownload
        {
            get { return positionDownload; }
            set { positionDownload = value; }
        }

        public bool BalanceDownload
        {
            get { return balanceDownload; }
            set { balanceDownload = value; }
        }

        public bool CanEmail
        {
            get { return canEmail; }
            set { canEmail = value; }
        }

        public bool Investment401KDownload
        {
            get { return investment401KDownload; }
            // Assigning the property, even to false, marks the element present. This class offers
            // no way to unmark it.
            set
            {
                investment401KDownload = value;
                investment401KDownloadSet = true;
            }
        }

        public bool ClosingAvailable
        {
            get { return closingAvailable; }
            set
            {
                closingAvailable = value;
                closingAvailableSet = true;
            }
        }

        public ImageProfile ImageProfile
        {
            get { return imageProfile; }
            set { imageProfile = value; }
        }

        internal void WriteInvestmentStatementVersion(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            WriteCore(writer);
            writer.WriteElementString(StringTable2.fmp(1901560013), InvariantFormatter.ToInvariantString(transactionDownload));
            writer.WriteElementString(StringTable2.fmp(1901560058), InvariantFormatter.ToInvariantString(openOrderDownload));
            writer.WriteElementString(StringTable2.fmp(1901560041), InvariantFormatter.ToInvariantString(positionDownload));
            writer.WriteElementString(StringTable2.fmp(1901559959), InvariantFormatter.ToInvariantString(balanceDownload));
            writer.WriteElementString(StringTable2.fmp(1901560311), InvariantFormatter.ToInvariantString(canEmail));
            // Written only when the flag is set. An object built with the parameterless
            // constructor and left untouched emits neither optional flag.
            if (investment401KDownloadSet)
            {
                writer.WriteElementString(StringTable2.fmp(1901559941), InvariantFormatter.ToInvariantString(investment401KDownload));
            }
            if (closingAvailableSet)
            {
                writer.WriteElementString(StringTable2.fmp(1901560870), InvariantFormatter.ToInvariantString(closingAvailable));
            }
            // The image profile is written through its own writer under the same element name the
            // constructor looked for.
            if (imageProfile != null)
            {
                imageProfile.WriteImageProfile(writer, StringTable2.fmp(1901560732));
            }
            writer.WriteEndElement();
        }
    }
}
