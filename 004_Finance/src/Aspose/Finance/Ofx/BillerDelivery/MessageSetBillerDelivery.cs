/*
 * Maps the OFX bill presentment list, mail and notify messages, and a statement image, between XML
 * nodes and objects. Each class has an internal constructor that walks the direct children of an
 * XmlNode once. It matches each child's LocalName against OfxKeys constants, fills the matching
 * field and skips children that match nothing. Each class also has an internal writer that opens
 * an element under a caller-chosen name, writes its fields in a fixed order, omits null parts and
 * empty lists, then closes the element. Transaction and sync wrappers first hand the node to their
 * base constructor, call base.WriteXml right after opening their element, and delegate to the
 * nested object's writer, so the output nests the same way the objects do.
 */
using Aspose.Finance.Ofx;
using System.Collections.Generic;
using System.Xml;
using System;

namespace Aspose.Finance.Ofx.BillerDelivery
{
	/// <summary>
	/// This class represents specification for Ofx PresentmentListRequest.
	/// </summary>
	public class PresentmentListRequest
	{
		#region --- Fields ---
		/// <summary>
		/// Text elements are stored as the raw inner text of their XML elements and written back
		/// unchanged. The date fields are not parsed or checked here, so their format is whatever
		/// the source or the caller supplied.
		/// </summary>
		private string billPublisherField;
		private string startDateField;
		private string endDateField;
		private string dueByDateField;
		private string billerIdField;
		private string billIdField;
		/// <summary>
		/// The three lists stay null until their property getter is touched or a matching element
		/// is read. The writer tests these fields directly, so a request that never touched a list
		/// writes no element for it.
		/// </summary>
		private List<BillTypeEnum> billTypesField;
		private List<BillStatusCodeEnum> billStatusCodesField;
		private List<BillPaymentStatusCodeEnum> billPaymentStatusCodesField;
		/// <summary>
		/// These two flags have no companion Specified flag, so the writer emits them on every
		/// call, false included.
		/// </summary>
		private bool notifyWillingField;
		private bool includeDetailField;

		/// <summary>
		/// Each optional Include flag is paired with a Specified flag that records whether it was
		/// set through its property or read from XML. The writer emits the flag only when its
		/// partner is true, so an explicit false can be sent while unset flags stay absent.
		/// </summary>
		private bool includeBillStatusField;
		private bool includeBillStatusFieldSpecified;
		private bool includeBillPaymentStatusField;
		/// <summary>
		/// This Specified flag belongs to includeBillPaymentStatusField despite its shorter name.
		/// The reading constructor, the IncludeBillPaymentStatus setter and the writer all use it
		/// together.
		/// </summary>
		private bool includeBillPaymentFieldSpecified;
		private bool includeStatusHistoryField;
		private bool includeStatusHistoryFieldSpecified;
		private bool includeCountsField;
		private bool includeCountsFieldSpecified;
		/// <summary>
		/// Starts as true, unlike the other flags. A new instance therefore reports IncludeSummary
		/// as true but writes no IncludeSummary element, because includeSummaryFieldSpecified is
		/// still false. A parsed request that lacks the element also keeps true.
		/// </summary>
		private bool includeSummaryField = true;
		private bool includeSummaryFieldSpecified;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentListRequest class.
		/// </summary>
		public PresentmentListRequest()
		{ }

