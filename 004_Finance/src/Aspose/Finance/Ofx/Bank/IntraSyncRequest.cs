/*
 * Models an intrabank transfer synchronization request: a source account, an optional extension
 * and any number of wrapped transfer requests. The XML constructor passes the node to the base
 * class first, then sorts the children by element name into these fields. WriteIntraSyncRequestXml
 * writes them back in a fixed order after the inherited WriteXml output. The concrete account
 * class chosen on read decides which element name the account is written under.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7</para>
	/// <para>Intrabank Transfer Aggregates</para>
	/// </summary>
	public class IntraSyncRequest : AbstractSyncRequest
	{
		public IntraSyncRequest()
		{ }

		internal IntraSyncRequest(XmlNode node)
			: base( node )
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				// BANKACCTFROM, CCACCTFROM and LOANACCTTO all land in the same accountFrom field,
				// so if more than one appears only the last survives.
				if(child.LocalName.Equals("BANKACCTFROM"))
					this.accountFrom = new BankAccount(child);
				else if(child.LocalName.Equals("CCACCTFROM"))
					this.accountFrom = new CreditCardAccount(child);
				else if(child.LocalName.Equals("LOANACCTTO"))
					this.accountFrom = new LoanAccount(child);
				else if(child.LocalName.Equals("OFXEXTENSION"))
					this.ofxExtension = new OfxExtensionType(child);
				else if(child.LocalName.Equals("XFERTRNRQ"))
					this.IntraTransactionRequests.Add(new IntraTransactionRequest(child));
			}
		}

		private AbstractAccount accountFrom;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.3.8.2</para>
		/// <para>Transaction Related Account Information</para>
		/// <para>Account From</para>
		/// </summary>
		public AbstractAccount AccountFrom
		{
			get { return this.accountFrom; }
			set { this.accountFrom = value; }
		}

		private OfxExtensionType ofxExtension;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.99</para>
		/// <para>OFX Extension</para>
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtension; }
			set { this.ofxExtension = value; }
		}

		private List<IntraTransactionRequest> intraTransactionRequests;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.7.8</para>
		/// <para>Transfer Request Transaction Wrapper</para>
		/// </summary>
		public List<IntraTransactionRequest> IntraTransactionRequests
		{
			// The list is created lazily so the parser can Add through the property. Assigning
			// null resets it, and the next read creates a new empty list.
			get
			{
				if(null == this.intraTransactionRequests)
					this.intraTransactionRequests = new List<IntraTransactionRequest>();

				return this.intraTransactionRequests;
			}
			set { this.intraTransactionRequests = value; }
		}

		internal void WriteIntraSyncRequestXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			WriteXml(tw);

			// The else-if chain binds to the inner type tests, and an account of any other
			// subclass writes nothing here. Adding an else to the null check would need braces.
			if(null != this.accountFrom)
				if(this.accountFrom is BankAccount)
					(this.accountFrom as BankAccount).WriteXmlElement(tw, "BANKACCTFROM");
				else if(this.accountFrom is CreditCardAccount)
					(this.accountFrom as CreditCardAccount).WriteXml(tw, "CCACCTFROM");
				else if(this.accountFrom is LoanAccount)
					(this.accountFrom as LoanAccount).WriteXml(tw, "LOANACCTTO");

			if(null != this.ofxExtension)
				this.ofxExtension.SerializeExtension(tw, "OFXEXTENSION");

			// Reads the field rather than the property, so writing never allocates an empty list.
			if(null != this.intraTransactionRequests && this.intraTransactionRequests.Count > 0)
				foreach(IntraTransactionRequest itr in this.intraTransactionRequests)
					itr.WriteIntraTransactionRequestXml(tw, "XFERTRNRQ");

			tw.WriteEndElement(); // "IntraSyncRequest"
		}
	}
}
