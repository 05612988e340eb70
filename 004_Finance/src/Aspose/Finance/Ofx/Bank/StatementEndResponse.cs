namespace Aspose.Finance.Ofx.Bank
{
	using Collection = System.Collections.Generic;

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Closing statement response.
	/// </summary>
	public class StatementEndResponse
	{
		/// <summary>
		/// fieldCurrency.
		/// </summary>

		private CurrencyEnum currency = CurrencyEnum.USD;
		/// <summary>
		/// fieldBankAccountFrom.
		/// </summary>

		private BankAccount bankAccountFrom;
		/// <summary>
		/// fieldClosings.
		/// </summary>
		
		private Collection.List<Closing> closings;

		/// <summary>
		/// Default StatementEndResponse constructor
		/// </summary>
		
		public StatementEndResponse()
		{
		}
		/// <summary>
		/// Creates a StatementEndResponse from an OFX node.
		/// </summary>
		
		internal StatementEndResponse(JLS node)
		{
			// Currency starts as USD when CURDEF is missing. An unknown or empty CURDEF makes
			// Enum.Parse throw, and the match is case-sensitive. Each BALLIST element becomes its
			// own Closing.
			foreach (JLS child in node.ChildNodes)
			{
				if (child.LocalName.Equals("CURDEF"))
				{
					currency = (CurrencyEnum) Enum.Parse(typeof(CurrencyEnum), child.InnerText);
				}
				else if (child.LocalName.Equals("BANKACCTFROM"))
				{
					bankAccountFrom = new BankAccount(child);
				}
				else if (child.LocalName.Equals("BALLIST"))
				{
					// Each BALLIST child is appended as a whole Closing. This differs from
					// StatementResponse, which unwraps BAL children.
					Closings.Add(new Closing(child));
				}
			}
		}

		/// <summary>
		/// Default currency.
		/// </summary>

		public CurrencyEnum Currency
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
		/// Closing statements.
		/// </summary>
		
		public Collection.List<Closing> Closings
		{
			get
			{
				if (closings == null)
				{
					closings = new Collection.List<Closing>();
				}

				return closings;
			}

			set
			{
				closings = value;
			}
		}

		/// <summary>
		/// Writes the response as an OFX element.
		/// </summary>

		internal void WriteStatementEndResponse(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			// CURDEF is always written, USD by default. An enum value with no name makes GetName
			// return null.
			xmlWrite.WriteElementString("CURDEF", Enum.GetName(typeof(CurrencyEnum), currency));
			if (bankAccountFrom != null)
			{
				bankAccountFrom.WriteXmlElement(xmlWrite, "BANKACCTFROM");
			}
			// Each Closing writes its own BALLIST element, with no shared wrapper around them.
			if (closings != null && closings.Count > 0)
			{
				foreach (Closing item in closings)
				{
					item.WriteClosingXml(xmlWrite, "BALLIST");
				}

			}

			xmlWrite.WriteEndElement();
		}

	}
}
