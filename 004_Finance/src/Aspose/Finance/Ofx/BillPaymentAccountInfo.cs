namespace Aspose.Finance.Ofx
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Xml.Serialization;
	
	/// <summary>
	/// This class represents Bill Payment Account Information ("BILLPAYMENTACCTINFO"). Refer to 
	/// section 9.2.2 for OFX spec 1.4 and update 1.5.
	/// </summary>
	public class BillPaymentAccountInfo : AbstractAccountInfo
	{
		BankAccount account;

		ServiceStatusEnum serviceStatus;

		/// <summary>
		/// BillPaymentAccountInfo constructor. This is default constructor.
		/// </summary>
		public BillPaymentAccountInfo()
		{
		}

		/// <summary>
		/// BillPaymentAccountInfo constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillPaymentAccountInfo(XmlNode xmlNode)
		{
			// If BANKACCTFROM or SVCSTATUS appears more than once, the last occurrence wins.
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				if (tempNode.LocalName.Equals("BANKACCTFROM"))
				{
					this.account = new BankAccount(tempNode);
				}
				else if (tempNode.LocalName.Equals("SVCSTATUS"))
				{
					// Enum.Parse is case-sensitive here and throws on text that names no member,
					// so one bad SVCSTATUS value makes the whole construction fail.
					this.serviceStatus = (ServiceStatusEnum) Enum.Parse(typeof(ServiceStatusEnum), tempNode.InnerText);
				}
			}
		}

		/// <summary>
		///  Gets and sets a BankAccountFrom attribute.
		///  Bank account from which bills are paid.
		/// </summary>
		public BankAccount BankAccountFrom
		{
			[DebuggerStepThrough()]
			get
			{
				return this.account;
			}
			[DebuggerStepThrough()]
			set
			{
				this.account = value;
			}
		}

		/// <summary>
		///  Gets and sets a ServiceStatus attribute.
		///  Status of service availability for the account. Is one of the following values:
		///  ACTIVE - Service is active. Consumers can Pay Bills through the account.
		///  TEMPOUT - Service is temporarily unavailable. Consumers cannot Pay Bills through the account at this time.
		/// </summary>
		public ServiceStatusEnum ServiceStatus
		{
			[DebuggerStepThrough()]
			get
			{
				return this.serviceStatus;
			}
			[DebuggerStepThrough()]
			set
			{
				this.serviceStatus = value;
			}
		}

		/// <summary>
		/// writes xml content into the xml text writer
		/// </summary>
		/// <param name="xmlTextWriter">text writer object</param>
		/// <param name="nameTag">name of the element to write</param>
		internal void WriteAccount(XmlTextWriter xmlTextWriter, string nameTag)
		{
			xmlTextWriter.WriteStartElement(nameTag);            

			// A missing account is omitted, but SVCSTATUS is always written. An instance that was
			// never given a status writes the name of the enum's default value, or nothing if no
			// member has that value.
			if (this.account != null)
			{
				this.account.WriteXmlElement(xmlTextWriter, "BANKACCTFROM");
			}

			xmlTextWriter.WriteElementString("SVCSTATUS", Enum.GetName(typeof(ServiceStatusEnum), this.serviceStatus));

			xmlTextWriter.WriteEndElement();
		}
	}
}
