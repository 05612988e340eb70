using System;
using System.Xml;
namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Represents Escrow Amount details of OFX.
	///</summary>
	public class EscrowAmount
	{
		///<summary>
		///EscrowAmount Class Default Constructor
		///</summary>
		public EscrowAmount()
		{
		}
		/// <summary>
		/// Parameterized Constructor of EscrowAmount Class. 
		/// Represents XML node in the EscrowAmount Class. Initializes all the required variable of EscrowAmount Class.  
        /// </summary>
		///<param name="n">XML node</param> 
		internal EscrowAmount(XmlNode n)
		{
			// Every amount is kept as the raw inner text, with no number parsing, so malformed
			// values pass through unchanged. If an element is repeated, the last one wins.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901585744)))
					this.escrowTotal = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585731)))
					this.escrowTax = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585776)))
					this.escrowInsurance = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585761)))
					this.escrowPmi = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585774)))
					this.escrowFees = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585694)))
					this.escrowOther = child.InnerText;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the Escrow Total details.
		/// </summary>
		/// <value>Escrow Total details.</value>
		public string EscrowTotal
		{
			get
			{
				return escrowTotal;
			}
			set
			{
				escrowTotal = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the Escrow Tax details.
		/// </summary>
		/// <value>Escrow Tax details.</value>
		public string EscrowTax
		{
			get
			{
				return escrowTax;
			}
			set
			{
				escrowTax = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the Escrow Insurance details.
		/// </summary>
		/// <value>Escrow Insurance details.</value>
		public string EscrowInsurance
		{
			get
			{
				return escrowInsurance;
			}
			set
			{
				escrowInsurance = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the Escrow Pmi details.
		/// </summary>
		/// <value>Escrow Pmi details.</value>
		public string EscrowPmi
		{
			get
			{
				return escrowPmi;
			}
			set
			{
				escrowPmi = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the Escrow Fees details.
		/// </summary>
		/// <value>Escrow Fees details.</value>
		public string EscrowFees
		{
			get
			{
				return escrowFees;
			}
			set
			{
				escrowFees = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the Escrow Other details.
		/// </summary>
		/// <value>Escrow Other details.</value>
		public string EscrowOther
		{
			get
			{
				return escrowOther;
			}
			set
			{
				escrowOther = value;
			}
		}
		/// <summary>
		/// Only non-null amounts are written, so an amount left unset is dropped, while an empty
		/// string still writes an empty element. The order is total, tax, insurance, PMI, fees,
		/// then other.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.escrowTotal != null)
				xtw.WriteElementString(StringTable2.fmp(1901585744), this.escrowTotal);
			if (this.escrowTax != null)
				xtw.WriteElementString(StringTable2.fmp(1901585731), this.escrowTax);
			if (this.escrowInsurance != null)
				xtw.WriteElementString(StringTable2.fmp(1901585776), this.escrowInsurance);
			if (this.escrowPmi != null)
				xtw.WriteElementString(StringTable2.fmp(1901585761), this.escrowPmi);
			if (this.escrowFees != null)
				xtw.WriteElementString(StringTable2.fmp(1901585774), this.escrowFees);
			if (this.escrowOther != null)
				xtw.WriteElementString(StringTable2.fmp(1901585694), this.escrowOther);
			xtw.WriteEndElement();
		}
		private string escrowTotal;
		private string escrowTax;
		private string escrowInsurance;
		private string escrowPmi;
		private string escrowFees;
		private string escrowOther;
	}
}
