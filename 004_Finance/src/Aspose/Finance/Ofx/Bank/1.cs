using System;
using System.Collections.Generic;
using Aspose.Finance.Ofx;
using System.Xml;
using Aspose.Finance.Ofx.Bank;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// A base class of check information.
	/// </summary>
	public abstract class AbstractCheckInfo
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractCheckInfo"/> class.
        /// </summary>
        protected AbstractCheckInfo()
        {

		}
    }

	/// <summary>
	/// A base class of all bank intra-bank transfer requests.
	/// </summary>
	public abstract class AbstractIntraRequest
	{
		/// <summary>Initializes a new instance of the <see cref="AbstractIntraRequest"/> class.</summary>
		protected AbstractIntraRequest()
		{
		}
	}

	/// <summary>
	/// A base class of all bank intra-bank transfer responses.
	/// </summary>
	public abstract class AbstractIntraResponse
	{
		/// <summary>Initializes a new instance of the <see cref="AbstractIntraResponse"/> class.</summary>
		protected AbstractIntraResponse()
		{
		}
	}

	/// <summary>
	/// A base class of all bank messages.
	/// </summary>
	public abstract class AbstractMailResponse
	{
		/// <summary>Initializes a new instance of the <see cref="AbstractMailResponse"/> class.</summary>
		protected AbstractMailResponse()
		{
		}
	}

	/// <summary>
	/// A base class of all bank intra-bank scheduled withdrawal requests.
	/// </summary>
	public abstract class AbstractRecurringIntraRequest
	{
		/// <summary>Initializes a new instance of the <see cref="AbstractRecurringIntraRequest"/> class.</summary>
		protected AbstractRecurringIntraRequest()
		{
		}
	}

	/// <summary>
	/// A base class of all bank intra-bank scheduled withdrawal responses.
	/// </summary>
	public abstract class AbstractRecurringIntraResponse
	{
		/// <summary>Initializes a new instance of the <see cref="AbstractRecurringIntraResponse"/> class.</summary>
		protected AbstractRecurringIntraResponse()
		{
		}
	}

	/// <summary>
	/// Describes a bank mail request.
	/// </summary>
	public class BankMailRequest
	{
		/// <summary>Initializes a new instance of the <see cref="BankMailRequest"/> class.</summary>
		public BankMailRequest()
		{
		}

		/// <summary>
		/// BANKACCTFROM and CCACCTFROM share one field, so if both appear, whichever comes later in
		/// the document wins.
		/// </summary>
		internal BankMailRequest(XmlNode node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("BANKACCTFROM") )
				{
                    this.accountFrom = new BankAccount( childNode );
				}
				else if( childNode.LocalName.Equals("CCACCTFROM") )
				{
                    this.accountFrom = new CreditCardAccount( childNode );
				}
				else if( childNode.LocalName.Equals("MAIL") )
				{
                    this.mail = new Mail( childNode );
				}
			}
		}

		private AbstractAccount accountFrom;
		/// <summary>
		/// Account to transfer money from.
		/// </summary>
		public AbstractAccount AccountFrom
		{
			get
			{
                return this.accountFrom;
			}
			set
			{
                this.accountFrom = value;
			}
		}

		private Mail mail;
		/// <summary>
		/// Mail.
		/// </summary>
		public Mail Mail
		{
			get
			{
                return this.mail;
			}
			set
			{
                this.mail = value;
			}
		}

		/// <summary>
		/// Of AbstractAccount, only BankAccount and CreditCardAccount are written. Any other
		/// subclass is skipped without an error.
		/// </summary>
		internal void WriteBankMailRequest(XmlTextWriter writer, String bankMailRequest)
		{
			writer.WriteStartElement(bankMailRequest);
				if(this.accountFrom != null){
                
					// The type test picks both the tag and the writer method, which reverses the
					// mapping used by the constructor.
					if(this.accountFrom is BankAccount){
							(this.accountFrom as BankAccount).WriteXmlElement(writer, "BANKACCTFROM");
					}else if(this.accountFrom is CreditCardAccount){
							(this.accountFrom as CreditCardAccount).creditCardAccount2XML(writer, "CCACCTFROM");
					}
                }
				if(this.mail != null){
                        this.mail.SerializeMail(writer, "MAIL");
                }
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Describes a base class of all bank messages responses.
	/// </summary>
	public class BankMailResponse : AbstractMailResponse
	{
		/// <summary>Initializes a new instance of the <see cref="BankMailResponse"/> class.</summary>
		public BankMailResponse()
		{
		}

		/// <summary>
		/// Same layout as the request: a single account from either tag, where the last one wins,
		/// plus MAIL.
		/// </summary>
		internal BankMailResponse(XmlNode node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("BANKACCTFROM") )
				{
                    this.accountFrom = new BankAccount( childNode );
				}
				else if( childNode.LocalName.Equals("CCACCTFROM") )
				{
                    this.accountFrom = new CreditCardAccount( childNode );
				}
				else if( childNode.LocalName.Equals("MAIL") )
				{
                    this.mail = new Mail( childNode );
				}
			}
		}

		private AbstractAccount accountFrom;
		/// <summary>
		/// Account to transfer money from.
		/// </summary>
		public AbstractAccount AccountFrom
		{
			get
			{
                return this.accountFrom;
			}
			set
			{
                this.accountFrom = value;
			}
		}

		private Mail mail;
		/// <summary>
		/// Mail response.
		/// </summary>
		public Mail Mail
		{
			get
			{
                return this.mail;
			}
			set
			{
                this.mail = value;
			}
		}

		/// <summary>
		/// Writes the account before MAIL, in the same order and with the same tag mapping as
		/// WriteBankMailRequest.
		/// </summary>
		internal void WriteBankMailResponse(XmlTextWriter writer, String bankMailResponse)
		{
			writer.WriteStartElement(bankMailResponse);
				if(this.accountFrom != null){
                
					if(this.accountFrom is BankAccount){
							(this.accountFrom as BankAccount).WriteXmlElement(writer, "BANKACCTFROM");
					}else if(this.accountFrom is CreditCardAccount){
							(this.accountFrom as CreditCardAccount).creditCardAccount2XML(writer, "CCACCTFROM");
					}
                }
				if(this.mail != null){
                        this.mail.SerializeMail(writer, "MAIL");
                }
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Provides a base class of all bank message synchronization requests.
	/// </summary>
	public class BankMailSyncRequest : AbstractSyncRequest
	{
		/// <summary>Initializes a new instance of the <see cref="BankMailSyncRequest"/> class.</summary>
		public BankMailSyncRequest()
		{
		}

		/// <summary>
		/// The base constructor reads the shared sync fields from the same node first. This loop
		/// then picks out the bank-mail children and skips the rest.
		/// </summary>
		internal BankMailSyncRequest(XmlNode node):base(node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("INCIMAGES") )
				{
                    // A missing INCIMAGES or USEHTML leaves the flag false, and the writer then
                    // writes it out as false.
                    this.includeImages = InvariantFormatter.ParseBoolean(childNode.InnerText);
				}
				else if( childNode.LocalName.Equals("USEHTML") )
				{
                    this.useHtml = InvariantFormatter.ParseBoolean(childNode.InnerText);
				}
				else if( childNode.LocalName.Equals("BANKACCTFROM") )
				{
                    this.accountFrom = new BankAccount( childNode );
				}
				else if( childNode.LocalName.Equals("CCACCTFROM") )
				{
                    this.accountFrom = new CreditCardAccount( childNode );
				}
				else if( childNode.LocalName.Equals("BANKEXTENSIONS") )
				{
                    this.ofxExtension = new OfxExtensionType( childNode );
				}
				else if( childNode.LocalName.Equals("BMSTRNRQ") )
				{

					// Transaction requests are added in document order through the property, which
					// creates the list on first use.
					BankMailTransactionRequests.Add(new BankMailTransactionRequest( childNode ));
				}
			}
		}

		private bool includeImages;
		/// <summary>
		/// N  Y  Y  Y  Should images be returned.
		/// </summary>
		public bool IncludeImages
		{
			get
			{
                return this.includeImages;
			}
			set
			{
                this.includeImages = value;
			}
		}

		private bool useHtml;
		/// <summary>
		/// N  Y  Y  Y  Should HTML mail content be returned.
		/// </summary>
		public bool UseHtml
		{
			get
			{
                return this.useHtml;
			}
			set
			{
                this.useHtml = value;
			}
		}

		private AbstractAccount accountFrom;
		/// <summary>
		/// Credit card or bank account.
		/// </summary>
		public AbstractAccount AccountFrom
		{
			get
			{
                return this.accountFrom;
			}
			set
			{
                this.accountFrom = value;
			}
		}

		private OfxExtensionType ofxExtension;
		/// <summary>
		/// O  ?  ?  ?  Extension for bank-specific information.
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get
			{
                return this.ofxExtension;
			}
			set
			{
                this.ofxExtension = value;
			}
		}

		private List<BankMailTransactionRequest> bankMailTransactionRequests;
		/// <summary>
		/// O* Y* Y* Y* One or more occurrences of the &lt;BMSTRNRQ&gt; aggregate.
		/// 
		/// O rec pair groups only
		/// O* for singles
		/// Y* if any member of the request is required
		/// </summary>
		public List<BankMailTransactionRequest> BankMailTransactionRequests
		{
			get
			{
                if (this.bankMailTransactionRequests == null)
				{
                   this.bankMailTransactionRequests = new List<BankMailTransactionRequest>();
				}
                return this.bankMailTransactionRequests;
			}
			set
			{
                this.bankMailTransactionRequests = value;
			}
		}

		/// <summary>
		/// The base sync fields are written first, inside the new element. The order of the
		/// children here must stay as it is for the reader on the other side.
		/// </summary>
		internal void WriteBankMailSyncRequest(XmlTextWriter writer, String bankMailSyncRequest)
		{
			writer.WriteStartElement(bankMailSyncRequest);
		
			this.WriteXml(writer);

				// Both flags are always written, unlike the optional reference fields, because a
				// bool has no absent state.
				writer.WriteElementString("INCIMAGES", InvariantFormatter.ToInvariantString(this.includeImages));
				writer.WriteElementString("USEHTML", InvariantFormatter.ToInvariantString(this.useHtml));
				if(this.accountFrom != null){
                
					if(this.accountFrom is BankAccount){
							(this.accountFrom as BankAccount).WriteXmlElement(writer, "BANKACCTFROM");
					}else if(this.accountFrom is CreditCardAccount){
							(this.accountFrom as CreditCardAccount).creditCardAccount2XML(writer, "CCACCTFROM");
					}
                }
				if(this.ofxExtension != null){
                        this.ofxExtension.SerializeExtension(writer, "BANKEXTENSIONS");
                }
		// A null or empty list writes no BMSTRNRQ element at all.
		if(this.bankMailTransactionRequests != null && this.bankMailTransactionRequests.Count > 0)
		{
			foreach( BankMailTransactionRequest bankMailTransactionRequest in this.bankMailTransactionRequests ){
                bankMailTransactionRequest.WriteBankMailTransactionRequest(writer, "BMSTRNRQ");
			}
		}
		writer.WriteEndElement();
	}
}

	/// <summary>
	/// Provides a base class of all bank message synchronization responses.
	/// </summary>
	public class BankMailSyncResponse : AbstractSyncResponse
	{
		/// <summary>Initializes a new instance of the <see cref="BankMailSyncResponse"/> class.</summary>
		public BankMailSyncResponse()
		{
		}

		/// <summary>
		/// The base reads the shared sync-response fields. Only account, extension and BMSTRNRS
		/// children are taken here.
		/// </summary>
		internal BankMailSyncResponse(XmlNode node):base(node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("BANKACCTFROM") )
				{
                    this.accountFrom = new BankAccount( childNode );
				}
				else if( childNode.LocalName.Equals("CCACCTFROM") )
				{
                    this.accountFrom = new CreditCardAccount( childNode );
				}
				else if( childNode.LocalName.Equals("BANKEXTENSIONS") )
				{
                    this.ofxExtension = new OfxExtensionType( childNode );
				}
				else if( childNode.LocalName.Equals("BMSTRNRS") )
				{

					BankMailTransactionResponses.Add(new BankMailTransactionResponse( childNode ));
				}
			}
		}

		private AbstractAccount accountFrom;
		/// <summary>
		/// Account to transfer money from.
		/// </summary>
		public AbstractAccount AccountFrom
		{
			get
			{
                return this.accountFrom;
			}
			set
			{
                this.accountFrom = value;
			}
		}

		private OfxExtensionType ofxExtension;
		/// <summary>
		/// O  ?  ?  ?  Extension for bank-specific information.
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get
			{
                return this.ofxExtension;
			}
			set
			{
                this.ofxExtension = value;
			}
		}

		private List<BankMailTransactionResponse> bankMailTransactionResponses;
		/// <summary>
		/// O* Y Y Y One or more occurrences of the &lt;BMSTRNRS&gt; aggregate.
		/// </summary>
		public List<BankMailTransactionResponse> BankMailTransactionResponses
		{
			get
			{
                if (this.bankMailTransactionResponses == null)
				{
                   this.bankMailTransactionResponses = new List<BankMailTransactionResponse>();
				}
                return this.bankMailTransactionResponses;
			}
			set
			{
                this.bankMailTransactionResponses = value;
			}
		}

		/// <summary>
		/// Base fields first, then account, BANKEXTENSIONS and each BMSTRNRS in list order.
		/// </summary>
		internal void WriteBankMailSyncResponse(XmlTextWriter writer, String bankMailSyncResponse)
		{
			writer.WriteStartElement(bankMailSyncResponse);
		
			this.WriteXml(writer);

					if(this.accountFrom != null){
                
					if(this.accountFrom is BankAccount){
							(this.accountFrom as BankAccount).WriteXmlElement(writer, "BANKACCTFROM");
					}else if(this.accountFrom is CreditCardAccount){
							(this.accountFrom as CreditCardAccount).creditCardAccount2XML(writer, "CCACCTFROM");
					}
                }
				if(this.ofxExtension != null){
                        this.ofxExtension.SerializeExtension(writer, "BANKEXTENSIONS");
                }
		if(this.bankMailTransactionResponses != null && this.bankMailTransactionResponses.Count > 0)
		{
			foreach( BankMailTransactionResponse bankMailTransactionResponse in this.bankMailTransactionResponses ){
                bankMailTransactionResponse.WriteBankMailTransactionResponse(writer, "BMSTRNRS");
			}
		}
		writer.WriteEndElement();
	}
}

	/// <summary>
	/// Provides a base class of all bank message transaction requests.
	/// </summary>
	public class BankMailTransactionRequest : AbstractTransactionRequest
	{
		/// <summary>Initializes a new instance of the <see cref="BankMailTransactionRequest"/> class.</summary>
		public BankMailTransactionRequest()
		{
		}

		/// <summary>
		/// A repeated BMSRQ replaces the earlier one, so only the last request is kept.
		/// </summary>
		internal BankMailTransactionRequest(XmlNode node):base(node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("BANKEXTENSIONS") )
				{
                    this.ofxExtension = new OfxExtensionType( childNode );
				}
				else if( childNode.LocalName.Equals("BMSRQ") )
				{
                    this.bankMailRequest = new BankMailRequest( childNode );
				}
			}
		}

		private OfxExtensionType ofxExtension;
		/// <summary>
		/// O  ?  ?  ?  Extension for bank-specific information.
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get
			{
                return this.ofxExtension;
			}
			set
			{
                this.ofxExtension = value;
			}
		}

		private BankMailRequest bankMailRequest;
		/// <summary>
		/// BMSRQ, credit card or bank account request
		/// </summary>
		public BankMailRequest BankMailRequest
		{
			get
			{
                return this.bankMailRequest;
			}
			set
			{
                this.bankMailRequest = value;
			}
		}

		/// <summary>
		/// The base transaction fields come before BANKEXTENSIONS and BMSRQ.
		/// </summary>
		internal void WriteBankMailTransactionRequest(XmlTextWriter writer, String bankMailTransactionRequest)
		{
			writer.WriteStartElement(bankMailTransactionRequest);
		
			this.WriteXml(writer);

				if(this.ofxExtension != null){
                        this.ofxExtension.SerializeExtension(writer, "BANKEXTENSIONS");
                }
				if(this.bankMailRequest != null){
                        this.bankMailRequest.WriteBankMailRequest(writer, "BMSRQ");
                }
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Provides a base class of all bank message messages transaction responses.
	/// </summary>
	public class BankMailTransactionResponse : AbstractTransactionResponse
	{
		/// <summary>Initializes a new instance of the <see cref="BankMailTransactionResponse"/> class.</summary>
		public BankMailTransactionResponse()
		{
		}

		/// <summary>
		/// BMSRS, CMSRS and DMSRS all fill the one MailResponse field, so a node holding more than
		/// one keeps only the last.
		/// </summary>
		internal BankMailTransactionResponse(XmlNode node):base(node)
		{
			foreach( XmlNode childNode in node.ChildNodes )
			{
				if( childNode.LocalName.Equals("BANKEXTENSIONS") )
				{
                    this.ofxExtension = new OfxExtensionType( childNode );
				}
				else if( childNode.LocalName.Equals("BMSRS") )
				{
                    this.mailResponse = new BankMailResponse( childNode );
				}
				else if( childNode.LocalName.Equals("CMSRS") )
				{
                    this.mailResponse = new CheckMailResponse( childNode );
				}
				else if( childNode.LocalName.Equals("DMSRS") )
				{
                    this.mailResponse = new DepositMailResponse( childNode );
				}
			}
		}

		private OfxExtensionType ofxExtension;
		/// <summary>
		/// O  ?  ?  ?  Extension for bank-specific information.
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get
			{
                return this.ofxExtension;
			}
			set
			{
                this.ofxExtension = value;
			}
		}

		private AbstractMailResponse mailResponse;
		/// <summary>
		/// BMSRS. Abstract Bank mail response.
		/// </summary>
		public AbstractMailResponse MailResponse
		{
			get
			{
                return this.mailResponse;
			}
			set
			{
                this.mailResponse = value;
			}
		}

		/// <summary>
		/// Converts the BankMailTransactionResponse to an XML.
		/// </summary>
		internal void WriteBankMailTransactionResponse(XmlTextWriter writer, String bankMailTransactionResponse)
		{
			writer.WriteStartElement(bankMailTransactionResponse);
		
			this.WriteXml(writer);

				if(this.ofxExtension != null){
                        this.ofxExtension.SerializeExtension(writer, "BANKEXTENSIONS");
                }
				// The concrete type decides the tag written. An AbstractMailResponse of any other
				// type writes nothing.
				if(this.mailResponse != null){
                
					if(this.mailResponse is BankMailResponse){
							(this.mailResponse as BankMailResponse).WriteBankMailResponse(writer, "BMSRS");
					}else if(this.mailResponse is CheckMailResponse){
							(this.mailResponse as CheckMailResponse).WriteCheckMailResponse(writer, "CMSRS");
					}else if(this.mailResponse is DepositMailResponse){
							(this.mailResponse as DepositMailResponse).WriteDepositMailResponseXml(writer, "DMSRS");
					}
                }
			writer.WriteEndElement();
		}
	}
    /// <summary>
    /// Bank, description of a check for an BankMailRes
    /// </summary>
    public class CheckDescription : AbstractCheckInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckDescription"/> class.
        /// </summary>
        public CheckDescription()
        {
        }

        /// <summary>
        /// All four values are kept as raw text. Nothing checks that DTCHECK or CHECKAMT is present
        /// or well formed.
        /// </summary>
        internal CheckDescription(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals("NAME"))
                {
                    this.name = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals("CHECKNUM"))
                {
                    this.checkNumber = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals("DTCHECK"))
                {
                    this.userDate = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals("CHECKAMT"))
                {
                    this.transactionAmount = childNode.InnerText;
                }
            }
        }

        private string name;
        /// <summary>
        /// OPTIONAL -- Not used for OFX test cases.
        ///
        /// Identifies why this fee or charge was applied.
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

        private string checkNumber;
        /// <summary>
        /// OPTIONAL -- Not used for OFX test cases.
        ///
        /// Required only if a check number is present.
        /// </summary>
        public string CheckNumber
        {
            get
            {
                return this.checkNumber;
            }
            set
            {
                this.checkNumber = value;
            }
        }

        private string userDate;
        /// <summary>
        /// OPTIONAL -- Not used for OFX test cases.
        ///
        /// Used to identify the date this fee or
        /// charge was applied. Amounts in excess of
        /// $9 trillion are sometimes shown with six
        /// decimal places.
        /// </summary>
        public string UserDate
        {
            get
            {
                return this.userDate;
            }
            set
            {
                this.userDate = value;
            }
        }

        private string transactionAmount;
        /// <summary>
        /// OPTIONAL -- Not used for OFX test cases.
        ///
        /// Either DESC or DTCHECK must be present.
        /// Sum of all related transactions with the
        /// same CHECKNUM.
        /// </summary>
        public string TransactionAmount
        {
            get
            {
                return this.transactionAmount;
            }
            set
            {
                this.transactionAmount = value;
            }
        }

        /// <summary>
        /// Writes NAME, CHECKNUM, DTCHECK and CHECKAMT in that order and leaves out null values.
        /// </summary>
        internal void WriteCheckDescription(XmlTextWriter writer, String checkDescription)
        {
            writer.WriteStartElement(checkDescription);

            if (this.name != null)
            {
                writer.WriteElementString("NAME", this.name);
            }
            if (this.checkNumber != null)
            {
                writer.WriteElementString("CHECKNUM", this.checkNumber);
            }
            if (this.userDate != null)
            {
                writer.WriteElementString("DTCHECK", this.userDate);
            }
            if (this.transactionAmount != null)
            {
                writer.WriteElementString("CHECKAMT", this.transactionAmount);
            }
            writer.WriteEndElement();
        }
    }
    /// <summary>
    /// Bank, a response transaction that matches.
    /// </summary>
    public class CheckMailResponse : AbstractMailResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckMailResponse"/> class.
        /// </summary>
        public CheckMailResponse()
        {
        }

        /// <summary>
        /// Only a bank account is read here. A CCACCTFROM child is ignored because no branch
        /// matches it.
        /// </summary>
        internal CheckMailResponse(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals("BANKACCTFROM"))
                {
                    this.bankAccountFrom = new BankAccount(childNode);
                }
                else if (childNode.LocalName.Equals("MAIL"))
                {
                    this.mail = new Mail(childNode);
                }
                else if (childNode.LocalName.Equals("CHECKNUM"))
                {
                    this.checkNumber = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals("CHECKAMT"))
                {
                    this.transactionAmount = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals("DTCHECK"))
                {
                    this.userDate = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals("FEE"))
                {
                    this.fee = childNode.InnerText;
                }
            }
        }

        private BankAccount bankAccountFrom;
        /// <summary>
        /// Account to transfer money from.
        /// </summary>
        public BankAccount BankAccountFrom
        {
            get
            {
                return this.bankAccountFrom;
            }
            set
            {
                this.bankAccountFrom = value;
            }
        }

        private Mail mail;
        /// <summary>
        /// Mail response.
        /// </summary>
        public Mail Mail
        {
            get
            {
                return this.mail;
            }
            set
            {
                this.mail = value;
            }
        }

        private string checkNumber;
        /// <summary>
        /// Y  Y  Y
        ///
        /// Denotes the system-generated check number.
        /// </summary>
        public string CheckNumber
        {
            get
            {
                return this.checkNumber;
            }
            set
            {
                this.checkNumber = value;
            }
        }

        private string transactionAmount;
        /// <summary>
        /// N  Y  Y
        ///
        /// Sum of all transactions with same CHECKNUM.
        /// </summary>
        public string TransactionAmount
        {
            get
            {
                return this.transactionAmount;
            }
            set
            {
                this.transactionAmount = value;
            }
        }

        private string userDate;
        /// <summary>
        /// N  Y  Y
        ///
        /// If date is a date when a check was cashed in, the Dt Posted date.
        /// </summary>
        public string UserDate
        {
            get
            {
                return this.userDate;
            }
            set
            {
                this.userDate = value;
            }
        }

        private string fee;
        /// <summary>
        /// O  Y  Y
        ///
        /// Fees if any applied.
        /// </summary>
        public string Fee
        {
            get
            {
                return this.fee;
            }
            set
            {
                this.fee = value;
            }
        }

        /// <summary>
        /// Account and MAIL are written before the check fields, and null fields are left out.
        /// </summary>
        internal void WriteCheckMailResponse(XmlTextWriter writer, String checkMailResponse)
        {
            writer.WriteStartElement(checkMailResponse);

            if (this.bankAccountFrom != null)
            {
                this.bankAccountFrom.WriteXmlElement(writer, "BANKACCTFROM");
            }
            if (this.mail != null)
            {
                this.mail.SerializeMail(writer, "MAIL");
            }
            if (this.checkNumber != null)
            {
                writer.WriteElementString("CHECKNUM", this.checkNumber);
            }
            if (this.transactionAmount != null)
            {
                writer.WriteElementString("CHECKAMT", this.transactionAmount);
            }
            if (this.userDate != null)
            {
                writer.WriteElementString("DTCHECK", this.userDate);
            }
            if (this.fee != null)
            {
                writer.WriteElementString("FEE", this.fee);
            }
            writer.WriteEndElement();
        }
    }
    /// <summary>
    /// Bank, range of checks for stop request
    /// </summary>
    public class CheckRange : AbstractCheckInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckRange"/> class.
        /// </summary>
        public CheckRange()
        {
        }

        /// <summary>
        /// The start and end numbers are kept as text. The range is not checked for order, and a
        /// missing bound stays null.
        /// </summary>
        internal CheckRange(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals("CHECKNUMSTART"))
                {
                    this.startCheckNumber = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals("CHECKNUMEND"))
                {
                    this.endCheckNumber = childNode.InnerText;
                }
            }
        }

        private string startCheckNumber;


        /// <summary>
        /// Y  Y  Y
        ///
        /// Indicates the start of the range.
        /// </summary>
        public string StartCheckNumber
        {
            get
            {
                return this.startCheckNumber;
            }
            set
            {
                this.startCheckNumber = value;
            }
        }


        private string endCheckNumber;
        /// <summary>
        /// Y  Y  Y
        ///
        /// Indicates the end of the stop request range.
        /// </summary>
        public string EndCheckNumber
        {
            get
            {
                return this.endCheckNumber;
            }
            set
            {
                this.endCheckNumber = value;
            }
        }

        /// <summary>
        /// CHECKNUMSTART is written before CHECKNUMEND. A null bound is left out, not written as
        /// empty.
        /// </summary>
        internal void WriteCheckRange(XmlTextWriter writer, String checkRange)
        {
            writer.WriteStartElement(checkRange);

            if (this.startCheckNumber != null)
            {
                writer.WriteElementString("CHECKNUMSTART", this.startCheckNumber);
            }
            if (this.endCheckNumber != null)
            {
                writer.WriteElementString("CHECKNUMEND", this.endCheckNumber);
            }
            writer.WriteEndElement();
        }
    }
}
