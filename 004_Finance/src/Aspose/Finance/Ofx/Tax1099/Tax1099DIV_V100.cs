/*
 * Holds the fields of a 1099-DIV form, version 1.00, and moves them between XML and properties.
 * The internal constructor first passes the node to the AbstractTaxForm1099 base constructor, then
 * walks the node's children and stores each one it recognizes. WriteXmlElement writes the form
 * back as a single element: the base part comes first through WriteCommonElements, then this
 * form's own children in a fixed order. Amounts, codes and identifiers are kept as text, while the
 * payer address, the recipient address and the additional state withholding are nested objects
 * that read and write themselves. Each boolean has a companion flag recording whether a value was
 * ever supplied, so a form that is read and then written emits only the known fields that were
 * present or later assigned.
 */
namespace Aspose.Finance.Ofx.Tax1099
{
    using System;
    using System.Xml;

    /// <summary>
    /// The main wrapper class for tax 1099div form version 1.00.
    /// </summary>
    public class Tax1099DIV_V100 : AbstractTaxForm1099
    {
        /// <summary>
        /// Each string field stays null until its element is read or its setter runs. Null is the
        /// only value WriteXmlElement treats as absent, so assigning null through a property drops
        /// that element from the next write. An empty string is still written, as an empty element.
        /// </summary>
        private string ordinaryDividend;
        private string qualifiedDividend;
        private string totalCapitalGain;
        private string p28Gain;
        private string unrecapSection1250;
        private string section1202;
        private string nontaxableDistribution;
        private string federalTaxWithheld;
        private string investmentExpense;
        private string foreignTaxPaid;
        private string foreignCountry;
        private string cashLiquidation;
        private string noncashLiquidation;
        private string exemptInterestDividend;
        private string specifiedPabInterestDividend;
        private string stateCode;
        private string stateIdNumber;
        private string stateTaxWithheld;
        /// <summary>
        /// Nested blocks are built from their own child node when reading and write their own
        /// element when writing. A null reference means the block is left out of the output.
        /// </summary>
        private AddlStateTaxWheldAggregate addlStateTaxWheldAggregate;
        private PayerAddress payerAddress;
        private string payerId;
        private RecipientAddress recipientAddress;
        private string recipientId;
        private string recipientAccount;
        /// <summary>
        /// tinNotification alone cannot show whether a value was given, because false is also its
        /// default. tinNotificationSet records that a value was given: it becomes true when the
        /// element is read or the property is assigned, and nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool tinNotification;
        private bool tinNotificationSet;
        /// <summary>
        /// This pair works like the TIN pair. foreignAccountTaxComplianceActSet alone decides
        /// whether WriteXmlElement emits the element, whatever the stored true or false value is.
        /// </summary>
        private bool foreignAccountTaxComplianceAct;
        private bool foreignAccountTaxComplianceActSet;

        /// <summary>
        /// Creates a new instance to represent a form (empty).
        /// </summary>
        public Tax1099DIV_V100()
        {
        }

