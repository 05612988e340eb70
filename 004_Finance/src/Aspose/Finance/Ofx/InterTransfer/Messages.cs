/*
 * Models the InterTransfer message tree and converts it to and from XML. Sync requests and
 * responses hold an account, an optional extension and a list of transaction wrappers; each
 * wrapper holds one request or response of the InterRequest, InterModRequest or
 * InterCancellationRequest family, and a parallel set of Recurring types repeats this shape. Each
 * type reads itself in an internal constructor that walks an XmlNode's children and matches their
 * local names against StringTable2.fmp keys. It writes itself back in an internal method that
 * opens an element named by the caller's tag, emits its children in a fixed order using the same
 * keys, and closes the element. Parents call their children's write methods between their own
 * start and end calls, so the nesting of the output follows the object graph.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// Holds the result fields for one transfer, plus its currency. When read from XML, unknown
	/// child elements are ignored. Because each branch assigns a single field, a repeated child
	/// overwrites the value read before it.
	/// </summary>
	public class InterResponse : AbstractInterResponse
	{
		private string serverId;

		private TransferInfo transferInfo;

		private string transferPosted;

		private string postedDate;

		private string referenceNumber;

		private string referenceServerId;

		private TransferProcessingStatus transferProcessingStatus;

		/// <summary>
		/// Starts as USD, so a response built in code or parsed from XML without a currency element
		/// still writes USD.
		/// </summary>
		private CurrencyEnum curdef = CurrencyEnum.USD;

		public InterResponse()
		{
		}

		/// <summary>
		/// Visits every direct child once, in document order, and sets at most one property per
		/// child. The element order in the input does not matter, because WriteResponse writes the
		/// fields in its own fixed order.
		/// </summary>
		internal InterResponse(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578603)))
				{
					// Enum.Parse matches the element text against CurrencyEnum member names
					// case-sensitively, and also accepts a numeric string. Any other text throws,
					// which aborts construction of the whole response.
					Currency = (CurrencyEnum)Enum.Parse(typeof(CurrencyEnum), childNode.InnerText);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578589)))
				{
					ServerId = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578571)))
				{
					// The child node is handed to TransferInfo as a whole, so the nested elements
					// are parsed there and not in this loop.
					TransferInfo = new TransferInfo(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578518)))
				{
					TransferProjectDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578502)))
				{
					PostedDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585530)))
				{
					ReferenceNumber = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578551)))
				{
					ReferenceServerId = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578616)))
				{
					TransferProcessingStatus = new TransferProcessingStatus(childNode);
				}
			}
		}

		public CurrencyEnum Currency
		{
			get
			{
				return curdef;
			}
			set
			{
				curdef = value;
			}
		}

		public string ServerId
		{
			get
			{
				return serverId;
			}
			set
			{
				serverId = value;
			}
		}

		public TransferInfo TransferInfo
		{
			get
			{
				return transferInfo;
			}
			set
			{
				transferInfo = value;
			}
		}

		/// <summary>
		/// Backed by the transferPosted field. It is read from and written to the same element key
		/// in the constructor and in WriteResponse, so values round-trip under this property name.
		/// </summary>
		public string TransferProjectDate
		{
			get
			{
				return transferPosted;
			}
			set
			{
				transferPosted = value;
			}
		}

		public string PostedDate
		{
			get
			{
				return postedDate;
			}
			set
			{
				postedDate = value;
			}
		}

		public string ReferenceNumber
		{
			get
			{
				return referenceNumber;
			}
			set
			{
				referenceNumber = value;
			}
		}

		public string ReferenceServerId
		{
			get
			{
				return referenceServerId;
			}
			set
			{
				referenceServerId = value;
			}
		}

		public TransferProcessingStatus TransferProcessingStatus
		{
			get
			{
				return transferProcessingStatus;
			}
			set
			{
				transferProcessingStatus = value;
			}
		}

		/// <summary>
		/// Writes one element named by the caller's tag. Every field except the currency is
		/// optional and is written only when it is not null. The key for each field matches the key
		/// the XmlNode constructor reads, so a response written here and parsed back gives the same
		/// values.
		/// </summary>
		internal void WriteResponse(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			// Written unconditionally, before any other child, using the enum member name.
			writer.WriteElementString(StringTable2.fmp(1901578603), Enum.GetName(typeof(CurrencyEnum), curdef));
			// A null check and not an emptiness check, so an empty string still produces an empty
			// element.
			if (serverId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578589), serverId);
			}
			if (transferInfo != null)
			{
				// TransferInfo opens and closes its own element under the given key, so this call
				// nests inside the element opened at the start of this method.
				transferInfo.WriteTransferXml(writer, StringTable2.fmp(1901578571));
			}
			if (transferPosted != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578518), transferPosted);
			}
			if (postedDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578502), postedDate);
			}
			if (referenceNumber != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901585530), referenceNumber);
			}
			if (referenceServerId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578551), referenceServerId);
			}
			if (transferProcessingStatus != null)
			{
				transferProcessingStatus.WriteProcessingStatusXml(writer, StringTable2.fmp(1901578616));
			}
			// Closes the element opened with the caller's tag. Every nested writer above has
			// already closed its own element, which keeps the writer's nesting balanced.
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Groups an account element, an optional extension and any number of InterTransactionRequest
	/// items under the sync-request fields handled by AbstractSyncRequest.
	/// </summary>
	public class InterSyncRequest : AbstractSyncRequest
	{
		private AbstractAccount accountTo;

		private OfxExtensionType ofxExtension;

		private List<InterTransactionRequest> transactionRequest;

		public InterSyncRequest()
		{
		}

		/// <summary>
		/// The base constructor reads its own fields from the same node first. This loop then looks
		/// only for the account, the extension and the transaction children, so children that the
		/// base handles fall through every branch here.
		/// </summary>
		internal InterSyncRequest(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					// Only one account object is kept. If the node has several account elements of
					// any of the three kinds, the last one in document order wins.
					accountTo = new BankAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579149)))
				{
					accountTo = new CreditCardAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					accountTo = new LoanAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585513)))
				{
					// Goes through the property and not the field, so the list is created on the
					// first matching child. A node without such children leaves the field null.
					InterTransactionRequests.Add(new InterTransactionRequest(childNode));
				}
			}
		}

		/// <summary>
		/// Backed by accountTo, which the constructor fills from a BankAccount, CreditCardAccount
		/// or LoanAccount element.
		/// </summary>
		public AbstractAccount AccountFrom
		{
			get
			{
				return accountTo;
			}
			set
			{
				accountTo = value;
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		/// <summary>
		/// The getter creates an empty list on first read, so callers can Add without a null check.
		/// Setting null is allowed, and the next read creates a fresh empty list.
		/// </summary>
		public List<InterTransactionRequest> InterTransactionRequests
		{
			get
			{
				if (transactionRequest == null)
				{
					transactionRequest = new List<InterTransactionRequest>();
				}
				return transactionRequest;
			}
			set
			{
				transactionRequest = value;
			}
		}

		/// <summary>
		/// Writes the element named by tag. The base-class content comes first, then the account,
		/// the extension and the transaction list in that order.
		/// </summary>
		internal void WriteSyncRequest(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			// Base content is written right after the start tag, so it always comes before this
			// class's children in the output.
			WriteXml(writer);
			if (accountTo != null)
			{
				// Picks the element name and write method by runtime type. An AbstractAccount of
				// any other subclass passes all three checks unmatched and produces no account
				// element.
				if (accountTo is BankAccount)
				{
					(accountTo as BankAccount).WriteXmlElement(writer, StringTable2.fmp(1901579160));
				}
				else if (accountTo is CreditCardAccount)
				{
					(accountTo as CreditCardAccount).iqj(writer, StringTable2.fmp(1901579149));
				}
				else if (accountTo is LoanAccount)
				{
					(accountTo as LoanAccount).WriteXml(writer, StringTable2.fmp(1901578534));
				}
			}
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			// Reads the field directly so that writing never creates the lazy list. A null list
			// and an empty list both write no transaction elements.
			if (transactionRequest != null && transactionRequest.Count > 0)
			{
				foreach (InterTransactionRequest item in transactionRequest)
				{
					item.WriteTransactionRequest(writer, StringTable2.fmp(1901585513));
				}
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Mirrors InterSyncRequest for the response direction, and holds InterTransactionResponse
	/// items in place of requests.
	/// </summary>
	public class InterSyncResponse : AbstractSyncResponse
	{
		private AbstractAccount accountTo;

		private OfxExtensionType ofxExtension;

		private List<InterTransactionResponse> transactionResponse;

		public InterSyncResponse()
		{
		}

		/// <summary>
		/// Same parse as the request, except that the list children are matched under the
		/// transaction-response key.
		/// </summary>
		internal InterSyncResponse(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					accountTo = new BankAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579149)))
				{
					accountTo = new CreditCardAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					accountTo = new LoanAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585432)))
				{
					// As in the request, the list is created through the property on the first
					// matching child.
					InterTransactionResponses.Add(new InterTransactionResponse(childNode));
				}
			}
		}

		public AbstractAccount AccountFrom
		{
			get
			{
				return accountTo;
			}
			set
			{
				accountTo = value;
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		public List<InterTransactionResponse> InterTransactionResponses
		{
			get
			{
				if (transactionResponse == null)
				{
					transactionResponse = new List<InterTransactionResponse>();
				}
				return transactionResponse;
			}
			set
			{
				transactionResponse = value;
			}
		}

		/// <summary>
		/// Writes base content, then the account, the extension and each transaction response under
		/// its own key. The same runtime-type dispatch and the same null or empty list handling
		/// apply as in WriteSyncRequest.
		/// </summary>
		internal void WriteSyncResponse(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			WriteXml(writer);
			if (accountTo != null)
			{
				if (accountTo is BankAccount)
				{
					(accountTo as BankAccount).WriteXmlElement(writer, StringTable2.fmp(1901579160));
				}
				else if (accountTo is CreditCardAccount)
				{
					(accountTo as CreditCardAccount).iqj(writer, StringTable2.fmp(1901579149));
				}
				else if (accountTo is LoanAccount)
				{
					(accountTo as LoanAccount).WriteXml(writer, StringTable2.fmp(1901578534));
				}
			}
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if (transactionResponse != null && transactionResponse.Count > 0)
			{
				foreach (InterTransactionResponse item in transactionResponse)
				{
					item.WriteTransactionResponse(writer, StringTable2.fmp(1901585432));
				}
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Wraps one request of the InterRequest, InterModRequest or InterCancellationRequest family,
	/// along with an optional extension and the fields handled by AbstractTransactionRequest.
	/// </summary>
	public class InterTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType ofxExtension;

		private AbstractInterRequest request;

		public InterTransactionRequest()
		{
		}

		internal InterTransactionRequest(XmlNode node)
			: base(node)
		{
			// All three request kinds assign the same field. If a node contains more than one of
			// them, the last one in document order is kept.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585419)))
				{
					request = new InterRequest(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585465)))
				{
					request = new InterModRequest(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585448)))
				{
					request = new InterCancellationRequest(childNode);
				}
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		public AbstractInterRequest Request
		{
			get
			{
				return request;
			}
			set
			{
				request = value;
			}
		}

		/// <summary>
		/// Writes base content and the extension, then the single request under the element name
		/// that matches its runtime type.
		/// </summary>
		internal void WriteTransactionRequest(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			WriteXml(writer);
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if (request != null)
			{
				// The is-checks decide the tag. An AbstractInterRequest of any other subclass
				// writes nothing inside this element.
				if (request is InterRequest)
				{
					(request as InterRequest).WriteElement(writer, StringTable2.fmp(1901585419));
				}
				else if (request is InterModRequest)
				{
					(request as InterModRequest).WriteElement(writer, StringTable2.fmp(1901585465));
				}
				else if (request is InterCancellationRequest)
				{
					(request as InterCancellationRequest).WriteElement(writer, StringTable2.fmp(1901585448));
				}
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Response counterpart of InterTransactionRequest: it holds one InterResponse,
	/// InterModResponse or InterCancellationResponse.
	/// </summary>
	public class InterTransactionResponse : AbstractTransactionResponse
	{
		private OfxExtensionType ofxExtension;

		private AbstractInterResponse response;

		public InterTransactionResponse()
		{
		}

		internal InterTransactionResponse(XmlNode node)
			: base(node)
		{
			// As in the request wrapper, the three response kinds share one field, so the last
			// matching child wins.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585371)))
				{
					response = new InterResponse(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585353)))
				{
					response = new InterModResponse(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585400)))
				{
					response = new InterCancellationResponse(childNode);
				}
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		public AbstractInterResponse Response
		{
			get
			{
				return response;
			}
			set
			{
				response = value;
			}
		}

		internal void WriteTransactionResponse(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			WriteXml(writer);
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if (response != null)
			{
				// An InterResponse is written through WriteResponse, while the other two kinds use
				// WriteElement. In each case the tag passed is the same key the constructor
				// matched for that kind.
				if (response is InterResponse)
				{
					(response as InterResponse).WriteResponse(writer, StringTable2.fmp(1901585371));
				}
				else if (response is InterModResponse)
				{
					(response as InterModResponse).WriteElement(writer, StringTable2.fmp(1901585353));
				}
				else if (response is InterCancellationResponse)
				{
					(response as InterCancellationResponse).WriteElement(writer, StringTable2.fmp(1901585400));
				}
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Cancels a recurring item identified by its server id, with a flag that is read from and
	/// written to the XML as a boolean.
	/// </summary>
	public class RecurringInterCancellationRequest : AbstractRecurringInterRequest
	{
		private string recurringServerId;

		private bool cancelPending;

		public RecurringInterCancellationRequest()
		{
		}

		/// <summary>
		/// This constructor reads only the two children listed here and does not pass the node to a
		/// base constructor.
		/// </summary>
		internal RecurringInterCancellationRequest(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578551)))
				{
					recurringServerId = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578333)))
				{
					// InvariantFormatter converts the element text. If the element is absent, the
					// field keeps its default of false.
					cancelPending = InvariantFormatter.ParseBoolean(childNode.InnerText);
				}
			}
		}

		public string RecurringServerId
		{
			get
			{
				return recurringServerId;
			}
			set
			{
				recurringServerId = value;
			}
		}

		public bool CancelPending
		{
			get
			{
				return cancelPending;
			}
			set
			{
				cancelPending = value;
			}
		}

		/// <summary>
		/// The server id is written only when it is set, and the cancel flag is always written,
		/// even when it is false.
		/// </summary>
		internal void WriteCancellationRequest(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			if (recurringServerId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578551), recurringServerId);
			}
			// Written after the server id and formatted through InvariantFormatter, the same
			// helper family that parses it.
			writer.WriteElementString(StringTable2.fmp(1901578333), InvariantFormatter.ToInvariantString(cancelPending));
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Response to a recurring cancellation. The server id lives in the base class; this type adds
	/// only the cancel flag.
	/// </summary>
	public class RecurringInterCancellationResponse : AbstractRecurringInterResponse
	{
		private bool cancelPending;

		public RecurringInterCancellationResponse()
		{
		}

		/// <summary>
		/// The base constructor reads the node first, so this loop only has to pick out the flag.
		/// </summary>
		internal RecurringInterCancellationResponse(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578333)))
				{
					cancelPending = InvariantFormatter.ParseBoolean(childNode.InnerText);
				}
			}
		}

		public bool CancelPending
		{
			get
			{
				return cancelPending;
			}
			set
			{
				cancelPending = value;
			}
		}

		internal void WriteCancellationResponse(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			// The base class writes the recurring server id here, so it comes before the flag in
			// the output.
			WriteRecurringServerId(writer);
			writer.WriteElementString(StringTable2.fmp(1901578333), InvariantFormatter.ToInvariantString(cancelPending));
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Modifies a recurring item. It carries the server id, new recurring instructions, a nested
	/// InterRequest and a modify flag.
	/// </summary>
	public class RecurringInterModRequest : AbstractRecurringInterRequest
	{
		private string recurringServerId;

		private RecurringInstructions recurringInstructions;

		private InterRequest request;

		private bool modifyPending;

		public RecurringInterModRequest()
		{
		}

		/// <summary>
		/// Each child key maps to one field. A missing child leaves the field null, or false for
		/// the flag.
		/// </summary>
		internal RecurringInterModRequest(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578551)))
				{
					recurringServerId = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578316)))
				{
					recurringInstructions = new RecurringInstructions(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585419)))
				{
					// The nested request is matched under the same key that
					// InterTransactionRequest uses for an InterRequest. Its content is parsed by
					// the same InterRequest constructor.
					request = new InterRequest(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578367)))
				{
					modifyPending = InvariantFormatter.ParseBoolean(childNode.InnerText);
				}
			}
		}

		public string RecurringServerId
		{
			get
			{
				return recurringServerId;
			}
			set
			{
				recurringServerId = value;
			}
		}

		public RecurringInstructions RecurringInstructions
		{
			get
			{
				return recurringInstructions;
			}
			set
			{
				recurringInstructions = value;
			}
		}

		public InterRequest InterRequest
		{
			get
			{
				return request;
			}
			set
			{
				request = value;
			}
		}

		public bool ModifyPending
		{
			get
			{
				return modifyPending;
			}
			set
			{
				modifyPending = value;
			}
		}

		/// <summary>
		/// Writes the server id, the instructions and the nested request, each only when set, then
		/// always writes the modify flag last.
		/// </summary>
		internal void WriteModRequest(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			if (recurringServerId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578551), recurringServerId);
			}
			if (recurringInstructions != null)
			{
				recurringInstructions.WriteRecurringInstructions(writer, StringTable2.fmp(1901578316));
			}
			if (request != null)
			{
				// Reuses InterRequest's own writer under the same key the constructor reads, so
				// the nested element round-trips.
				request.WriteElement(writer, StringTable2.fmp(1901585419));
			}
			// Written even when false, so a parsed copy of this output always has an explicit
			// flag.
			writer.WriteElementString(StringTable2.fmp(1901578367), InvariantFormatter.ToInvariantString(modifyPending));
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Response to a recurring modification. It carries the instructions, the nested InterResponse
	/// and the modify flag, with the server id handled by the base class.
	/// </summary>
	public class RecurringInterModResponse : AbstractRecurringInterResponse
	{
		private RecurringInstructions recurringInstructions;

		private InterResponse response;

		private bool modifyPending;

		public RecurringInterModResponse()
		{
		}

		/// <summary>
		/// The base constructor reads the node first. This loop then fills only the instructions,
		/// the nested response and the flag.
		/// </summary>
		internal RecurringInterModResponse(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578316)))
				{
					recurringInstructions = new RecurringInstructions(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585371)))
				{
					response = new InterResponse(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578367)))
				{
					modifyPending = InvariantFormatter.ParseBoolean(childNode.InnerText);
				}
			}
		}

		public RecurringInstructions RecurringInstructions
		{
			get
			{
				return recurringInstructions;
			}
			set
			{
				recurringInstructions = value;
			}
		}

		public InterResponse InterResponse
		{
			get
			{
				return response;
			}
			set
			{
				response = value;
			}
		}

		public bool ModifyPending
		{
			get
			{
				return modifyPending;
			}
			set
			{
				modifyPending = value;
			}
		}

		internal void WriteModResponse(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			// The base server id is written before the instructions, the nested response and the
			// flag.
			WriteRecurringServerId(writer);
			if (recurringInstructions != null)
			{
				recurringInstructions.WriteRecurringInstructions(writer, StringTable2.fmp(1901578316));
			}
			if (response != null)
			{
				// The nested InterResponse writes its own currency element unconditionally, so its
				// output always includes a currency, USD if none was set.
				response.WriteResponse(writer, StringTable2.fmp(1901585371));
			}
			writer.WriteElementString(StringTable2.fmp(1901578367), InvariantFormatter.ToInvariantString(modifyPending));
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Sets up a recurring transfer: recurring instructions paired with the InterRequest to repeat.
	/// </summary>
	public class RecurringInterRequest : AbstractRecurringInterRequest
	{
		private RecurringInstructions recurringInstructions;

		private InterRequest request;

		public RecurringInterRequest()
		{
		}

		/// <summary>
		/// Reads only the instructions and the nested request. Other children, including a repeated
		/// one that comes earlier, do not survive because each assignment replaces the last.
		/// </summary>
		internal RecurringInterRequest(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578316)))
				{
					recurringInstructions = new RecurringInstructions(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585419)))
				{
					request = new InterRequest(childNode);
				}
			}
		}

		public RecurringInstructions RecurringInstructions
		{
			get
			{
				return recurringInstructions;
			}
			set
			{
				recurringInstructions = value;
			}
		}

		public InterRequest InterRequest
		{
			get
			{
				return request;
			}
			set
			{
				request = value;
			}
		}

		/// <summary>
		/// Writes the instructions first and then the request, each only when it is not null. With
		/// neither set, the element is written empty.
		/// </summary>
		internal void WriteRequest(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			if (recurringInstructions != null)
			{
				recurringInstructions.WriteRecurringInstructions(writer, StringTable2.fmp(1901578316));
			}
			if (request != null)
			{
				request.WriteElement(writer, StringTable2.fmp(1901585419));
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Response to a recurring setup. It carries the instructions and the nested InterResponse,
	/// with the server id in the base class.
	/// </summary>
	public class RecurringInterResponse : AbstractRecurringInterResponse
	{
		private RecurringInstructions recurringInstructions;

		private InterResponse response;

		public RecurringInterResponse()
		{
		}

		internal RecurringInterResponse(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578316)))
				{
					recurringInstructions = new RecurringInstructions(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585371)))
				{
					response = new InterResponse(childNode);
				}
			}
		}

		public RecurringInstructions RecurringInstructions
		{
			get
			{
				return recurringInstructions;
			}
			set
			{
				recurringInstructions = value;
			}
		}

		public InterResponse InterResponse
		{
			get
			{
				return response;
			}
			set
			{
				response = value;
			}
		}

		internal void WriteResponse(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			// The base server id comes first, matching the order used by the other recurring
			// response writers.
			WriteRecurringServerId(writer);
			if (recurringInstructions != null)
			{
				recurringInstructions.WriteRecurringInstructions(writer, StringTable2.fmp(1901578316));
			}
			if (response != null)
			{
				response.WriteResponse(writer, StringTable2.fmp(1901585371));
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Same shape as InterSyncRequest, but its list holds RecurringInterTransactionRequest items
	/// under their own element key.
	/// </summary>
	public class RecurringInterSyncRequest : AbstractSyncRequest
	{
		private AbstractAccount accountTo;

		private OfxExtensionType ofxExtension;

		private List<RecurringInterTransactionRequest> recurringTransactionRequest;

		public RecurringInterSyncRequest()
		{
		}

		/// <summary>
		/// Account, extension and list parsing follow InterSyncRequest. Only the key and the
		/// element type for list items differ.
		/// </summary>
		internal RecurringInterSyncRequest(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					accountTo = new BankAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579149)))
				{
					accountTo = new CreditCardAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					accountTo = new LoanAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585387)))
				{
					// Adds through the lazy property, so the list exists only after the first
					// matching child.
					RecurringInterTransactionRequests.Add(new RecurringInterTransactionRequest(childNode));
				}
			}
		}

		public AbstractAccount AccountFrom
		{
			get
			{
				return accountTo;
			}
			set
			{
				accountTo = value;
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		public List<RecurringInterTransactionRequest> RecurringInterTransactionRequests
		{
			get
			{
				if (recurringTransactionRequest == null)
				{
					recurringTransactionRequest = new List<RecurringInterTransactionRequest>();
				}
				return recurringTransactionRequest;
			}
			set
			{
				recurringTransactionRequest = value;
			}
		}

		/// <summary>
		/// Base content, the account by runtime type, the extension, then each recurring
		/// transaction request. A null or empty list writes nothing.
		/// </summary>
		internal void WriteRecurringSyncRequest(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			WriteXml(writer);
			if (accountTo != null)
			{
				if (accountTo is BankAccount)
				{
					(accountTo as BankAccount).WriteXmlElement(writer, StringTable2.fmp(1901579160));
				}
				else if (accountTo is CreditCardAccount)
				{
					(accountTo as CreditCardAccount).iqj(writer, StringTable2.fmp(1901579149));
				}
				else if (accountTo is LoanAccount)
				{
					(accountTo as LoanAccount).WriteXml(writer, StringTable2.fmp(1901578534));
				}
			}
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			// Reads the field, not the property, so writing does not allocate the list.
			if (recurringTransactionRequest != null && recurringTransactionRequest.Count > 0)
			{
				foreach (RecurringInterTransactionRequest item in recurringTransactionRequest)
				{
					item.WriteRecurringTransactionRequest(writer, StringTable2.fmp(1901585387));
				}
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Response counterpart of RecurringInterSyncRequest. It holds
	/// RecurringInterTransactionResponse items.
	/// </summary>
	public class RecurringInterSyncResponse : AbstractSyncResponse
	{
		private AbstractAccount accountTo;

		private OfxExtensionType ofxExtension;

		private List<RecurringInterTransactionResponse> recurringTransactionResponse;

		public RecurringInterSyncResponse()
		{
		}

		internal RecurringInterSyncResponse(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					accountTo = new BankAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579149)))
				{
					accountTo = new CreditCardAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					accountTo = new LoanAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585311)))
				{
					// Same lazy-list pattern as the other sync types: the property creates the
					// list on the first matching child.
					RecurringInterTransactionResponses.Add(new RecurringInterTransactionResponse(childNode));
				}
			}
		}

		public AbstractAccount AccountFrom
		{
			get
			{
				return accountTo;
			}
			set
			{
				accountTo = value;
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		public List<RecurringInterTransactionResponse> RecurringInterTransactionResponses
		{
			get
			{
				if (recurringTransactionResponse == null)
				{
					recurringTransactionResponse = new List<RecurringInterTransactionResponse>();
				}
				return recurringTransactionResponse;
			}
			set
			{
				recurringTransactionResponse = value;
			}
		}

		/// <summary>
		/// Write order and null handling match WriteRecurringSyncRequest; only the list key and
		/// item writer differ.
		/// </summary>
		internal void WriteRecurringSyncResponse(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			WriteXml(writer);
			if (accountTo != null)
			{
				if (accountTo is BankAccount)
				{
					(accountTo as BankAccount).WriteXmlElement(writer, StringTable2.fmp(1901579160));
				}
				else if (accountTo is CreditCardAccount)
				{
					(accountTo as CreditCardAccount).iqj(writer, StringTable2.fmp(1901579149));
				}
				else if (accountTo is LoanAccount)
				{
					(accountTo as LoanAccount).WriteXml(writer, StringTable2.fmp(1901578534));
				}
			}
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if (recurringTransactionResponse != null && recurringTransactionResponse.Count > 0)
			{
				foreach (RecurringInterTransactionResponse item in recurringTransactionResponse)
				{
					item.WriteRecurringTransactionResponse(writer, StringTable2.fmp(1901585311));
				}
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Wraps one recurring request, a RecurringInterRequest, RecurringInterModRequest or
	/// RecurringInterCancellationRequest, with an optional extension.
	/// </summary>
	public class RecurringInterTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType ofxExtension;

		private AbstractRecurringInterRequest request;

		public RecurringInterTransactionRequest()
		{
		}

		internal RecurringInterTransactionRequest(XmlNode node)
			: base(node)
		{
			// The three request kinds share one field, so the last matching child in document
			// order is the one kept.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585331)))
				{
					request = new RecurringInterRequest(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585314)))
				{
					request = new RecurringInterModRequest(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585238)))
				{
					request = new RecurringInterCancellationRequest(childNode);
				}
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		public AbstractRecurringInterRequest Request
		{
			get
			{
				return request;
			}
			set
			{
				request = value;
			}
		}

		internal void WriteRecurringTransactionRequest(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			WriteXml(writer);
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if (request != null)
			{
				// Each recurring kind has its own write method name, so the cast picks both the
				// method and the tag. Any other AbstractRecurringInterRequest subclass writes
				// nothing here.
				if (request is RecurringInterRequest)
				{
					(request as RecurringInterRequest).WriteRequest(writer, StringTable2.fmp(1901585331));
				}
				else if (request is RecurringInterModRequest)
				{
					(request as RecurringInterModRequest).WriteModRequest(writer, StringTable2.fmp(1901585314));
				}
				else if (request is RecurringInterCancellationRequest)
				{
					(request as RecurringInterCancellationRequest).WriteCancellationRequest(writer, StringTable2.fmp(1901585238));
				}
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Wraps one recurring response of the RecurringInterResponse, RecurringInterModResponse or
	/// RecurringInterCancellationResponse kind, with an optional extension.
	/// </summary>
	public class RecurringInterTransactionResponse : AbstractTransactionResponse
	{
		private OfxExtensionType ofxExtension;

		private AbstractRecurringInterResponse response;

		public RecurringInterTransactionResponse()
		{
		}

		internal RecurringInterTransactionResponse(XmlNode node)
			: base(node)
		{
			// As with the request wrapper, one field holds whichever recurring response kind
			// appears last among the children.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					ofxExtension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585226)))
				{
					response = new RecurringInterResponse(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585277)))
				{
					response = new RecurringInterModResponse(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585169)))
				{
					response = new RecurringInterCancellationResponse(childNode);
				}
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}

		public AbstractRecurringInterResponse Response
		{
			get
			{
				return response;
			}
			set
			{
				response = value;
			}
		}

		internal void WriteRecurringTransactionResponse(XmlTextWriter writer, string tag)
		{
			writer.WriteStartElement(tag);
			WriteXml(writer);
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if (response != null)
			{
				// Dispatches on runtime type to the matching writer and key. Each of these writers
				// begins with the base class's recurring server id.
				if (response is RecurringInterResponse)
				{
					(response as RecurringInterResponse).WriteResponse(writer, StringTable2.fmp(1901585226));
				}
				else if (response is RecurringInterModResponse)
				{
					(response as RecurringInterModResponse).WriteModResponse(writer, StringTable2.fmp(1901585277));
				}
				else if (response is RecurringInterCancellationResponse)
				{
					(response as RecurringInterCancellationResponse).WriteCancellationResponse(writer, StringTable2.fmp(1901585169));
				}
			}
			writer.WriteEndElement();
		}
	}
}
