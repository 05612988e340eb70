namespace Aspose.Finance.Ofx.BillerDelivery
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Wallet bill status object. Used in billing and payment status modification messages.
	/// </summary>
	public class BillPaymentStatus
	{
		private string serverID;

		/// <summary>
		/// NONE is the starting value, so an instance that is never given a code still writes a
		/// BILLPAYSTATUSCODE element.
		/// </summary>
		BillPaymentStatusCodeEnum billPaymentStatusCode = BillPaymentStatusCodeEnum.NONE;

		string effectiveDate;        

		StatusModByEnum statusModifiedBy;
		/// <summary>
		/// statusModifiedBy has no separate unset value, so this flag records whether one was
		/// actually read or assigned. It lets WriteStatus leave STATUSMODBY out instead of writing
		/// the enum's default.
		/// </summary>
		bool isStatusModifiedBySet = false;

		/// <summary>
		/// BillPaymentStatus constructor. This is default constructor.
		/// </summary>
		public BillPaymentStatus()
		{
		}
		/// <summary>
		/// BillPaymentStatus constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillPaymentStatus(XmlNode xmlNode)
		{
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				if (tempNode.LocalName.Equals("SERVERID"))
				{
					this.serverID = tempNode.InnerText;
				}
				else if (tempNode.LocalName.Equals("BILLPAYSTATUSCODE"))
				{
					// Parsing is case-sensitive and throws on an unknown name, which aborts
					// reading the whole status.
					this.billPaymentStatusCode = (BillPaymentStatusCodeEnum) Enum.Parse(typeof(BillPaymentStatusCodeEnum), tempNode.InnerText);
				}
				else if (tempNode.LocalName.Equals("EFFECTIVEDATE"))
				{
					this.effectiveDate = tempNode.InnerText;
				}
				else if (tempNode.LocalName.Equals("STATUSMODBY"))
				{
					this.statusModifiedBy = (StatusModByEnum) Enum.Parse(typeof(StatusModByEnum), tempNode.InnerText);
					// The flag is set only after Parse succeeds. A bad value throws before it is
					// set.
					this.isStatusModifiedBySet = true;
				}
			}
		}

		/// <summary>
		/// Gets and sets a ServerID attribute.
		/// OFX server's bill ID. This is required by BILLPAYSTATUS. In a BILLPAYMODRQ 
		/// or a BILLPAYMODRS it is required if BILLPAYSTATUSCODE is CONFIRMED_FRAUD. 
		/// Not used in other cases.
		/// </summary>
		public string ServerID
		{
			[DebuggerStepThrough()]
			get
			{
				return this.serverID;
			}
			[DebuggerStepThrough()]
			set
			{
				this.serverID = value;
			}
		}

		/// <summary>
		/// Gets and sets a BillPaymentStatusCode attribute.
		/// Status code for a bill payment. Is one of the following: 
		/// SCHEDPMT - Payment is scheduled for a future date, or if there is no 
		///            DTDUE, payment will be scheduled for as soon as it is practical. 
		/// INPROCESS - Payment is being processed. Payment can not be canceled, nor can the 
		///            payment status be modified. 
		/// DELIVERED - Payment has been delivered. Payment can not be canceled, nor can the 
		///            payment status be modified. 
		/// CONFIRMED_FRAUD - Consumer or financial institution has confirmed that the payment 
		///            was fraudulent. Not used to schedule or describe a payment. 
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
		/// Gets and sets a EffectiveDate attribute.
		/// For the PMTSTATUS field, date and time that the payment will be (or was) applied.
		/// </summary>
		public string EffectiveDate
		{
			[DebuggerStepThrough()]
			get
			{
				return this.effectiveDate;
			}
			[DebuggerStepThrough()]
			set
			{
				this.effectiveDate = value;
			}
		}
		
		/// <summary>
		/// Gets and sets a StatusModifiedBy attribute. Last person to modify the bill. Is one of 
		/// the following: 
		/// PROVIDER - Financial institution. 
		/// CUSTOMER - Consumer.
		/// </summary>
		public StatusModByEnum StatusModifiedBy
		{
			[DebuggerStepThrough()]
			get
			{
				return this.statusModifiedBy;
			}
			[DebuggerStepThrough()]
			set
			{
				this.statusModifiedBy = value;
				// Any assignment, including of the default member, marks the field as set. Nothing
				// clears the flag again.
				this.isStatusModifiedBySet = true;
			}
		}


		/// <summary>
		/// writes xml content into the xml text writer
		/// </summary>
		/// <param name="xmlTextWriter">text writer object</param>
		/// <param name="nameTag">name of the element to write</param>
		internal void WriteStatus(XmlTextWriter xmlTextWriter, string nameTag)
		{
			xmlTextWriter.WriteStartElement(nameTag);

			if (this.serverID != null)
			{
				xmlTextWriter.WriteElementString("SERVERID", this.serverID);
			}
			// BILLPAYSTATUSCODE is always written, including NONE. Enum.GetName returns null for a
			// numeric value that names no member.
			xmlTextWriter.WriteElementString("BILLPAYSTATUSCODE", Enum.GetName(typeof(BillPaymentStatusCodeEnum), this.billPaymentStatusCode));
			if (this.effectiveDate != null)
			{
				xmlTextWriter.WriteElementString("EFFECTIVEDATE", this.effectiveDate);
			}
			// The flag decides here rather than the value, so the default member is written only
			// when it was set explicitly.
			if (this.isStatusModifiedBySet)
			{
				xmlTextWriter.WriteElementString("STATUSMODBY", Enum.GetName(typeof(StatusModByEnum), this.statusModifiedBy));
			}

			xmlTextWriter.WriteEndElement();
		}
	}
}
