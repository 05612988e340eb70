/*
 * Models one security sale and converts it between XML and objects. Parsing first hands the node
 * to the base transaction constructor, then scans the same children for the sale fields, keeping
 * most amounts as the raw text found in the XML. WriteXml reverses this: it opens the element,
 * lets the base write its part, then emits each sale field in a fixed order. Two presence flags
 * let the tax-exempt boolean and the 401(k) enum round-trip only when they were actually supplied.
 * The two subaccount enums are written every time.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Represents the sale of a security.
    /// </summary>
    public class InvestmentSell : AbstractInvestmentTransaction
    {
        #region Fields
        SecurityId _securityId;
        /// <summary>
        /// Quantities, prices and money amounts are held as text with no number parsing. A value
        /// such as "100.50" is therefore written back exactly as it was read or assigned.
        /// </summary>
        string _units;
        string _unitPrice;
        string _markdown;
        string _commission;
        string _taxes;
        string _fees;
        string _load;
        string _withholding;
        bool _taxExempt;
        string _total;
        string _gain;
        /// <summary>
        /// CURRENCY and ORIGCURRENCY are nested elements parsed by the Currency type, not plain
        /// strings, and are written through its own writer.
        /// </summary>
        Currency _currency;
        Currency _originCurrency;
        /// <summary>
        /// The subaccount fields have no presence flag. An instance that never set them carries the
        /// enum's zero value and still writes it.
        /// </summary>
        SubAccountEnum _subAccountSecurity;
        SubAccountEnum _subAccountFund;
        string _loanId;
        string _stateWithholding;
        string _penalty;
        Investment401kSourceEnum _investment401KSource;

        /// <summary>
        /// These presence flags are set by the constructor when TAXEXEMPT or INV401KSOURCE is read,
        /// and by the matching property setters. WriteXml consults them to decide whether to emit
        /// the element, which separates an explicit false or zero value from a value never given.
        /// </summary>
        bool _isTaxExempt;
        bool _isInvestment401KSource;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentSell()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentSell(XmlNode node)
            : base(node)
        {
            // base(node) has already run on this same node, and the children it reads reach this
            // loop too; they match none of the branches here. Unknown children are ignored. A
            // repeated child overwrites the earlier value, so two UNITS elements leave the second
            // one.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("SECID"))
                {
                    _securityId = new SecurityId(n);
                }
                else if (n.LocalName.Equals("UNITS"))
                {
                    _units = n.InnerText;
                }
                else if (n.LocalName.Equals("UNITPRICE"))
                {
                    _unitPrice = n.InnerText;
                }
                else if (n.LocalName.Equals("MARKDOWN"))
                {
                    _markdown = n.InnerText;
                }
                else if (n.LocalName.Equals("COMMISSION"))
                {
                    _commission = n.InnerText;
                }
                else if (n.LocalName.Equals("TAXES"))
                {
                    _taxes = n.InnerText;
                }

                else if (n.LocalName.Equals("FEES"))
                {
                    _fees = n.InnerText;
                }

                else if (n.LocalName.Equals("LOAD"))
                {
                    _load = n.InnerText;
                }
                else if (n.LocalName.Equals("WITHHOLDING"))
                {
                    _withholding = n.InnerText;
                }
                else if (n.LocalName.Equals("TAXEXEMPT"))
                {
                    _taxExempt = InvariantFormatter.ParseBoolean(n.InnerText);
                    // Raising the flag here means a parsed TAXEXEMPT of false is still written
                    // back, rather than being dropped as if it had been absent.
                    _isTaxExempt = true;
                }
                else if (n.LocalName.Equals("TOTAL"))
                {
                    _total = n.InnerText;
                }
                else if (n.LocalName.Equals("GAIN"))
                {
                    _gain = n.InnerText;
                }
                else if (n.LocalName.Equals("CURRENCY"))
                {
                    _currency = new Currency(n);
                }
                else if (n.LocalName.Equals("ORIGCURRENCY"))
                {
                    _originCurrency = new Currency(n);
                }
                else if (n.LocalName.Equals("SUBACCTSEC"))
                {
                    // Enum.Parse matches member names case-sensitively and also accepts numeric
                    // text. It throws for anything else, which aborts building the whole sale and
                    // every object enclosing it.
                    _subAccountSecurity = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), n.InnerText);
                }
                else if (n.LocalName.Equals("SUBACCTFUND"))
                {
                    _subAccountFund = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), n.InnerText);
                }
                else if (n.LocalName.Equals("LOANID"))
                {
                    _loanId = n.InnerText;
                }
                else if (n.LocalName.Equals("STATEWITHHOLDING"))
                {
                    _stateWithholding = n.InnerText;
                }
                else if (n.LocalName.Equals("PENALTY"))
                {
                    _penalty = n.InnerText;
                }
                else if (n.LocalName.Equals("INV401KSOURCE"))
                {
                    // Follows the same parsing rules as the subaccount fields. The flag is set so
                    // the value is written back even when it is the enum's zero member.
                    _investment401KSource = (Investment401kSourceEnum)Enum.Parse(typeof(Investment401kSourceEnum), n.InnerText);
                    _isInvestment401KSource = true;
                }
            }
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Nested security identifier. It is null until SECID is parsed or assigned, and it is
        /// skipped on write while null.
        /// </summary>
        public SecurityId SecurityId
        {
            get
            {
                return _securityId;
            }
            set
            {
                _securityId = value;
            }
        }

        public string Units
        {
            get
            {
                return _units;
            }
            set
            {
                _units = value;
            }
        }

        public string UnitPrice
        {
            get
            {
                return _unitPrice;
            }
            set
            {
                _unitPrice = value;
            }
        }

        public string Markdown
        {
            get
            {
                return _markdown;
            }
            set
            {
                _markdown = value;
            }
        }

        public string Commission
        {
            get
            {
                return _commission;
            }
            set
            {
                _commission = value;
            }
        }

        public string Taxes
        {
            get
            {
                return _taxes;
            }
            set
            {
                _taxes = value;
            }
        }

        public string Fees
        {
            get
            {
                return _fees;
            }
            set
            {
                _fees = value;
            }
        }

        public string Load
        {
            get
            {
                return _load;
            }
            set
            {
                _load = value;
            }
        }

        public string Withholding
        {
            get
            {
                return _withholding;
            }
            set
            {
                _withholding = value;
            }
        }

        /// <summary>
        /// Any assignment, including false, marks the value as supplied, so WriteXml then emits
        /// TAXEXEMPT. Nothing in this class resets that mark once it is set.
        /// </summary>
        public bool TaxExempt
        {
            get
            {
                return _taxExempt;
            }
            set
            {
                _taxExempt = value;
                _isTaxExempt = true;
            }
        }

        public string Total
        {
            get
            {
                return _total;
            }
            set
            {
                _total = value;
            }
        }

        public string Gain
        {
            get
            {
                return _gain;
            }
            set
            {
                _gain = value;
            }
        }

        public Currency Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                _currency = value;
            }
        }

        public Currency OriginCurrency
        {
            get
            {
                return _originCurrency;
            }
            set
            {
                _originCurrency = value;
            }
        }

        public SubAccountEnum SubAccountSecurity
        {
            get
            {
                return _subAccountSecurity;
            }
            set
            {
                _subAccountSecurity = value;
            }
        }

        public SubAccountEnum SubAccountFund
        {
            get
            {
                return _subAccountFund;
            }
            set
            {
                _subAccountFund = value;
            }
        }

        public string LoanId
        {
            get
            {
                return _loanId;
            }
            set
            {
                _loanId = value;
            }
        }

        public string StateWithholding
        {
            get
            {
                return _stateWithholding;
            }
            set
            {
                _stateWithholding = value;
            }
        }

        public string Penalty
        {
            get
            {
                return _penalty;
            }
            set
            {
                _penalty = value;
            }
        }

        /// <summary>
        /// As with TaxExempt, any assignment marks the field as present for output. After that,
        /// INV401KSOURCE is written with whatever member is held.
        /// </summary>
        public Investment401kSourceEnum Investment401kSource
        {
            get
            {
                return _investment401KSource;
            }
            set
            {
                _investment401KSource = value;
                _isInvestment401KSource = true;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The caller supplies the element name, so the same data can sit under whatever tag the
        /// enclosing list uses for a sale.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);
            // The base transaction's elements are written first and therefore precede SECID inside
            // the element.
            WriteInvestmentTransaction(writer);

            if (_securityId != null)
            {
                _securityId.WriteSecurityId(writer, "SECID");
            }
            // String fields are skipped only when null. An empty string still produces an empty
            // element, for example an empty UNITS element.
            if (_units != null)
            {
                writer.WriteElementString("UNITS", _units);
            }
            if (_unitPrice != null)
            {
                writer.WriteElementString("UNITPRICE", _unitPrice);
            }
            if (_markdown != null)
            {
                writer.WriteElementString("MARKDOWN", _markdown);
            }
            if (_commission != null)
            {
                writer.WriteElementString("COMMISSION", _commission);
            }
            if (_taxes != null)
            {
                writer.WriteElementString("TAXES", _taxes);
            }
            if (_fees != null)
            {
                writer.WriteElementString("FEES", _fees);
            }
            if (_load != null)
            {
                writer.WriteElementString("LOAD", _load);
            }
            if (_withholding != null)
            {
                writer.WriteElementString("WITHHOLDING", _withholding);
            }
            // Output depends on the presence flag, not on the value. An explicitly set TaxExempt =
            // false is written, while a never-set value is omitted.
            if (_isTaxExempt)
            {
                writer.WriteElementString("TAXEXEMPT", InvariantFormatter.ToInvariantString(_taxExempt));
            }
            if (_total != null)
            {
                writer.WriteElementString("TOTAL", _total);
            }
            if (_gain != null)
            {
                writer.WriteElementString("GAIN", _gain);
            }
            if (_currency != null)
            {
                _currency.WriteCurrencyXml(writer, "CURRENCY");
            }
            if (_originCurrency != null)
            {
                _originCurrency.WriteCurrencyXml(writer, "ORIGCURRENCY");
            }
            // Written unconditionally, unlike the other optional fields. A sale built without ever
            // setting SubAccountSecurity still emits SUBACCTSEC holding the enum's zero member.
            writer.WriteElementString("SUBACCTSEC", Enum.GetName(typeof(SubAccountEnum), _subAccountSecurity));
            writer.WriteElementString("SUBACCTFUND", Enum.GetName(typeof(SubAccountEnum), _subAccountFund));
            if (_loanId != null)
            {
                writer.WriteElementString("LOANID", _loanId);
            }
            if (_stateWithholding != null)
            {
                writer.WriteElementString("STATEWITHHOLDING", _stateWithholding);
            }
            if (_penalty != null)
            {
                writer.WriteElementString("PENALTY", _penalty);
            }
            if (_isInvestment401KSource)
            {
                // Enum.GetName turns the stored member back into its declared name, the same form
                // Enum.Parse accepted on input.
                writer.WriteElementString("INV401KSOURCE", Enum.GetName(typeof(Investment401kSourceEnum), _investment401KSource));
            }
            writer.WriteEndElement();
        }
        #endregion Methods
    }
}
