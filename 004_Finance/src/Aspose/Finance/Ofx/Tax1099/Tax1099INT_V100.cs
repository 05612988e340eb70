/*
 * Holds the fields of a 1099-INT form, version 1.00, and moves them between XML and properties.
 * Reading hands the node to the AbstractTaxForm1099 base constructor and then stores each
 * recognized child. WriteXmlElement writes the base part through WriteCommonElements and then this
 * form's own children in a fixed order. Amounts and identifiers stay as text, the two addresses
 * and the extra state withholding are nested objects, and each boolean has a companion flag saying
 * whether it was ever supplied. Many element keys, such as those for federal tax withheld, foreign
 * tax paid and the state fields, are the same ones the 1099-DIV class uses.
 */
namespace Aspose.Finance.Ofx.Tax1099
{
    using System;
    using System.Xml;

    /// <summary>
    /// The main wrapper class for tax 1099int form version 1.00.
    /// </summary>
    public class Tax1099INT_V100 : AbstractTaxForm1099
    {
        /// <summary>
        /// Each string field is null until its element is read or its setter runs. WriteXmlElement
        /// omits a field only when it is null, so an empty string still yields an empty element.
        /// </summary>
        private string payerRtn;
        private string interestIncome;
        private string earlyWithdrawalPenalty;
        private string interestUsBondTreasury;
        private string federalTaxWithheld;
        private string investmentExpenses;
        private string foreignTaxPaid;
        private string foreignCountry;
        private string taxExemptInterest;
        private string specifiedPrivateActivityBondInterest;
        private string marketDiscount;
        private string bondPremium;
        private string taxExemptBondPremium;
        private string cusipNumber;
        private string stateCode;
        private string stateIdNumber;
        private string stateTaxWithheld;
        /// <summary>
        /// The three object fields are read from their own child node and written by their own
        /// methods. A null reference leaves the block out of the output.
        /// </summary>
        private AddlStateTaxWheldAggregate addlStateTaxWheldAggregate;
        private PayerAddress payerAddress;
        private string payerId;
        private RecipientAddress recipientAddress;
        private string recipientId;
        private string recipientAccount;
        /// <summary>
        /// Each bool is paired with a Set flag, because a default false cannot be told apart from a
        /// false that was supplied. Reading the element or assigning the property raises the flag,
        /// and nothing here lowers it.
        /// </summary>
        private bool tinNotification;
        private bool tinNotificationSet;
        private bool foreignAccountTaxComplianceAct;
        private bool foreignAccountTaxComplianceActSet;

        /// <summary>
        /// Creates a new instance to represent the form (empty).
        /// </summary>
        public Tax1099INT_V100()
        {
        }

