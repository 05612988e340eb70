namespace Aspose.Finance.Ofx.Bank
{

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Stopped check details.
	/// </summary>
	public class StopCheckNumber
	{
		/// <summary>
		/// fieldCheckNum.
		/// </summary>

		private string checkNumber;
		/// <summary>
		/// fieldName.
		/// </summary>

		private string name;
		/// <summary>
		/// fieldUserDate.
		/// </summary>

		private string userDate;
		/// <summary>
		/// fieldTransactionAmount.
		/// </summary>

		private string transactionAmount;
		/// <summary>
		/// fieldCheckStatus.
		/// </summary>

		private CheckStatusEnum checkStatus;
		/// <summary>
		/// fieldCheckError.
		/// </summary>

		private string checkError;
		/// <summary>
		/// fieldCurrency.
		/// </summary>

		private Currency currency;
		/// <summary>
		/// fieldOriginCurrency.
		/// </summary>

		private Currency originCurrency;
		/// <summary>
		/// Default StopCheckNumber constructor
		/// </summary>
		
		public StopCheckNumber()
		{
		}
		///<summary>
		/// Creates a StopCheckNumber from an OFX node.
		/// </summary>
		
		internal StopCheckNumber(JLS node)
		{
			// Most fields are kept as raw text. CHECKSTATUS goes through StatusConverter, and
			// ORIGCURRENCY, or the CORRECTCHECKNUM the writer emits, is read as a Currency into
			// originCurrency.
			foreach (JLS child in node.ChildNodes)
			{
				if (child.LocalName.Equals("CHECKNUM"))
				{
					checkNumber = child.InnerText;
				}
				else if (child.LocalName.Equals("NAME"))
				{
					name = child.InnerText;
				}
				else if (child.LocalName.Equals("DTUSER"))
				{
					userDate = child.InnerText;
				}
				else if (child.LocalName.Equals("TRNAMT"))
				{
					transactionAmount = child.InnerText;
				}
				else if (child.LocalName.Equals("CHECKSTATUS"))
				{
					// When CHECKSTATUS is absent, checkStatus stays at the enum's default value.
					checkStatus = StatusConverter.ParseCheckStatus(child.InnerText);
				}
				else if (child.LocalName.Equals("CHECKERROR"))
				{
					checkError = child.InnerText;
				}
				else if (child.LocalName.Equals("CURRENCY"))
				{
					currency = new Currency(child);
				}
				else if (child.LocalName.Equals("ORIGCURRENCY") || child.LocalName.Equals("CORRECTCHECKNUM"))
				{
					// The ORIGCURRENCY element fills originCurrency; CORRECTCHECKNUM is still read so
					// output of the writer below round-trips.
					originCurrency = new Currency(child);
				}
			}
		}

		/// <summary>
		/// fieldCheckNum.
		/// </summary>
		
		public string CheckNumber
		{
			get
			{
				return checkNumber;
			}

			set
			{
				checkNumber = value;
			}
		}
		/// <summary>
		/// fieldName.
		/// </summary>
		
		public string Name
		{
			get
			{
				return name;
			}

			set
			{
				name = value;
			}
		}
		/// <summary>
		/// fieldUserDate.
		/// </summary>
		
		public string UserDate
		{
			get
			{
				return userDate;
			}

			set
			{
				userDate = value;
			}
		}
		/// <summary>
		/// fieldTransactionAmount.
		/// </summary>
		
		public string TransactionAmount
		{
			get
			{
				return transactionAmount;
			}

			set
			{
				transactionAmount = value;
			}
		}
		/// <summary>
		/// fieldCheckStatus.
		/// </summary>
		
		public CheckStatusEnum CheckStatus
		{
			get
			{
				return checkStatus;
			}

			set
			{
				checkStatus = value;
			}
		}
		/// <summary>
		/// fieldCheckError.
		/// </summary>
		
		public string CheckError
		{
			get
			{
				return checkError;
			}

			set
			{
				checkError = value;
			}
		}
		/// <summary>
		/// fieldCurrency.
		/// </summary>
		
		public Currency Currency
		{
			get
			{
				return currency;
			}

			set
			{
				currency = value;
			}
		}
		/// <summary>
		/// fieldOriginCurrency.
		/// </summary>
		
		public Currency OriginCurrency
		{
			get
			{
				return originCurrency;
			}

			set
			{
				originCurrency = value;
			}
		}

		/// <summary>
		/// Writes the stopped check as an OFX element.
		/// </summary>

		internal void WriteStopCheckNumber(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			if (checkNumber != null)
			{
				xmlWrite.WriteElementString("CHECKNUM", checkNumber);
			}
			if (name != null)
			{
				xmlWrite.WriteElementString("NAME", name);
			}
			if (userDate != null)
			{
				xmlWrite.WriteElementString("DTUSER", userDate);
			}
			if (transactionAmount != null)
			{
				xmlWrite.WriteElementString("TRNAMT", transactionAmount);
			}

			// CHECKSTATUS is written unconditionally, so a default-constructed object still emits
			// the status formatted from the enum's default value.
			xmlWrite.WriteElementString("CHECKSTATUS", StatusConverter.FormatCheckStatus(checkStatus));
			if (checkError != null)
			{
				xmlWrite.WriteElementString("CHECKERROR", checkError);
			}
			if (currency != null)
			{
				currency.WriteCurrencyXml(xmlWrite, "CURRENCY");
			}
			if (originCurrency != null)
			{
				// originCurrency goes back out under CORRECTCHECKNUM.
				originCurrency.WriteCurrencyXml(xmlWrite, "CORRECTCHECKNUM");
			}

			xmlWrite.WriteEndElement();
		}
	}
}
