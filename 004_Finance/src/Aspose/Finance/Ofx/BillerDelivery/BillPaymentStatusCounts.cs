namespace Aspose.Finance.Ofx.BillerDelivery
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Count by status code. Used in bill pay inquiry responses.
	/// </summary>
	public class BillPaymentStatusCounts
	{
		/// <summary>
		/// COUNT is kept as text, so it is never parsed or range-checked. A non-numeric value is
		/// stored and written back unchanged.
		/// </summary>
		private string count;

		/// <summary>
		/// With NONE as the starting value, an instance built without a code still writes
		/// BILLPAYSTATUSCODE as NONE.
		/// </summary>
		BillPaymentStatusCodeEnum billPaymentStatusCode = BillPaymentStatusCodeEnum.NONE;

		/// <summary>
		/// BillPaymentStatusCounts constructor. This is default constructor.
		/// </summary>
		public BillPaymentStatusCounts()
		{
		}
		/// <summary>
		/// BillPaymentStatusCounts constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillPaymentStatusCounts(XmlNode xmlNode)
		{
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				if (tempNode.LocalName.Equals("BILLPAYSTATUSCODE"))
				{
					// Enum.Parse throws on unknown or differently cased text. For duplicate
					// elements, the last one wins.
					this.billPaymentStatusCode = (BillPaymentStatusCodeEnum) Enum.Parse(typeof(BillPaymentStatusCodeEnum), tempNode.InnerText);
				}
				else if (tempNode.LocalName.Equals("COUNT"))
				{
					this.count = tempNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Gets and sets a BillPaymentStatusCode attribute.
		/// Status code enumeration value for this count. Is one of the following values: 
		/// SCHEDPMT - Payment is scheduled for a future date, or if there is no DTDUE , 
		///            payment will be scheduled for as soon as it is practical. 
		/// INPROCESS - Payment is being processed. Payment can not be canceled, nor can 
		///            the status be modified.
		/// DELIVERED - Payment has been delivered.
		/// CONFIRMED_FRAUD - Consumer or financial institution has confirmed that the payment was 
		///            fraudulent. Not used to to schedule or describe the payment.
		/// </summary>
		public BillPaymentStatusCodeEnum BillPaymentStatusCode
		{
			[DebuggerStepThrough()]
			get
			{
				return this.billPaymentStatusCode;
			}
			[DebuggerStepThrough()]
			set
			{
				this.billPaymentStatusCode = value;
			}
		}
		
		/// <summary>
		/// Gets and sets a Count attribute. Number of bills with the specified status.
		/// </summary>
		public string Count
		{
			[DebuggerStepThrough()]
			get
			{
				return this.count;
			}
			[DebuggerStepThrough()]
			set
			{
				this.count = value;
			}
		}

		/// <summary>
		/// writes xml content into the xml text writer
		/// </summary>
		/// <param name="xmlTextWriter">text writer object</param>
		/// <param name="nameTag">name of the element to write</param>
		internal void WriteCounts(XmlTextWriter xmlTextWriter, string nameTag)
		{
			xmlTextWriter.WriteStartElement(nameTag);

			// The status code is always written before COUNT, and COUNT is left out only when it
			// is null.
			xmlTextWriter.WriteElementString("BILLPAYSTATUSCODE", Enum.GetName(typeof(BillPaymentStatusCodeEnum), this.billPaymentStatusCode));
			if (this.count != null)
			{
				xmlTextWriter.WriteElementString("COUNT", this.count);
			}

			xmlTextWriter.WriteEndElement();
		}
	}
}
