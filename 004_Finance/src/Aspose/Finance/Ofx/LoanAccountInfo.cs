using System;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	/// <summary>
    /// This class represents information about a loan account.
    /// </summary>

	public class LoanAccountInfo : AbstractAccountInfo
	{
					
		private LoanAccount _LoanAccountFrom;

		private LoanTypeEnum _LoanType;

		/// <summary>
		/// The loan type and account classification each carry a flag so that they are written only
		/// when given; the other enums have no flag.
		/// </summary>
		private bool _LoanTypeSpecified = false;

		private string _LoanInitialNumberPayments;

		private string _LoanInitialBalance;

		private LoanFrequencyEnum _LoanFrequency;

		private string _LoanStartDate;

		private string _LoanMaturityDate;

		private PrincipalBalanceType	_PrincipalBalance;

		private string _BalloonAmount;

		private LoanInterestType _LoanInterest;

		private LoanRateType _LoanInterestRate;

		private LoanPaymentAmount _LoanPayment;

		private string	_LoanRemainingPayments;
	
		private bool _SupportTransactionDetailDownload;

		private bool _TransferSource;
		
		private bool _TransferDestination;
	
		private AccountClassificationEnum _AccountClassification;

		private bool _AccountClassificationSpecified = false;

		private ServiceStatusEnum _ServiceStatus;


		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanAccountInfo() 
		{}

		
		/// <summary>
		/// Reads only direct children by name; enum fields throw on unknown text, and a repeated
		/// element overrides the earlier one.
		/// </summary>
		internal LoanAccountInfo(XmlNode aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					_LoanAccountFrom = new LoanAccount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564227)))
				{
					_LoanType = (LoanTypeEnum)System.Enum.Parse(typeof(LoanTypeEnum), node.InnerText);
					_LoanTypeSpecified = true;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564272)))
				{
					_LoanInitialNumberPayments = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564975)))
				{
					_LoanInitialBalance = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564262)))
				{
					_LoanFrequency = (LoanFrequencyEnum)System.Enum.Parse(typeof(LoanFrequencyEnum), node.InnerText);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564183)))
				{
					_LoanStartDate = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564169)))
				{
					_LoanMaturityDate = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564865)))
				{
					_PrincipalBalance = new PrincipalBalanceType(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564609)))
				{
					_BalloonAmount = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564707)))
				{
					_LoanInterest = new LoanInterestType(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564926)))
				{
					_LoanInterestRate = new LoanRateType(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564656)))
				{
					_LoanPayment = new LoanPaymentAmount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564670)))
				{
					_LoanRemainingPayments = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901589890)))
				{					
					// The three boolean flags keep false when their element is absent, and they
					// are still always written out later.
					_SupportTransactionDetailDownload = InvariantFormatter.ParseBoolean(node.InnerText);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901589936)))
				{					
					_TransferSource = InvariantFormatter.ParseBoolean(node.InnerText);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901589950)))
				{					
					_TransferDestination = InvariantFormatter.ParseBoolean(node.InnerText);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901589783)))
				{
					_AccountClassification = (AccountClassificationEnum)System.Enum.Parse(typeof(AccountClassificationEnum), node.InnerText);
					_AccountClassificationSpecified = true;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901589797)))
				{
					_ServiceStatus = (ServiceStatusEnum)System.Enum.Parse(typeof(ServiceStatusEnum), node.InnerText);
				}
			}
		}
		

		/// <summary>
        /// Gets and sets your loan account.
        /// </summary>
		public LoanAccount LoanAccountFrom
		{
			get { return _LoanAccountFrom; }
			set { _LoanAccountFrom = value; }
		}

		/// <summary>
        /// Gets and sets the types of your loan account.
        /// </summary>
		public LoanTypeEnum LoanType
		{
			get { return _LoanType; }
			set 
			{
				_LoanType = value;
				_LoanTypeSpecified = true;
			}
		}

		/// <summary>
        /// Gets and sets the initial number of payments of the loan account.
        /// </summary>
		public string LoanInitialNumberPayments
		{
			get { return _LoanInitialNumberPayments; }
			set { _LoanInitialNumberPayments = value; }
		}

		/// <summary>
        /// Gets and sets the originating loan amount of the loan account.
        /// </summary>
		public string LoanInitialBalance
		{
			get { return _LoanInitialBalance; }
			set { _LoanInitialBalance = value; }
		}

		/// <summary>
        /// Gets and sets the frequency of your loan payments.
        /// </summary>
		public LoanFrequencyEnum LoanFrequency
		{
			get { return _LoanFrequency; }
			set { _LoanFrequency = value; }
		}

		/// <summary>
        /// Gets and sets the start date for payments.
        /// </summary>
		public string LoanStartDate
		{
			get { return _LoanStartDate; }
			set { _LoanStartDate = value; }
		}

		/// <summary>
        /// Gets and sets the maturity date for payments.
        /// </summary>
		public string LoanMaturityDate
		{
			get { return _LoanMaturityDate; }
			set { _LoanMaturityDate = value; }
		}

		/// <summary>
        /// Gets and sets the remaining principal balance in your account. 
        /// </summary>
		public PrincipalBalanceType PrincipalBalance
		{
			get { return _PrincipalBalance; }
			set { _PrincipalBalance = value; }
		}

		/// <summary>
        /// Gets and sets a balloon payment amount which is the entire remaining balance on your 
        /// loan account plus interest at the time your last payment arrives.
        /// </summary>
		public string BalloonAmount
		{
			get { return _BalloonAmount; }
			set { _BalloonAmount = value; }
		}

		/// <summary>
        /// Gets and sets the details for loan interest.
        /// </summary>
		public LoanInterestType LoanInterest
		{
			get { return _LoanInterest; }
			set { _LoanInterest = value; }
		}

		/// <summary>
        /// Gets and sets the details for loan interest rate.
        /// </summary>
		public LoanRateType LoanInterestRate
		{
			get { return _LoanInterestRate; }
			set { _LoanInterestRate = value; }
		}

		/// <summary>
        /// Gets and sets the details for loan payment amount.
        /// This is required for variable rate loan accounts, and optionally for fixed rate loan accounts.
        /// </summary>
		public LoanPaymentAmount LoanPayment
		{
			get { return _LoanPayment; }
			set { _LoanPayment = value; }
		}

		/// <summary>
        /// Gets and sets the number of payments remaining in the loan.
        /// </summary>
		public string LoanRemainingPayments
		{
			get { return _LoanRemainingPayments; }
			set { _LoanRemainingPayments = value; }
		}

		/// <summary>
        /// Gets and sets whether this account supports transaction detail download.
        /// </summary>
		public bool SupportTransactionDetailDownload
		{
			get { return _SupportTransactionDetailDownload; }
			set { _SupportTransactionDetailDownload = value; }
		}

		/// <summary>
        /// Gets and sets whether to specify this account as a source of transfers for UI automation purposes.
        /// </summary>
		public bool TransferSource
		{
			get { return _TransferSource; }
			set { _TransferSource = value; }
		}

		/// <summary>
        /// Gets and sets whether to specify this account as a destination of transfers.
        /// </summary>
		public bool TransferDestination
		{
			get { return _TransferDestination; }
			set { _TransferDestination = value; }
		}

		/// <summary>
        /// Gets and sets whether account information has been classified for consumer use.
        /// </summary>
		public AccountClassificationEnum AccountClassification
		{
			get { return _AccountClassification; }
			set 
			{
				_AccountClassification = value;
				_AccountClassificationSpecified = true;
			}
		}

		/// <summary>
        /// Gets and sets status of this service.
        /// </summary>
		public ServiceStatusEnum ServiceStatus
		{
			get { return _ServiceStatus; }
			set { _ServiceStatus = value; }
		}


		/// <summary>
		/// The element order is fixed; a missing flagged enum or null value is skipped, but
		/// frequency, the three booleans and the service status are always written.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
		 	if(_LoanAccountFrom!=null)
			{
				_LoanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			if(_LoanTypeSpecified)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564227), System.Enum.GetName(typeof(LoanTypeEnum), _LoanType));
			}
			if(_LoanInitialNumberPayments!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564272), _LoanInitialNumberPayments);
			}
			if(_LoanInitialBalance!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564975), _LoanInitialBalance);
			}
			// Frequency has no specified flag, so the enum default is written when it was never
			// set or read.
			writer.WriteElementString(StringTable2.fmp(1901564262), System.Enum.GetName(typeof(LoanFrequencyEnum), _LoanFrequency));
			if(_LoanStartDate!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564183), _LoanStartDate);
			}
			if(_LoanMaturityDate!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564169), _LoanMaturityDate);
			}
			if(_PrincipalBalance!=null)
			{				
				_PrincipalBalance.WriteBalance(writer, StringTable2.fmp(1901564865));
			}
			if(_BalloonAmount!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564609), _BalloonAmount);
			}
			if(_LoanInterest!=null)
			{				
				_LoanInterest.SerializeInterest(writer, StringTable2.fmp(1901564707));
			}
			if(_LoanInterestRate!=null)
			{				
				_LoanInterestRate.SerializeRate(writer, StringTable2.fmp(1901564926));
			}
			if(_LoanPayment!=null)
			{				
				_LoanPayment.SerializePayment(writer, StringTable2.fmp(1901564656));
			}
			if(_LoanRemainingPayments!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564670), _LoanRemainingPayments);
			}																				
			// The three booleans have no specified flag, so unset values are written as false.
			writer.WriteElementString(StringTable2.fmp(1901589890), InvariantFormatter.ToInvariantString(_SupportTransactionDetailDownload));
			writer.WriteElementString(StringTable2.fmp(1901589936), InvariantFormatter.ToInvariantString(_TransferSource));
			writer.WriteElementString(StringTable2.fmp(1901589950), InvariantFormatter.ToInvariantString(_TransferDestination));
			if(_AccountClassificationSpecified)
			{				
				writer.WriteElementString(StringTable2.fmp(1901589783), System.Enum.GetName(typeof(AccountClassificationEnum), _AccountClassification));
			}
			// The service status is always written, using the enum default when it was never set.
			writer.WriteElementString(StringTable2.fmp(1901589797), System.Enum.GetName(typeof(ServiceStatusEnum), _ServiceStatus));
			writer.WriteEndElement();
		} 		
	}	
}
