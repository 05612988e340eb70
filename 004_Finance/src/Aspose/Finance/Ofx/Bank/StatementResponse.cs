/*
 * Holds a bank statement response read from, and written back to, an OFX element: default
 * currency, source account, posted and pending transaction lists, ledger and available balances, a
 * few raw text values and a list of extra balances. The node constructor matches known direct
 * children by local name and hands nested elements to the node constructors of the matching types;
 * unknown children are skipped. CASHADVBALAMT, INTERESTRATE and MKTGINFO are kept as the raw
 * element text with no numeric parsing. WriteStatementResponse emits the children in one fixed
 * order, so output order can differ from the order of the input.
 */
namespace Aspose.Finance.Ofx.Bank
{
	using Collection = System.Collections.Generic;

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Bank statement response.
	/// </summary>
	public class StatementResponse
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
		/// fieldBankTransactionList.
		/// </summary>

		private BankTransactionList bankTransactionList;
		/// <summary>
		/// fieldPendingTransactionList.
		/// </summary>

		private PendingTransactionList pendingTransactionList;
		/// <summary>
		/// fieldLedgerBalance.
		/// </summary>

		private LedgerBalance ledgerBalance;
		/// <summary>
		/// fieldAvailableBalance.
		/// </summary>

		private AvailableBalance availableBalance;
		/// <summary>
		/// fieldCashAdvanceBalanceAmount.
		/// </summary>

		private string cashAdvanceBalanceAmount;
		/// <summary>
		/// fieldInterestRate.
		/// </summary>
		
		private string interestRate;
		/// <summary>
		/// fieldBalanceList.
		/// </summary>

		private Collection.List<Balance> balanceList;
		/// <summary>
		/// fieldMktgInfo.
		/// </summary>

		private string marketingInformation;

		/// <summary>
		/// Default StatementResponse constructor
		/// </summary>
		
		public StatementResponse()
		{
		}
		/// <summary>
		/// Creates a StatementResponse from an OFX node.
		/// </summary>
		
		internal StatementResponse(JLS node)
		{
			// When a single-valued element repeats, the later one overwrites the earlier; only
			// BALLIST contents accumulate.
			foreach (JLS child in node.ChildNodes)
			{
				if (child.LocalName.Equals("CURDEF"))
				{
					// Enum.Parse is case-sensitive here and throws if the text is not a
					// CurrencyEnum member name, which aborts the whole construction; without a
					// CURDEF child the field keeps its USD default.
					currency = (CurrencyEnum) Enum.Parse(typeof(CurrencyEnum), child.InnerText);
				}
				else if (child.LocalName.Equals("BANKACCTFROM"))
				{
					bankAccountFrom = new BankAccount(child);
				}
				else if (child.LocalName.Equals("BANKTRANLIST"))
				{
					bankTransactionList = new BankTransactionList(child);
				}
				else if (child.LocalName.Equals("PENDINGTRANLIST"))
				{
					pendingTransactionList = new PendingTransactionList(child);
				}
				else if (child.LocalName.Equals("LEDGERBAL"))
				{
					ledgerBalance = new LedgerBalance(child);
				}
				else if (child.LocalName.Equals("AVAILBAL"))
				{
					availableBalance = new AvailableBalance(child);
				}
				else if (child.LocalName.Equals("CASHADVBALAMT"))
				{
					cashAdvanceBalanceAmount = child.InnerText;
				}
				else if (child.LocalName.Equals("INTERESTRATE"))
				{
					interestRate = child.InnerText;
				}
				else if (child.LocalName.Equals("BALLIST"))
				{
					// BALLIST is only a wrapper: just its BAL children become Balance items and
					// any other child is ignored. For example, a BALLIST holding two BAL elements
					// and one comment node adds two entries, and a second BALLIST in the same node
					// appends to the same list.
					foreach (JLS bal in child.ChildNodes)
					{
						if (bal.LocalName.Equals("BAL"))
						{
							// Adds through the property so the list is created on the first BAL
							// found.
							BalanceList.Add(new Balance(bal));
						}
					}
				}
				else if (child.LocalName.Equals("MKTGINFO"))
				{
					marketingInformation = child.InnerText;
				}
			}
		}

		/// <summary>
		/// fieldCurrency.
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
		/// fieldBankTransactionList.
		/// </summary>
		
