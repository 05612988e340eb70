namespace Aspose.Finance.Ofx.Tax1099
{
    using System;
    using System.Xml;

    /// <summary>
    /// The main wrapper class for tax 1099b form version 1.00.
    /// </summary>
    public class Tax1099B_V100 : AbstractTaxForm1099
    {
        /// <summary>
        /// String fields hold the element text unchanged; null means the element was absent and
        /// keeps it out of the output.
        /// </summary>
        private string saleDate;
        private string cusipNumber;
        private StocksBonds stocksBonds;
        private string bartering;
        private string federalTaxWithheld;
        private string description;
        private string profit;
        private string unrealizeProfitPre;
        private string unrealizeProfit;
        private string aggregateProfit;
        private ExtendedBInfo_V100 extendedBInfo;
        private PayerAddress payerAddress;
        private string payerId;
        private RecipientAddress recipientAddress;
        private string recipientId;
        private string recipientAccount;
        /// <summary>
        /// Paired with tinNotificationSet because a bool has no null: the flag separates an
        /// explicit false from a value never supplied.
        /// </summary>
        private bool tinNotification;
        private bool tinNotificationSet;

        /// <summary>
        /// Creates a new instance to represent the tax1099b form (empty).
        /// </summary>
        public Tax1099B_V100()
        {
        }

        /// <summary>
        /// The base constructor reads the common elements from the same node first; this loop picks
        /// only the form-specific children and ignores the rest. A repeated child overwrites the
        /// earlier value, so the last one wins.
        /// </summary>
        internal Tax1099B_V100(XmlNode node)
            : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901574270)))
                {
                    saleDate = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569631)))
                {
                    cusipNumber = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569612)))
                {
                    // The nested block is parsed by its own class from the child element,
                    // replacing any block read earlier in the loop.
                    stocksBonds = new StocksBonds(child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569659)))
                {
                    bartering = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569996)))
                {
                    federalTaxWithheld = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569643)))
                {
                    description = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569556)))
                {
                    profit = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569539)))
                {
                    unrealizeProfitPre = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569593)))
                {
                    unrealizeProfit = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569579)))
                {
                    aggregateProfit = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569499)))
                {
                    extendedBInfo = new ExtendedBInfo_V100(child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569486)))
                {
                    payerAddress = new PayerAddress(child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569534)))
                {
                    payerId = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569516)))
                {
                    recipientAddress = new RecipientAddress(child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569434)))
                {
                    recipientId = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569414)))
                {
                    recipientAccount = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569460)))
                {
                    // Parsed with the invariant formatter so it reads the same text that
                    // WriteXmlElement produces.
                    tinNotification = InvariantFormatter.ParseBoolean(child.InnerText);
                    // Setting the flag even for false keeps the element in the output on a round
                    // trip.
                    tinNotificationSet = true;
                }
            }
        }

        /// <summary>
        /// Gets and sets the acquisition or disposition date for the security which was sold.
        /// </summary>
        public string SaleDate
        {
            get
            {
                return this.saleDate;
            }

            set
            {
                this.saleDate = value;
            }
        }

        /// <summary>
        /// Gets and sets the CUSIP number of the security sold.
        /// </summary>
        public string CUSIPNumber
        {
            get
            {
                return this.cusipNumber;
            }

            set
            {
                this.cusipNumber = value;
            }
        }

        /// <summary>
        /// Gets and sets the block showing stocks/bonds.
        /// </summary>
        public StocksBonds StocksBonds
        {
            get
            {
                return this.stocksBonds;
            }

            set
            {
                this.stocksBonds = value;
            }
        }

        /// <summary>
        /// Gets and sets the fair market value of property or services received in a barter exchange.
        /// </summary>
        public string Bartering
        {
            get
            {
                return this.bartering;
            }

            set
            {
                this.bartering = value;
            }
        }

        /// <summary>
        /// Gets and sets the federal income tax withheld.
        /// </summary>
        public string FederalTaxWithheld
        {
            get
            {
                return this.federalTaxWithheld;
            }

            set
            {
                this.federalTaxWithheld = value;
            }
        }

        /// <summary>
        /// Gets and sets the description of the transaction. Short name and date of acquisition. 
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Gets and sets the Profit on closed contracts.
        /// </summary>
        public string Profit
        {
            get
            {
                return this.profit;
            }

            set
            {
                this.profit = value;
            }
        }

        /// <summary>
        /// Gets and sets the string of unrealized profit or (loss) on open contracts at end of previous year.
        /// </summary>
        public string UnrealizeProfitPre
        {
            get
            {
                return this.unrealizeProfitPre;
            }

            set
            {
                this.unrealizeProfitPre = value;
            }
        }

        /// <summary>
        /// Gets and sets the string of unrealized profit or (loss) on open contracts at end of the current year.
        /// </summary>
        public string UnrealizeProfit
        {
            get
            {
                return this.unrealizeProfit;
            }

            set
            {
                this.unrealizeProfit = value;
            }
        }

        /// <summary>
        /// Gets and sets the aggregate/total profit or (loss) on contracts.
        /// </summary>
        public string AggregateProfit
        {
            get
            {
                return this.aggregateProfit;
            }

            set
            {
                this.aggregateProfit = value;
            }
        }

        /// <summary>
        /// Gets and sets the block showing extended b info.
        /// </summary>
        public ExtendedBInfo_V100 ExtendedBInfo_V100
        {
            get
            {
                return this.extendedBInfo;
            }

            set
            {
                this.extendedBInfo = value;
            }
        }

        /// <summary>
        /// Gets and sets the block showing the address of the payer.
        /// </summary>
        public PayerAddress PayerAddress
        {
            get
            {
                return this.payerAddress;
            }

            set
            {
                this.payerAddress = value;
            }
        }

        /// <summary>
        /// Gets and sets the string of the payer id.
        /// </summary>
        public string PayerId
        {
            get
            {
                return this.payerId;
            }

            set
            {
                this.payerId = value;
            }
        }

        /// <summary>
        /// Gets and sets the block showing the recipient's address.
        /// </summary>
        public RecipientAddress RecipientAddress
        {
            get
            {
                return this.recipientAddress;
            }

            set
            {
                this.recipientAddress = value;
            }
        }

        /// <summary>
        /// Gets and sets the string of the recipient's id.
        /// </summary>
        public string RecipientId
        {
            get
            {
                return this.recipientId;
            }

            set
            {
                this.recipientId = value;
            }
        }

        /// <summary>
        /// Gets and sets the string of the recipient's account.
        /// </summary>
        public string RecipientAccount
        {
            get
            {
                return this.recipientAccount;
            }

            set
            {
                this.recipientAccount = value;
            }
        }

        /// <summary>
        /// Gets and sets the value of a boolean field indicating the TIN provided was incorrect.
        /// </summary>
        public bool TINNotification
        {
            get
            {
                return this.tinNotification;
            }

            set
            {
                this.tinNotification = value;
                // Any assignment, false included, causes the element to be written.
                this.tinNotificationSet = true;
            }
        }

        /// <summary>
        /// The common elements from the base class are written first, then the form fields in a
        /// fixed order; that order is kept on every write, whatever the input order was. Null
        /// fields and unset booleans are skipped, and the writer must be positioned where a new
        /// element may start.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            this.WriteCommonElements(writer);
            if (this.saleDate != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901574270), this.saleDate);
            }

            if (this.cusipNumber != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569631), this.cusipNumber);
            }

            if (this.stocksBonds != null)
            {
                // Nested blocks write their own start and end tags under the element name passed
                // in, so they stay balanced inside this form's element.
                this.stocksBonds.WriteXmlElement(writer, StringTable2.fmp(1901569612));
            }

            if (this.bartering != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569659), this.bartering);
            }

            if (this.federalTaxWithheld != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569996), this.federalTaxWithheld);
            }

            if (this.description != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569643), this.description);
            }

            if (this.profit != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569556), this.profit);
            }

            if (this.unrealizeProfitPre != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569539), this.unrealizeProfitPre);
            }

            if (this.unrealizeProfit != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569593), this.unrealizeProfit);
            }

            if (this.aggregateProfit != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569579), this.aggregateProfit);
            }

            if (this.extendedBInfo != null)
            {
                this.extendedBInfo.WriteExtendedInfo(writer, StringTable2.fmp(1901569499));
            }

            if (this.payerAddress != null)
            {
                this.payerAddress.WritePayerAddress(writer, StringTable2.fmp(1901569486));
            }

            if (this.payerId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569534), this.payerId);
            }

            if (this.recipientAddress != null)
            {
                this.recipientAddress.WriteRecipientAddress(writer, StringTable2.fmp(1901569516));
            }

            if (this.recipientId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569434), this.recipientId);
            }

            if (this.recipientAccount != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569414), this.recipientAccount);
            }

            if (this.tinNotificationSet)
            {
                writer.WriteElementString(StringTable2.fmp(1901569460), InvariantFormatter.ToInvariantString(this.tinNotification));
            }

            // Closes the element opened at the top; every nested write above must have closed its
            // own tags for this to pair correctly.
            writer.WriteEndElement();
        }
    }
}
