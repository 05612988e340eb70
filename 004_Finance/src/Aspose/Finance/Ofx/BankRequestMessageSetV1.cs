/*
 * Holds the bank request message set: ten lists, one for each kind of bank request, parsed from
 * XML and written back to it. The internal constructor sorts each child of the given node into its
 * list by comparing the child's local name with keys from StringTable2.fmp. It builds the request
 * object from that child and skips unknown names. WriteXmlElement then emits the lists group by
 * group in a fixed order, each item through its own type's writer method and under the same key
 * used for parsing. The getters create the lists on demand, while the writer reads the backing
 * fields, so empty groups produce no output.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// bank message-set
	///</summary>
	public class BankRequestMessageSetV1 : AbstractRequestMessageSet
	{
        public BankRequestMessageSetV1() { }
        /// <summary>
        /// Each child goes to at most one list, chosen by the first key that matches its local
        /// name. Children of the same kind are appended in document order, so three statement
        /// requests give a three-item list.
        /// </summary>
        internal BankRequestMessageSetV1(XmlNode node)
		{
			foreach(XmlNode property in node.ChildNodes)
			{

                if (property.LocalName.Equals(StringTable2.fmp(1901589717)))
				{
					// Each Add goes through the property getter, so a list is allocated only for
					// the kinds that actually occur in the node.
					StatementTransactionRequests.Add(new Bank.StatementTransactionRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589701)))
				{
					StatementEndTransactionRequests.Add(new Bank.StatementEndTransactionRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901578459)))
				{
					IntraTransactionRequests.Add(new Bank.IntraTransactionRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901578350)))
				{
					RecurringIntraTransactionRequests.Add(new Bank.RecurringIntraTransactionRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901590042)))
				{
					StopCheckTransactionRequests.Add(new Bank.StopCheckTransactionRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901579128)))
				{
					BankMailTransactionRequests.Add(new Bank.BankMailTransactionRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589750)))
				{
					BankMailSyncRequests.Add(new Bank.BankMailSyncRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589741)))
				{
					StopCheckSyncRequests.Add(new Bank.StopCheckSyncRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589662)))
				{
					IntraSyncRequests.Add(new Bank.IntraSyncRequest(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901589680)))
				{
					RecurringIntraSyncRequests.Add(new Bank.RecurringIntraSyncRequest(property));
				}

            }
        }



		/// <summary>
		/// Every list property here follows one pattern: the getter swaps a null backing field for
		/// a new empty list, so callers can Add without checking. The setter accepts any list,
		/// including null.
		/// </summary>
		private List<Bank.StatementTransactionRequest> TheStatementTransactionRequests;
		 public List<Bank.StatementTransactionRequest> StatementTransactionRequests
		{
			 get
			 {
				 if(TheStatementTransactionRequests==null)
				 {
					 TheStatementTransactionRequests = new List<Bank.StatementTransactionRequest>();
				 }
				 return TheStatementTransactionRequests;
			 }
			 set
			 {
				 TheStatementTransactionRequests = value;
			 }
		}

		 		

		private List<Bank.StatementEndTransactionRequest> TheStatementEndTransactionRequests;
		 public List<Bank.StatementEndTransactionRequest> StatementEndTransactionRequests
		{
			 get
			 {
				 if(TheStatementEndTransactionRequests==null)
				 {
					 TheStatementEndTransactionRequests = new List<Bank.StatementEndTransactionRequest>();
				 }
				 return TheStatementEndTransactionRequests;
			 }
			 set
			 {
				 TheStatementEndTransactionRequests = value;
			 }
		}

		 		

		private List<Bank.IntraTransactionRequest> TheIntraTransactionRequests;
		 public List<Bank.IntraTransactionRequest> IntraTransactionRequests
		{
			 get
			 {
				 if(TheIntraTransactionRequests==null)
				 {
					 TheIntraTransactionRequests = new List<Bank.IntraTransactionRequest>();
				 }
				 return TheIntraTransactionRequests;
			 }
			 set
			 {
				 TheIntraTransactionRequests = value;
			 }
		}

		 		

		private List<Bank.RecurringIntraTransactionRequest> TheRecurringIntraTransactionRequests;
		 public List<Bank.RecurringIntraTransactionRequest> RecurringIntraTransactionRequests
		{
			 get
			 {
				 if(TheRecurringIntraTransactionRequests==null)
				 {
					 TheRecurringIntraTransactionRequests = new List<Bank.RecurringIntraTransactionRequest>();
				 }
				 return TheRecurringIntraTransactionRequests;
			 }
			 set
			 {
				 TheRecurringIntraTransactionRequests = value;
			 }
		}

		 		

		private List<Bank.StopCheckTransactionRequest> TheStopCheckTransactionRequests;
		 public List<Bank.StopCheckTransactionRequest> StopCheckTransactionRequests
		{
			 get
			 {
				 if(TheStopCheckTransactionRequests==null)
				 {
					 TheStopCheckTransactionRequests = new List<Bank.StopCheckTransactionRequest>();
				 }
				 return TheStopCheckTransactionRequests;
			 }
			 set
			 {
				 TheStopCheckTransactionRequests = value;
			 }
		}

		 		

		private List<Bank.BankMailTransactionRequest> TheBankMailTransactionRequests;
		 public List<Bank.BankMailTransactionRequest> BankMailTransactionRequests
		{
			 get
			 {
				 if(TheBankMailTransactionRequests==null)
				 {
					 TheBankMailTransactionRequests = new List<Bank.BankMailTransactionRequest>();
				 }
				 return TheBankMailTransactionRequests;
			 }
			 set
			 {
				 TheBankMailTransactionRequests = value;
			 }
		}

		 		

		private List<Bank.BankMailSyncRequest> TheBankMailSyncRequests;
		 public List<Bank.BankMailSyncRequest> BankMailSyncRequests
		{
			 get
			 {
				 if(TheBankMailSyncRequests==null)
				 {
					 TheBankMailSyncRequests = new List<Bank.BankMailSyncRequest>();
				 }
				 return TheBankMailSyncRequests;
			 }
			 set
			 {
				 TheBankMailSyncRequests = value;
			 }
		}

		 		

		private List<Bank.StopCheckSyncRequest> TheStopCheckSyncRequests;
		 public List<Bank.StopCheckSyncRequest> StopCheckSyncRequests
		{
			 get
			 {
				 if(TheStopCheckSyncRequests==null)
				 {
					 TheStopCheckSyncRequests = new List<Bank.StopCheckSyncRequest>();
				 }
				 return TheStopCheckSyncRequests;
			 }
			 set
			 {
				 TheStopCheckSyncRequests = value;
			 }
		}

		 		

		private List<Bank.IntraSyncRequest> TheIntraSyncRequests;
		 public List<Bank.IntraSyncRequest> IntraSyncRequests
		{
			 get
			 {
				 if(TheIntraSyncRequests==null)
				 {
					 TheIntraSyncRequests = new List<Bank.IntraSyncRequest>();
				 }
				 return TheIntraSyncRequests;
			 }
			 set
			 {
				 TheIntraSyncRequests = value;
			 }
		}

		 		

		private List<Bank.RecurringIntraSyncRequest> TheRecurringIntraSyncRequests;
		 public List<Bank.RecurringIntraSyncRequest> RecurringIntraSyncRequests
		{
			 get
			 {
				 if(TheRecurringIntraSyncRequests==null)
				 {
					 TheRecurringIntraSyncRequests = new List<Bank.RecurringIntraSyncRequest>();
				 }
				 return TheRecurringIntraSyncRequests;
			 }
			 set
			 {
				 TheRecurringIntraSyncRequests = value;
			 }
		}

		 		


        /// <summary>
        /// Grouping loses the original interleaving. For example, a node whose children were a
        /// stop-check sync request followed by an intra transaction request is written with the
        /// intra transaction request first, because intra transactions come third in this sequence
        /// and stop-check syncs eighth. Within a group, items keep their list order.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter w, string elementName)
        {
			w.WriteStartElement(elementName);


			// Checking the field rather than the property avoids allocating a list just to find it
			// empty; a null or empty list writes nothing.
			if(TheStatementTransactionRequests!=null && TheStatementTransactionRequests.Count>0)
			{
				foreach(Bank.StatementTransactionRequest i in TheStatementTransactionRequests)
				{
					// Writer method names differ by type, but each call must use the same key the
					// constructor matches for that list so that a written set parses back into the
					// same lists.
					i.WriteStatementTransactionRequest(w, StringTable2.fmp(1901589717));
				}
			}

			if(TheStatementEndTransactionRequests!=null && TheStatementEndTransactionRequests.Count>0)
			{
				foreach(Bank.StatementEndTransactionRequest i in TheStatementEndTransactionRequests)
				{
					i.WriteStatementEndTransactionRequest(w, StringTable2.fmp(1901589701));
				}
			}

			if(TheIntraTransactionRequests!=null && TheIntraTransactionRequests.Count>0)
			{
				foreach(Bank.IntraTransactionRequest i in TheIntraTransactionRequests)
				{
					i.WriteIntraTransactionRequestXml(w, StringTable2.fmp(1901578459));
				}
			}

			if(TheRecurringIntraTransactionRequests!=null && TheRecurringIntraTransactionRequests.Count>0)
			{
				foreach(Bank.RecurringIntraTransactionRequest i in TheRecurringIntraTransactionRequests)
				{
					i.WriteRecurringIntraTransactionRequest(w, StringTable2.fmp(1901578350));
				}
			}

			if(TheStopCheckTransactionRequests!=null && TheStopCheckTransactionRequests.Count>0)
			{
				foreach(Bank.StopCheckTransactionRequest i in TheStopCheckTransactionRequests)
				{
					// The stop-check types expose WriteXmlElement instead of a writer named after
					// the type. The transaction and sync forms use different keys, so on reading
					// each lands in its own list.
					i.WriteXmlElement(w, StringTable2.fmp(1901590042));
				}
			}

			if(TheBankMailTransactionRequests!=null && TheBankMailTransactionRequests.Count>0)
			{
				foreach(Bank.BankMailTransactionRequest i in TheBankMailTransactionRequests)
				{
					i.WriteBankMailTransactionRequest(w, StringTable2.fmp(1901579128));
				}
			}

			if(TheBankMailSyncRequests!=null && TheBankMailSyncRequests.Count>0)
			{
				foreach(Bank.BankMailSyncRequest i in TheBankMailSyncRequests)
				{
					i.WriteBankMailSyncRequest(w, StringTable2.fmp(1901589750));
				}
			}

			if(TheStopCheckSyncRequests!=null && TheStopCheckSyncRequests.Count>0)
			{
				foreach(Bank.StopCheckSyncRequest i in TheStopCheckSyncRequests)
				{
					i.WriteXmlElement(w, StringTable2.fmp(1901589741));
				}
			}

			if(TheIntraSyncRequests!=null && TheIntraSyncRequests.Count>0)
			{
				foreach(Bank.IntraSyncRequest i in TheIntraSyncRequests)
				{
					i.WriteIntraSyncRequestXml(w, StringTable2.fmp(1901589662));
				}
			}

			if(TheRecurringIntraSyncRequests!=null && TheRecurringIntraSyncRequests.Count>0)
			{
				foreach(Bank.RecurringIntraSyncRequest i in TheRecurringIntraSyncRequests)
				{
					i.WriteRecurringIntraSyncRequest(w, StringTable2.fmp(1901589680));
				}
			}

            // Closes the element opened with elementName, so every group above is nested inside
            // it.
            w.WriteEndElement();
        }



	}
}