		public BankTransactionList BankTransactionList
		{
			get
			{
				return bankTransactionList;
			}

			set
			{
				bankTransactionList = value;
			}
		}
		/// <summary>
		/// fieldPendingTransactionList.
		/// </summary>
		
		public PendingTransactionList PendingTransactionList
		{
			get
			{
				return pendingTransactionList;
			}

			set
			{
				pendingTransactionList = value;
			}
		}
		/// <summary>
		/// fieldLedgerBalance.
		/// </summary>
		
		public LedgerBalance LedgerBalance
		{
			get
			{
				return ledgerBalance;
			}

			set
			{
				ledgerBalance = value;
			}
		}
		/// <summary>
		/// fieldAvailableBalance.
		/// </summary>
		
		public AvailableBalance AvailableBalance
		{
			get
			{
				return availableBalance;
			}

			set
			{
				availableBalance = value;
			}
		}
		/// <summary>
		/// fieldCashAdvanceBalanceAmount.
		/// </summary>
		
		public string CashAdvanceBalanceAmount
		{
			get
			{
				return cashAdvanceBalanceAmount;
			}

			set
			{
				cashAdvanceBalanceAmount = value;
			}
		}
		/// <summary>
		/// fieldInterestRate.
		/// </summary>
		
		public string InterestRate
		{
			get
			{
				return interestRate;
			}

			set
			{
				interestRate = value;
			}
		}
		/// <summary>
		/// fieldBalanceList.
		/// </summary>
		
		public Collection.List<Balance> BalanceList
		{
			get
			{
				// Lazy creation keeps the getter from returning null, so callers may add balances
				// directly; after the setter is given null, the next read makes a fresh empty
				// list.
				if (balanceList == null)
				{
					balanceList = new Collection.List<Balance>();
				}

				return balanceList;
			}

			set
			{
				balanceList = value;
			}
		}
		/// <summary>
		/// fieldMktgInfo.
		/// </summary>
		
		public string MarketingInformation
		{
			get
			{
				return marketingInformation;
			}

			set
			{
				marketingInformation = value;
			}
		}


		/// <summary>
		/// Writes the response as an OFX element.
		/// </summary>

		internal void WriteStatementResponse(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			// CURDEF is written unconditionally, so even a default-constructed response states
			// USD.
			xmlWrite.WriteElementString("CURDEF", Enum.GetName(typeof(CurrencyEnum), currency));
			if (bankAccountFrom != null)
			{
				bankAccountFrom.WriteXmlElement(xmlWrite, "BANKACCTFROM");
			}
			// Each optional part is written only when present; the nested types write their own
			// element under the name passed here.
			if (bankTransactionList != null)
			{
				bankTransactionList.WriteTransactionList(xmlWrite, "BANKTRANLIST");
			}
			if (pendingTransactionList != null)
			{
				pendingTransactionList.WriteXml(xmlWrite, "PENDINGTRANLIST");
			}
			if (ledgerBalance != null)
			{
				ledgerBalance.WriteXml(xmlWrite, "LEDGERBAL");
			}
			if (availableBalance != null)
			{
				availableBalance.WriteAvailableBalance(xmlWrite, "AVAILBAL");
			}
			if (cashAdvanceBalanceAmount != null)
			{
				xmlWrite.WriteElementString("CASHADVBALAMT", cashAdvanceBalanceAmount);
			}
			if (interestRate != null)
			{
				xmlWrite.WriteElementString("INTERESTRATE", interestRate);
			}
			// Uses the field, not the property, so reading BalanceList without adding anything
			// still leaves Count at 0 and no empty BALLIST wrapper is produced.
			if (balanceList != null && balanceList.Count > 0)
			{
				// One BALLIST wrapper encloses all BAL items, matching how the constructor unwraps
				// them.
				xmlWrite.WriteStartElement("BALLIST");
				foreach (Balance item in balanceList)
				{
					item.WriteBalance(xmlWrite, "BAL");
				}
				xmlWrite.WriteEndElement();
			}
			if (marketingInformation != null)
			{
				xmlWrite.WriteElementString("MKTGINFO", marketingInformation);
			}

			// Closes the element opened with the caller-chosen name at the start of this method.
			xmlWrite.WriteEndElement();
		}

	}
}
