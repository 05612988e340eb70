namespace Aspose.Finance.Ofx.BillerDelivery
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Count by status code. Used in Bill inquiry responses.
	/// </summary>
	public class BillStatusCounts
	{
		/// <summary>
		/// There is no explicit default, so a count built without a code writes whichever member
		/// has the value zero.
		/// </summary>
		BillStatusCodeEnum billStatusCode;

		/// <summary>
		/// The count is kept as unparsed text and written back exactly as read.
		/// </summary>
		private string count;

		/// <summary>
		/// BillStatusCounts constructor. This is default constructor.
		/// </summary>
		public BillStatusCounts()
		{
		}
		/// <summary>
		/// BillStatusCounts constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillStatusCounts(XmlNode xmlNode)
		{
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				if (tempNode.LocalName.Equals("BILLSTATUSCODE"))
				{
					// Enum.Parse throws on unknown or differently cased text, and the last
					// BILLSTATUSCODE element wins.
					this.billStatusCode = (BillStatusCodeEnum) Enum.Parse(typeof(BillStatusCodeEnum), tempNode.InnerText);
				}
				else if (tempNode.LocalName.Equals("COUNT"))
				{
					this.count = tempNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Gets and sets a BillStatusCode attribute.
		/// Status code enumeration value for this count. Is one of the following values: 
		///	NEW - This is a new bill; that is, it has not been presented before. 
		///	PENDERROR - Biller has been notified and is fixing errors. 
		///	DELIVERED - Bill has been delivered. 
		///	APPROVEDINFO - Consumer has approved the bill for electronic payment (presentment only). 
		///	APPROVEDPAY - Consumer has approved the bill for electronic payment (bill pay only). 
		///	CURRENT - Consumer has accepted the bill (presentment only). 
		///	UNAPPROVED - Consumer approval has been revoked (presentment only). 
		///	REJECTED - Bill has been rejected by the consumer (presentment only). 
		///	HOLD - Payment has been put on hold by the consumer (bill pay only). 
		///	CANCELED - Scheduled payment has been canceled (bill pay only). 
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
		/// Gets and sets a Count attribute.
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

			// The code is written unconditionally before COUNT. Only a null count is left out.
			xmlTextWriter.WriteElementString("BILLSTATUSCODE", Enum.GetName(typeof(BillStatusCodeEnum), this.billStatusCode));
			if (this.count != null)
			{
				xmlTextWriter.WriteElementString("COUNT", this.count);
			}

			xmlTextWriter.WriteEndElement();
		}
	}
}
