/*
 * Wraps pending transactions together with an as-of date string. Repeated transaction children in
 * the XML are read into a list, and WriteXml writes the date first and then each transaction.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	///<summary>
	///<para>The &lt;STMTPENDTRNS&gt; Aggregate describes pending transactions.</para>
	///</summary>
	public class PendingTransactionList
	{
		private String dateAsOf;
		/// <summary>
		/// Created lazily by the getter. If it is still null, no transaction was added, and
		/// WriteXml writes only the date.
		/// </summary>
		private List<PendingTransaction> pendingTransactions;

		///<summary>
		///<para>Constructor providing default implementation</para>
		///</summary>
		public PendingTransactionList()
		{
		}

		internal PendingTransactionList(XmlNode node)
		{
		    foreach (XmlNode child in node.ChildNodes)
		    {
		        if (child.LocalName.Equals(StringTable2.fmp(1901579202)))
		        {
		            dateAsOf = child.InnerText;
		        }
		        else if (child.LocalName.Equals(StringTable2.fmp(1901561449)))
		        {
		            // Every matching child becomes a new entry, so n children give n transactions
		            // in document order. Any other child is ignored.
		            PendingTransactions.Add(new PendingTransaction(child));
		        }
		    }
		}

		public String DateAsOf
		{
			get { return dateAsOf; }
			set {
				dateAsOf = value;
			}
		}

		public List<PendingTransaction> PendingTransactions
		{
			get {
				if (pendingTransactions == null) {
					pendingTransactions = new List<PendingTransaction>();
				}
				return pendingTransactions; 
			}
			set {
				pendingTransactions = value;
			}
		}

		internal void WriteXml(XmlTextWriter writer, String elementName) {
			writer.WriteStartElement(elementName);
			if (dateAsOf != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579202), dateAsOf);
			}
			if (pendingTransactions != null && pendingTransactions.Count > 0) {
				foreach (PendingTransaction pendingTransaction in pendingTransactions) {
					pendingTransaction.WriteXml(writer, StringTable2.fmp(1901561449));
				}
			}
			writer.WriteEndElement();
		}
		
	}
}
