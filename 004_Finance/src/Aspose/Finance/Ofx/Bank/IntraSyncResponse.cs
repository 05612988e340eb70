/*
 * Mirrors the synchronization request on the response side: a source account, an optional
 * extension and a list of wrapped transfer responses. The base constructor gets the node first,
 * then each known child is routed by LocalName. WriteIntraSyncResponseXml writes the inherited
 * WriteXml content, then the account, extension and responses in that order. Which of three
 * element names the account is written under depends only on the runtime class stored in
 * accountFrom.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7</para>
	/// <para>Intrabank Transfer Aggregates</para>
	/// </summary>
	public class IntraSyncResponse : AbstractSyncResponse
	{
		public IntraSyncResponse()
		{ }

		internal IntraSyncResponse(XmlNode node)
			: base( node )
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				// Three different account elements share accountFrom, and the last one present
				// wins. A LOANACCTTO child is read as a LoanAccount and written back under the
				// same name.
				if(child.LocalName.Equals("BANKACCTFROM"))
					this.accountFrom = new BankAccount(child);
				else if(child.LocalName.Equals("CCACCTFROM"))
					this.accountFrom = new CreditCardAccount(child);
				else if(child.LocalName.Equals("LOANACCTTO"))
					this.accountFrom = new LoanAccount(child);
				else if(child.LocalName.Equals("OFXEXTENSION"))
					this.ofxExtension = new OfxExtensionType(child);
				else if(child.LocalName.Equals("XFERTRNRS"))
					this.IntraTransactionResponses.Add(new IntraTransactionResponse(child));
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

		private List<IntraTransactionResponse> intraTransactionResponses;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.7.9</para>
		/// <para>Transfer Response Transaction Wrapper</para>
		/// </summary>
		public List<IntraTransactionResponse> IntraTransactionResponses
		{
			// The null check lets the parser call Add without setup. A null assigned through the
			// setter is replaced by a fresh empty list on the next get.
			get
			{
				if(null == this.intraTransactionResponses)
					this.intraTransactionResponses = new List<IntraTransactionResponse>();

				return this.intraTransactionResponses;
			}
			set { this.intraTransactionResponses = value; }
		}

		internal void WriteIntraSyncResponseXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			// Called before the account is written, so the base content comes first inside the
			// element.
			WriteXml(tw);

			if(null != this.accountFrom)
				if(this.accountFrom is BankAccount)
					(this.accountFrom as BankAccount).WriteXmlElement(tw, "BANKACCTFROM");
				else if(this.accountFrom is CreditCardAccount)
					(this.accountFrom as CreditCardAccount).WriteXml(tw, "CCACCTFROM");
				else if(this.accountFrom is LoanAccount)
					(this.accountFrom as LoanAccount).WriteXml(tw, "LOANACCTTO");

			if(null != this.ofxExtension)
				this.ofxExtension.SerializeExtension(tw, "OFXEXTENSION");

			// Uses the field, so an untouched object emits no XFERTRNRS and keeps its list
			// unallocated. Each response writes its own element in list order.
			if(null != this.intraTransactionResponses && this.intraTransactionResponses.Count > 0)
				foreach(IntraTransactionResponse itr in this.intraTransactionResponses)
					itr.WriteIntraTransactionResponseXml(tw, "XFERTRNRS");

			tw.WriteEndElement(); // "IntraSyncResponse"
		}
	}
}
