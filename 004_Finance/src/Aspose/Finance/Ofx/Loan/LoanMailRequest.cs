/*
 * Pairs a source loan account with a mail message and moves both between an XML node and objects.
 * The internal constructor hands matching children to LoanAccount and Mail. WriteLoanMailRequest
 * writes the non-null ones back, account first, under a caller-chosen name.
 * LoanMailTransactionRequest builds and writes it.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class LoanMailRequest
	{
		private LoanAccount _loanAccountFrom;

		private Mail _mail;

		public LoanMailRequest()
		{
		}

		internal LoanMailRequest(System.Xml.XmlNode messageRootNode)
		{
			// Unknown children are skipped, and a repeated name keeps the last element.
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					this._loanAccountFrom = new LoanAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579196)))
				{
					this._mail = new Mail(childNode);
				}
			}
		}

		public LoanAccount LoanAccountFrom
		{
			get
			{
				return this._loanAccountFrom; 
			}

			set
			{
				 this._loanAccountFrom = value; 
			}
		}
		
		public Mail Mail
		{
			get
			{
				return this._mail; 
			}

			set
			{
				 this._mail = value; 
			}
		}

        /// <summary>
        /// With both parts null, an empty element is still written.
        /// </summary>
        internal void WriteLoanMailRequest(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			
			if (this._loanAccountFrom != null)
			{
				this._loanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			
			if (this._mail != null)
			{
				this._mail.SerializeMail(writer, StringTable2.fmp(1901579196));
			}
			
			writer.WriteEndElement();
		}
	}
}
