/*
 * Moves one scheduled loan payment, made of a payment number, an initial balance, a principal
 * balance, a transaction amount, a rate and an amortization kind, between an XML node and objects.
 * The internal constructor reads the children in any order. It keeps the two plain values as raw
 * text and passes the nested ones to PrincipalBalanceType, LoanTransactionAmount and LoanRateType.
 * WriteAmortizationTransaction writes everything back in a fixed order through each nested type's
 * own write method. AmortizationTransactionList builds and writes one of these for each matching
 * child.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class AmortizationTransaction
	{
		private String _paymentNumber;

		private String _loanInitBalance;

		private PrincipalBalanceType _principalBalance;

		private LoanTransactionAmount _loanTransactionAmount;

		private LoanRateType _loanRate;

		/// <summary>
		/// Has no initializer, so an object that never read or set it holds the enum's zero value,
		/// and that value is what gets written.
		/// </summary>
		private AmortizationType _amortizationType;

		public AmortizationTransaction()
		{
		}

		internal AmortizationTransaction(System.Xml.XmlNode messageRootNode)
		{
			// Children with other names are skipped; when a name repeats, the later element
			// replaces the earlier one.
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901564991)))
				{
					this._paymentNumber = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564975)))
				{
					// The payment number and initial balance stay as raw element text and are
					// never parsed as numbers, so they round-trip unchanged.
					this._loanInitBalance = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564865)))
				{
					this._principalBalance = new PrincipalBalanceType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564879)))
				{
					this._loanTransactionAmount = new LoanTransactionAmount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564926)))
				{
					this._loanRate = new LoanRateType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564910)))
				{
					// Enum.Parse throws ArgumentException if the text names no AmortizationType
					// member. That aborts construction of this transaction and of any list being
					// built from the same node tree.
					this._amortizationType = (AmortizationType)AmortizationType.Parse(typeof (AmortizationType), childNode.InnerText);
				}
			}
		}

		public String PaymentNumber
		{
			get
			{
				return this._paymentNumber; 
			}

			set
			{
				 this._paymentNumber = value; 
			}
		}
		
		public String LoanInitBalance
		{
			get
			{
				return this._loanInitBalance; 
			}

			set
			{
				 this._loanInitBalance = value; 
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
		
		public LoanTransactionAmount LoanTransactionAmount
		{
			get
			{
				return this._loanTransactionAmount; 
			}

			set
			{
				 this._loanTransactionAmount = value; 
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
		
		public AmortizationType AmortizationType
		{
			get
			{
				return this._amortizationType; 
			}

			set
			{
				 this._amortizationType = value; 
			}
		}

        internal void WriteAmortizationTransaction(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			
			if (this._paymentNumber != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564991), this._paymentNumber);
			}
			
			if (this._loanInitBalance != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564975), this._loanInitBalance);
			}
			
			if (this._principalBalance != null)
			{
				this._principalBalance.WriteBalance(writer, StringTable2.fmp(1901564865));
			}
			
			if (this._loanTransactionAmount != null)
			{
				this._loanTransactionAmount.SerializeTransaction(writer, StringTable2.fmp(1901564879));
			}
			
			if (this._loanRate != null)
			{
				this._loanRate.SerializeRate(writer, StringTable2.fmp(1901564926));
			}
			
			// The only part written without a null check, so it is always present and always last
			// in the element.
			writer.WriteElementString(StringTable2.fmp(1901564910), AmortizationType.GetName(typeof(AmortizationType), this._amortizationType));
			
			writer.WriteEndElement();
		}
	}
}
