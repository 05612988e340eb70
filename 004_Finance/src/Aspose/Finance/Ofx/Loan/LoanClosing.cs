/*
 * Holds one loan closing record and moves it between an XML node and objects. The record covers
 * dates, balances, interest, rate, a payoff estimate, payments, a balance list, escrow, an
 * auto-pay flag, the last payment, marketing text, image data and two currencies. The internal
 * constructor scans the node's children once in any order. It keeps plain values as raw text and
 * passes nested elements to their own node constructors. WriteLoanClosing writes every set part
 * back in one fixed order through each nested type's write method. Balances are the one part held
 * under an extra container element, and the auto-pay bool carries a separate presence flag.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Loan
{
	public class LoanClosing
	{
		private String _fiTID;

		private String _openDate;

		private String _closeDate;

		private String _nextDate;

		private String _balanceOpen;

		private PrincipalBalanceType _principalBalance;

		private LoanInterestType _loanInterest;

		private LoanRateType _loanRate;

		private EstimatedPayoff _estimatedPayoff;

		private String _balloonAmt;

		private LoanPaymentAmount _loanPayment;

		private String _loanRemainingPayments;

		/// <summary>
		/// Backed by the lazy BalanceList property; the writer reads this field directly, so
		/// writing never creates an empty list.
		/// </summary>
		private List<Balance> _balances;

		private String _taxYearToDate;

		private EscrowBalance _escrowBalance;

		private String _postStartDt;

		private String _postEndDt;

		/// <summary>
		/// Tracks whether auto-pay was read or assigned, because _autoPay alone cannot tell false
		/// from absent. The writer emits the auto-pay element only when this flag is true.
		/// </summary>
		private bool _hasAutoPay;

		private bool _autoPay;

		private LastPmtInfoType _lastPmtInfo;

		private String _marketingInformation;

		private ImageData _imageData;

		/// <summary>
		/// Both currency fields use the Currency type but different element names, which keeps them
		/// apart in the constructor and the writer.
		/// </summary>
		private Currency _currency;

		private Currency _originCurrency;

		/// <summary>
		/// Leaves every part unset and the auto-pay flag false, so a new object writes only an
		/// empty element apart from what callers assign.
		/// </summary>
		public LoanClosing()
		{
		}

		internal LoanClosing(System.Xml.XmlNode messageRootNode)
		{
			
			// Children with unmatched names are skipped. For single-valued parts, a repeated name
			// replaces the earlier value; only balances accumulate.
			foreach (XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578937)))
				{
					// Identifiers, dates and amounts are kept as raw element text without parsing,
					// so they round-trip unchanged.
					this._fiTID = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578917)))
				{
					this._openDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578832)))
				{
					this._closeDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578846)))
				{
					this._nextDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578829)))
				{
					this._balanceOpen = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564865)))
				{
					this._principalBalance = new PrincipalBalanceType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564707)))
				{
					this._loanInterest = new LoanInterestType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901586551)))
				{
					// The rate is read and written under its own key here, which is not the key
					// AmortizationTransaction uses for its rate.
					this._loanRate = new LoanRateType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564625)))
				{
					this._estimatedPayoff = new EstimatedPayoff(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564609)))
				{
					this._balloonAmt = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564656)))
				{
					this._loanPayment = new LoanPaymentAmount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564670)))
				{
					this._loanRemainingPayments = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901590161)))
				{
					// Balances sit inside a container element. Only the container's children with
					// the balance name are kept, and several containers all add to the same list.
					foreach (XmlNode balanceNode in childNode.ChildNodes)
					{
						if (balanceNode.LocalName.Equals(StringTable2.fmp(1901590175)))
						{
							this.BalanceList.Add(new Balance(balanceNode));
						}
					}
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564560)))
				{
					this._taxYearToDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564575)))
				{
					this._escrowBalance = new EscrowBalance(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578738)))
				{
					this._postStartDt = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578724)))
				{
					this._postEndDt = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901586373)))
				{
					// Setting the flag together with the value is what lets an explicit false
					// survive a read-and-write round trip.
					this._autoPay = InvariantFormatter.ParseBoolean(childNode.InnerText);
					this._hasAutoPay = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901586419)))
				{
					this._lastPmtInfo = new LastPmtInfoType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578635)))
				{
					this._marketingInformation = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578680)))
				{
					this._imageData = new ImageData(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579243)))
				{
					this._currency = new Currency(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578664)))
				{
					this._originCurrency = new Currency(childNode);
				}
			}
		}

		public String FITransactionId
		{
			get
			{
				return this._fiTID; 
			}

			set
			{
				 this._fiTID = value; 
			}
		}
		
		public String OpenDate
		{
			get
			{
				return this._openDate; 
			}

			set
			{
				 this._openDate = value; 
			}
		}
		
		public String CloseDate
		{
			get
			{
				return this._closeDate; 
			}

			set
			{
				 this._closeDate = value; 
			}
		}
		
		public String NextDate
		{
			get
			{
				return this._nextDate; 
			}

			set
			{
				 this._nextDate = value; 
			}
		}
		
		public String BalanceOpen
		{
			get
			{
				return this._balanceOpen; 
			}

			set
			{
				 this._balanceOpen = value; 
			}
		}
		
		public PrincipalBalanceType PrincipalBalance
		{
			get
			{
				return this._principalBalance; 
			}

			set
			{
				 this._principalBalance = value; 
			}
		}
		
		public LoanInterestType LoanInterest
		{
			get
			{
				return this._loanInterest; 
			}

			set
			{
				 this._loanInterest = value; 
			}
		}
		
		public LoanRateType LoanRate
		{
			get
			{
				return this._loanRate; 
			}

			set
			{
				 this._loanRate = value; 
			}
		}
		
		public EstimatedPayoff EstimatedPayoff
		{
			get
			{
				return this._estimatedPayoff; 
			}

			set
			{
				 this._estimatedPayoff = value; 
			}
		}
		
		public String BalloonAmount
		{
			get
			{
				return this._balloonAmt; 
			}

			set
			{
				 this._balloonAmt = value; 
			}
		}
		
		public LoanPaymentAmount LoanPayment
		{
			get
			{
				return this._loanPayment; 
			}

			set
			{
				 this._loanPayment = value; 
			}
		}
		
		public String LoanRemainingPayments
		{
			get
			{
				return this._loanRemainingPayments; 
			}

			set
			{
				 this._loanRemainingPayments = value; 
			}
		}
		
		/// <summary>
		/// Never returns null: a missing list is created empty on first read, and assigning null
		/// only resets it until the next read.
		/// </summary>
		public List<Balance> BalanceList
		{
			get
			{
				if (this._balances == null)
				{
					this._balances = new List<Balance>();
				}

				return this._balances; 
			}

			set
			{
				 this._balances = value; 
			}
		}
		
		public String TaxYearToDate
		{
			get
			{
				return this._taxYearToDate; 
			}

			set
			{
				 this._taxYearToDate = value; 
			}
		}
		
		public EscrowBalance EscrowBalance
		{
			get
			{
				return this._escrowBalance; 
			}

			set
			{
				 this._escrowBalance = value; 
			}
		}
		
		public String PostStartDate
		{
			get
			{
				return this._postStartDt; 
			}

			set
			{
				 this._postStartDt = value; 
			}
		}
		
		public String PostEndDate
		{
			get
			{
				return this._postEndDt; 
			}

			set
			{
				 this._postEndDt = value; 
			}
		}
		
		public bool AutoPay
		{
			get
			{
				return this._autoPay; 
			}

			// Any assignment, even false, marks auto-pay as present. Nothing in this class clears
			// the flag again, so once it is set the element is always written.
			set
			{
				 this._autoPay = value; this._hasAutoPay = true;
			}
		}
		
		public LastPmtInfoType LastPmtInfo
		{
			get
			{
				return this._lastPmtInfo; 
			}

			set
			{
				 this._lastPmtInfo = value; 
			}
		}
		
		public String MarketingInformation
		{
			get
			{
				return this._marketingInformation; 
			}

			set
			{
				 this._marketingInformation = value; 
			}
		}
		
		public ImageData ImageData
		{
			get
			{
				return this._imageData; 
			}

			set
			{
				 this._imageData = value; 
			}
		}
		
		public Currency Currency
		{
			get
			{
				return this._currency; 
			}

			set
			{
				 this._currency = value; 
			}
		}
		
		public Currency OriginCurrency
		{
			get
			{
				return this._originCurrency; 
			}

			set
			{
				 this._originCurrency = value; 
			}
		}

        /// <summary>
        /// The output order is fixed regardless of input order. Text fields are skipped only when
        /// null, so empty strings still produce empty elements.
        /// </summary>
        internal void WriteLoanClosing(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			
			if (this._fiTID != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578937), this._fiTID);
			}
			
			if (this._openDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578917), this._openDate);
			}
			
			if (this._closeDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578832), this._closeDate);
			}
			
			if (this._nextDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578846), this._nextDate);
			}
			
			if (this._balanceOpen != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578829), this._balanceOpen);
			}
			
			// Nested objects write themselves under the same name the constructor matched them by,
			// so reading and writing stay symmetric.
			if (this._principalBalance != null)
			{
				this._principalBalance.WriteBalance(writer, StringTable2.fmp(1901564865));
			}
			
			if (this._loanInterest != null)
			{
				this._loanInterest.SerializeInterest(writer, StringTable2.fmp(1901564707));
			}
			
			if (this._loanRate != null)
			{
				this._loanRate.SerializeRate(writer, StringTable2.fmp(1901586551));
			}
			
			if (this._estimatedPayoff != null)
			{
				this._estimatedPayoff.WriteEstimatedPayoff(writer, StringTable2.fmp(1901564625));
			}
			
			if (this._balloonAmt != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564609), this._balloonAmt);
			}
			
			if (this._loanPayment != null)
			{
				this._loanPayment.SerializePayment(writer, StringTable2.fmp(1901564656));
			}
			
			if (this._loanRemainingPayments != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564670), this._loanRemainingPayments);
			}
			
			// The container is written only for a non-empty list. A parsed empty container, or one
			// whose children all had other names, does not reappear on output.
			if (this._balances != null && this._balances.Count > 0)
			{
				writer.WriteStartElement(StringTable2.fmp(1901590161));
				foreach (Balance balance in this._balances)
				{
					// Each balance gets the same element name the constructor filtered on inside
					// the container.
					balance.WriteBalance(writer, StringTable2.fmp(1901590175));
				}

				writer.WriteEndElement();
			}
			
			if (this._taxYearToDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564560), this._taxYearToDate);
			}
			
			if (this._escrowBalance != null)
			{
				this._escrowBalance.WriteEscrowBalance(writer, StringTable2.fmp(1901564575));
			}
			
			if (this._postStartDt != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578738), this._postStartDt);
			}
			
			if (this._postEndDt != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578724), this._postEndDt);
			}
			
			// Example: a node whose auto-pay text parses to false leaves _autoPay false and the
			// flag true, so the element is written back. A node without it leaves the flag false,
			// and the element is omitted.
			if (this._hasAutoPay)
			{
				writer.WriteElementString(StringTable2.fmp(1901586373), InvariantFormatter.ToInvariantString(this._autoPay));
			}
			
			if (this._lastPmtInfo != null)
			{
				this._lastPmtInfo.WriteXml(writer, StringTable2.fmp(1901586419));
			}
			
			if (this._marketingInformation != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578635), this._marketingInformation);
			}
			
			if (this._imageData != null)
			{
				this._imageData.WriteElement(writer, StringTable2.fmp(1901578680));
			}
			
			// Currency and then origin currency close the element, each through the shared
			// Currency writer under its own name.
			if (this._currency != null)
			{
				this._currency.WriteCurrencyXml(writer, StringTable2.fmp(1901579243));
			}
			
			if (this._originCurrency != null)
			{
				this._originCurrency.WriteCurrencyXml(writer, StringTable2.fmp(1901578664));
			}
			
			writer.WriteEndElement();
		}
	}
}
