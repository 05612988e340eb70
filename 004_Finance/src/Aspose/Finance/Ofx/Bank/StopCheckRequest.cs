namespace Aspose.Finance.Ofx.Bank
{

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Stop check request.
	/// </summary>
	public class StopCheckRequest
	{
		/// <summary>
		/// fieldBankAccountFrom.
		/// </summary>

		private BankAccount bankAccountFrom;
		/// <summary>
		/// fieldCheckInfo.
		/// </summary>

		private AbstractCheckInfo checkInfo;
		
		/// <summary>
		/// Default StopCheckRequest constructor
		/// </summary>
		
		public StopCheckRequest()
		{
		}
		/// <summary>
		/// Creates a StopCheckRequest from an OFX node.
		/// </summary>
		
		internal StopCheckRequest(JLS node)
		{
			// STOPCHECK gives a CheckRange and STOPCHECK2 gives a CheckDescription. They share one
			// field, so the last one read wins.
			foreach (JLS child in node.ChildNodes)
			{


				if (child.LocalName.Equals("BANKACCTFROM"))
				{
					bankAccountFrom = new BankAccount(child);
				}
				else if (child.LocalName.Equals("STOPCHECK"))
				{
					checkInfo = new CheckRange(child);
				}
				else if (child.LocalName.Equals("STOPCHECK2"))
				{
					checkInfo = new CheckDescription(child);
				}
			}
		}

		/// <summary>
		/// fieldBankAccountFrom.
		/// </summary>

		public BankAccount BankAccountFrom
		{
			get
			{
				return bankAccountFrom;
			}

			set
			{
				bankAccountFrom = value;
			}
		}
		/// <summary>
		/// fieldCheckInfo.
		/// </summary>
		
		public AbstractCheckInfo CheckInfo
		{
			get
			{
				return checkInfo;
			}

			set
			{
				checkInfo = value;
			}
		}


		/// <summary>
		/// Writes the request as an OFX element.
		/// </summary>

		internal void WriteStopCheckRequest(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			if (bankAccountFrom != null)
			{
				bankAccountFrom.WriteXmlElement(xmlWrite, "BANKACCTFROM");
			}
			if (checkInfo != null)
			{
				// The tag is chosen by runtime type. Any other AbstractCheckInfo subtype is not
				// written.
				if (checkInfo is CheckRange)
				{
					((CheckRange) checkInfo).WriteCheckRange(xmlWrite, "STOPCHECK");
				}
				else if (checkInfo is CheckDescription)
				{
					((CheckDescription) checkInfo).WriteCheckDescription(xmlWrite, "STOPCHECK2");
				}
			}

			xmlWrite.WriteEndElement();
		}
	}
}
