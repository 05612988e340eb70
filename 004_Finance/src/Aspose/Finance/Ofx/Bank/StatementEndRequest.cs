namespace Aspose.Finance.Ofx.Bank
{
	using JLS = System.Xml.XmlNode;

	using System;
	/// <summary>
	/// Closing statement request.
	/// </summary>
	public class StatementEndRequest
	{
		/// <summary>
		/// fieldBankAccountFrom.
		/// </summary>
		private BankAccount bankAccountFrom;
		/// <summary>
		/// fieldStartDate.
		/// </summary>

		private string startDate;
		/// <summary>
		/// fieldEndDate.
		/// </summary>

		private string endDate;
		/// <summary>
		/// fieldIncludeStatementImage.
		/// </summary>

		private bool includeStatementImage;
		/// <summary>
		/// fieldIncludeStatementImage exists.
		/// </summary>
		
		private bool includeStatementImageSet;

		/// <summary>
		/// Default StatementEndRequest constructor
		/// </summary>
		
		public StatementEndRequest()
		{
		}
		/// <summary>
		/// Creates a StatementEndRequest from an OFX node.
		/// </summary>

		internal StatementEndRequest(JLS node)
		{
			// Dates are kept as raw strings and are never parsed or checked. Only INCLUDE is
			// converted, and reading it marks the flag as present.
			foreach (JLS child in node.ChildNodes)
			{


				if (child.LocalName.Equals("BANKACCTFROM"))
				{
					bankAccountFrom = new BankAccount(child);
				}
				else if (child.LocalName.Equals("DTSTART"))
				{
					startDate = child.InnerText;
				}
				else if (child.LocalName.Equals("DTEND"))
				{
					endDate = child.InnerText;
				}
				else if (child.LocalName.Equals("INCLUDE"))
				{
					// The value is parsed through InvariantFormatter so the result does not depend
					// on the thread culture.
					includeStatementImage = InvariantFormatter.ParseBoolean(child.InnerText);
					// Because of this flag, an explicit false can be told apart from an absent
					// element and is written back out.
					includeStatementImageSet = true;
				}
			}
		}

		/// <summary>
		/// Bank account the statement is for.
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
		/// Start date.
		/// </summary>

		public string StartDate
		{
			get
			{
				return startDate;
			}

			set
			{
				startDate = value;
			}
		}

		/// <summary>
		/// End date.
		/// </summary>

		public string EndDate
		{
			get
			{
				return endDate;
			}

			set
			{
				endDate = value;
			}
		}

		/// <summary>
		/// Whether to include the statement image.
		/// </summary>

		public bool IncludeStatementImage
		{
			get
			{
				return includeStatementImage;
			}

			set
			{
				includeStatementImage = value;
				// Setting the property, even to false, causes INCLUDE to be written from then on.
				includeStatementImageSet = true;
			}
		}

		/// <summary>
		/// Writes the request as an OFX element.
		/// </summary>

		internal void WriteStatementEndRequest(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			if (bankAccountFrom != null)
			{
				bankAccountFrom.WriteXmlElement(xmlWrite, "BANKACCTFROM");
			}
			if (startDate != null)
			{
				xmlWrite.WriteElementString("DTSTART", startDate);
			}
			if (endDate != null)
			{
				xmlWrite.WriteElementString("DTEND", endDate);
			}

			// INCLUDE is written only when the flag was read or set, so an untouched request
			// leaves it out entirely.
			if (includeStatementImageSet)
			{
				xmlWrite.WriteElementString("INCLUDE", InvariantFormatter.ToInvariantString(includeStatementImage));
			}

			xmlWrite.WriteEndElement();
		}

	}
}
