namespace Aspose.Finance.Ofx.BillerDelivery
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Bill status object. Used in bill and payment status modification messages.
	/// </summary>
	public class BillStatus
	{
		/// <summary>
		/// There is no explicit default here, unlike BillPaymentStatus, so an unset code is the
		/// enum's zero value.
		/// </summary>
		BillStatusCodeEnum billStatusCode;

		string effectiveDate;

		StatusModByEnum statusModifiedBy;
		/// <summary>
		/// This flag separates "never set" from the enum default, so an absent STATUSMODBY is not
		/// made up on write.
		/// </summary>
		bool isStatusModifiedBySet = false;

		/// <summary>
		/// BillStatus constructor. This is default constructor.
		/// </summary>
		public BillStatus()
		{
		}
		/// <summary>
		/// BillStatus constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillStatus(XmlNode xmlNode)
		{
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				if (tempNode.LocalName.Equals("BILLSTATUSCODE"))
				{
					// Parsing is case-sensitive and throws on any name that is not a member. If
					// the element is absent, the code stays at the zero value.
					this.billStatusCode = (BillStatusCodeEnum) Enum.Parse(typeof(BillStatusCodeEnum), tempNode.InnerText);
				}
				else if (tempNode.LocalName.Equals("EFFECTIVEDATE"))
				{
					this.effectiveDate = tempNode.InnerText;
				}
				else if (tempNode.LocalName.Equals("STATUSMODBY"))
				{
					this.statusModifiedBy = (StatusModByEnum) Enum.Parse(typeof(StatusModByEnum), tempNode.InnerText);                    
					// The flag is set only after a successful parse, because a bad value throws
					// first.
					this.isStatusModifiedBySet = true;
				}
			}
		}

		/// <summary>
		/// Gets and sets a BillStatusCode attribute.
		/// Is one of the following: 
		/// NEW - This is a new bill; that is, it's not been presented before. 
		/// PENDERROR - Biller has been notified and is fixing errors (customer notified only if 
		///            errors in provider processing). 
		/// DELIVERED - Bill has been delivered. 
		/// APPROVEDINFO - Consumer has approved the bill for electronic payment (presentment only). 
		/// APPROVEDPAY - Consumer has approved the bill for electronic payment (bill pay only). 
		/// CURRENT - Consumer has accepted the bill (presentment only). 
		/// UNAPPROVED - Consumer approval has been revoked (presentment only). 
		/// REJECTED - Bill has been rejected by the consumer (presentment only). 
		/// HOLD - Payment has been put on hold by the consumer (bill pay only). 
		/// CANCELED - Scheduled payment has been canceled (bill pay only). 
		/// </summary>
		public BillStatusCodeEnum BillStatusCode
		{
			[DebuggerStepThrough()]
			get
			{
				return this.billStatusCode;
			}
			[DebuggerStepThrough()]
			set
			{
				this.billStatusCode = value;
			}
		}
		
		/// <summary>
		/// Gets and sets a EffectiveDate attribute.
		/// For the BILLSTATUS field, the latest date/time that this bill was presented (if 
		/// DELIVERED or APPROVEDPAY) or the latest date/time of an update to the status.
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
		/// Gets and sets a StatusModifiedBy attribute.
		/// Last person to modify the bill. Is one of the following: 
		///	PROVIDER - Financial institution. 
		///	CUSTOMER - Consumer.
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
				// Assigning any value, the default included, makes WriteStatus emit STATUSMODBY
				// from then on.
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

			// BILLSTATUSCODE is always written, even when it was never set. An unnamed numeric
			// value makes GetName return null.
			xmlTextWriter.WriteElementString("BILLSTATUSCODE", Enum.GetName(typeof(BillStatusCodeEnum), this.billStatusCode));
			if (this.effectiveDate != null)
			{
				xmlTextWriter.WriteElementString("EFFECTIVEDATE", this.effectiveDate);
			}
			if (this.isStatusModifiedBySet)
			{
				xmlTextWriter.WriteElementString("STATUSMODBY", Enum.GetName(typeof(StatusModByEnum), this.statusModifiedBy));
			}

			xmlTextWriter.WriteEndElement();
		}
	}
}
