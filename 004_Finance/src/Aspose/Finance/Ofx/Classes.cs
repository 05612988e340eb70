/*
 * Defines the bank account identifier and the account information block that wraps it; each is
 * parsed from an XmlNode and written back with an XmlTextWriter. Constructors compare each child's
 * local name with keys from StringTable2.fmp and convert the child's text to a string, a boolean
 * or an enum, ignoring children that match no key. BankAccountInfo nests a BankAccount and hands
 * its serialization to BankAccount.WriteXmlElement. Writers emit fields in a fixed order. Optional
 * strings are skipped when null, two enums are written only once a private specified flag is set,
 * and the booleans and the remaining enums are always written.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Bank Account Information Aggregate (BANKACCTINFO)
	///</summary>
	public class BankAccountInfo : AbstractAccountInfo
	{
        public BankAccountInfo() { }
        /// <summary>
        /// Enum fields go through Enum.Parse, which is case-sensitive here and throws
        /// ArgumentException on text that matches no member, so one bad enum child stops the whole
        /// object from being built.
        /// </summary>
        internal BankAccountInfo(XmlNode node)
		{
			foreach(XmlNode property in node.ChildNodes)
			{

                if (property.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					 BankAccountFrom = new BankAccount(property);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589890)))
				{
					 SupportTransactionDetailDownload = InvariantFormatter.ParseBoolean(property.InnerText);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589936)))
				{
					 TransferSource = InvariantFormatter.ParseBoolean(property.InnerText);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589950)))
				{
					 TransferDestination = InvariantFormatter.ParseBoolean(property.InnerText);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589935)))
				{
					 LoanAccountType = (LoanAccountEnum)Enum.Parse(typeof(LoanAccountEnum), property.InnerText);
					 TheLoanAccountSpecified = true;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589824)))
				{
					 // The date and the amounts are kept as raw text with no parsing or
					 // validation, so they round-trip exactly as read.
					 MaturityDate = property.InnerText;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589877)))
				{
					 MaturityAmount = property.InnerText;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589863)))
				{
					 MinimumBalanceRequired = property.InnerText;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589783)))
				{
					 AccountClassification = (AccountClassificationEnum)Enum.Parse(typeof(AccountClassificationEnum), property.InnerText);
					 TheAccountClassificationSpecified = true;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589774)))
				{
					 OverdraftLimit = property.InnerText;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589797)))
				{
					 ServiceStatus = (ServiceStatusEnum)Enum.Parse(typeof(ServiceStatusEnum), property.InnerText);
				}

            }
        }



		private BankAccount TheBankAccountFrom;
		 public BankAccount BankAccountFrom
		{
			 get
			 {
				 return TheBankAccountFrom;
			 }
			 set
			 {
				 TheBankAccountFrom = value;
			 }
		}

		 		

		private bool TheSupportTransactionDetailDownload;
		 public bool SupportTransactionDetailDownload
		{
			 get
			 {
				 return TheSupportTransactionDetailDownload;
			 }
			 set
			 {
				 TheSupportTransactionDetailDownload = value;
			 }
		}

		 		

		private bool TheTransferSource;
		 public bool TransferSource
		{
			 get
			 {
				 return TheTransferSource;
			 }
			 set
			 {
				 TheTransferSource = value;
			 }
		}

		 		

		private bool TheTransferDestination;
		 public bool TransferDestination
		{
			 get
			 {
				 return TheTransferDestination;
			 }
			 set
			 {
				 TheTransferDestination = value;
			 }
		}

		 		

		private LoanAccountEnum TheLoanAccountType;
		 public LoanAccountEnum LoanAccountType
		{
			 get
			 {
				 return TheLoanAccountType;
			 }
			 set
			 {
				 TheLoanAccountType = value;
				 TheLoanAccountSpecified = true;
			 }
		}

		 		

		/// <summary>
		/// Records whether LoanAccountType was ever given, since an enum field has no null to mark
		/// absence. Both the parser and the setter set it to true and nothing here clears it, so
		/// after the first assignment the element is written on every call.
		/// </summary>
		private bool TheLoanAccountSpecified;

		 		

		private string TheMaturityDate;
		 public string MaturityDate
		{
			 get
			 {
				 return TheMaturityDate;
			 }
			 set
			 {
				 TheMaturityDate = value;
			 }
		}

		 		

		private string TheMaturityAmount;
		 public string MaturityAmount
		{
			 get
			 {
				 return TheMaturityAmount;
			 }
			 set
			 {
				 TheMaturityAmount = value;
			 }
		}

		 		

		private string TheMinimumBalanceRequired;
		 public string MinimumBalanceRequired
		{
			 get
			 {
				 return TheMinimumBalanceRequired;
			 }
			 set
			 {
				 TheMinimumBalanceRequired = value;
			 }
		}

		 		

		private AccountClassificationEnum TheAccountClassification;
		 public AccountClassificationEnum AccountClassification
		{
			 get
			 {
				 return TheAccountClassification;
			 }
			 set
			 {
				 TheAccountClassification = value;
				 TheAccountClassificationSpecified = true;
			 }
		}

		 		

		/// <summary>
		/// Plays the same role as the loan flag, for AccountClassification.
		/// </summary>
		private bool TheAccountClassificationSpecified;

		 		

		private string TheOverdraftLimit;
		 public string OverdraftLimit
		{
			 get
			 {
				 return TheOverdraftLimit;
			 }
			 set
			 {
				 TheOverdraftLimit = value;
			 }
		}

		 		

		private ServiceStatusEnum TheServiceStatus;
		 public ServiceStatusEnum ServiceStatus
		{
			 get
			 {
				 return TheServiceStatus;
			 }
			 set
			 {
				 TheServiceStatus = value;
			 }
		}

		 		


        /// <summary>
        /// Always writes the three booleans and the service status, even when the input had no such
        /// children. For example, an object parsed from a node with only an account child still
        /// gains these elements, with the booleans false and the status at the enum's default
        /// value.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter w, string elementName)
        {
			w.WriteStartElement(elementName);
			

			if (TheBankAccountFrom != null)
			{
				TheBankAccountFrom.WriteXmlElement(w, StringTable2.fmp(1901579160));
			}
			w.WriteElementString(StringTable2.fmp(1901589890), InvariantFormatter.ToInvariantString(TheSupportTransactionDetailDownload));
			w.WriteElementString(StringTable2.fmp(1901589936), InvariantFormatter.ToInvariantString(TheTransferSource));
			w.WriteElementString(StringTable2.fmp(1901589950), InvariantFormatter.ToInvariantString(TheTransferDestination));
			// The loan type is emitted only once it has been specified, so a default-valued enum
			// is not written as if it had been read.
			if (TheLoanAccountSpecified)
			{
				w.WriteElementString(StringTable2.fmp(1901589935), Enum.GetName(typeof(LoanAccountEnum), TheLoanAccountType));
			}
			if (TheMaturityDate != null)
			{
				w.WriteElementString(StringTable2.fmp(1901589824), TheMaturityDate);
			}
			if (TheMaturityAmount != null)
			{
				w.WriteElementString(StringTable2.fmp(1901589877), TheMaturityAmount);
			}
			if (TheMinimumBalanceRequired != null)
			{
				w.WriteElementString(StringTable2.fmp(1901589863), TheMinimumBalanceRequired);
			}
			if (TheAccountClassificationSpecified)
			{
				w.WriteElementString(StringTable2.fmp(1901589783), Enum.GetName(typeof(AccountClassificationEnum), TheAccountClassification));
			}
			if (TheOverdraftLimit != null)
			{
				w.WriteElementString(StringTable2.fmp(1901589774), TheOverdraftLimit);
			}
			w.WriteElementString(StringTable2.fmp(1901589797), Enum.GetName(typeof(ServiceStatusEnum), TheServiceStatus));
            w.WriteEndElement();
        }

	}



	/// <summary>
	/// Bank account identification.
	///</summary>
	public class BankAccount : AbstractAccount
	{
        public BankAccount() { }
        /// <summary>
        /// A repeated child overwrites the earlier value; string children that are missing stay
        /// null and are then left out on write.
        /// </summary>
        internal BankAccount(XmlNode node)
		{
			foreach(XmlNode property in node.ChildNodes)
			{

                if (property.LocalName.Equals(StringTable2.fmp(1901589980)))
				{
					 BankId = property.InnerText;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589963)))
				{
					 BranchId = property.InnerText;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901590008)))
				{
					 AccountId = property.InnerText;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589991)))
				{
					 AccountType = (AccountEnum)Enum.Parse(typeof(AccountEnum), property.InnerText);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589908)))
				{
					 AccountKey = property.InnerText;
				}

            }
        }



		private string TheBankId;
		 public string BankId
		{
			 get
			 {
				 return TheBankId;
			 }
			 set
			 {
				 TheBankId = value;
			 }
		}

		 		

		private string TheBranchId;
		 public string BranchId
		{
			 get
			 {
				 return TheBranchId;
			 }
			 set
			 {
				 TheBranchId = value;
			 }
		}

		 		

		private string TheAccountId;
		 public string AccountId
		{
			 get
			 {
				 return TheAccountId;
			 }
			 set
			 {
				 TheAccountId = value;
			 }
		}

		 		

		/// <summary>
		/// Defaults to SAVINGS, and the writer always emits it, so an account built without a type
		/// is written with the SAVINGS type.
		/// </summary>
		private AccountEnum TheAccountType = AccountEnum.SAVINGS;
		 public AccountEnum AccountType
		{
			 get
			 {
				 return TheAccountType;
			 }
			 set
			 {
				 TheAccountType = value;
			 }
		}

		 		

		private string TheAccountKey;
		 public string AccountKey
		{
			 get
			 {
				 return TheAccountKey;
			 }
			 set
			 {
				 TheAccountKey = value;
			 }
		}

		 		


        /// <summary>
        /// Writes in a fixed sequence, regardless of the order in the parsed input: the bank,
        /// branch and account identifiers, then the account type, then the key.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter w, string elementName)
        {
			w.WriteStartElement(elementName);

			if (TheBankId != null)
			{
				w.WriteElementString(StringTable2.fmp(1901589980), TheBankId);
			}
			if (TheBranchId != null)
			{
				w.WriteElementString(StringTable2.fmp(1901589963), TheBranchId);
			}
			if (TheAccountId != null)
			{
				w.WriteElementString(StringTable2.fmp(1901590008), TheAccountId);
			}
			w.WriteElementString(StringTable2.fmp(1901589991), Enum.GetName(typeof(AccountEnum), TheAccountType));
			if (TheAccountKey != null)
			{
				w.WriteElementString(StringTable2.fmp(1901589908), TheAccountKey);
			}
            w.WriteEndElement();
        }

	}
}