        /// <summary>
        /// Builds a form from a node whose child elements carry the field values. The base
        /// constructor receives the same node before this body runs, so the loop below only handles
        /// children specific to this form.
        /// </summary>
        internal Tax1099DIV_V100(XmlNode node)
            : base(node)
        {
            // Children are matched by LocalName only, so a namespace prefix does not change which
            // branch is taken. Children may come in any order, and a name that matches no branch
            // is skipped without error. If a name occurs twice, the later child overwrites the
            // value taken from the earlier one.
            foreach (XmlNode child in node.ChildNodes)
            {
                // Each key passed to StringTable2.fmp here is passed again at the matching step of
                // WriteXmlElement. That is why a form read here is written back under the same
                // element names, and why a key changed in one place must be changed in both.
                if (child.LocalName.Equals(StringTable2.fmp(1901569443)))
                {
                    // InnerText is stored as it is, with no trimming and no numeric parsing. An
                    // amount such as 1234.50 is therefore written back later with exactly the same
                    // characters, and badly formed amounts pass through unchecked.
                    ordinaryDividend = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569454)))
                {
                    qualifiedDividend = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569347)))
                {
                    totalCapitalGain = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569394)))
                {
                    p28Gain = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569376)))
                {
                    unrecapSection1250 = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569301)))
                {
                    section1202 = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569283)))
                {
                    nontaxableDistribution = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569996)))
                {
                    // The same key is used for the federal tax withheld field of the 1099-B and
                    // 1099-INT classes, so all three forms share this element name.
                    federalTaxWithheld = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569330)))
                {
                    investmentExpense = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569314)))
                {
                    foreignTaxPaid = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569235)))
                {
                    foreignCountry = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569246)))
                {
                    cashLiquidation = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569228)))
                {
                    noncashLiquidation = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569279)))
                {
                    exemptInterestDividend = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569168)))
                {
                    specifiedPabInterestDividend = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901574489)))
                {
                    // The state code, state id number and state tax withheld keys are the same
                    // ones the 1099-INT class reads and writes.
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
                    // Each matching child creates a new AddlStateTaxWheldAggregate. A second
                    // element of the same name replaces the earlier object instead of merging into
                    // it, and the same holds for the two address blocks below.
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
                    // The set flag is raised right after parsing, so WriteXmlElement will emit the
                    // value even when it parsed to false.
                    tinNotification = InvariantFormatter.ParseBoolean(child.InnerText);
                    tinNotificationSet = true;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569187)))
                {
                    // This handles the foreign account flag in the same way as the TIN flag: once
                    // this element has been read, the value is written back even when it parsed to
                    // false.
                    foreignAccountTaxComplianceAct = InvariantFormatter.ParseBoolean(child.InnerText);
                    foreignAccountTaxComplianceActSet = true;
                }
            }
        }

        /// <summary>
        /// Gets and sets the dividends that are subject to dividend rates.
        /// </summary>
        public string OrdinaryDividend
        {
            // Returns null when the element was absent on read and the setter was never called.
            get
            {
                return this.ordinaryDividend;
            }

            set
            {
                this.ordinaryDividend = value;
            }
        }

        /// <summary>
        /// Gets and sets the qualified dividends.
        /// </summary>
        public string QualifiedDividend
        {
            get
            {
                return this.qualifiedDividend;
            }

            set
            {
                this.qualifiedDividend = value;
            }
        }

        /// <summary>
        /// Gets and sets the total capital gain distribution.
        /// </summary>
        public string TotalCapitalGain
        {
            get
            {
                return this.totalCapitalGain;
            }

            set
            {
                this.totalCapitalGain = value;
            }
        }

        /// <summary>
        /// Gets and sets the value indicating 28% rate capital gain.
        /// </summary>
        public string P28Gain
        {
            get
            {
                return this.p28Gain;
            }

            set
            {
                this.p28Gain = value;
            }
        }

        /// <summary>
        /// Gets and sets the unrecap Section 1250:The portion of the total capital gain that is unrecaptured Section 1250 gain.
        /// </summary>
        public string UnrecapSection1250
        {
            get
            {
                return this.unrecapSection1250;
            }

            set
            {
                this.unrecapSection1250 = value;
            }
        }

        /// <summary>
        /// Gets and sets the excluded amounts of gains on qualified small business stock.
        /// </summary>
        public string Section1202
        {
            get
            {
                return this.section1202;
            }

            set
            {
                this.section1202 = value;
            }
        }

        /// <summary>
        /// Gets and sets the nontaxable distributions.
        /// </summary>
        public string NontaxableDistribution
        {
            get
            {
                return this.nontaxableDistribution;
            }

            set
            {
                this.nontaxableDistribution = value;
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
        public string InvestmentExpense
        {
            get
            {
                return this.investmentExpense;
            }

            set
            {
                this.investmentExpense = value;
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
        /// Gets and sets the cash liquidation distribution.
        /// </summary>
        public string CashLiquidation
        {
            get
            {
                return this.cashLiquidation;
            }

            set
            {
                this.cashLiquidation = value;
            }
        }

        /// <summary>
        /// Gets and sets the non-cash liquidation distribution.
        /// </summary>
        public string NoncashLiquidation
        {
            get
            {
                return this.noncashLiquidation;
            }

            set
            {
                this.noncashLiquidation = value;
            }
        }

        /// <summary>
        /// Gets and sets the amounts of exempt-interest dividends paid to the shareholder.
        /// </summary>
        public string ExemptIterestDividend
        {
            get
            {
                return this.exemptInterestDividend;
            }

            set
            {
                this.exemptInterestDividend = value;
            }
        }

        /// <summary>
        /// Gets and sets the amounts of exempt-interest dividends subject to the alternative minimum tax.
        /// </summary>
        public string SpecifiedPABInterestDividend
        {
            get
            {
                return this.specifiedPabInterestDividend;
            }

            set
            {
                this.specifiedPabInterestDividend = value;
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
            // Returns the nested block held by this form, or null if the block was neither read
            // nor assigned. WriteXmlElement writes whatever this field holds at the time it runs.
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
            // Returns false when no value was ever read or assigned. Callers cannot tell that case
            // apart from an explicit false; only the private flag can.
            get
            {
                return this.tinNotification;
            }

            // Assigning false still marks the field as set, so the element is written with a false
            // value. Once a value is assigned, this class offers no way to mark the field unset
            // again.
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

            // As with TINNotification, any assignment, false included, makes WriteXmlElement emit
            // this element.
            set
            {
                this.foreignAccountTaxComplianceAct = value;
                this.foreignAccountTaxComplianceActSet = true;
            }
        }

        /// <summary>
        /// Writes the form as one element named elementName, using the same child names the reading
        /// constructor matches. The caller supplies an open writer positioned where an element may
        /// start. The method opens one element here and closes it with the final WriteEndElement.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Base-class elements come before every form-specific child, because this call sits
            // between the start tag and the first field.
            this.WriteCommonElements(writer);
            // Children are written in this fixed order, whatever order they were read in. Example:
            // a new form with OrdinaryDividend set to "100.00" and TINNotification set to false
            // produces the start tag, then whatever WriteCommonElements writes, then the ordinary
            // dividend element with the text 100.00, then the TIN element holding the converted
            // false, and then the end tag. The foreign account element is skipped because its set
            // flag is still false.
            if (this.ordinaryDividend != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569443), this.ordinaryDividend);
            }

            if (this.qualifiedDividend != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569454), this.qualifiedDividend);
            }

            if (this.totalCapitalGain != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569347), this.totalCapitalGain);
            }

            if (this.p28Gain != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569394), this.p28Gain);
            }

            if (this.unrecapSection1250 != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569376), this.unrecapSection1250);
            }

            if (this.section1202 != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569301), this.section1202);
            }

            if (this.nontaxableDistribution != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569283), this.nontaxableDistribution);
            }

            if (this.federalTaxWithheld != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569996), this.federalTaxWithheld);
            }

            if (this.investmentExpense != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569330), this.investmentExpense);
            }

            if (this.foreignTaxPaid != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569314), this.foreignTaxPaid);
            }

            if (this.foreignCountry != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569235), this.foreignCountry);
            }

            if (this.cashLiquidation != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569246), this.cashLiquidation);
            }

            if (this.noncashLiquidation != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569228), this.noncashLiquidation);
            }

            if (this.exemptInterestDividend != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569279), this.exemptInterestDividend);
            }

            if (this.specifiedPabInterestDividend != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569168), this.specifiedPabInterestDividend);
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

            if (this.addlStateTaxWheldAggregate != null)
            {
                // Nested objects receive their element name from here and write the element
                // themselves, through WriteAggregate, WritePayerAddress and WriteRecipientAddress.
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

            // The test is on the set flag, not on the value. A false that was read or assigned is
            // written, while an untouched default is left out.
            if (this.tinNotificationSet)
            {
                // The text comes from InvariantFormatter.ToInvariantString, while reading uses
                // InvariantFormatter.ParseBoolean. The two must agree for a value to survive a
                // write followed by a read.
                writer.WriteElementString(StringTable2.fmp(1901569460), InvariantFormatter.ToInvariantString(this.tinNotification));
            }

            if (this.foreignAccountTaxComplianceActSet)
            {
                writer.WriteElementString(StringTable2.fmp(1901569187), InvariantFormatter.ToInvariantString(this.foreignAccountTaxComplianceAct));
            }

            // Closes the element opened at the start. It must stay last so that every child,
            // including the nested blocks, lands inside the element.
            writer.WriteEndElement();
        }
    }
}
