namespace Aspose.Finance.Ofx.Bank
{
	using JLS = System.Xml.XmlNode;

	using System;
	/// <summary>
	/// Bank statement request.
	/// </summary>
	public class StatementRequest
	{
		/// <summary>
		/// fieldBankAccountFrom.
		/// </summary>

		private BankAccount bankAccountFrom;
		/// <summary>
		/// fieldIncTransaction.
		/// </summary>
		
		private IncTransaction incTransaction;
		/// <summary>
		/// fieldIncludePending.
		/// </summary>

		private bool includePending;
		/// <summary>
		/// fieldIncludePending exists.
		/// </summary>

		private bool includePendingSet;
		/// <summary>
		/// fieldIncludeTransactionImage.
		/// </summary>

		private bool includeTransactionImage;
		/// <summary>
		/// fieldIncludeTransactionImage exists.
		/// </summary>

		private bool includeTransactionImageSet;
		/// <summary>
		/// Default StatementRequest constructor
		/// </summary>
		
		public StatementRequest()
		{
		}
		/// <summary>
		/// Creates a StatementRequest from an OFX node.
		/// </summary>
		
		internal StatementRequest(JLS node)
		{
			// Each of the two booleans has a companion flag so that a false read from input is
			// preserved on output. Other tags are ignored.
			foreach (JLS child in node.ChildNodes)
			{

				if (child.LocalName.Equals("BANKACCTFROM"))
				{
					bankAccountFrom = new BankAccount(child);
				}
				else if (child.LocalName.Equals("INCTRAN"))
				{
					incTransaction = new IncTransaction(child);
				}
				else if (child.LocalName.Equals("INCLUDEPENDING"))
				{
					includePending = InvariantFormatter.ParseBoolean(child.InnerText);
					// The flag records that the element was present, whatever value it held.
					includePendingSet = true;
				}
				else if (child.LocalName.Equals("INCLUDETRANSIMAGE"))
				{
					includeTransactionImage = InvariantFormatter.ParseBoolean(child.InnerText);
					includeTransactionImageSet = true;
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
		/// fieldIncTransaction.
		/// </summary>
		
		public IncTransaction IncTransaction
		{
			get
			{
				return incTransaction;
			}

			set
			{
				incTransaction = value;
			}
		}
		/// <summary>
		/// fieldIncludePending.
		/// </summary>
		
		public bool IncludePending
		{
			get
			{
				return includePending;
			}

			set
			{
				includePending = value;
				// Any assignment marks the field as present, so it will be written even when
				// false.
				includePendingSet = true;
			}
		}
		/// <summary>
		/// fieldIncludeTransactionImage.
		/// </summary>
		
		public bool IncludeTransactionImage
		{
			get
			{
				return includeTransactionImage;
			}

			set
			{
				includeTransactionImage = value;
				includeTransactionImageSet = true;
			}
		}

		/// <summary>
		/// Writes the request as an OFX element.
		/// </summary>

		internal void WriteStatementRequest(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			if (bankAccountFrom != null)
			{
				bankAccountFrom.WriteXmlElement(xmlWrite, "BANKACCTFROM");
			}
			if (incTransaction != null)
			{
				incTransaction.WriteElement(xmlWrite, "INCTRAN");
			}

			// An unset flag omits the element, so the default false is never written.
			if (includePendingSet)
			{
				xmlWrite.WriteElementString("INCLUDEPENDING", InvariantFormatter.ToInvariantString(includePending));
			}

			if (includeTransactionImageSet)
			{
				xmlWrite.WriteElementString("INCLUDETRANSIMAGE", InvariantFormatter.ToInvariantString(includeTransactionImage));
			}

			xmlWrite.WriteEndElement();
		}

	}
}
