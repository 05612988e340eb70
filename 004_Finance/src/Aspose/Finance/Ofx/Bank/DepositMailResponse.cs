/*
 * Holds a deposit mail response. The internal constructor reads it from an XML node, the
 * properties expose and replace each part, and WriteDepositMailResponseXml writes it out again.
 * Reading and writing use the same element names, so a node read here is written back with its
 * known children in a fixed order and any other children dropped. The account and mail aggregates
 * are handed to BankAccount and Mail, while the amount, date and fee stay raw strings with no
 * numeric or date parsing.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.8.2</para>
	/// <para>Deposit Mail Response</para>
	/// </summary>
	public class DepositMailResponse : AbstractMailResponse
	{
		public DepositMailResponse()
		{ }

		/// <summary>
		/// Names are matched case-sensitively against LocalName. If a name repeats, its last
		/// occurrence wins, and a missing one leaves its field null.
		/// </summary>
		internal DepositMailResponse(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("BANKACCTFROM"))
					this.bankAccountFrom = new BankAccount(child);
				else if(child.LocalName.Equals("MAIL"))
					this.mail = new Mail(child);
				else if(child.LocalName.Equals("TRNAMT"))
					this.transactionAmount = child.InnerText;
				else if(child.LocalName.Equals("USERDATE"))
					this.userDate = child.InnerText;
				else if(child.LocalName.Equals("FEE"))
					this.fee = child.InnerText;
			}
		}

		private BankAccount bankAccountFrom;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.3.8.2</para>
		/// <para>Transaction Related Account Information</para>
		/// <para>Account From</para>
		/// </summary>
		public BankAccount BankAccountFrom
		{
			get { return this.bankAccountFrom; }
			set { this.bankAccountFrom = value; }
		}

		private Mail mail;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.2</para>
		/// <para>Address information</para>
		/// </summary>
		public Mail Mail
		{
			get { return this.mail; }
			set { this.mail = value; }
		}

		private string transactionAmount;
		/// <summary>
		/// <para>Transaction Amount</para>
		/// </summary>
		public string TransactionAmount
		{
			get { return this.transactionAmount; }
			set { this.transactionAmount = value; }
		}

		private string userDate;
		/// <summary>
		/// <para>User Date</para>
		/// </summary>
		public string UserDate
		{
			get { return this.userDate; }
			set { this.userDate = value; }
		}

		private string fee;
		/// <summary>
		/// <para>Fee (if posted)</para>
		/// </summary>
		public string Fee
		{
			get { return this.fee; }
			set { this.fee = value; }
		}

		/// <summary>
		/// Each part is written only when non-null, so a default-constructed object produces just
		/// an empty element named by the caller.
		/// </summary>
		internal void WriteDepositMailResponseXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.bankAccountFrom)
				this.bankAccountFrom.WriteXmlElement(tw, "BANKACCTFROM");

			if(null != this.mail)
				this.mail.SerializeMail(tw, "MAIL");

			if(null != this.transactionAmount)
				tw.WriteElementString("TRNAMT", this.transactionAmount);

			if(null != this.userDate)
				tw.WriteElementString("USERDATE", this.userDate);

			if(null != this.fee)
				tw.WriteElementString("FEE", this.fee);

			tw.WriteEndElement(); // "DepositMailResponse"
		}
	}
}