		/// <summary>
		/// Fills the request from the direct children of node in document order. Scalar elements
		/// overwrite, so if BillerId appears twice the second value wins. BillType, BillStatusCode
		/// and BillPaymentStatusCode elements append, so three BillType elements give a three-item
		/// list. Children whose local name matches no key are skipped without error.
		/// </summary>
		internal PresentmentListRequest(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				// string.Equals is ordinal and case-sensitive, and LocalName drops any namespace
				// prefix, so a child spelled in a different case does not match. The enum branches
				// call Enum.Parse without ignoreCase, so the text must be a member name in exact
				// case or a number. Any other text throws ArgumentException out of this
				// constructor.
				if (child.LocalName.Equals(OfxKeys.BillPublisher))
					this.billPublisherField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.StartDate))
					this.startDateField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.EndDate))
					this.endDateField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.DueByDate))
					this.dueByDateField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.BillerId))
					this.billerIdField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.BillId))
					this.billIdField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.BillType))
					this.BillTypes.Add((BillTypeEnum)Enum.Parse(typeof(BillTypeEnum), child.InnerText));
				else if (child.LocalName.Equals(OfxKeys.BillStatusCode))
					this.BillStatusCodes.Add((BillStatusCodeEnum)Enum.Parse(typeof(BillStatusCodeEnum), child.InnerText));
				else if (child.LocalName.Equals(OfxKeys.BillPaymentStatusCode))
					this.BillPaymentStatusCodes.Add((BillPaymentStatusCodeEnum)Enum.Parse(typeof(BillPaymentStatusCodeEnum), child.InnerText));
				else if (child.LocalName.Equals(OfxKeys.NotifyWilling))
					this.notifyWillingField = InvariantFormatter.ParseBoolean(child.InnerText);
				else if (child.LocalName.Equals(OfxKeys.IncludeDetail))
					this.includeDetailField = InvariantFormatter.ParseBoolean(child.InnerText);
				else if (child.LocalName.Equals(OfxKeys.IncludeBillStatus))
				{
					// Reading the element also sets the Specified flag, so a parsed request
					// written back out reproduces the element even when its value is false.
					this.includeBillStatusField = InvariantFormatter.ParseBoolean(child.InnerText);
					this.includeBillStatusFieldSpecified = true;
				}
				else if (child.LocalName.Equals(OfxKeys.IncludeBillPaymentStatus))
				{
					this.includeBillPaymentStatusField = InvariantFormatter.ParseBoolean(child.InnerText);
					this.includeBillPaymentFieldSpecified = true;
				}
				else if (child.LocalName.Equals(OfxKeys.IncludeStatusHistory))
				{
					this.includeStatusHistoryField = InvariantFormatter.ParseBoolean(child.InnerText);
					this.includeStatusHistoryFieldSpecified = true;
				}
				else if (child.LocalName.Equals(OfxKeys.IncludeCounts))
				{
					this.includeCountsField = InvariantFormatter.ParseBoolean(child.InnerText);
					this.includeCountsFieldSpecified = true;
				}
				else if (child.LocalName.Equals(OfxKeys.IncludeSummary))
				{
					// Overrides the true default. When this element is absent, the field keeps
					// true but stays unspecified, and the writer leaves it out.
					this.includeSummaryField = InvariantFormatter.ParseBoolean(child.InnerText);
					this.includeSummaryFieldSpecified = true;
				}
			}
		}
		#endregion

		#region --- Properties ---
		public string BillPublisher
		{
			get { return this.billPublisherField; }
			set { this.billPublisherField = value; }
		}
		
		public string StartDate
		{
			get { return this.startDateField; }
			set { this.startDateField = value; }
		}
		
		public string EndDate
		{
			get { return this.endDateField; }
			set { this.endDateField = value; }
		}
		
		public string DueByDate
		{
			get { return this.dueByDateField; }
			set { this.dueByDateField = value; }
		}
		
		public string BillerId
		{
			get { return this.billerIdField; }
			set { this.billerIdField = value; }
		}
		
		public string BillId
		{
			get { return this.billIdField; }
			set { this.billIdField = value; }
		}
		
		/// <summary>
		/// Creates and stores an empty list on first read, so callers and the reading constructor
		/// can Add without a null check. Assigning null through the setter makes the next get
		/// return a fresh empty list rather than null.
		/// </summary>
		public List<BillTypeEnum> BillTypes
		{
			get 
			{
				if (billTypesField == null)
				{
					billTypesField = new List<BillTypeEnum>();
				}
				return billTypesField; 
			}
			set { this.billTypesField = value; }
		}
		
		public List<BillStatusCodeEnum> BillStatusCodes
		{
			get 
			{
				if (billStatusCodesField == null)
				{
					billStatusCodesField = new List<BillStatusCodeEnum>();
				}
				return billStatusCodesField; 
			}
			set { this.billStatusCodesField = value; }
		}

		public List<BillPaymentStatusCodeEnum> BillPaymentStatusCodes
		{
			get
			{
				if (billPaymentStatusCodesField == null)
				{
					billPaymentStatusCodesField = new List<BillPaymentStatusCodeEnum>();
				}
				return billPaymentStatusCodesField;
			}
			set { this.billPaymentStatusCodesField = value; }
		}
		
		public bool NotifyWilling
		{
			get { return this.notifyWillingField; }
			set { this.notifyWillingField = value; }
		}
		
		public bool IncludeDetail
		{
			get { return this.includeDetailField; }
			set { this.includeDetailField = value; }
		}
		
		/// <summary>
		/// The setter marks the flag as specified whatever the value, so setting IncludeBillStatus
		/// to false still makes the writer emit the element with false. This property offers no way
		/// back to unspecified.
		/// </summary>
		public bool IncludeBillStatus
		{
			get { return this.includeBillStatusField; }
			set
			{ 
				this.includeBillStatusField = value;
				this.includeBillStatusFieldSpecified = true;
			}
		}
		
		public bool IncludeBillPaymentStatus
		{
			get { return this.includeBillPaymentStatusField; }
			set 
			{ 
				this.includeBillPaymentStatusField = value;
				this.includeBillPaymentFieldSpecified = true;
			}
		}

		public bool IncludeStatusHistory
		{
			get { return this.includeStatusHistoryField; }
			set 
			{ 
				this.includeStatusHistoryField = value;
				this.includeStatusHistoryFieldSpecified = true;
			}
		}
		
		public bool IncludeCounts
		{
			get { return this.includeCountsField; }
			set 
			{ 
				this.includeCountsField = value;
				this.includeCountsFieldSpecified = true;
			}
		}
		
		/// <summary>
		/// On a fresh instance this returns true even though the writer emits nothing until the
		/// setter or the reader marks it specified.
		/// </summary>
		public bool IncludeSummary
		{
			get { return this.includeSummaryField; }
			set 
			{ 
				this.includeSummaryField = value;
				this.includeSummaryFieldSpecified = true;
			}
		}
		#endregion

		#region --- Methods ---
		/// <summary>
		/// Writes this request as one element under the caller's name, with children in a fixed
		/// order. The order is BillPublisher, StartDate, EndDate, DueByDate, BillerId, BillId, the
		/// repeated list items, NotifyWilling, IncludeDetail, then the specified Include flags. A
		/// fresh instance writes only NotifyWilling and IncludeDetail, both false.
		/// </summary>
		internal void WriteListRequestElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// Only null skips an element. An empty string, whether set by the caller or read from
			// an empty element, is written as an empty element.
			if(this.billPublisherField != null)
            {
				writer.WriteElementString(OfxKeys.BillPublisher, this.billPublisherField);
            }
			if(this.startDateField != null)
            {
				writer.WriteElementString(OfxKeys.StartDate, this.startDateField);
            }
			if(this.endDateField != null)
            {
				writer.WriteElementString(OfxKeys.EndDate, this.endDateField);
            }
			if(this.dueByDateField != null)
            {
				writer.WriteElementString(OfxKeys.DueByDate, this.dueByDateField);
            }
			if(this.billerIdField != null)
            {
				writer.WriteElementString(OfxKeys.BillerId, this.billerIdField);
            }
			if(this.billIdField != null)
            {
				writer.WriteElementString(OfxKeys.BillId, this.billIdField);
            }
			// Checks the backing field rather than the BillTypes property, so writing never
			// allocates a list. Each item becomes its own BillType sibling with no wrapping
			// element, the same flat shape the constructor reads.
			if(this.billTypesField != null && billTypesField.Count > 0)
			{
				foreach(BillTypeEnum item in this.billTypesField)
                {
					// Enum.GetName yields the member name, which is the text Enum.Parse accepts
					// when the element is read back in.
					writer.WriteElementString(OfxKeys.BillType, Enum.GetName(typeof(BillTypeEnum), item));
                }
			}
			if(this.billStatusCodesField != null && billStatusCodesField.Count > 0)
			{
				foreach(BillStatusCodeEnum item in this.billStatusCodesField)
                {
					writer.WriteElementString(OfxKeys.BillStatusCode, Enum.GetName(typeof(BillStatusCodeEnum), item));
                }
			}
			if (this.billPaymentStatusCodesField != null && billPaymentStatusCodesField.Count > 0)
			{
				foreach (BillPaymentStatusCodeEnum item in this.billPaymentStatusCodesField)
				{
					writer.WriteElementString(OfxKeys.BillPaymentStatusCode, Enum.GetName(typeof(BillPaymentStatusCodeEnum), item));
				}
			}
			// Written without a condition, so the output always carries these two flags even when
			// they were never set.
			writer.WriteElementString(OfxKeys.NotifyWilling, InvariantFormatter.ToInvariantString(this.notifyWillingField));
			writer.WriteElementString(OfxKeys.IncludeDetail, InvariantFormatter.ToInvariantString(this.includeDetailField));
			// Gated on the Specified flag rather than on the value, so an explicitly set false is
			// still written.
			if(this.includeBillStatusFieldSpecified)
            {
				writer.WriteElementString(OfxKeys.IncludeBillStatus, InvariantFormatter.ToInvariantString(this.includeBillStatusField));
            }
			if(this.includeBillPaymentFieldSpecified)
            {
				writer.WriteElementString(OfxKeys.IncludeBillPaymentStatus, InvariantFormatter.ToInvariantString(this.includeBillPaymentStatusField));
            }
			if(this.includeStatusHistoryFieldSpecified)
            {
				writer.WriteElementString(OfxKeys.IncludeStatusHistory, InvariantFormatter.ToInvariantString(this.includeStatusHistoryField));
            }
			if(this.includeCountsFieldSpecified)
            {
				writer.WriteElementString(OfxKeys.IncludeCounts, InvariantFormatter.ToInvariantString(this.includeCountsField));
            }
			// For a fresh instance IncludeSummary is true here, yet nothing is written, because
			// only the Specified flag decides.
			if(this.includeSummaryFieldSpecified)
            {
				writer.WriteElementString(OfxKeys.IncludeSummary, InvariantFormatter.ToInvariantString(this.includeSummaryField));
            }
			// Closes the element opened at the start of this method. Every branch above writes
			// complete child elements, so start and end tags stay balanced for the caller.
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentListResponse.
	/// </summary>
	public class PresentmentListResponse
	{
		#region --- Fields ---
		/// <summary>
		/// Response header values are kept as raw text and written back only when non-null.
		/// </summary>
		private string billPublisherField;
		
		private string userIdField;
		
		private string startDateField;
		
		private string endDateField;
		
		/// <summary>
		/// Bill info items parsed from a wrapping PresentmentBillInfos element. Null until it is
		/// first accessed or filled.
		/// </summary>
		private List<PresentmentBillInfo> presentmentBillInfosField;
		
		/// <summary>
		/// Stays null when the response carries no PresentmentCounts element, and is then left out
		/// on write.
		/// </summary>
		private PresentmentCounts presentmentCountsField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentListResponse class.
		/// </summary>
		public PresentmentListResponse()
		{ }

		/// <summary>
		/// Reads one level for the scalar fields but two levels for bill infos.
		/// PresentmentBillInfos is a container, and each of its PresentmentBillInfo children
		/// becomes an item. If the container appears twice, items from both go into the one list in
		/// document order. Scalars and counts keep the last occurrence.
		/// </summary>
		internal PresentmentListResponse(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
            {
				if (child.LocalName.Equals(OfxKeys.BillPublisher))
					this.billPublisherField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.UserId))
					this.userIdField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.StartDate))
					this.startDateField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.EndDate))
					this.endDateField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.PresentmentBillInfos))
				{
					// Only grandchildren with the PresentmentBillInfo local name are taken; any
					// other node inside the container is skipped.
					foreach(XmlNode grandChild in child.ChildNodes)
					{
						if(grandChild.LocalName.Equals(OfxKeys.PresentmentBillInfo))
                        {
							// Goes through the property so the list is created on first use.
							this.PresentmentBillInfos.Add(new PresentmentBillInfo(grandChild));
                        }
					}
				}
				else if (child.LocalName.Equals(OfxKeys.PresentmentCounts))
					this.presentmentCountsField = new PresentmentCounts(child);
            }
		}
		#endregion

		#region --- Properties ---
		public string BillPublisher
		{
			get { return this.billPublisherField; }
			set { this.billPublisherField = value; }
		}
		
		public string UserId
		{
			get { return this.userIdField; }
			set { this.userIdField = value; }
		}
		
		public string StartDate
		{
			get { return this.startDateField; }
			set { this.startDateField = value; }
		}
		
		public string EndDate
		{
			get { return this.endDateField; }
			set { this.endDateField = value; }
		}
		
		public List<PresentmentBillInfo> PresentmentBillInfos
		{
			get 
			{
				if (presentmentBillInfosField == null)
				{
					presentmentBillInfosField = new List<PresentmentBillInfo>();
				}
				return presentmentBillInfosField; 
			}
			set { this.presentmentBillInfosField = value; }
		}
		
		public PresentmentCounts PresentmentCounts
		{
			get { return this.presentmentCountsField; }
			set { this.presentmentCountsField = value; }
		}
		#endregion

		#region --- Methods ---
		/// <summary>
		/// Writes the scalars, then the bill info container, then the counts inside the
		/// caller-named element. The container is emitted only when it holds at least one item. A
		/// null list and an empty list therefore both produce no PresentmentBillInfos element, and
		/// a parsed empty container is not reproduced.
		/// </summary>
		internal void WriteListResponseElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(this.billPublisherField != null)
				writer.WriteElementString(OfxKeys.BillPublisher, this.billPublisherField);
			if(this.userIdField != null)
				writer.WriteElementString(OfxKeys.UserId, this.userIdField);
			if(this.startDateField != null)
				writer.WriteElementString(OfxKeys.StartDate, this.startDateField);
			if(this.endDateField != null)
				writer.WriteElementString(OfxKeys.EndDate, this.endDateField);
			if(this.presentmentBillInfosField != null && presentmentBillInfosField.Count > 0)
			{
				writer.WriteStartElement(OfxKeys.PresentmentBillInfos);
				foreach(PresentmentBillInfo item in this.presentmentBillInfosField)
				{
					// Each item writes itself through SerializeTo under the PresentmentBillInfo
					// name, nested in the container opened just before the loop and closed after
					// it.
					item.SerializeTo(writer, OfxKeys.PresentmentBillInfo);
				}
				writer.WriteEndElement();
			}
			if(this.presentmentCountsField != null)
				this.presentmentCountsField.SerializeTo(writer, OfxKeys.PresentmentCounts);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentListTransactionRequest.
	/// </summary>
	public class PresentmentListTransactionRequest : AbstractTransactionRequest
	{
		#region --- Fields ---
		/// <summary>
		/// Transaction-level values, read alongside whatever the base constructor takes from the
		/// same node.
		/// </summary>
		private string userIdField;
		private string groupIdField;
		private OfxExtensionType ofxExtensionField;
		/// <summary>
		/// The wrapped list request. When it is null, the transaction is written without a
		/// PresentmentListRequest child.
		/// </summary>
		private PresentmentListRequest presentmentListRequestField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentListTransactionRequest class.
		/// </summary>
		public PresentmentListTransactionRequest()
		{ }

		/// <summary>
		/// The base constructor receives the same node first. This loop then picks out only the
		/// four children this class owns. The nested PresentmentListRequest is built by its own
		/// constructor, which reads one level deeper.
		/// </summary>
		internal PresentmentListTransactionRequest(XmlNode node)
			:base(node)
        {
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.UserId))
					this.userIdField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.GroupId))
					this.groupIdField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.OfxExtension))
					this.ofxExtensionField = new OfxExtensionType(child);
				else if (child.LocalName.Equals(OfxKeys.PresentmentListRequest))
					this.presentmentListRequestField = new PresentmentListRequest(child);
			}
		}
		#endregion

		#region --- Properties ---
		public string UserId
		{
			get { return this.userIdField; }
			set { this.userIdField = value; }
		}
		
		public string GroupId
		{
			get { return this.groupIdField; }
			set { this.groupIdField = value; }
		}
		
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtensionField; }
			set { this.ofxExtensionField = value; }
		}
		
		public PresentmentListRequest PresentmentListRequest
		{
			get { return this.presentmentListRequestField; }
			set { this.presentmentListRequestField = value; }
		}
		#endregion

		#region --- Methods ---
		internal void WriteListTransactionRequestElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// Whatever the base writes goes right after the start tag, before this class's
			// children. Moving this call after the other writes would change the element order in
			// the output.
			base.WriteXml(writer);
			if(this.userIdField != null)
				writer.WriteElementString(OfxKeys.UserId, this.userIdField);
			if(this.groupIdField != null)
				writer.WriteElementString(OfxKeys.GroupId, this.groupIdField);
			if(this.ofxExtensionField != null)
				this.ofxExtensionField.SerializeExtension(writer, OfxKeys.OfxExtension);
			// Delegates to the nested request, which opens and closes its own element under the
			// fixed PresentmentListRequest name.
			if(this.presentmentListRequestField != null)
				this.presentmentListRequestField.WriteListRequestElement(writer, OfxKeys.PresentmentListRequest);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentListTransactionResponse.
	/// </summary>
	public class PresentmentListTransactionResponse : AbstractTransactionResponse
	{
		#region --- Fields ---
		/// <summary>
		/// Extension data carried with the transaction. It is written through its own
		/// SerializeExtension under the OfxExtension key.
		/// </summary>
		private OfxExtensionType ofxExtensionField;
		private PresentmentListResponse presentmentListResponseField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentListTransactionResponse class.
		/// </summary>
		public PresentmentListTransactionResponse()
		{ }

		/// <summary>
		/// Follows the request side: the base constructor runs first, then the extension and the
		/// nested list response are taken from the direct children, with later duplicates replacing
		/// earlier ones.
		/// </summary>
		internal PresentmentListTransactionResponse(XmlNode node)
			:base(node)
        {
			foreach(XmlNode child in node.ChildNodes)
            {
				if (child.LocalName.Equals(OfxKeys.OfxExtension))
					this.ofxExtensionField = new OfxExtensionType(child);
				else if (child.LocalName.Equals(OfxKeys.PresentmentListResponse))
					this.presentmentListResponseField = new PresentmentListResponse(child);
            }
		}
		#endregion

		#region --- Properties ---
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtensionField; }
			set { this.ofxExtensionField = value; }
		}
		
		public PresentmentListResponse PresentmentListResponse
		{
			get { return this.presentmentListResponseField; }
			set { this.presentmentListResponseField = value; }
		}
		#endregion

		#region --- Methods ---
		internal void WriteListTransactionResponseElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// Base output comes before the extension and the nested response, the same order the
			// request wrapper uses.
			base.WriteXml(writer);
			if(this.ofxExtensionField != null)
				this.ofxExtensionField.SerializeExtension(writer, OfxKeys.OfxExtension);
			if(this.presentmentListResponseField != null)
				this.presentmentListResponseField.WriteListResponseElement(writer, OfxKeys.PresentmentListResponse);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentMailRequest.
	/// </summary>
	public class PresentmentMailRequest
	{
		#region --- Fields ---
		/// <summary>
		/// Both parts are optional; a null part is left out when writing.
		/// </summary>
		private PresentmentAccount presentmentAccountFromField;
		
		private Mail mailField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentMailRequest class.
		/// </summary>
		public PresentmentMailRequest()
		{ }

		/// <summary>
		/// Builds each part from its own child element. If a part appears more than once, the later
		/// element replaces the earlier one.
		/// </summary>
		internal PresentmentMailRequest(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
            {
				if (child.LocalName.Equals(OfxKeys.PresentmentAccountFrom))
					this.presentmentAccountFromField = new PresentmentAccount(child);
				else if (child.LocalName.Equals(OfxKeys.Mail))
					this.mailField = new Mail(child);
            }
		}
		#endregion

		#region --- Properties ---
		public PresentmentAccount PresentmentAccountFrom
		{
			get { return this.presentmentAccountFromField; }
			set { this.presentmentAccountFromField = value; }
		}
		
		public Mail Mail
		{
			get { return this.mailField; }
			set { this.mailField = value; }
		}
		#endregion

		#region --- Methods ---
		/// <summary>
		/// Writes the account part before the mail part, each under its fixed key, inside the
		/// caller-named element.
		/// </summary>
		internal void WriteMailRequestElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(this.presentmentAccountFromField != null)
				this.presentmentAccountFromField.WriteXml(writer, OfxKeys.PresentmentAccountFrom);
			if(this.mailField != null)
				this.mailField.SerializeMail(writer, OfxKeys.Mail);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentMailResponse.
	/// </summary>
	public class PresentmentMailResponse
	{
		#region --- Fields ---
		/// <summary>
		/// Holds the same two parts under the same keys as the mail request, so both classes read
		/// and write the same shape. Only the enclosing element name chosen by the caller tells
		/// them apart.
		/// </summary>
		private PresentmentAccount presentmentAccountFromField;
		
		private Mail mailField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentMailResponse class.
		/// </summary>
		public PresentmentMailResponse()
		{ }

		/// <summary>
		/// Same reading rules as the request: each part keeps its last occurrence, and other
		/// children are ignored.
		/// </summary>
		internal PresentmentMailResponse(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.PresentmentAccountFrom))
					this.presentmentAccountFromField = new PresentmentAccount(child);
				else if (child.LocalName.Equals(OfxKeys.Mail))
					this.mailField = new Mail(child);
			}
		}
		#endregion

		#region --- Properties ---
		public PresentmentAccount PresentmentAccountFrom
		{
			get { return this.presentmentAccountFromField; }
			set { this.presentmentAccountFromField = value; }
		}
		
		public Mail Mail
		{
			get { return this.mailField; }
			set { this.mailField = value; }
		}
		#endregion

		#region --- Methods ---
		internal void WriteMailResponseElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(this.presentmentAccountFromField != null)
				this.presentmentAccountFromField.WriteXml(writer, OfxKeys.PresentmentAccountFrom);
			if(this.mailField != null)
				this.mailField.SerializeMail(writer, OfxKeys.Mail);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentMailSyncRequest.
	/// </summary>
	public class PresentmentMailSyncRequest : AbstractSyncRequest
	{
		#region --- Fields ---
		/// <summary>
		/// Both flags are plain bools with no Specified partner, so they default to false and are
		/// always written.
		/// </summary>
		private bool includeImagesField;
		private bool useHtmlField;
		
		private PresentmentAccount presentmentAccountFromField;
		
		private OfxExtensionType ofxExtensionField;
		
		/// <summary>
		/// Mail transactions appear as direct sibling elements of the sync element, with no
		/// container, unlike the bill infos of the list response.
		/// </summary>
		private List<PresentmentMailTransactionRequest> presentmentMailTransactionRequestsField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentMailSyncRequest class.
		/// </summary>
		public PresentmentMailSyncRequest()
		{ }

		/// <summary>
		/// After the base constructor sees the node, each direct child is matched. Every
		/// PresentmentMailTransactionRequest child appends one parsed transaction, so two such
		/// children give a two-item list in document order. The account and extension keep their
		/// last occurrence.
		/// </summary>
		internal PresentmentMailSyncRequest(XmlNode node)
			: base(node)
        {
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.IncludeImages))
					this.includeImagesField = InvariantFormatter.ParseBoolean(child.InnerText);
				else if (child.LocalName.Equals(OfxKeys.UseHtml))
					this.useHtmlField = InvariantFormatter.ParseBoolean(child.InnerText);
				else if (child.LocalName.Equals(OfxKeys.PresentmentAccountFrom))
					this.presentmentAccountFromField = new PresentmentAccount(child);
				else if (child.LocalName.Equals(OfxKeys.OfxExtension))
					this.ofxExtensionField = new OfxExtensionType(child);
				else if (child.LocalName.Equals(OfxKeys.PresentmentMailTransactionRequest))
					this.PresentmentMailTransactionRequests.Add(new PresentmentMailTransactionRequest(child));
			}
		}
		#endregion

		#region --- Properties ---
		public bool IncludeImages
		{
			get { return this.includeImagesField; }
			set { this.includeImagesField = value; }
		}
		
		public bool UseHtml
		{
			get { return this.useHtmlField; }
			set { this.useHtmlField = value; }
		}
		
		public PresentmentAccount PresentmentAccountFrom
		{
			get { return this.presentmentAccountFromField; }
			set { this.presentmentAccountFromField = value; }
		}
		
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtensionField; }
			set { this.ofxExtensionField = value; }
		}

		public List<PresentmentMailTransactionRequest> PresentmentMailTransactionRequests
		{
			get 
			{
				if (presentmentMailTransactionRequestsField == null)
				{
					presentmentMailTransactionRequestsField = new List<PresentmentMailTransactionRequest>();
				}
				return presentmentMailTransactionRequestsField; 
			}
			set { this.presentmentMailTransactionRequestsField = value; }
		}
		#endregion

		#region --- Methods ---
		internal void WriteMailSyncRequestElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// Base output comes first inside the sync element. IncludeImages and UseHtml follow
			// and are written even when false.
			base.WriteXml(writer);
			writer.WriteElementString(OfxKeys.IncludeImages, InvariantFormatter.ToInvariantString(this.includeImagesField));
			writer.WriteElementString(OfxKeys.UseHtml, InvariantFormatter.ToInvariantString(this.useHtmlField));
			if(this.presentmentAccountFromField != null)
				this.presentmentAccountFromField.WriteXml(writer, OfxKeys.PresentmentAccountFrom);
			if(this.ofxExtensionField != null)
				this.ofxExtensionField.SerializeExtension(writer, OfxKeys.OfxExtension);
			// Each transaction writes its own complete element as a sibling under the fixed
			// transaction key. A null or empty list writes nothing here.
			if(this.presentmentMailTransactionRequestsField != null && presentmentMailTransactionRequestsField.Count > 0)
			{
				foreach(PresentmentMailTransactionRequest item in this.presentmentMailTransactionRequestsField)
                {
					item.WriteMailTransactionRequestElement(writer, OfxKeys.PresentmentMailTransactionRequest);
                }
			}
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentMailSyncResponse.
	/// </summary>
	public class PresentmentMailSyncResponse : AbstractSyncResponse
	{
		#region --- Fields ---
		/// <summary>
		/// Account and extension are optional and left out on write when null.
		/// </summary>
		private PresentmentAccount presentmentAccountFromField;
		
		private OfxExtensionType ofxExtensionField;
		
		/// <summary>
		/// Backing list for PresentmentMailTransactionResponses. It stays null until the property
		/// is accessed or a transaction element is read.
		/// </summary>
		private List<PresentmentMailTransactionResponse> presentmentMailTransactionResponseField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentMailSyncResponse class.
		/// </summary>
		public PresentmentMailSyncResponse()
		{ }

		/// <summary>
		/// Mirrors the sync request reader: each PresentmentMailTransactionResponse child appends a
		/// parsed transaction, while the account and extension keep their last occurrence.
		/// </summary>
		internal PresentmentMailSyncResponse(XmlNode node)
			: base(node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.PresentmentAccountFrom))
					this.presentmentAccountFromField = new PresentmentAccount(child);
				else if (child.LocalName.Equals(OfxKeys.OfxExtension))
					this.ofxExtensionField = new OfxExtensionType(child);
				else if (child.LocalName.Equals(OfxKeys.PresentmentMailTransactionResponse))
					this.PresentmentMailTransactionResponses.Add(new PresentmentMailTransactionResponse(child));
			}
		}
		#endregion

		#region --- Properties ---
		public PresentmentAccount PresentmentAccountFrom
		{
			get { return this.presentmentAccountFromField; }
			set { this.presentmentAccountFromField = value; }
		}
		
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtensionField; }
			set { this.ofxExtensionField = value; }
		}

		public List<PresentmentMailTransactionResponse> PresentmentMailTransactionResponses
		{
			get 
			{
				if (presentmentMailTransactionResponseField == null)
				{
					presentmentMailTransactionResponseField = new List<PresentmentMailTransactionResponse>();
				}
				return presentmentMailTransactionResponseField; 
			}
			set { this.presentmentMailTransactionResponseField = value; }
		}
		#endregion

		#region --- Methods ---
		internal void WriteMailSyncResponseElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// The base writes first, then the account, the extension and the transactions, the
			// same order the sync request writer uses.
			base.WriteXml(writer);
			if(this.presentmentAccountFromField != null)
				this.presentmentAccountFromField.WriteXml(writer, OfxKeys.PresentmentAccountFrom);
			if(this.ofxExtensionField != null)
				this.ofxExtensionField.SerializeExtension(writer, OfxKeys.OfxExtension);
			if(this.presentmentMailTransactionResponseField != null && presentmentMailTransactionResponseField.Count > 0)
			{
				foreach(PresentmentMailTransactionResponse item in this.presentmentMailTransactionResponseField)
                {
					item.WriteMailTransactionResponseElement(writer, OfxKeys.PresentmentMailTransactionResponse);
                }
			}
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentMailTransactionRequest.
	/// </summary>
	public class PresentmentMailTransactionRequest : AbstractTransactionRequest
	{
		#region --- Fields ---
		/// <summary>
		/// Extension and wrapped mail request are both optional and skipped on write when null.
		/// </summary>
		private OfxExtensionType ofxExtensionField;
		private PresentmentMailRequest presentmentMailRequestField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentMailTransactionRequest class.
		/// </summary>
		public PresentmentMailTransactionRequest()
		{ }

		/// <summary>
		/// The base constructor gets the node first. The extension and the nested mail request are
		/// then taken from the direct children, with later duplicates replacing earlier ones.
		/// </summary>
		internal PresentmentMailTransactionRequest(XmlNode node)
			:base(node)
        {
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.OfxExtension))
					this.ofxExtensionField = new OfxExtensionType(child);
				else if (child.LocalName.Equals(OfxKeys.PresentmentMailRequest))
					this.presentmentMailRequestField = new PresentmentMailRequest(child);
			}
		}
		#endregion

		#region --- Properties ---
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtensionField; }
			set { this.ofxExtensionField = value; }
		}
		
		public PresentmentMailRequest PresentmentMailRequest
		{
			get { return this.presentmentMailRequestField; }
			set { this.presentmentMailRequestField = value; }
		}
		#endregion

		#region --- Methods ---
		/// <summary>
		/// The sync request writer calls this once per list item with the fixed transaction key.
		/// Inside that element it writes the base output, then the extension, then the nested mail
		/// request.
		/// </summary>
		internal void WriteMailTransactionRequestElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			base.WriteXml(writer);
			if(this.ofxExtensionField != null)
				this.ofxExtensionField.SerializeExtension(writer, OfxKeys.OfxExtension);
			if(this.presentmentMailRequestField != null)
				this.presentmentMailRequestField.WriteMailRequestElement(writer, OfxKeys.PresentmentMailRequest);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentMailTransactionResponse.
	/// </summary>
	public class PresentmentMailTransactionResponse : AbstractTransactionResponse
	{
		#region --- Fields ---
		private OfxExtensionType ofxExtensionField;
		private PresentmentMailResponse presentmentMailResponseField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentMailTransactionResponse class.
		/// </summary>
		public PresentmentMailTransactionResponse()
		{ }

		/// <summary>
		/// Mirrors the mail transaction request reader but looks for a PresentmentMailResponse
		/// child instead of a request.
		/// </summary>
		internal PresentmentMailTransactionResponse(XmlNode node)
			:base(node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.OfxExtension))
					this.ofxExtensionField = new OfxExtensionType(child);
				else if (child.LocalName.Equals(OfxKeys.PresentmentMailResponse))
					this.presentmentMailResponseField = new PresentmentMailResponse(child);
			}
		}
		#endregion

		#region --- Properties ---
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtensionField; }
			set { this.ofxExtensionField = value; }
		}
		
		public PresentmentMailResponse PresentmentMailResponse
		{
			get { return this.presentmentMailResponseField; }
			set { this.presentmentMailResponseField = value; }
		}
		#endregion

		#region --- Methods ---
		/// <summary>
		/// Writes the base content, the extension and the nested mail response, in that order,
		/// under the caller's element name.
		/// </summary>
		internal void WriteMailTransactionResponseElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			base.WriteXml(writer);
			if(this.ofxExtensionField != null)
				this.ofxExtensionField.SerializeExtension(writer, OfxKeys.OfxExtension);
			if(this.presentmentMailResponseField != null)
				this.presentmentMailResponseField.WriteMailResponseElement(writer, OfxKeys.PresentmentMailResponse);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentNotifyRequest.
	/// </summary>
	public class PresentmentNotifyRequest
	{
		#region --- Fields ---
		/// <summary>
		/// The single delivery id this notify request carries. When it is null, the written element
		/// has no children.
		/// </summary>
		private PresentmentDeliveryId presentmentDeliveryIdField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentNotifyRequest class.
		/// </summary>
		public PresentmentNotifyRequest()
		{ }

		/// <summary>
		/// Only a PresentmentDeliveryId child is read. Every other child is ignored, and a repeated
		/// id keeps the last one.
		/// </summary>
		internal PresentmentNotifyRequest(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.PresentmentDeliveryId))
					this.presentmentDeliveryIdField = new PresentmentDeliveryId(child);
			}
		}
		#endregion

		#region --- Properties ---
		public PresentmentDeliveryId PresentmentDeliveryId
		{
			get { return this.presentmentDeliveryIdField; }
			set { this.presentmentDeliveryIdField = value; }
		}
		#endregion

		#region --- Methods ---
		/// <summary>
		/// Always writes the enclosing element, even when no id is set; in that case the element
		/// has no children.
		/// </summary>
		internal void WriteNotifyRequestElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(this.presentmentDeliveryIdField != null)
				this.presentmentDeliveryIdField.SerializeTo(writer, OfxKeys.PresentmentDeliveryId);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentNotifyResponse.
	/// </summary>
	public class PresentmentNotifyResponse
	{
		#region --- Fields ---
		/// <summary>
		/// Same single-id shape as the notify request, read and written under the same key.
		/// </summary>
		private PresentmentDeliveryId presentmentDeliveryIdField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentNotifyResponse class.
		/// </summary>
		public PresentmentNotifyResponse()
		{ }

		internal PresentmentNotifyResponse(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.PresentmentDeliveryId))
					this.presentmentDeliveryIdField = new PresentmentDeliveryId(child);
			}
		}
		#endregion

		#region --- Properties ---
		public PresentmentDeliveryId PresentmentDeliveryId
		{
			get { return this.presentmentDeliveryIdField; }
			set { this.presentmentDeliveryIdField = value; }
		}
		#endregion

		#region --- Methods ---
		internal void WriteNotifyResponseElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(this.presentmentDeliveryIdField != null)
				this.presentmentDeliveryIdField.SerializeTo(writer, OfxKeys.PresentmentDeliveryId);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentNotifyTransactionRequest.
	/// </summary>
	public class PresentmentNotifyTransactionRequest : AbstractTransactionRequest
	{
		#region --- Fields ---
		private OfxExtensionType ofxExtensionField;
		private PresentmentNotifyRequest presentmentNotifyRequestField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentNotifyTransactionRequest class.
		/// </summary>
		public PresentmentNotifyTransactionRequest()
		{ }

		/// <summary>
		/// The base constructor runs first, then the extension and the nested notify request are
		/// taken from direct children.
		/// </summary>
		internal PresentmentNotifyTransactionRequest(XmlNode node)
			:base(node)
        {
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.OfxExtension))
					this.ofxExtensionField = new OfxExtensionType(child);
				else if (child.LocalName.Equals(OfxKeys.PresentmentNotifyRequest))
					this.presentmentNotifyRequestField = new PresentmentNotifyRequest(child);
			}
		}
		#endregion

		#region --- Properties ---
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtensionField; }
			set { this.ofxExtensionField = value; }
		}
		
		public PresentmentNotifyRequest PresentmentNotifyRequest
		{
			get { return this.presentmentNotifyRequestField; }
			set { this.presentmentNotifyRequestField = value; }
		}
		#endregion

		#region --- Methods ---
		internal void WriteNotifyTransactionRequestElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// Base output leads inside the transaction element, before the extension and the
			// nested notify request.
			base.WriteXml(writer);
			if(this.ofxExtensionField != null)
				this.ofxExtensionField.SerializeExtension(writer, OfxKeys.OfxExtension);
			if(this.presentmentNotifyRequestField != null)
				this.presentmentNotifyRequestField.WriteNotifyRequestElement(writer, OfxKeys.PresentmentNotifyRequest);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx PresentmentNotifyTransactionResponse.
	/// </summary>
	public class PresentmentNotifyTransactionResponse : AbstractTransactionResponse
	{
		#region --- Fields ---
		private OfxExtensionType ofxExtensionField;
		private PresentmentNotifyResponse presentmentNotifyResponseField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of PresentmentNotifyTransactionResponse class.
		/// </summary>
		public PresentmentNotifyTransactionResponse()
		{ }

		internal PresentmentNotifyTransactionResponse(XmlNode node)
			:base(node)
        {
			// Same matching as the notify transaction request, but the nested part is a
			// PresentmentNotifyResponse.
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.OfxExtension))
					this.ofxExtensionField = new OfxExtensionType(child);
				else if (child.LocalName.Equals(OfxKeys.PresentmentNotifyResponse))
					this.presentmentNotifyResponseField = new PresentmentNotifyResponse(child);
			}
		}
		#endregion

		#region --- Properties ---
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtensionField; }
			set { this.ofxExtensionField = value; }
		}
		
		public PresentmentNotifyResponse PresentmentNotifyResponse
		{
			get { return this.presentmentNotifyResponseField; }
			set { this.presentmentNotifyResponseField = value; }
		}
		#endregion

		#region --- Methods ---
		internal void WriteNotifyTransactionResponseElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// Base output comes first, then the extension and the nested notify response, under
			// the caller's element name.
			base.WriteXml(writer);
			if(this.ofxExtensionField != null)
				this.ofxExtensionField.SerializeExtension(writer, OfxKeys.OfxExtension);
			if(this.presentmentNotifyResponseField != null)
				this.presentmentNotifyResponseField.WriteNotifyResponseElement(writer, OfxKeys.PresentmentNotifyResponse);
			writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// This class represents specification for Ofx StatementImage.
	/// </summary>
	public class StatementImage
	{
		#region --- Fields ---
		/// <summary>
		/// Image location kept as raw text and written back only when non-null.
		/// </summary>
		private string imageUrlField;
		
		/// <summary>
		/// Prefetch locations as plain strings. Each PrefetchUrl element adds one entry, and the
		/// writer emits them back in list order as repeated siblings.
		/// </summary>
		private List<string> prefetchUrlsField;
		
		/// <summary>
		/// Expiry kept as unparsed text, exactly as read or set.
		/// </summary>
		private string expireDateField;
		#endregion

		#region --- Constructor ---
		/// <summary>
		/// Creates a new instance of StatementImage class.
		/// </summary>
		public StatementImage()
		{ }

		/// <summary>
		/// Reads direct children. ImageUrl and ExpireDate keep their last occurrence, while each
		/// PrefetchUrl appends, so two PrefetchUrl elements give a two-item list in document order.
		/// </summary>
		internal StatementImage(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(OfxKeys.ImageUrl))
					this.imageUrlField = child.InnerText;
				else if (child.LocalName.Equals(OfxKeys.PrefetchUrl))
					this.PrefetchUrls.Add(child.InnerText);
				else if (child.LocalName.Equals(OfxKeys.ExpireDate))
					this.expireDateField = child.InnerText;
			}
		}
        #endregion

        #region --- Properties ---
        public string ImageUrl
		{
			get { return this.imageUrlField; }
			set { this.imageUrlField = value; }
		}

		/// <summary>
		/// Created empty on first read, so the reading constructor can Add without a null check.
		/// Setting null makes the next get return a fresh empty list.
		/// </summary>
		public List<string> PrefetchUrls
		{
			get 
			{
				if (prefetchUrlsField == null)
				{
					prefetchUrlsField = new List<string>();
				}
				return prefetchUrlsField; 
			}
			set { this.prefetchUrlsField = value; }
		}
		
		public string ExpireDate
		{
			get { return this.expireDateField; }
			set { this.expireDateField = value; }
		}
		#endregion

		#region --- Methods ---
		/// <summary>
		/// The reader accepts children in any order, but the writer always emits ImageUrl, then
		/// every PrefetchUrl, then ExpireDate. Reading an image and writing it again can therefore
		/// reorder its elements.
		/// </summary>
		internal void WriteStatementImageElement(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(this.imageUrlField != null)
            {
				writer.WriteElementString(OfxKeys.ImageUrl, this.imageUrlField);
            }

			// Tests the backing field, so an image whose list was never touched writes no
			// PrefetchUrl elements and allocates nothing.
			if(this.prefetchUrlsField != null && prefetchUrlsField.Count > 0)
			{
				foreach(string item in this.prefetchUrlsField)
                {
					writer.WriteElementString(OfxKeys.PrefetchUrl, item);
                }
			}
			if(this.expireDateField != null)
            {
				writer.WriteElementString(OfxKeys.ExpireDate, this.expireDateField);
            }

			writer.WriteEndElement();
		}
		#endregion
	}
}
