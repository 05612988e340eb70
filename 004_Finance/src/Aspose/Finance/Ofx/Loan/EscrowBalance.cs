/*
 * Holds an escrow balance breakdown as seven text fields: a total, the tax, insurance, PMI, fees
 * and other balances, and an as-of date. These fields move between an XML node and objects. The
 * internal constructor copies each matching child's inner text, and WriteEscrowBalance writes the
 * set fields back under a caller-chosen element name. LoanClosing reads and writes its escrow part
 * through these two members.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class EscrowBalance
	{
		/// <summary>
		/// Amounts and the date stay as raw element text. Nothing here checks that they are numbers
		/// or dates, so they round-trip unchanged.
		/// </summary>
		private String _balanceAmount;

		private String _escrowTaxBalance;

		private String _escrowInsuranceBalance;

		private String _escrowPmiBalance;

		private String _escrowFeesBalance;

		private String _escrowOtherBalance;

		private String _dateAsOf;

		public EscrowBalance()
		{
		}

		/// <summary>
		/// Reads the children in any order; unknown names are skipped and a repeated name keeps the
		/// last value.
		/// </summary>
		internal EscrowBalance(System.Xml.XmlNode messageRootNode)
		{
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579223)))
				{
					this._balanceAmount = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564755)))
				{
					this._escrowTaxBalance = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564741)))
				{
					this._escrowInsuranceBalance = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564791)))
				{
					this._escrowPmiBalance = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564777)))
				{
					this._escrowFeesBalance = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564698)))
				{
					this._escrowOtherBalance = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579202)))
				{
					// Uses the same as-of date key as EstimatedPayoff, so both types write that
					// date under one element name.
					this._dateAsOf = childNode.InnerText;
				}
			}
		}

		public String BalanceAmount
		{
			get
			{
				return this._balanceAmount; 
			}

			set
			{
				 this._balanceAmount = value; 
			}
		}
		
		public String EscrowTaxBalance
		{
			get
			{
				return this._escrowTaxBalance; 
			}

			set
			{
				 this._escrowTaxBalance = value; 
			}
		}
		
		public String EscrowInsuranceBalance
		{
			get
			{
				return this._escrowInsuranceBalance; 
			}

			set
			{
				 this._escrowInsuranceBalance = value; 
			}
		}
		
		public String EscrowPMIBalance
		{
			get
			{
				return this._escrowPmiBalance; 
			}

			set
			{
				 this._escrowPmiBalance = value; 
			}
		}
		
		public String EscrowFeesBalance
		{
			get
			{
				return this._escrowFeesBalance; 
			}

			set
			{
				 this._escrowFeesBalance = value; 
			}
		}
		
		public String EscrowOtherBalance
		{
			get
			{
				return this._escrowOtherBalance; 
			}

			set
			{
				 this._escrowOtherBalance = value; 
			}
		}
		
		public String DateAsOf
		{
			get
			{
				return this._dateAsOf; 
			}

			set
			{
				 this._dateAsOf = value; 
			}
		}

        /// <summary>
        /// The output order is fixed regardless of input order: total, tax, insurance, PMI, fees,
        /// other, then date. Only null fields are skipped, so an empty string still produces an
        /// empty element. With every field null, an empty wrapper element is written.
        /// </summary>
        internal void WriteEscrowBalance(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			
			if (this._balanceAmount != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579223), this._balanceAmount);
			}
			
			if (this._escrowTaxBalance != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564755), this._escrowTaxBalance);
			}
			
			if (this._escrowInsuranceBalance != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564741), this._escrowInsuranceBalance);
			}
			
			if (this._escrowPmiBalance != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564791), this._escrowPmiBalance);
			}
			
			if (this._escrowFeesBalance != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564777), this._escrowFeesBalance);
			}
			
			if (this._escrowOtherBalance != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564698), this._escrowOtherBalance);
			}
			
			if (this._dateAsOf != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579202), this._dateAsOf);
			}
			
			writer.WriteEndElement();
		}
	}
}
