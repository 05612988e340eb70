/*
 * Models the stop-check messages as objects that are read from XML and written back to it. Each
 * class's internal constructor walks the direct children of an XmlNode and compares each child's
 * local name with keys from StringTable2.fmp. On a match it builds the nested object or value;
 * children that match no key are skipped. WriteXmlElement reverses this: it opens an element with
 * the caller's name and writes the children in a fixed order under the same keys. The sync classes
 * hold lists of transaction wrappers, each wrapper holds one request or response body, and each
 * parent writer passes the child's element name down to that child's writer.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// Specific element for Stop Payment on a Check.
	///</summary>
	public class StopCheckSyncRequest : AbstractSyncRequest
	{
        public StopCheckSyncRequest() { }
        /// <summary>
        /// The base constructor runs first on the same node, and this loop then picks up only the
        /// children this class knows. A repeated single-valued child overwrites the earlier one, so
        /// the last one wins. Each matching transaction child is appended instead, so two such
        /// children give a list of two in document order.
        /// </summary>
        internal StopCheckSyncRequest(XmlNode node) : base(node)
		{
			foreach(XmlNode property in node.ChildNodes)
			{

                if (property.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					 BankAccountFrom = new BankAccount(property);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					 OfxExtension = new OfxExtensionType(property);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901590042)))
				{
					// Goes through the property getter, which creates the list on first use, so
					// the backing field is non-null once any such child has been parsed.
					StopCheckTransactionRequests.Add(new StopCheckTransactionRequest(property));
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

		 		

		private OfxExtensionType TheOfxExtension;
		 public OfxExtensionType OfxExtension
		{
			 get
			 {
				 return TheOfxExtension;
			 }
			 set
			 {
				 TheOfxExtension = value;
			 }
		}

		 		

		/// <summary>
		/// The getter never returns null, even after null is assigned, because it replaces a null
		/// field with a new empty list. The writer reads this field directly, so an unused list is
		/// never allocated just to be written.
		/// </summary>
		private List<StopCheckTransactionRequest> TheStopCheckTransactionRequests;
		 public List<StopCheckTransactionRequest> StopCheckTransactionRequests
		{
			 get
			 {
				 if(TheStopCheckTransactionRequests==null)
				 {
					 TheStopCheckTransactionRequests = new List<StopCheckTransactionRequest>();
				 }
				 return TheStopCheckTransactionRequests;
			 }
			 set
			 {
				 TheStopCheckTransactionRequests = value;
			 }
		}

		 		


        /// <summary>
        /// Output order is fixed whatever order the parsed input had: the inherited WriteXml
        /// content comes first inside the element, then the account, the extension and the
        /// transactions. Each key here must stay the same as the one compared in the matching
        /// branch of the constructor.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter w, string elementName)
        {
			w.WriteStartElement(elementName);

			// Must follow WriteStartElement so the base class content is nested inside this
			// element rather than written beside it.
			WriteXml(w);
			

			if (TheBankAccountFrom != null)
			{
				TheBankAccountFrom.WriteXmlElement(w, StringTable2.fmp(1901579160));
			}

			if (TheOfxExtension != null)
			{
				TheOfxExtension.SerializeExtension(w, StringTable2.fmp(1901579079));
			}


			// A null or empty list writes nothing; otherwise each entry becomes its own element
			// under the shared key, in list order.
			if(TheStopCheckTransactionRequests!=null && TheStopCheckTransactionRequests.Count>0)
			{
				foreach(StopCheckTransactionRequest i in TheStopCheckTransactionRequests)
				{
					i.WriteXmlElement(w, StringTable2.fmp(1901590042));
				}
			}

            w.WriteEndElement();
        }



	}



	/// <summary>
	/// Specific element for Stop Payment on a Check.
	///</summary>
	public class StopCheckSyncResponse : AbstractSyncResponse
	{
        public StopCheckSyncResponse() { }
        /// <summary>
        /// Same scheme as the request: base parsing runs first, the last single-valued child wins,
        /// and each transaction response child is appended in document order.
        /// </summary>
        internal StopCheckSyncResponse(XmlNode node) : base(node)
		{
			foreach(XmlNode property in node.ChildNodes)
			{

                if (property.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					 BankAccountFrom = new BankAccount(property);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					 OfxExtension = new OfxExtensionType(property);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901590028)))
				{
					StopCheckTransactionResponses.Add(new StopCheckTransactionResponse(property));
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

		 		

		private OfxExtensionType TheOfxExtension;
		 public OfxExtensionType OfxExtension
		{
			 get
			 {
				 return TheOfxExtension;
			 }
			 set
			 {
				 TheOfxExtension = value;
			 }
		}

		 		

		private List<StopCheckTransactionResponse> TheStopCheckTransactionResponses;
		 public List<StopCheckTransactionResponse> StopCheckTransactionResponses
		{
			 get
			 {
				 if(TheStopCheckTransactionResponses==null)
				 {
					 TheStopCheckTransactionResponses = new List<StopCheckTransactionResponse>();
				 }
				 return TheStopCheckTransactionResponses;
			 }
			 set
			 {
				 TheStopCheckTransactionResponses = value;
			 }
		}

		 		


        internal void WriteXmlElement(XmlTextWriter w, string elementName)
        {
			w.WriteStartElement(elementName);

			WriteXml(w);
			

			if (TheBankAccountFrom != null)
			{
				TheBankAccountFrom.WriteXmlElement(w, StringTable2.fmp(1901579160));
			}

			if (TheOfxExtension != null)
			{
				TheOfxExtension.SerializeExtension(w, StringTable2.fmp(1901579079));
			}


			// A null or empty list writes nothing; each response is written in list order under
			// the key the constructor matches.
			if(TheStopCheckTransactionResponses!=null && TheStopCheckTransactionResponses.Count>0)
			{
				foreach(StopCheckTransactionResponse i in TheStopCheckTransactionResponses)
				{
					i.WriteXmlElement(w, StringTable2.fmp(1901590028));
				}
			}

            w.WriteEndElement();
        }



	}



	/// <summary>
	/// A request to stop a Check in a Standard transaction.
	///</summary>
	public class StopCheckTransactionRequest : AbstractTransactionRequest
	{
        public StopCheckTransactionRequest() { }
        /// <summary>
        /// Only the extension and the stop-check body are read here; a second body child replaces
        /// the first.
        /// </summary>
        internal StopCheckTransactionRequest(XmlNode node) : base(node)
		{
			foreach(XmlNode property in node.ChildNodes)
			{

                if (property.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					 OfxExtension = new OfxExtensionType(property);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901590078)))
				{
					 StopCheckRequest = new StopCheckRequest(property);
				}

            }
        }




		private OfxExtensionType TheOfxExtension;
		 public OfxExtensionType OfxExtension
		{
			 get
			 {
				 return TheOfxExtension;
			 }
			 set
			 {
				 TheOfxExtension = value;
			 }
		}

		 		

		private StopCheckRequest TheStopCheckRequest;
		 public StopCheckRequest StopCheckRequest
		{
			 get
			 {
				 return TheStopCheckRequest;
			 }
			 set
			 {
				 TheStopCheckRequest = value;
			 }
		}

		 		


        /// <summary>
        /// Writes the base content first, then the extension before the body. The body is written
        /// through its own WriteStopCheckRequest method rather than a WriteXmlElement method.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter w, string elementName)
        {
			w.WriteStartElement(elementName);

			WriteXml(w);
			

			if (TheOfxExtension != null)
			{
				TheOfxExtension.SerializeExtension(w, StringTable2.fmp(1901579079));
			}

			if (TheStopCheckRequest != null)
			{
				TheStopCheckRequest.WriteStopCheckRequest(w, StringTable2.fmp(1901590078));
			}

            w.WriteEndElement();
        }



	}



	/// <summary>
	/// A transaction response carrying the answer to a request to stop a Check.
	///</summary>
	public class StopCheckTransactionResponse : AbstractTransactionResponse
	{
        public StopCheckTransactionResponse() { }
        /// <summary>
        /// A second response body or extension child replaces the earlier one, so only the last is
        /// kept.
        /// </summary>
        internal StopCheckTransactionResponse(XmlNode node) : base(node)
		{
			foreach(XmlNode property in node.ChildNodes)
			{

                if (property.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					 OfxExtension = new OfxExtensionType(property);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901590063)))
				{
					 StopCheckResponse = new StopCheckResponse(property);
				}

            }
        }




		private OfxExtensionType TheOfxExtension;
		 public OfxExtensionType OfxExtension
		{
			 get
			 {
				 return TheOfxExtension;
			 }
			 set
			 {
				 TheOfxExtension = value;
			 }
		}

		 		

		private StopCheckResponse TheStopCheckResponse;
		 public StopCheckResponse StopCheckResponse
		{
			 get
			 {
				 return TheStopCheckResponse;
			 }
			 set
			 {
				 TheStopCheckResponse = value;
			 }
		}

		 		


        internal void WriteXmlElement(XmlTextWriter w, string elementName)
        {
			w.WriteStartElement(elementName);

			WriteXml(w);
			

			if (TheOfxExtension != null)
			{
				TheOfxExtension.SerializeExtension(w, StringTable2.fmp(1901579079));
			}

			if (TheStopCheckResponse != null)
			{
				TheStopCheckResponse.WriteXmlElement(w, StringTable2.fmp(1901590063));
			}

            w.WriteEndElement();
        }



	}



	/// <summary>
	/// A response to a request to stop a Check in a Standard transaction.
	///</summary>
	public class StopCheckResponse
	{
        public StopCheckResponse() { }
        /// <summary>
        /// There is no base class, so every field comes from this loop. Enum.Parse with this
        /// overload is case-sensitive and throws ArgumentException for text that names no
        /// CurrencyEnum member, including empty text, which aborts the whole parse.
        /// </summary>
        internal StopCheckResponse(XmlNode node)
		{
			foreach(XmlNode property in node.ChildNodes)
			{

                if (property.LocalName.Equals(StringTable2.fmp(1901578603)))
				{
					 Currency = (CurrencyEnum)Enum.Parse(typeof(CurrencyEnum), property.InnerText);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					 BankAccountFrom = new BankAccount(property);
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901590143)))
				{
					StopCheckNumbers.Add(new StopCheckNumber(property));
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901578989)))
				{
					 // The fee is kept as raw text with no numeric parsing, so it is written back
					 // exactly as it was read.
					 Fee = property.InnerText;
				}
				else if (property.LocalName.Equals(StringTable2.fmp(1901590127)))
				{
					 FeeMessage = property.InnerText;
				}

            }
        }



		/// <summary>
		/// Defaults to USD, so a response parsed without a currency child still reports USD and
		/// writes it out.
		/// </summary>
		private CurrencyEnum TheCurrency = CurrencyEnum.USD;
		 public CurrencyEnum Currency
		{
			 get
			 {
				 return TheCurrency;
			 }
			 set
			 {
				 TheCurrency = value;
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

		 		

		private List<StopCheckNumber> TheStopCheckNumbers;
		 public List<StopCheckNumber> StopCheckNumbers
		{
			 get
			 {
				 if(TheStopCheckNumbers==null)
				 {
					 TheStopCheckNumbers = new List<StopCheckNumber>();
				 }
				 return TheStopCheckNumbers;
			 }
			 set
			 {
				 TheStopCheckNumbers = value;
			 }
		}

		 		

		private string TheFee;
		 public string Fee
		{
			 get
			 {
				 return TheFee;
			 }
			 set
			 {
				 TheFee = value;
			 }
		}

		 		

		private string TheFeeMessage;
		 public string FeeMessage
		{
			 get
			 {
				 return TheFeeMessage;
			 }
			 set
			 {
				 TheFeeMessage = value;
			 }
		}

		 		


        internal void WriteXmlElement(XmlTextWriter w, string elementName)
        {
			w.WriteStartElement(elementName);
			// The currency is written unconditionally, unlike the optional fields below, which are
			// skipped when null.
			w.WriteElementString(StringTable2.fmp(1901578603), Enum.GetName(typeof(CurrencyEnum), TheCurrency));
			

			if (TheBankAccountFrom != null)
			{
				TheBankAccountFrom.WriteXmlElement(w, StringTable2.fmp(1901579160));
			}


			// A null or empty list emits nothing; each number goes through its
			// WriteStopCheckNumber writer under the shared key.
			if(TheStopCheckNumbers!=null && TheStopCheckNumbers.Count>0)
			{
				foreach(StopCheckNumber i in TheStopCheckNumbers)
				{
					i.WriteStopCheckNumber(w, StringTable2.fmp(1901590143));
				}
			}
			if (TheFee != null)
			{
				w.WriteElementString(StringTable2.fmp(1901578989), TheFee);
			}
			if (TheFeeMessage != null)
			{
				w.WriteElementString(StringTable2.fmp(1901590127), TheFeeMessage);
			}
            w.WriteEndElement();
        }

	}
}