        /// <summary>
        /// Reads a form from an XML node. The base constructor gets the node first, and only the
        /// children specific to this form are handled below.
        /// </summary>
        internal Tax1099INT_V100(XmlNode node)
            : base(node)
        {
            // Matching uses LocalName, so namespace prefixes are ignored. Children in any order
            // are accepted, names that match no branch are skipped silently, and a repeated name
            // keeps the value of its last occurrence.
            foreach (XmlNode child in node.ChildNodes)
            {
                // The key used here must match the one used for this field in WriteXmlElement, or
                // a form read and then written would change its element name.
                if (child.LocalName.Equals(StringTable2.fmp(1901569199)))
                {
                    // The text is kept exactly as found in the element, with no trimming or number
                    // parsing, and is written back unchanged.
                    payerRtn = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569116)))
                {
                    interestIncome = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569100)))
                {
                    earlyWithdrawalPenalty = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569151)))
                {
                    interestUsBondTreasury = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569996)))
                {
                    federalTaxWithheld = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569330)))
                {
                    // investmentExpenses reads the same key as the investment expense field of the
                    // 1099-DIV class, even though the two property names differ.
                    investmentExpenses = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569314)))
                {
                    foreignTaxPaid = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569235)))
                {
                    foreignCountry = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569041)))
                {
                    taxExemptInterest = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569026)))
                {
                    specifiedPrivateActivityBondInterest = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569080)))
                {
                    marketDiscount = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569071)))
                {
                    bondPremium = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901568961)))
                {
                    taxExemptBondPremium = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569631)))
                {
                    // The CUSIP key is the same one the 1099-B class uses for its CUSIP number.
                    cusipNumber = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901574489)))
                {
                    stateCode = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901574473)))
                {
                    stateIdNumber = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901574520)))
                {
                    stateTaxWithheld = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569163)))
                {
                    // A new object is created for every matching child, so a repeated block
                    // replaces the earlier one rather than being combined with it. The payer and
                    // recipient addresses behave the same way.
                    addlStateTaxWheldAggregate = new AddlStateTaxWheldAggregate(child);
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
                    // The flag is set only after ParseBoolean returns, so a value that was read is
                    // always written back, false included.
                    tinNotification = InvariantFormatter.ParseBoolean(child.InnerText);
                    tinNotificationSet = true;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569187)))
                {
                    // The foreign account flag is handled like the TIN flag: once the element is
                    // read, it will be written back even when false.
                    foreignAccountTaxComplianceAct = InvariantFormatter.ParseBoolean(child.InnerText);
                    foreignAccountTaxComplianceActSet = true;
                }
            }
        }

        /// <summary>
        /// Gets and sets the payer's RTN.
        /// </summary>
        public string PayerRTN
        {
            // Returns null if the element was absent when reading and no value has been assigned
            // since.
            get
            {
                return this.payerRtn;
            }

            // Plain assignment with no checks on the text. Null here removes the element from the
            // next write.
            set
            {
                this.payerRtn = value;
            }
        }

        /// <summary>
        /// Gets and sets the interest income.
        /// </summary>
        public string InterestIncome
        {
            get
            {
                return this.interestIncome;
            }

            set
            {
                this.interestIncome = value;
            }
        }

        /// <summary>
        /// Gets and sets the early withdrawal penalty.
        /// </summary>
        public string EarlyWithdrawalPenalty
        {
            get
            {
                return this.earlyWithdrawalPenalty;
            }

            set
            {
                this.earlyWithdrawalPenalty = value;
            }
        }

        /// <summary>
        /// Gets and sets the interest on U.S. saving bonds and Treasury obligations.
        /// </summary>
        public string InterestUSBondTreasury
        {
            get
            {
                return this.interestUsBondTreasury;
            }

            set
            {
                this.interestUsBondTreasury = value;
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
        /// Gets and sets the amount of investment expenses used to compute the investment interest expense deduction.
        /// </summary>
        public string InvestmentExpenses
        {
            get
            {
                return this.investmentExpenses;
            }

            set
            {
                this.investmentExpenses = value;
            }
        }

        /// <summary>
        /// Gets and sets the foreign tax paid.
        /// </summary>
        public string ForeignTaxPaid
        {
            get
            {
                return this.foreignTaxPaid;
            }

            set
            {
                this.foreignTaxPaid = value;
            }
        }

        /// <summary>
        /// Gets and sets the foreign country.
        /// </summary>
        public string ForeignCountry
        {
            get
            {
                return this.foreignCountry;
            }

            set
            {
                this.foreignCountry = value;
            }
        }

        /// <summary>
        /// Gets and sets the tax-exempt interest.
        /// </summary>
        public string TaxExemptInterest
        {
            get
            {
                return this.taxExemptInterest;
            }

            set
            {
                this.taxExemptInterest = value;
            }
        }

        /// <summary>
        /// Gets and sets the specified private activity bond interest.
        /// </summary>
        public string SpecifiedPrivateActivityBondInterest
        {
            get
            {
                return this.specifiedPrivateActivityBondInterest;
            }

            set
            {
                this.specifiedPrivateActivityBondInterest = value;
            }
        }

        /// <summary>
        /// Gets and sets the market discount.
        /// </summary>
        public string MarketDiscount
        {
            get
            {
                return this.marketDiscount;
            }

            set
            {
                this.marketDiscount = value;
            }
        }

        /// <summary>
        /// Gets and sets the bond premium.
        /// </summary>
        public string BondPremium
        {
            get
            {
                return this.bondPremium;
            }

            set
            {
                this.bondPremium = value;
            }
        }

        /// <summary>
        /// Gets and sets the tax-exempt bond premium.
        /// </summary>
        public string TaxExemptBondPremium
        {
            get
            {
                return this.taxExemptBondPremium;
            }

            set
            {
                this.taxExemptBondPremium = value;
            }
        }

        /// <summary>
        /// Gets and sets the CUSIP number of the bond.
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
        /// Gets and sets the state code.
        /// </summary>
        public string StateCode
        {
            get
            {
                return this.stateCode;
            }

            set
            {
                this.stateCode = value;
            }
        }

        /// <summary>
        /// Gets and sets the state id number.
        /// </summary>
        public string StateIdNumber
        {
            get
            {
                return this.stateIdNumber;
            }

            set
            {
                this.stateIdNumber = value;
            }
        }

        /// <summary>
        /// Gets and sets the state tax withheld.
        /// </summary>
        public string StateTaxWithheld
        {
            get
            {
                return this.stateTaxWithheld;
            }

            set
            {
                this.stateTaxWithheld = value;
            }
        }

        /// <summary>
        /// Gets and sets the block showing the additional tax withheld.
        /// </summary>
        public AddlStateTaxWheldAggregate AddlStateTaxWheldAggregate
        {
            // Returns the block held by this form, or null when none was read or assigned.
            // WriteXmlElement writes whatever this field holds at the moment it runs.
            get
            {
                return this.addlStateTaxWheldAggregate;
            }

            set
            {
                this.addlStateTaxWheldAggregate = value;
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
            // A result of false may mean either an explicit false or no value at all; only the
            // private flag tells the two apart.
            get
            {
                return this.tinNotification;
            }

            // Any assignment, including false, raises the flag, so the element will appear in the
            // output from then on.
            set
            {
                this.tinNotification = value;
                this.tinNotificationSet = true;
            }
        }

        /// <summary>
        /// Gets and sets the value of a boolean field indicating the IRS regulations require the filer to notify the IRS that the foreign account may be related to the recipient.
        /// </summary>
        public bool ForeignAccountTaxComplianceAct
        {
            get
            {
                return this.foreignAccountTaxComplianceAct;
            }

            // Like the TIN setter, this makes the element appear in every later write, whatever
            // value is assigned.
            set
            {
                this.foreignAccountTaxComplianceAct = value;
                this.foreignAccountTaxComplianceActSet = true;
            }
        }

        /// <summary>
        /// Writes the form as a single element named elementName, using the same child names the
        /// constructor reads. The writer must be positioned where an element may start, and the
        /// element opened here is closed by the final WriteEndElement.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // The base part is placed right after the start tag, ahead of every field of this
            // form.
            this.WriteCommonElements(writer);
            // The output order is fixed here, not taken from the input. Example: if the source XML
            // listed the CUSIP element before interest income, writing that form back puts
            // interest income first, and the CUSIP comes later, after the tax-exempt bond premium.
            if (this.payerRtn != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569199), this.payerRtn);
            }

            if (this.interestIncome != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569116), this.interestIncome);
            }

            if (this.earlyWithdrawalPenalty != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569100), this.earlyWithdrawalPenalty);
            }

            if (this.interestUsBondTreasury != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569151), this.interestUsBondTreasury);
            }

            if (this.federalTaxWithheld != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569996), this.federalTaxWithheld);
            }

            if (this.investmentExpenses != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569330), this.investmentExpenses);
            }

            if (this.foreignTaxPaid != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569314), this.foreignTaxPaid);
            }

            if (this.foreignCountry != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569235), this.foreignCountry);
            }

            if (this.taxExemptInterest != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569041), this.taxExemptInterest);
            }

            if (this.specifiedPrivateActivityBondInterest != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569026), this.specifiedPrivateActivityBondInterest);
            }

            if (this.marketDiscount != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569080), this.marketDiscount);
            }

            if (this.bondPremium != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569071), this.bondPremium);
            }

            if (this.taxExemptBondPremium != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901568961), this.taxExemptBondPremium);
            }

            if (this.cusipNumber != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569631), this.cusipNumber);
            }

            if (this.stateCode != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901574489), this.stateCode);
            }

            if (this.stateIdNumber != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901574473), this.stateIdNumber);
            }

            if (this.stateTaxWithheld != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901574520), this.stateTaxWithheld);
            }

            // Each nested object is given its element name here and writes the element itself,
            // through WriteAggregate, WritePayerAddress or WriteRecipientAddress.
            if (this.addlStateTaxWheldAggregate != null)
            {
                this.addlStateTaxWheldAggregate.WriteAggregate(writer, StringTable2.fmp(1901569163));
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

            // The set flag, not the value, decides output. A form built with the empty constructor
            // whose TINNotification was never assigned produces no TIN element at all.
            if (this.tinNotificationSet)
            {
                writer.WriteElementString(StringTable2.fmp(1901569460), InvariantFormatter.ToInvariantString(this.tinNotification));
            }

            if (this.foreignAccountTaxComplianceActSet)
            {
                // The value is converted with InvariantFormatter.ToInvariantString, the
                // counterpart of the ParseBoolean call used when reading. The two conversions must
                // agree for the flag to read back unchanged.
                writer.WriteElementString(StringTable2.fmp(1901569187), InvariantFormatter.ToInvariantString(this.foreignAccountTaxComplianceAct));
            }

            // Ends the element opened at the start. It must come after every child, nested blocks
            // included, to keep the output well formed.
            writer.WriteEndElement();
        }
    }
}
