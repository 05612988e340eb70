using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.3.2</para>
	/// <para>Bank Statement Response (GenStmtRs)</para>
	/// </summary>
	public class Closing
	{
		/// <summary>
		/// Parameterless constructor leaves every field null, so WriteClosingXml then emits only
		/// the empty wrapper element.
		/// </summary>
		public Closing()
		{ }

		internal Closing(XmlNode node)
		{
			// Child elements are matched by exact, case-sensitive local name; unknown names are
			// skipped, and a repeated name overwrites the earlier value, so the last occurrence
			// wins.
			foreach(XmlNode child in node.ChildNodes)
			{
				// Values are kept as the raw inner text with no parsing, so dates and amounts
				// round-trip unchanged but are never validated here.
				if(child.LocalName.Equals("FIDBPTRNID"))
					this.financialInstitutionTransactionId = child.InnerText;
				else if(child.LocalName.Equals("DTOPEN"))
					this.openDate = child.InnerText;
				else if(child.LocalName.Equals("DTCLOSE"))
					this.closeDate = child.InnerText;
				else if(child.LocalName.Equals("DTNEXT"))
					this.nextDate = child.InnerText;
				else if(child.LocalName.Equals("BALOPEN"))
					this.balanceOpen = child.InnerText;
				else if(child.LocalName.Equals("BALCLOSE"))
					this.balanceClose = child.InnerText;
				else if(child.LocalName.Equals("BALMIN"))
					this.balanceMin = child.InnerText;
				else if(child.LocalName.Equals("TOTAL_DEP_CREDITS"))
					this.depositsAndCredits = child.InnerText;
				else if(child.LocalName.Equals("TOTAL_CHECKS_DEBITS"))
					this.checksAndDebits = child.InnerText;
				else if(child.LocalName.Equals("TOTAL_FEES"))
					this.totalFees = child.InnerText;
				else if(child.LocalName.Equals("TOTAL_INT"))
					this.totalInterest = child.InnerText;
				else if(child.LocalName.Equals("INT_RATE"))
					this.interestRate = child.InnerText;
				else if(child.LocalName.Equals("INTYTD"))
					this.interestYearToDate = child.InnerText;
				else if(child.LocalName.Equals("DTSTARTPOST"))
					this.postStartDate = child.InnerText;
				else if(child.LocalName.Equals("DTENDPOST"))
					this.postEndDate = child.InnerText;
				else if(child.LocalName.Equals("CREDITLINEINFO"))
					this.creditLineInfo = new CreditLineInfoType(child);
				else if(child.LocalName.Equals("MKTGINFO"))
					this.marketingInformation = child.InnerText;
				else if(child.LocalName.Equals("IMAGEDATA"))
					this.imageData = new ImageData(child);
				else if(child.LocalName.Equals("CURRENCY"))
					this.currency = new Currency(child);
				else if(child.LocalName.Equals("ORIGCURRENCY") || child.LocalName.Equals("CURDEF"))
					this.originCurrency = new Currency(child);
			}
		}

		/// <summary>
		/// Stored as given; nothing here checks it against the matching request.
		/// </summary>
		private string financialInstitutionTransactionId;
		/// <summary>
		/// <para>Financial Institution Transaction ID</para>
		/// <para>This must be the same as the &lt;PRCSTRNID&gt; element of the corresponding &lt;STMTTRNRQ&gt; message.</para>
		/// </summary>
		public string FinancialInstitutionTransactionId
		{
			get { return this.financialInstitutionTransactionId; }
			set { this.financialInstitutionTransactionId = value; }
		}

		private string openDate;
		/// <summary>
		/// <para>Opening date for stmt</para>
		/// </summary>
		public string OpenDate
		{
			get { return this.openDate; }
			set { this.openDate = value; }
		}

		private string closeDate;
		/// <summary>
		/// <para>Statement ending date</para>
		/// </summary>
		public string CloseDate
		{
			get { return this.closeDate; }
			set { this.closeDate = value; }
		}

		private string nextDate;
		/// <summary>
		/// <para>Next scheduled statement date</para>
		/// </summary>
		public string NextDate
		{
			get { return this.nextDate; }
			set { this.nextDate = value; }
		}

		private string balanceOpen;
		/// <summary>
		/// <para>Opening balance</para>
		/// </summary>
		public string BalanceOpen
		{
			get { return this.balanceOpen; }
			set { this.balanceOpen = value; }
		}

		private string balanceClose;
		/// <summary>
		/// <para>Ending balance</para>
		/// </summary>
		public string BalanceClose
		{
			get { return this.balanceClose; }
			set { this.balanceClose = value; }
		}

		private string balanceMin;
		/// <summary>
		/// <para>Minimum balance owed</para>
		/// </summary>
		public string BalanceMin
		{
			get { return this.balanceMin; }
			set { this.balanceMin = value; }
		}

		private string depositsAndCredits;
		/// <summary>
		/// <para>For total dep, credits, and intct</para>
		/// </summary>
		public string DepositsAndCredits
		{
			get { return this.depositsAndCredits; }
			set { this.depositsAndCredits = value; }
		}

		private string checksAndDebits;
		/// <summary>
		/// <para>For totals of checks, debits, and svcchg</para>
		/// </summary>
		public string ChecksAndDebits
		{
			get { return this.checksAndDebits; }
			set { this.checksAndDebits = value; }
		}

		private string totalFees;
		/// <summary>
		/// <para>Total fees charged in the period</para>
		/// </summary>
		public string TotalFees
		{
			get { return this.totalFees; }
			set { this.totalFees = value; }
		}

		private string totalInterest;
		/// <summary>
		/// <para>Total interest paid or charged for the period</para>
		/// </summary>
		public string TotalInterest
		{
			get { return this.totalInterest; }
			set { this.totalInterest = value; }
		}

		private string interestRate;
		/// <summary>
		/// <para>Interest rate for the period</para>
		/// </summary>
		public string InterestRate
		{
			get { return this.interestRate; }
			set { this.interestRate = value; }
		}

		private string interestYearToDate;
		/// <summary>
		/// <para>Interest earned or paid YTD</para>
		/// </summary>
		public string InterestYearToDate
		{
			get { return this.interestYearToDate; }
			set { this.interestYearToDate = value; }
		}

		private string postStartDate;
		/// <summary>
		/// <para>Start (prior statement end) date for posting txns</para>
		/// </summary>
		public string PostStartDate
		{
			get { return this.postStartDate; }
			set { this.postStartDate = value; }
		}

		private string postEndDate;
		/// <summary>
		/// <para>End (current statement end) date for posting txns</para>
		/// </summary>
		public string PostEndDate
		{
			get { return this.postEndDate; }
			set { this.postEndDate = value; }
		}

		private CreditLineInfoType creditLineInfo;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.3.8.4</para>
		/// <para>Transaction Related Information</para>
		/// <para>Transaction Related Credit Line Information</para>
		/// </summary>
		public CreditLineInfoType CreditLineInfo
		{
			get { return this.creditLineInfo; }
			set { this.creditLineInfo = value; }
		}

		private string marketingInformation;
		/// <summary>
		/// <para>Marketing Information</para>
		/// <para>User defined marketing information.  The message receiver should display this 
		/// information to the user. This information is not displayed as part of normal OFX 
		/// message processing.</para>
		/// </summary>
		public string MarketingInformation
		{
			get { return this.marketingInformation; }
			set { this.marketingInformation = value; }
		}

		private ImageData imageData;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.3.11</para>
		/// <para>Image Output File Data</para>
		/// </summary>
		public ImageData ImageData
		{
			get { return this.imageData; }
			set { this.imageData = value; }
		}

		private Currency currency;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.3.3</para>
		/// <para>Currency</para>
		/// </summary>
		public Currency Currency
		{
			get { return this.currency; }
			set { this.currency = value; }
		}

		private Currency originCurrency;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.3.3</para>
		/// <para>Currency</para>
		/// <para>Originating Currency</para>
		/// </summary>
		public Currency OriginCurrency
		{
			get { return this.originCurrency; }
			set { this.originCurrency = value; }
		}

		/// <summary>
		/// Writes the element under the caller's name rather than a fixed tag, so the same object
		/// can serve under different parent tags.
		/// </summary>
		internal void WriteClosingXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			// Each field is written only when non-null, so absent input elements stay absent on
			// output; an empty string is still written as an empty element.
			if(null != this.financialInstitutionTransactionId)
				tw.WriteElementString("FIDBPTRNID", this.financialInstitutionTransactionId);

			if(null != this.openDate)
				tw.WriteElementString("DTOPEN", this.openDate);

			if(null != this.closeDate)
				tw.WriteElementString("DTCLOSE", this.closeDate);

			if(null != this.nextDate)
				tw.WriteElementString("DTNEXT", this.nextDate);

			if(null != this.balanceOpen)
				tw.WriteElementString("BALOPEN", this.balanceOpen);

			if(null != this.balanceClose)
				tw.WriteElementString("BALCLOSE", this.balanceClose);

			if(null != this.balanceMin)
				tw.WriteElementString("BALMIN", this.balanceMin);

			if(null != this.depositsAndCredits)
				tw.WriteElementString("TOTAL_DEP_CREDITS", this.depositsAndCredits);

			if(null != this.checksAndDebits)
				tw.WriteElementString("TOTAL_CHECKS_DEBITS", this.checksAndDebits);

			if(null != this.totalFees)
				tw.WriteElementString("TOTAL_FEES", this.totalFees);

			if(null != this.totalInterest)
				tw.WriteElementString("TOTAL_INT", this.totalInterest);

			if(null != this.interestRate)
				tw.WriteElementString("INT_RATE", this.interestRate);

			if(null != this.interestYearToDate)
				tw.WriteElementString("INTYTD", this.interestYearToDate);

			if(null != this.postStartDate)
				tw.WriteElementString("DTSTARTPOST", this.postStartDate);

			if(null != this.postEndDate)
				tw.WriteElementString("DTENDPOST", this.postEndDate);

			// Nested aggregates write themselves under the tag passed here, which must match the
			// name the constructor reads.
			if(null != this.creditLineInfo)
				this.creditLineInfo.WriteCreditLineXml(tw, "CREDITLINEINFO");

			if(null != this.marketingInformation)
				tw.WriteElementString("MKTGINFO", this.marketingInformation);

			if(null != this.imageData)
				this.imageData.WriteElement(tw, "IMAGEDATA");

			if(null != this.currency)
				this.currency.WriteCurrencyXml(tw, "CURRENCY");

			if(null != this.originCurrency)
				this.originCurrency.WriteCurrencyXml(tw, "CURDEF");

			// Closes the element opened with the caller-supplied name.
			tw.WriteEndElement(); // "Closing"
		}
	}
}
