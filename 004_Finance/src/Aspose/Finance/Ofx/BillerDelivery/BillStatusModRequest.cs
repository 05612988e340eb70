namespace Aspose.Finance.Ofx.BillerDelivery
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Request to modify bill status.
	/// </summary>
	public class BillStatusModRequest
	{
		/// <summary>
		/// The three children are independent. Any of them may be missing, and the last duplicate
		/// of each wins.
		/// </summary>
		string billID;

		BillStatus billStatus;

		BillPaymentStatus billPaymentstatus;

		/// <summary>
		/// BillStatusModRequest constructor. This is default constructor.
		/// </summary>
		public BillStatusModRequest()
		{
		}
		/// <summary>
		/// BillStatusModRequest constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillStatusModRequest(XmlNode xmlNode)
		{
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				if (tempNode.LocalName.Equals("BILLID"))
				{
					this.billID = tempNode.InnerText;
				}
				else if (tempNode.LocalName.Equals("BILLSTATUS"))
				{
					// A malformed status code or STATUSMODBY value inside this child throws from
					// the nested constructor and aborts this request.
					this.billStatus = new BillStatus(tempNode);
				}
				else if (tempNode.LocalName.Equals("BILLPAYSTATUS"))
				{
					this.billPaymentstatus = new BillPaymentStatus(tempNode);
				}
			}
		}
		
		/// <summary>
		/// Gets and sets a BillID attribute. Server's ID for the bill.
		/// </summary>
		public string BillId
		{
			[DebuggerStepThrough()]
			get
			{
				return this.billID;
			}
			[DebuggerStepThrough()]
			set
			{
				this.billID = value;
			}
		}

		/// <summary>
		/// Gets and sets BillStatus.
		/// </summary>
		public BillStatus BillStatus
		{
			[DebuggerStepThrough()]
			get
			{
				return this.billStatus;
			}
			[DebuggerStepThrough()]
			set
			{
				this.billStatus = value;
			}
		}

		/// <summary>
		/// Gets and sets BillPaymentstatus.
		/// </summary>
		public BillPaymentStatus BillPaymentstatus
		{
			[DebuggerStepThrough()]
			get
			{
				return this.billPaymentstatus;
			}
			[DebuggerStepThrough()]
			set
			{
				this.billPaymentstatus = value;
			}
		}

		/// <summary>
		/// writes xml content into the xml text writer
		/// </summary>
		/// <param name="xmlTextWriter">text writer object</param>
		/// <param name="nameTag">name of the element to write</param>
		internal void WriteRequest(XmlTextWriter xmlTextWriter, string nameTag)
		{
			xmlTextWriter.WriteStartElement(nameTag);
			
			// Each child is written only when it is non-null, in the fixed order BILLID,
			// BILLSTATUS, BILLPAYSTATUS. Neither status is required, and both may appear together.
			if (this.billID != null)
			{
				xmlTextWriter.WriteElementString("BILLID", this.billID);
			}
			if (this.billStatus != null)
			{
				this.billStatus.WriteStatus(xmlTextWriter, "BILLSTATUS");
			}
			if (this.billPaymentstatus != null)
			{
				this.billPaymentstatus.WriteStatus(xmlTextWriter, "BILLPAYSTATUS");
			}

			xmlTextWriter.WriteEndElement();
		}
	}
}
