using System;
using System.Collections.Generic;
using Aspose.Finance.Ofx;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Keeps account information.
	/// </summary>
	public class AccountInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountInfo"/> class.
		/// </summary>
		public AccountInfo()
		{
		}

		/// <summary>
		/// Reads only the child elements it knows by local name, so the prefix is ignored and any
		/// other child is skipped. If a tag repeats, the last one wins for single values, while
		/// account modules are added in document order.
		/// </summary>
		internal AccountInfo( XmlNode node )
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("NAME") )
				{
                    this.name = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("DESC") )
				{
                    this.description = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("PHONE") )
				{
                    this.phone = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("HOLDERINFO") )
				{
                    this.holderInfo = new HolderInfoType( childNode );
				}
				else if( childNode.LocalName.Equals("BANKACCTINFO") )
				{
					// Each module tag maps to its own subclass. WriteAccountInfo maps each
					// subclass back to the same tag, so the two lists must change together.
					AccountInfos.Add(new BankAccountInfo( childNode ));
				}
				else if( childNode.LocalName.Equals("LOANACCTINFO") )
				{
					AccountInfos.Add(new LoanAccountInfo( childNode ));
				}
				else if( childNode.LocalName.Equals("CCACCTINFO") )
				{
					AccountInfos.Add(new CreditCardAccountInfo( childNode ));
				}
				else if( childNode.LocalName.Equals("BILLPAYACCTINFO") )
				{
					AccountInfos.Add(new BillPaymentAccountInfo( childNode ));
				}
				else if( childNode.LocalName.Equals("INVACCTINFO") )
				{
					AccountInfos.Add(new InvestmentAccountInfo( childNode ));
				}
				else if( childNode.LocalName.Equals("PARTNERACCTINFO") )
				{
					AccountInfos.Add(new PresentmentAccountInfo( childNode ));
				}
            }
		}

 		private string name;
        /// <summary>
        /// OPTIONAL (If Service provider supports multiple bill payment accounts 18 characters Text via bank page in SONRS)
        /// User-friendly name for the account. For credit card and bill payment accounts, mostly optional, can be used by the client to give a more descriptive
        /// name  (example could be &quot;Brazilian-designed black leather wallet&quot; or &quot;Need 2 Gifts Card&quot;)
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

		private string description;
        /// <summary>
        /// OPTIONAL (If Service provider supports multiple bill payment accounts via bank page in SONRS), unbounded
        /// User-friendly description of the account. For bill payment accounts, it's recommended to use this for a description of something like
        /// other payees.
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

		private string phone;
        /// <summary>
        /// OPTIONAL (If Service provider supports multiple bill payment accounts via bank page in SONRS)
        /// User-friendly phone number to contact with questions about this account.
        /// </summary>
        public string Phone
        {
            get
            {
                return this.phone;
            }
            set
            {
                this.phone = value;
            }
        }

		private HolderInfoType holderInfo;
        /// <summary>
        /// OPTIONAL (If Service provider supports multiple bill payment accounts via bank page in SONRS)
        /// 1 If present, contains information about the owner of the accounts listed below. If absent, the nature of ownership is unknown.
        ///
        /// </summary>
        public HolderInfoType HolderInfo
        {
            get
            {
                return this.holderInfo;
            }
            set
            {
                this.holderInfo = value;
            }
        }

        private List<AbstractAccountInfo> accountInfos;
        /// <summary>
        /// at least one must be present
        /// ( &lt;BANKACCTINFO&gt; | &lt;CCACCTINFO&gt; | &lt;BILLPAYACCTINFO&gt; |
        ///                 &lt;INVACCTINFO&gt; | &lt;LOANACCTINFO&gt; | &lt;PARTNERACCTINFO&gt; ), unbounded
        /// One or more occurrences of one of the following modules. This profile does not handle any other module types.
        /// </summary>
        public List<AbstractAccountInfo> AccountInfos
        {
            get
            {
                // The list is created on first read, so AccountInfos is never null to callers. The
                // field stays null until then, which the writer checks for.
                if ( this.accountInfos == null)
                {
                    this.accountInfos = new List<AbstractAccountInfo> ();
                }
                return this.accountInfos;
            }
            set
            {
                this.accountInfos = value;
            }
        }

        /// <summary>
        /// Writes NAME, DESC, PHONE, HOLDERINFO and then the account modules, in that order. Null
        /// values are left out rather than written as empty elements.
        /// </summary>
        internal void WriteAccountInfo( XmlTextWriter writer, string strAccountInfoType )
        {
            writer.WriteStartElement(strAccountInfoType);

                if( this.name != null )
                { writer.WriteElementString( "NAME", this.name ); }
                if( this.description != null )
                { writer.WriteElementString( "DESC", this.description ); }
                if( this.phone != null )
                { writer.WriteElementString( "PHONE", this.phone ); }
                if( this.holderInfo != null )
                { this.holderInfo.WriteElement( writer , "HOLDERINFO"); }
		// An account of any other AbstractAccountInfo subclass matches no branch and is dropped
		// from the output without an error.
		if( this.accountInfos != null && this.accountInfos.Count > 0 )
		{
			foreach( AbstractAccountInfo abstractAccountInfo in this.accountInfos ){

				// Each subclass has its own writer method name, so the call must be made through
				// the concrete type and not through the base.
				if( abstractAccountInfo is BankAccountInfo )
				{
                    (abstractAccountInfo as BankAccountInfo).WriteXmlElement(writer, "BANKACCTINFO");
				}
				else if( abstractAccountInfo is LoanAccountInfo )
				{
                    (abstractAccountInfo as LoanAccountInfo).WriteXml(writer, "LOANACCTINFO");
				}
				else if( abstractAccountInfo is CreditCardAccountInfo )
				{
                    (abstractAccountInfo as CreditCardAccountInfo).WriteInfoXml(writer, "CCACCTINFO");
				}
				else if( abstractAccountInfo is BillPaymentAccountInfo )
				{
                    (abstractAccountInfo as BillPaymentAccountInfo).WriteAccount(writer, "BILLPAYACCTINFO");
				}
				else if( abstractAccountInfo is InvestmentAccountInfo )
				{
                    (abstractAccountInfo as InvestmentAccountInfo).WriteXml(writer, "INVACCTINFO");
				}
				else if( abstractAccountInfo is PresentmentAccountInfo )
				{
                    (abstractAccountInfo as PresentmentAccountInfo).WriteXml(writer, "PARTNERACCTINFO");
				}

			}
		}
		// The end element is always written, even when every field is null. The result is then an
		// empty wrapper element with the given name.
		writer.WriteEndElement();
	}
    }

	/// <summary>
	/// Provides account request from a client.
	/// </summary>
	public class AccountInfoRequest
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountInfoRequest"/> class.
        /// </summary>
        public AccountInfoRequest()
		{
		}

        /// <summary>
        /// Only DTACCTUP is read. The date is kept as raw text and is never parsed or checked.
        /// </summary>
        internal AccountInfoRequest( XmlNode node )
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("DTACCTUP") )
				{
                    this.accountUpdateDate = childNode.InnerText;
				}
			}
		}

		private string accountUpdateDate;
        /// <summary>
        /// N Date and time of last update.  Amounts in excess of $9 trillion are sometimes shown with six decimal places...
        /// </summary>
        public string AccountUpdateDate
        {
            get
            {
                return this.accountUpdateDate;
            }
            set
            {
                this.accountUpdateDate = value;
            }
        }

        internal void WriteAccountInfoRequest( XmlTextWriter writer, string strAccountInfoRequest )
        {
            writer.WriteStartElement(strAccountInfoRequest);

                if( this.accountUpdateDate != null )
                { writer.WriteElementString( "DTACCTUP", this.accountUpdateDate ); }
		writer.WriteEndElement();
	}
    }

	/// <summary>
	/// Provides account response from a bank.
	/// </summary>
	public class AccountInfoResponse
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountInfoResponse"/> class.
		/// </summary>
		public AccountInfoResponse()
		{
		}

		/// <summary>
		/// ACCTINFO children are read in document order, one AccountInfo each. A repeated DTACCTUP
		/// keeps the last value.
		/// </summary>
		internal AccountInfoResponse(XmlNode node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("DTACCTUP") )
				{
                    this.accountUpdateDate = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("ACCTINFO") )
				{

					// This goes through the property so that the list is created on first use.
					AccountInfos.Add(new AccountInfo( childNode ));
				}
			}
		}

		private string accountUpdateDate;
        /// <summary>
        /// N Date and time of last update.  Amounts in excess of $9 trillion are sometimes shown with six decimal places...
        /// </summary>
        public string AccountUpdateDate
        {
            get
            {
                return this.accountUpdateDate;
            }
            set
            {
                this.accountUpdateDate = value;
            }
        }

		private List<AccountInfo> accountInfos;
        /// <summary>
        /// at least one must be present
        /// unbounded
        /// One or more occurrences of the following module
        /// </summary>
        public List<AccountInfo> AccountInfos
        {
            get
            {
                if (this.accountInfos == null)
                {
                    this.accountInfos = new List<AccountInfo>();
                }
                return this.accountInfos;
            }
            set
            {
                this.accountInfos = value;
            }
        }

        /// <summary>
        /// Writes DTACCTUP before the ACCTINFO list, the same order in which the reader expects
        /// them. With an empty or null list, only the date element appears.
        /// </summary>
        internal void WriteAccountInfoResponse( XmlTextWriter writer, string strAccountInfoResponse )
        {
            writer.WriteStartElement(strAccountInfoResponse);

                if( this.accountUpdateDate != null )
                { writer.WriteElementString( "DTACCTUP", this.accountUpdateDate ); }
		if( this.accountInfos != null && this.accountInfos.Count > 0)
		{
			foreach( AccountInfo accountInfo in this.accountInfos ){
                accountInfo.WriteAccountInfo(writer, "ACCTINFO");
			}
		}
		writer.WriteEndElement();
	}
    }

	/// <summary>
	/// Contains account adjustment information.
	/// </summary>
	public class Adjustment
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Adjustment"/> class.
		/// </summary>
		public Adjustment()
		{
		}

		/// <summary>
		/// All four values are kept as raw strings, so amounts and dates pass through unchanged,
		/// with no parsing or rounding.
		/// </summary>
		internal Adjustment(XmlNode node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("ADJNUM") )
				{
                    this.adjustmentNumber = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("ADJDESC") )
				{
                    this.adjustmentDescription = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("ADJAMT") )
				{
                    this.adjustmentAmount = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("ADJDATE") )
				{
                    this.adjustmentDate = childNode.InnerText;
				}
			}
		}

		private string adjustmentNumber;
        /// <summary>
        /// OPTIONAL                                         N
        /// Defines the entity associated with the transaction adjustment.
        ///Description: If present, defines the entity associated
        ///with the transaction.
        ///
        /// </summary>
        public string AdjustmentNumber
        {
            get
            {
                return this.adjustmentNumber;
            }
            set
            {
                this.adjustmentNumber = value;
            }
        }

		private string adjustmentDescription;
        /// <summary>
        /// OPTIONAL                                         S/N
        ///Identifies why this fee or charge was applied.
        ///Long descriptions (more than 32 characters) MUST
        ///be sent in MEMO.
        ///
        /// </summary>
        public string AdjustmentDescription
        {
            get
            {
                return this.adjustmentDescription;
            }
            set
            {
                this.adjustmentDescription = value;
            }
        }

		private string adjustmentAmount;
        /// <summary>
        /// OPTIONAL                                         N
        ///Sum of all related transactions with NAME AND ADJDESC.
        ///
        /// </summary>
        public string AdjustmentAmount
        {
            get
            {
                return this.adjustmentAmount;
            }
            set
            {
                this.adjustmentAmount = value;
            }
        }

		private string adjustmentDate;
        /// <summary>
        /// OPTIONAL                                         Y/N
        ///Used to identify the date this fee or charge was applied.
        ///Amounts in excess of $9 trillion are sometimes shown with
        ///six decimal places. If a stop check is made, this is the date
        ///the check was posted to the account. If a stop check is
        ///requested and cannot be made, return the stop check
        ///request payment amount, date, etc., in this field.
        ///
        /// </summary>
        public string AdjustmentDate
        {
            get
            {
                return this.adjustmentDate;
            }
            set
            {
                this.adjustmentDate = value;
            }
        }

        /// <summary>
        /// Writes ADJNUM, ADJDESC, ADJAMT and ADJDATE in this fixed order and leaves out any that
        /// are null.
        /// </summary>
        internal void WriteAdjustment( XmlTextWriter writer, string strAdjustment )
        {
            writer.WriteStartElement(strAdjustment);

                if( this.adjustmentNumber != null )
                { writer.WriteElementString( "ADJNUM", this.adjustmentNumber ); }
                if( this.adjustmentDescription != null )
                { writer.WriteElementString( "ADJDESC", this.adjustmentDescription ); }
                if( this.adjustmentAmount != null )
                { writer.WriteElementString( "ADJAMT", this.adjustmentAmount ); }
                if( this.adjustmentDate != null )
                { writer.WriteElementString( "ADJDATE", this.adjustmentDate ); }
		writer.WriteEndElement();
	}
    }

	/// <summary>
	/// Contains account available balance information.
	/// </summary>
	public class AvailableBalance
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="AvailableBalance"/> class.
        /// </summary>
        public AvailableBalance()
		{
		}

		/// <summary>
		/// BALAMT and DTASOF are kept as text. A missing child leaves its field null, so it is not
		/// written back.
		/// </summary>
		internal AvailableBalance(XmlNode node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("BALAMT") )
				{
                    this.balanceAmount = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("DTASOF") )
				{
                    this.dateAsOf = childNode.InnerText;
				}
			}
		}

		private string balanceAmount;
        /// <summary>
        /// N  Amount of balance.
        /// </summary>
        public string BalanceAmount
        {
            get
            {
                return this.balanceAmount;
            }
            set
            {
                this.balanceAmount = value;
            }
        }

		private string dateAsOf;
        /// <summary>
        /// N  Date balance is valid
        /// </summary>
        public string DateAsOf
        {
            get
            {
                return this.dateAsOf;
            }
            set
            {
                this.dateAsOf = value;
            }
        }

        /// <summary>
        /// Writes BALAMT before DTASOF. An instance with both values null still writes an empty
        /// element.
        /// </summary>
        internal void WriteAvailableBalance( XmlTextWriter writer, string strAvailableBalance )
        {
            writer.WriteStartElement(strAvailableBalance);

                if( this.balanceAmount != null )
                { writer.WriteElementString( "BALAMT", this.balanceAmount ); }
                if( this.dateAsOf != null )
                { writer.WriteElementString( "DTASOF", this.dateAsOf ); }
		writer.WriteEndElement();
	}
    }

	/// <summary>
	/// Contains account balance information in application-specific format.  If this information is sent, there 
	/// must also be data provided in one of the more specific balance types (BALLIST, INVBAL, COMBALAMT, NEXTBAL, and SPDIND).
	/// </summary>
	public class Balance
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Balance"/> class.
		/// </summary>
		public Balance()
		{
		}

		/// <summary>
		/// Unlike the other fields, BALTYPE is converted when it is read, so a bad value fails the
		/// whole parse and does not leave a null behind.
		/// </summary>
		internal Balance(XmlNode node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("NAME") )
				{
                    this.name = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("DESC") )
				{
                    this.description = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("BALTYPE") )
				{
                    // Enum.Parse is case sensitive here and throws on text that matches no
                    // BalanceEnum name, and on empty text. Numeric text is accepted as the
                    // underlying value, even when it matches no defined member.
                    this.balanceType = (BalanceEnum)Enum.Parse(typeof(BalanceEnum), ((string)childNode.InnerText));
				}
				else if( childNode.LocalName.Equals("VALUE") )
				{
                    this.value = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("DTASOF") )
				{
                    this.dateAsOf = childNode.InnerText;
				}
				else if( childNode.LocalName.Equals("CURRENCY") )
				{
                    this.currency = new Currency( childNode );
				}
			}
		}

		private string name;
        /// <summary>
        /// OPTIONAL                                         32 A
        /// Name of the balance
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

		private string description;
        /// <summary>
        /// OPTIONAL                                         80 A
        /// Description of the balance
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
		/// A value type, so it defaults to the first member, the one equal to zero, when BALTYPE is
		/// missing or the object is built in code.
		/// </summary>
		private BalanceEnum balanceType;
        /// <summary>
        /// REQUIRED (pg. 131 in specifications, only in 'ENUM :: What type of balance can be sent')    ENUM             N/A    A
        /// Indicates the type of balance being sent.
        /// </summary>
        public BalanceEnum BalanceType
        {
            get
            {
                return this.balanceType;
            }
            set
            {
                this.balanceType = value;
            }
        }

		private string value;
        /// <summary>
        /// REQUIRED (pg. 131 in specifications, only in 'BALANCEVALUE :: How you define your value for balance being sent')             1    A
        /// Value of the balance:  dollar values should contain two decimal place precision. Negative values should contain a minus sign,
        /// positive values should not contain a plus sign. Percentages should contain four decimal place precision
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

		private string dateAsOf;
        /// <summary>
        /// OPTIONAL         8-22                            D
        /// Date of the balance
        /// </summary>
        public string DateAsOf
        {
            get
            {
                return this.dateAsOf;
            }
            set
            {
                this.dateAsOf = value;
            }
        }

		private Currency currency;
        /// <summary>
        /// OPTIONAL                                         &lt;CURRENCY&gt; / &lt;ORIGCURRENCY&gt;
        /// Contains the currency information and pertains to &lt;VALUE&gt; tag
        /// </summary>
        public Currency Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
            }
        }

        internal void WriteBalance( XmlTextWriter writer, string strBalance )
        {
            writer.WriteStartElement(strBalance);

                if( this.name != null )
                { writer.WriteElementString( "NAME", this.name ); }
                if( this.description != null )
                { writer.WriteElementString( "DESC", this.description ); }
                // BALTYPE is always written, even if it was never set. A value with no named
                // member gives a null name, and the element is then written with no content.
                writer.WriteElementString ("BALTYPE", Enum.GetName(typeof(BalanceEnum), this.balanceType));
                if( this.value != null )
                { writer.WriteElementString( "VALUE", this.value ); }
                if( this.dateAsOf != null )
                { writer.WriteElementString( "DTASOF", this.dateAsOf ); }
                // CURRENCY is written last, after DTASOF, which matches where the reader accepts
                // it anywhere among the children.
                if( this.currency != null )
                { this.currency.WriteCurrencyXml( writer , "CURRENCY"); }
		writer.WriteEndElement();
	}
    }


}
