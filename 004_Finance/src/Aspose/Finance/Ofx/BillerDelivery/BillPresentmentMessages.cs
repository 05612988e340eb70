/*
 * Maps the bill-presentment aggregates of an OFX message to and from XML. Each class reads its
 * fields from the direct children of an XmlNode in an internal constructor, and writes them back
 * in SerializeTo through an XmlTextWriter. Element names come from StringTable2.fmp keys, and the
 * key that selects a child when reading is the one handed to the writer for it. The transaction
 * wrappers derive from AbstractTransactionRequest or AbstractTransactionResponse: they pass the
 * node to the base constructor and call the inherited WriteXml before writing their own extension
 * and payload. A parent's SerializeTo therefore nests its children's write calls inside the one
 * element it opens. List properties create their lists lazily, while the writers test the fields
 * directly and leave out null or empty data.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.BillerDelivery
{
    /// <summary>
    /// Represents an OFX BillStatusModTransactionRequest aggregate.
    /// </summary>
    public class BillStatusModTransactionRequest : AbstractTransactionRequest
    {
        #region Field Members

        /// <summary>
        /// Holds the extension aggregate read from the child selected by key 1901579079. It stays
        /// null when no such child was present, and SerializeTo then writes nothing for it.
        /// </summary>
        private Aspose.Finance.Ofx.OfxExtensionType ofxExtension;
        /// <summary>
        /// The status-modification request carried by this transaction, read from and written under
        /// key 1901592377. Null means the request element is left out of the output.
        /// </summary>
        private Aspose.Finance.Ofx.BillerDelivery.BillStatusModRequest billStatusModRequest;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type BillStatusModTransactionRequest
        /// </summary>
        public BillStatusModTransactionRequest()
        {

        }

        /// <summary>
        /// Lets the base constructor handle the node first, then scans only the direct children of
        /// node, so deeper descendants are never matched here. Names are compared by LocalName with
        /// ordinal, case-sensitive string equality. A namespace prefix is therefore ignored, but a
        /// name that differs only in case is not recognised. Children matching neither key are
        /// skipped by this loop. Node must not be null, since its ChildNodes are read.
        /// </summary>
        internal BillStatusModTransactionRequest(XmlNode node) : base(node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    // A new object is built for every matching child and replaces the field, so if
                    // the extension element appears twice only the last one survives.
                    ofxExtension = new Aspose.Finance.Ofx.OfxExtensionType(xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592377)))
                {
                    // The nested constructor parses this child's own elements. As with the
                    // extension, a repeated element overwrites the earlier result instead of
                    // merging with it.
                    billStatusModRequest = new Aspose.Finance.Ofx.BillerDelivery.BillStatusModRequest(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property OfxExtension
        /// </summary>
        public Aspose.Finance.Ofx.OfxExtensionType OfxExtension
        {
            get
            {
                return ofxExtension;
            }
            set
            {
                // Assigning null removes the extension from the next serialized output; no empty
                // element is written in its place.
                ofxExtension = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillStatusModRequest
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.BillStatusModRequest
            BillStatusModRequest
        {
            get
            {
                return billStatusModRequest;
            }
            set
            {
                billStatusModRequest = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Opens one element whose name the caller chooses, writes the inherited content, then the
        /// extension, then the request, and closes it. The output order is fixed here, not by the
        /// order the children had when parsed. A node whose request came before its extension is
        /// therefore written back with the extension first.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            // The inherited output has to come right after the start tag. Calling WriteXml after
            // the payload would put the inherited content behind the aggregate inside the element.
            WriteXml(xtw);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
            if (billStatusModRequest != null)
                billStatusModRequest.WriteRequest(xtw, StringTable2.fmp(1901592377));
            // Closes the element opened at the top. If a nested writer throws, this line is not
            // reached and the element stays open on the writer.
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX BillStatusModTransactionResponse aggregate.
    /// </summary>
    public class BillStatusModTransactionResponse : AbstractTransactionResponse
    {
        #region Field Members

        /// <summary>
        /// Extension aggregate of the response, matched and written under the same key, 1901579079,
        /// as the extension of the request wrapper.
        /// </summary>
        private Aspose.Finance.Ofx.OfxExtensionType ofxExtension;
        /// <summary>
        /// Status-modification response payload, selected by key 1901592367. This key differs from
        /// the request payload key 1901592377, so the two wrappers do not pick up each other's
        /// payload.
        /// </summary>
        private Aspose.Finance.Ofx.BillerDelivery.BillStatusModResponse billStatusModResponse;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type BillStatusModTransactionResponse
        /// </summary>
        public BillStatusModTransactionResponse()
        {

        }

        /// <summary>
        /// Uses the same scan as the request wrapper: the base constructor runs first, then direct
        /// children are matched case-sensitively by LocalName. A later duplicate wins, and unknown
        /// children are skipped.
        /// </summary>
        internal BillStatusModTransactionResponse(XmlNode node) : base(node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    ofxExtension = new Aspose.Finance.Ofx.OfxExtensionType(xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592367)))
                {
                    // Hands the matched child node to the nested response constructor, which reads
                    // that child's own elements.
                    billStatusModResponse = new Aspose.Finance.Ofx.BillerDelivery.BillStatusModResponse(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property OfxExtension
        /// </summary>
        public Aspose.Finance.Ofx.OfxExtensionType OfxExtension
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
        /// Gets or sets the property BillStatusModResponse
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.BillStatusModResponse
            BillStatusModResponse
        {
            get
            {
                return billStatusModResponse;
            }
            set
            {
                billStatusModResponse = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Mirrors the request writer: a start tag named by the caller, the inherited content, the
        /// optional extension, the optional response payload, and the end tag. With both fields
        /// null the element still appears, holding only what WriteXml emits.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            WriteXml(xtw);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
            // The payload is written through the response's own WriteResponse method, which
            // receives the element name from the same key used during parsing.
            if (billStatusModResponse != null)
                billStatusModResponse.WriteResponse(xtw, StringTable2.fmp(1901592367));
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX BillTableStructureRequest aggregate.
    /// </summary>
    public class BillTableStructureRequest
    {
        #region Field Members

        /// <summary>
        /// Text of the bill identifier element, kept exactly as read, with no trimming or format
        /// check.
        /// </summary>
        private string billId;
        /// <summary>
        /// Table type text, stored as read; this class accepts any value.
        /// </summary>
        private string billDetailTableType;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type BillTableStructureRequest
        /// </summary>
        public BillTableStructureRequest()
        {

        }

        /// <summary>
        /// This class has no base class, so everything it holds comes from this scan of direct
        /// children. A child matching neither key is ignored, and for a duplicate the later text
        /// replaces the earlier.
        /// </summary>
        internal BillTableStructureRequest(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901589444)))
                {
                    // InnerText joins all the text beneath the child, so any markup nested inside
                    // the element would be flattened into one string.
                    billId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592559)))
                {
                    billDetailTableType = xnd.InnerText;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property BillId
        /// </summary>
        public string BillId
        {
            get
            {
                return billId;
            }
            set
            {
                billId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillDetailTableType
        /// </summary>
        public string BillDetailTableType
        {
            get
            {
                return billDetailTableType;
            }
            set
            {
                billDetailTableType = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the two values as simple text elements inside one element named nodeName. A null
        /// field is left out, while an empty string still produces an element with no text. For
        /// BillId "B1" and a null table type, the output is the outer element containing only the
        /// bill identifier element.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (billId != null)
                xtw.WriteElementString(StringTable2.fmp(1901589444), billId);
            if (billDetailTableType != null)
                xtw.WriteElementString(StringTable2.fmp(1901592559), billDetailTableType);
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX BillTableStructureResponse aggregate.
    /// </summary>
    public class BillTableStructureResponse
    {
        #region Field Members

        /// <summary>
        /// Same bill identifier field as in the request class, read and written under the same key
        /// 1901589444.
        /// </summary>
        private string billId;
        private string billDetailTableType;
        /// <summary>
        /// Backing list for ColumnDefinitions. It stays null until the getter or the parser first
        /// touches it, which lets SerializeTo skip it without allocating.
        /// </summary>
        private List<Aspose.Finance.Ofx.BillerDelivery.ColumnDefinition> columnDefinitions;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type BillTableStructureResponse
        /// </summary>
        public BillTableStructureResponse()
        {

        }

        /// <summary>
        /// Each child under key 1901592261 adds one entry, so the list keeps the column definitions
        /// in document order. Repeated bill identifier or table type elements overwrite instead.
        /// </summary>
        internal BillTableStructureResponse(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901589444)))
                {
                    billId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592559)))
                {
                    billDetailTableType = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592261)))
                {
                    // Goes through the property rather than the field, so the first matching child
                    // creates the list before the add.
                    ColumnDefinitions.Add(new Aspose.Finance.Ofx.BillerDelivery.ColumnDefinition(
                        xnd));
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property BillId
        /// </summary>
        public string BillId
        {
            get
            {
                return billId;
            }
            set
            {
                billId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillDetailTableType
        /// </summary>
        public string BillDetailTableType
        {
            get
            {
                return billDetailTableType;
            }
            set
            {
                billDetailTableType = value;
            }
        }

        /// <summary>
        /// Gets or sets the property ColumnDefinitions
        /// </summary>
        public List<Aspose.Finance.Ofx.BillerDelivery.ColumnDefinition> ColumnDefinitions
        {
            // Creates an empty list on first read and returns that same instance afterwards.
            // Callers can therefore add to it directly and see their additions serialized.
            get
            {
                if (columnDefinitions == null)
                    columnDefinitions = new List<Aspose.Finance.Ofx.BillerDelivery.ColumnDefinition>();
                return columnDefinitions;
            }
            set
            {
                // Accepts null. A later get then starts a new empty list, and until then
                // SerializeTo writes no column definitions.
                columnDefinitions = value;
            }
        }

        #endregion Properties

        #region Methods

        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (billId != null)
                xtw.WriteElementString(StringTable2.fmp(1901589444), billId);
            if (billDetailTableType != null)
                xtw.WriteElementString(StringTable2.fmp(1901592559), billDetailTableType);
            // Tests the field rather than the property, so writing never allocates a list. A null
            // list and an empty list both produce no column elements.
            if (columnDefinitions != null && columnDefinitions.Count > 0)
            {
                foreach (Aspose.Finance.Ofx.BillerDelivery.ColumnDefinition cdf in columnDefinitions)
                {
                    // Each entry is written as its own sibling element under the same key. Two
                    // definitions give two consecutive elements in list order.
                    cdf.SerializeTo(xtw, StringTable2.fmp(1901592261));
                }
            }
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX BillTableStructureTransactionRequest aggregate.
    /// </summary>
    public class BillTableStructureTransactionRequest : AbstractTransactionRequest
    {
        #region Field Members

        private Aspose.Finance.Ofx.OfxExtensionType ofxExtension;
        /// <summary>
        /// Structure request payload, parsed from and written under key 1901592304.
        /// </summary>
        private Aspose.Finance.Ofx.BillerDelivery.BillTableStructureRequest billTableStructureRequest;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type BillTableStructureTransactionRequest
        /// </summary>
        public BillTableStructureTransactionRequest()
        {

        }

        /// <summary>
        /// The base constructor runs first. The loop then picks out the extension and the structure
        /// request by LocalName, with later duplicates replacing earlier ones and other children
        /// skipped.
        /// </summary>
        internal BillTableStructureTransactionRequest(XmlNode node) : base(
            node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    ofxExtension = new Aspose.Finance.Ofx.OfxExtensionType(xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592304)))
                {
                    billTableStructureRequest = new Aspose.Finance.Ofx.BillerDelivery.BillTableStructureRequest(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property OfxExtension
        /// </summary>
        public Aspose.Finance.Ofx.OfxExtensionType OfxExtension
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
        /// Gets or sets the property BillTableStructureRequest
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.BillTableStructureRequest
            BillTableStructureRequest
        {
            get
            {
                return billTableStructureRequest;
            }
            set
            {
                billTableStructureRequest = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the inherited content, then the extension, then the nested request through its
        /// own SerializeTo, all inside one element named by the caller.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            WriteXml(xtw);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
            if (billTableStructureRequest != null)
                billTableStructureRequest.SerializeTo(xtw, StringTable2.fmp(1901592304));
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX BillTableStructureTransactionResponse aggregate.
    /// </summary>
    public class BillTableStructureTransactionResponse : AbstractTransactionResponse
    {
        #region Field Members

        private Aspose.Finance.Ofx.OfxExtensionType ofxExtension;
        /// <summary>
        /// Structure response payload under key 1901592294. Its column definitions are written
        /// inside its own element, not directly inside this one.
        /// </summary>
        private Aspose.Finance.Ofx.BillerDelivery.BillTableStructureResponse billTableStructureResponse;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type BillTableStructureTransactionResponse
        /// </summary>
        public BillTableStructureTransactionResponse()
        {

        }

        /// <summary>
        /// Same pattern as the structure request wrapper, except that the payload is matched by the
        /// response key 1901592294.
        /// </summary>
        internal BillTableStructureTransactionResponse(XmlNode node) : base(
            node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    ofxExtension = new Aspose.Finance.Ofx.OfxExtensionType(xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592294)))
                {
                    billTableStructureResponse = new Aspose.Finance.Ofx.BillerDelivery.BillTableStructureResponse(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property OfxExtension
        /// </summary>
        public Aspose.Finance.Ofx.OfxExtensionType OfxExtension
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
        /// Gets or sets the property BillTableStructureResponse
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.BillTableStructureResponse
            BillTableStructureResponse
        {
            get
            {
                return billTableStructureResponse;
            }
            set
            {
                billTableStructureResponse = value;
            }
        }

        #endregion Properties

        #region Methods

        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            // Inherited content first, as in every wrapper here, so the extension and the payload
            // follow it.
            WriteXml(xtw);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
            if (billTableStructureResponse != null)
                billTableStructureResponse.SerializeTo(xtw, StringTable2.fmp(1901592294));
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX ColumnDefinition aggregate.
    /// </summary>
    public class ColumnDefinition
    {
        #region Field Members

        /// <summary>
        /// Column name text, stored exactly as read.
        /// </summary>
        private string columnName;
        /// <summary>
        /// Column type as plain text; the class places no limit on the values it accepts.
        /// </summary>
        private string columnType;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type ColumnDefinition
        /// </summary>
        public ColumnDefinition()
        {

        }

        /// <summary>
        /// Reads the two text children by LocalName. Any other child, including a nested aggregate,
        /// is ignored, and an absent child leaves its field null.
        /// </summary>
        internal ColumnDefinition(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901592220)))
                {
                    columnName = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592202)))
                {
                    columnType = xnd.InnerText;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property ColumnName
        /// </summary>
        public string ColumnName
        {
            get
            {
                return columnName;
            }
            set
            {
                columnName = value;
            }
        }

        /// <summary>
        /// Gets or sets the property ColumnType
        /// </summary>
        public string ColumnType
        {
            get
            {
                return columnType;
            }
            set
            {
                columnType = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// BillTableStructureResponse calls this once per list entry, passing the column key as
        /// nodeName. The name is written before the type, whatever their order was in the parsed
        /// input.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (columnName != null)
                xtw.WriteElementString(StringTable2.fmp(1901592220), columnName);
            if (columnType != null)
                xtw.WriteElementString(StringTable2.fmp(1901592202), columnType);
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentBillInfo aggregate.
    /// </summary>
    public class PresentmentBillInfo
    {
        #region Field Members

        /// <summary>
        /// Bill identifier, read and written under key 1901589444. The other bill aggregates in
        /// this code use the same key for their bill identifier.
        /// </summary>
        private string billId;
        /// <summary>
        /// Account aggregate, built by the PresentmentAccount node constructor and written through
        /// its WriteXml under the same key 1901592248.
        /// </summary>
        private Aspose.Finance.Ofx.PresentmentAccount presentmentAccountFrom;
        private string payeeId;
        private string billRefInfo;
        /// <summary>
        /// Amounts are kept as the raw element text, not parsed numbers. No rounding or culture
        /// conversion happens, so whatever text was read is written back unchanged.
        /// </summary>
        private string amountDue;
        private string minAmountDue;
        /// <summary>
        /// Dates are likewise plain strings; this class does no date parsing or validation.
        /// </summary>
        private string paymentDueDate;
        private string billDate;
        private string openDate;
        private string closeDate;
        private string prevBalance;
        private string activity;
        private string accountBalance;
        private Aspose.Finance.Ofx.Invoice invoice;
        /// <summary>
        /// Has no companion Specified flag, so after parsing, an absent element and an explicit
        /// false look the same.
        /// </summary>
        private bool notifyDesired;
        private Aspose.Finance.Ofx.BillerDelivery.BillTypeEnum billType;
        /// <summary>
        /// Becomes true once a bill type is parsed or assigned. SerializeTo writes the type only
        /// while this is set, which tells the enum's default value apart from an absent element.
        /// </summary>
        private bool billTypeSpecified;
        /// <summary>
        /// Lazily created list; the entries keep the order in which their elements appeared.
        /// </summary>
        private List<Aspose.Finance.Ofx.BillerDelivery.BillStatus> billStatuses;
        private List<Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatus> billPaymentStatuses;
        private Aspose.Finance.Ofx.BillerDelivery.StatementImage statementImage;
        private bool detailAvailable;
        /// <summary>
        /// Presence flag for detailAvailable, set by both the parser and the property setter.
        /// </summary>
        private bool detailAvailableSpecified;
        private Aspose.Finance.Ofx.BillerDelivery.BillDetailTable billDetailTable;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type PresentmentBillInfo
        /// </summary>
        public PresentmentBillInfo()
        {

        }

        /// <summary>
        /// Scans the direct children once, in document order, and dispatches each on its LocalName.
        /// Scalar and single-aggregate fields are overwritten by a later duplicate. The two status
        /// lists grow by one entry per matching child, and unmatched children are skipped.
        /// Enum.Parse below can throw, which aborts construction of the whole object.
        /// </summary>
        internal PresentmentBillInfo(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901589444)))
                {
                    billId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592248)))
                {
                    presentmentAccountFrom = new Aspose.Finance.Ofx.PresentmentAccount(
                        xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901589491)))
                {
                    payeeId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901589075)))
                {
                    billRefInfo = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592237)))
                {
                    amountDue = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592152)))
                {
                    minAmountDue = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592136)))
                {
                    paymentDueDate = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592185)))
                {
                    billDate = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901578917)))
                {
                    openDate = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901578832)))
                {
                    closeDate = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592164)))
                {
                    prevBalance = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592082)))
                {
                    activity = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592067)))
                {
                    accountBalance = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901589315)))
                {
                    // The invoice is parsed by its own constructor from the whole child node.
                    invoice = new Aspose.Finance.Ofx.Invoice(xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592113)))
                {
                    // The boolean text is converted by InvariantFormatter, the same helper
                    // SerializeTo uses to write the value back.
                    notifyDesired = InvariantFormatter.ParseBoolean(xnd.InnerText);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592101)))
                {
                    // Enum.Parse here is case-sensitive. It throws ArgumentException when the text
                    // names no member or is empty, so one bad bill type element stops the whole
                    // aggregate from being built.
                    billType = (Aspose.Finance.Ofx.BillerDelivery.BillTypeEnum)Enum.Parse(
                        typeof(Aspose.Finance.Ofx.BillerDelivery.BillTypeEnum),
                        xnd.InnerText);
                    // Set only after the parse returns, so the flag is never true for text that
                    // failed to parse.
                    billTypeSpecified = true;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592338)))
                {
                    // Uses the BillStatuses property, so the list is created on the first matching
                    // child. Two such children give two entries.
                    BillStatuses.Add(new Aspose.Finance.Ofx.BillerDelivery.BillStatus(
                        xnd));
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592325)))
                {
                    // Payment statuses go into their own list, separate from bill statuses, even
                    // when the two kinds of element are interleaved in the input.
                    BillPaymentStatuses.Add(new Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatus(
                        xnd));
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592018)))
                {
                    statementImage = new Aspose.Finance.Ofx.BillerDelivery.StatementImage(
                        xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592005)))
                {
                    // Both the value and its presence flag are recorded. A parsed false is then
                    // written back, while an absent element stays absent.
                    detailAvailable = InvariantFormatter.ParseBoolean(xnd.InnerText);
                    detailAvailableSpecified = true;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592059)))
                {
                    billDetailTable = new Aspose.Finance.Ofx.BillerDelivery.BillDetailTable(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property BillId
        /// </summary>
        public string BillId
        {
            get
            {
                return billId;
            }
            set
            {
                billId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property PresentmentAccountFrom
        /// </summary>
        public Aspose.Finance.Ofx.PresentmentAccount PresentmentAccountFrom
        {
            get
            {
                return presentmentAccountFrom;
            }
            set
            {
                presentmentAccountFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the property PayeeId
        /// </summary>
        public string PayeeId
        {
            get
            {
                return payeeId;
            }
            set
            {
                payeeId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillRefInfo
        /// </summary>
        public string BillRefInfo
        {
            get
            {
                return billRefInfo;
            }
            set
            {
                billRefInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the property AmountDue
        /// </summary>
        public string AmountDue
        {
            get
            {
                return amountDue;
            }
            set
            {
                amountDue = value;
            }
        }

        /// <summary>
        /// Gets or sets the property MinAmountDue
        /// </summary>
        public string MinAmountDue
        {
            get
            {
                return minAmountDue;
            }
            set
            {
                minAmountDue = value;
            }
        }

        /// <summary>
        /// Gets or sets the property PaymentDueDate
        /// </summary>
        public string PaymentDueDate
        {
            get
            {
                return paymentDueDate;
            }
            set
            {
                paymentDueDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillDate
        /// </summary>
        public string BillDate
        {
            get
            {
                return billDate;
            }
            set
            {
                billDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the property OpenDate
        /// </summary>
        public string OpenDate
        {
            get
            {
                return openDate;
            }
            set
            {
                openDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the property CloseDate
        /// </summary>
        public string CloseDate
        {
            get
            {
                return closeDate;
            }
            set
            {
                closeDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the property PrevBalance
        /// </summary>
        public string PrevBalance
        {
            get
            {
                return prevBalance;
            }
            set
            {
                prevBalance = value;
            }
        }

        /// <summary>
        /// Gets or sets the property Activity
        /// </summary>
        public string Activity
        {
            get
            {
                return activity;
            }
            set
            {
                activity = value;
            }
        }

        /// <summary>
        /// Gets or sets the property AccountBalance
        /// </summary>
        public string AccountBalance
        {
            get
            {
                return accountBalance;
            }
            set
            {
                accountBalance = value;
            }
        }

        /// <summary>
        /// Gets or sets the property Invoice
        /// </summary>
        public Aspose.Finance.Ofx.Invoice Invoice
        {
            get
            {
                return invoice;
            }
            set
            {
                invoice = value;
            }
        }

        /// <summary>
        /// Gets or sets the property NotifyDesired
        /// </summary>
        public bool NotifyDesired
        {
            get
            {
                return notifyDesired;
            }
            set
            {
                notifyDesired = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillType
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.BillTypeEnum BillType
        {
            get
            {
                return billType;
            }
            set
            {
                // Any assignment, even the enum's default member, marks the type as specified. No
                // member of this class clears the flag, so from then on SerializeTo always writes
                // a bill type element.
                billType = value;
                billTypeSpecified = true;
            }
        }

        /// <summary>
        /// Gets or sets the property BillStatuses
        /// </summary>
        public List<Aspose.Finance.Ofx.BillerDelivery.BillStatus> BillStatuses
        {
            get
            {
                // Creates the list on first access and keeps it. Reading the property alone
                // therefore allocates, but an empty list still writes nothing.
                if (billStatuses == null)
                    billStatuses = new List<Aspose.Finance.Ofx.BillerDelivery.BillStatus>();
                return billStatuses;
            }
            set
            {
                billStatuses = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillPaymentStatuses
        /// </summary>
        public List<Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatus> BillPaymentStatuses
        {
            get
            {
                if (billPaymentStatuses == null)
                    billPaymentStatuses = new List<Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatus>();
                return billPaymentStatuses;
            }
            set
            {
                billPaymentStatuses = value;
            }
        }

        /// <summary>
        /// Gets or sets the property StatementImage
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.StatementImage StatementImage
        {
            get
            {
                return statementImage;
            }
            set
            {
                statementImage = value;
            }
        }

        /// <summary>
        /// Gets or sets the property DetailAvailable
        /// </summary>
        public bool DetailAvailable
        {
            get
            {
                return detailAvailable;
            }
            set
            {
                // Assigning false still sets the presence flag, so false is then written. An
                // instance where this setter was never called and no element was parsed leaves the
                // element out.
                detailAvailable = value;
                detailAvailableSpecified = true;
            }
        }

        /// <summary>
        /// Gets or sets the property BillDetailTable
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.BillDetailTable BillDetailTable
        {
            get
            {
                return billDetailTable;
            }
            set
            {
                billDetailTable = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the children in a fixed order, from the bill identifier through the detail table,
        /// whatever order they had when parsed. Null strings and null aggregates are left out, and
        /// the two lists are written only when non-empty. The bill type and detail-available values
        /// depend on their presence flags.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (billId != null)
                xtw.WriteElementString(StringTable2.fmp(1901589444), billId);
            // The account is written through its own WriteXml, which takes the element name as an
            // argument.
            if (presentmentAccountFrom != null)
                presentmentAccountFrom.WriteXml(xtw, StringTable2.fmp(1901592248));
            if (payeeId != null)
                xtw.WriteElementString(StringTable2.fmp(1901589491), payeeId);
            if (billRefInfo != null)
                xtw.WriteElementString(StringTable2.fmp(1901589075), billRefInfo);
            if (amountDue != null)
                xtw.WriteElementString(StringTable2.fmp(1901592237), amountDue);
            if (minAmountDue != null)
                xtw.WriteElementString(StringTable2.fmp(1901592152), minAmountDue);
            if (paymentDueDate != null)
                xtw.WriteElementString(StringTable2.fmp(1901592136), paymentDueDate);
            if (billDate != null)
                xtw.WriteElementString(StringTable2.fmp(1901592185), billDate);
            if (openDate != null)
                xtw.WriteElementString(StringTable2.fmp(1901578917), openDate);
            if (closeDate != null)
                xtw.WriteElementString(StringTable2.fmp(1901578832), closeDate);
            if (prevBalance != null)
                xtw.WriteElementString(StringTable2.fmp(1901592164), prevBalance);
            if (activity != null)
                xtw.WriteElementString(StringTable2.fmp(1901592082), activity);
            if (accountBalance != null)
                xtw.WriteElementString(StringTable2.fmp(1901592067), accountBalance);
            if (invoice != null)
                invoice.WriteXml(xtw, StringTable2.fmp(1901589315));
            // Written on every call, with no null or presence check, so an instance that never
            // received the value writes its false default.
            xtw.WriteElementString(StringTable2.fmp(1901592113), InvariantFormatter.ToInvariantString(notifyDesired));
            // Enum.GetName turns the stored value back into its member name, the text form that
            // Enum.Parse accepts when reading.
            if (billTypeSpecified)
                xtw.WriteElementString(StringTable2.fmp(1901592101), Enum.GetName(
                    typeof(Aspose.Finance.Ofx.BillerDelivery.BillTypeEnum), billType));
            // Each status is written by its own WriteStatus under the shared key. With three
            // entries the output holds three consecutive status elements in list order.
            if (billStatuses != null && billStatuses.Count > 0)
            {
                foreach (Aspose.Finance.Ofx.BillerDelivery.BillStatus bst in billStatuses)
                {
                    bst.WriteStatus(xtw, StringTable2.fmp(1901592338));
                }
            }
            // Payment statuses follow all the bill statuses, so the two kinds are never
            // interleaved in the output even if they were interleaved in the parsed input.
            if (billPaymentStatuses != null && billPaymentStatuses.Count > 0)
            {
                foreach (Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatus bps in
                    billPaymentStatuses)
                {
                    bps.WriteStatus(xtw, StringTable2.fmp(1901592325));
                }
            }
            // StatementImage has its own writer method and receives the same key its child was
            // matched by in the constructor.
            if (statementImage != null)
                statementImage.WriteStatementImageElement(xtw, StringTable2.fmp(1901592018));
            if (detailAvailableSpecified)
                xtw.WriteElementString(StringTable2.fmp(1901592005), InvariantFormatter.ToInvariantString(detailAvailable));
            // Only one detail table is held here, while PresentmentDetail keeps a list of them
            // under the same key 1901592059.
            if (billDetailTable != null)
                billDetailTable.WriteTable(xtw, StringTable2.fmp(1901592059));
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentCounts aggregate.
    /// </summary>
    public class PresentmentCounts
    {
        #region Field Members

        /// <summary>
        /// Bill status counts in document order, created lazily through the property.
        /// </summary>
        private List<Aspose.Finance.Ofx.BillerDelivery.BillStatusCounts> billStatusCounts;
        private List<Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatusCounts> billPaymentStatusCounts;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type PresentmentCounts
        /// </summary>
        public PresentmentCounts()
        {

        }

        /// <summary>
        /// Every child whose LocalName matches either key adds one entry to the matching list.
        /// Counts are not combined or deduplicated, so two identical elements give two entries.
        /// </summary>
        internal PresentmentCounts(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901591953)))
                {
                    // Goes through the property so the list exists before the first add, even
                    // though the field starts out null.
                    this.BillStatusCounts.Add(new Aspose.Finance.Ofx.BillerDelivery.BillStatusCounts(
                        xnd));
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901591942)))
                {
                    this.BillPaymentStatusCounts.Add(new Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatusCounts(
                        xnd));
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property BillStatusCounts
        /// </summary>
        public List<Aspose.Finance.Ofx.BillerDelivery.BillStatusCounts> BillStatusCounts
        {
            get
            {
                // Allocates on first read. Writing checks the field instead, so serializing an
                // untouched instance does not create the list.
                if (billStatusCounts == null)
                    billStatusCounts = new List<Aspose.Finance.Ofx.BillerDelivery.BillStatusCounts>();
                return billStatusCounts;
            }
            set
            {
                billStatusCounts = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillPaymentStatusCounts
        /// </summary>
        public List<Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatusCounts> BillPaymentStatusCounts
        {
            get
            {
                if (billPaymentStatusCounts == null)
                    billPaymentStatusCounts = new List<Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatusCounts>();
                return billPaymentStatusCounts;
            }
            set
            {
                billPaymentStatusCounts = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes all bill status counts before all payment status counts, skipping a list that is
        /// null or empty. With both lists empty the result is an empty element named nodeName.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (billStatusCounts != null && billStatusCounts.Count > 0)
            {
                foreach (Aspose.Finance.Ofx.BillerDelivery.BillStatusCounts bsc in
                    billStatusCounts)
                {
                    // Each entry writes itself through WriteCounts, given the same key its element
                    // was matched by.
                    bsc.WriteCounts(xtw, StringTable2.fmp(1901591953));
                }
            }
            if (billPaymentStatusCounts != null && billPaymentStatusCounts.Count > 0)
            {
                foreach (Aspose.Finance.Ofx.BillerDelivery.BillPaymentStatusCounts bpc in
                    billPaymentStatusCounts)
                {
                    // Payment status count entries use their own key 1901591942, so a reader can
                    // tell them apart from the bill status counts written above.
                    bpc.WriteCounts(xtw, StringTable2.fmp(1901591942));
                }
            }
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentDeliveryId aggregate.
    /// </summary>
    public class PresentmentDeliveryId
    {
        #region Field Members

        /// <summary>
        /// Account the delivery refers to, under the same key 1901592248 used by the other
        /// presentment aggregates here.
        /// </summary>
        private Aspose.Finance.Ofx.PresentmentAccount presentmentAccountFrom;
        private string billId;
        private string seenDate;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type PresentmentDeliveryId
        /// </summary>
        public PresentmentDeliveryId()
        {

        }

        /// <summary>
        /// Reads the account, bill identifier and seen date from the direct children. Each is
        /// single-valued, so a repeated element replaces the earlier value.
        /// </summary>
        internal PresentmentDeliveryId(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901592248)))
                {
                    presentmentAccountFrom = new Aspose.Finance.Ofx.PresentmentAccount(
                        xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901589444)))
                {
                    billId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901591968)))
                {
                    // The seen date stays as raw text, with no date conversion.
                    seenDate = xnd.InnerText;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property PresentmentAccountFrom
        /// </summary>
        public Aspose.Finance.Ofx.PresentmentAccount PresentmentAccountFrom
        {
            get
            {
                return presentmentAccountFrom;
            }
            set
            {
                presentmentAccountFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillId
        /// </summary>
        public string BillId
        {
            get
            {
                return billId;
            }
            set
            {
                billId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property SeenDate
        /// </summary>
        public string SeenDate
        {
            get
            {
                return seenDate;
            }
            set
            {
                seenDate = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the account first, then the bill identifier, then the seen date.
        /// PresentmentBillInfo puts the bill identifier before the account, so the order differs
        /// between the two classes even though the keys are the same.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (presentmentAccountFrom != null)
                presentmentAccountFrom.WriteXml(xtw, StringTable2.fmp(1901592248));
            if (billId != null)
                xtw.WriteElementString(StringTable2.fmp(1901589444), billId);
            if (seenDate != null)
                xtw.WriteElementString(StringTable2.fmp(1901591968), seenDate);
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentDetail aggregate.
    /// </summary>
    public class PresentmentDetail
    {
        #region Field Members

        private string billId;
        private Aspose.Finance.Ofx.PresentmentAccount presentmentAccountFrom;
        /// <summary>
        /// Several detail tables can be held, one per matching child, while PresentmentBillInfo
        /// keeps a single table.
        /// </summary>
        private List<Aspose.Finance.Ofx.BillerDelivery.BillDetailTable> billDetailTables;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type PresentmentDetail
        /// </summary>
        public PresentmentDetail()
        {

        }

        /// <summary>
        /// The bill identifier and account are single-valued and overwritten by duplicates. Each
        /// table child is appended through the BillDetailTables property.
        /// </summary>
        internal PresentmentDetail(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901589444)))
                {
                    billId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592248)))
                {
                    presentmentAccountFrom = new Aspose.Finance.Ofx.PresentmentAccount(
                        xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592059)))
                {
                    BillDetailTables.Add(new Aspose.Finance.Ofx.BillerDelivery.BillDetailTable(
                        xnd));
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property BillId
        /// </summary>
        public string BillId
        {
            get
            {
                return billId;
            }
            set
            {
                billId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property PresentmentAccountFrom
        /// </summary>
        public Aspose.Finance.Ofx.PresentmentAccount PresentmentAccountFrom
        {
            get
            {
                return presentmentAccountFrom;
            }
            set
            {
                presentmentAccountFrom = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillDetailTables
        /// </summary>
        public List<Aspose.Finance.Ofx.BillerDelivery.BillDetailTable> BillDetailTables
        {
            get
            {
                // Creates the list lazily and reuses it, so tables added by a caller are the ones
                // SerializeTo writes.
                if (billDetailTables == null)
                    billDetailTables = new List<Aspose.Finance.Ofx.BillerDelivery.BillDetailTable>();
                return billDetailTables;
            }
            set
            {
                billDetailTables = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the bill identifier, the account and then every detail table in list order, all
        /// inside one element. A null or empty table list adds nothing.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (billId != null)
                xtw.WriteElementString(StringTable2.fmp(1901589444), billId);
            if (presentmentAccountFrom != null)
                presentmentAccountFrom.WriteXml(xtw, StringTable2.fmp(1901592248));
            if (billDetailTables != null && billDetailTables.Count > 0)
            {
                foreach (Aspose.Finance.Ofx.BillerDelivery.BillDetailTable cdf in
                    billDetailTables)
                {
                    // Each table writes itself through WriteTable under key 1901592059, so two
                    // tables yield two sibling elements.
                    cdf.WriteTable(xtw, StringTable2.fmp(1901592059));
                }
            }
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentDetailRequest aggregate.
    /// </summary>
    public class PresentmentDetailRequest
    {
        #region Field Members

        /// <summary>
        /// Uses the same keys as BillTableStructureRequest: the bill identifier under 1901589444
        /// and the table type under 1901592559.
        /// </summary>
        private string billId;
        private string billDetailTableType;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type PresentmentDetailRequest
        /// </summary>
        public PresentmentDetailRequest()
        {

        }

        /// <summary>
        /// Reads direct children only. Later duplicates replace earlier values, and other children
        /// are skipped.
        /// </summary>
        internal PresentmentDetailRequest(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901589444)))
                {
                    billId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901592559)))
                {
                    billDetailTableType = xnd.InnerText;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property BillId
        /// </summary>
        public string BillId
        {
            get
            {
                return billId;
            }
            set
            {
                billId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property BillDetailTableType
        /// </summary>
        public string BillDetailTableType
        {
            get
            {
                return billDetailTableType;
            }
            set
            {
                billDetailTableType = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Leaves out null fields. With both fields null the output is just an empty element named
        /// nodeName.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (billId != null)
                xtw.WriteElementString(StringTable2.fmp(1901589444), billId);
            if (billDetailTableType != null)
                xtw.WriteElementString(StringTable2.fmp(1901592559), billDetailTableType);
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentDetailResponse aggregate.
    /// </summary>
    public class PresentmentDetailResponse
    {
        #region Field Members

        /// <summary>
        /// Detail entries in document order; the response has no other field.
        /// </summary>
        private List<Aspose.Finance.Ofx.BillerDelivery.PresentmentDetail> presentmentDetails;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type PresentmentDetailResponse
        /// </summary>
        public PresentmentDetailResponse()
        {

        }

        /// <summary>
        /// Only children matching key 1901591983 are read. Each becomes one PresentmentDetail,
        /// appended through the lazy property.
        /// </summary>
        internal PresentmentDetailResponse(XmlNode node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901591983)))
                {
                    PresentmentDetails.Add(new Aspose.Finance.Ofx.BillerDelivery.PresentmentDetail(
                        xnd));
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property PresentmentDetails
        /// </summary>
        public List<Aspose.Finance.Ofx.BillerDelivery.PresentmentDetail> PresentmentDetails
        {
            get
            {
                // First access creates the list, so a fresh response accepts additions without a
                // prior assignment.
                if (presentmentDetails == null)
                    presentmentDetails = new List<Aspose.Finance.Ofx.BillerDelivery.PresentmentDetail>();
                return presentmentDetails;
            }
            set
            {
                presentmentDetails = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes one nested element per detail by calling PresentmentDetail.SerializeTo with the
        /// key used when parsing. A parsed response with two details serializes to an element
        /// holding two detail elements.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            if (presentmentDetails != null && presentmentDetails.Count > 0)
            {
                foreach (Aspose.Finance.Ofx.BillerDelivery.PresentmentDetail pds in
                    presentmentDetails)
                {
                    pds.SerializeTo(xtw, StringTable2.fmp(1901591983));
                }
            }
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentDetailTransactionRequest aggregate.
    /// </summary>
    public class PresentmentDetailTransactionRequest : AbstractTransactionRequest
    {
        #region Field Members

        private Aspose.Finance.Ofx.OfxExtensionType ofxExtension;
        /// <summary>
        /// Detail request payload, under key 1901591902.
        /// </summary>
        private Aspose.Finance.Ofx.BillerDelivery.PresentmentDetailRequest presentmentDetailRequest;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type PresentmentDetailTransactionRequest
        /// </summary>
        public PresentmentDetailTransactionRequest()
        {

        }

        /// <summary>
        /// The base constructor runs first. This loop then matches the extension and the detail
        /// request among the direct children, with later duplicates overwriting.
        /// </summary>
        internal PresentmentDetailTransactionRequest(XmlNode node) : base(
            node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    ofxExtension = new Aspose.Finance.Ofx.OfxExtensionType(xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901591902)))
                {
                    presentmentDetailRequest = new Aspose.Finance.Ofx.BillerDelivery.PresentmentDetailRequest(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property OfxExtension
        /// </summary>
        public Aspose.Finance.Ofx.OfxExtensionType OfxExtension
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
        /// Gets or sets the property PresentmentDetailRequest
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.PresentmentDetailRequest
            PresentmentDetailRequest
        {
            get
            {
                return presentmentDetailRequest;
            }
            set
            {
                presentmentDetailRequest = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the start tag, the inherited content, the optional extension, the optional detail
        /// request and the end tag. The request writes its own element through its SerializeTo.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            // Must stay immediately after the start tag so the inherited content comes before this
            // class's children.
            WriteXml(xtw);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
            if (presentmentDetailRequest != null)
                presentmentDetailRequest.SerializeTo(xtw, StringTable2.fmp(1901591902));
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentDetailTransactionResponse aggregate.
    /// </summary>
    public class PresentmentDetailTransactionResponse : AbstractTransactionResponse
    {
        #region Field Members

        private Aspose.Finance.Ofx.OfxExtensionType ofxExtension;
        /// <summary>
        /// Detail response payload, under key 1901591923.
        /// </summary>
        private Aspose.Finance.Ofx.BillerDelivery.PresentmentDetailResponse presentmentDetailResponse;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type PresentmentDetailTransactionResponse
        /// </summary>
        public PresentmentDetailTransactionResponse()
        {

        }

        /// <summary>
        /// Matches the extension and the detail response among the direct children after the base
        /// constructor has run. Anything else is skipped here.
        /// </summary>
        internal PresentmentDetailTransactionResponse(XmlNode node) : base(
            node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    ofxExtension = new Aspose.Finance.Ofx.OfxExtensionType(xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901591923)))
                {
                    presentmentDetailResponse = new Aspose.Finance.Ofx.BillerDelivery.PresentmentDetailResponse(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property OfxExtension
        /// </summary>
        public Aspose.Finance.Ofx.OfxExtensionType OfxExtension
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
        /// Gets or sets the property PresentmentDetailResponse
        /// </summary>
        public Aspose.Finance.Ofx.BillerDelivery.PresentmentDetailResponse
            PresentmentDetailResponse
        {
            get
            {
                return presentmentDetailResponse;
            }
            set
            {
                presentmentDetailResponse = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Same layout as the detail request wrapper, with the response payload in place of the
        /// request.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            WriteXml(xtw);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
            // The nested response writes every detail it holds, so this one call can produce many
            // detail elements.
            if (presentmentDetailResponse != null)
                presentmentDetailResponse.SerializeTo(xtw, StringTable2.fmp(1901591923));
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentGroupAccountInfoTransactionRequest
    /// aggregate.
    /// </summary>
    public class PresentmentGroupAccountInfoTransactionRequest : AbstractTransactionRequest
    {
        #region Field Members

        /// <summary>
        /// User identifier text, stored verbatim.
        /// </summary>
        private string userId;
        /// <summary>
        /// Group identifier text, stored verbatim.
        /// </summary>
        private string groupId;
        private Aspose.Finance.Ofx.OfxExtensionType ofxExtension;
        /// <summary>
        /// Account information request, parsed by its own node constructor and written through
        /// WriteAccountInfoRequest.
        /// </summary>
        private Aspose.Finance.Ofx.AccountInfoRequest accountInfoRequest;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type
        /// PresentmentGroupAccountInfoTransactionRequest
        /// </summary>
        public PresentmentGroupAccountInfoTransactionRequest()
        {

        }

        /// <summary>
        /// The base constructor runs first, then the direct children are scanned for four keys. The
        /// two identifiers take the child's InnerText, the two aggregates take the child node, and
        /// duplicates overwrite.
        /// </summary>
        internal PresentmentGroupAccountInfoTransactionRequest(XmlNode node) :
            base(node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901591908)))
                {
                    userId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901591827)))
                {
                    groupId = xnd.InnerText;
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    ofxExtension = new Aspose.Finance.Ofx.OfxExtensionType(
                        xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901591809)))
                {
                    accountInfoRequest = new Aspose.Finance.Ofx.AccountInfoRequest(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property UserId
        /// </summary>
        public string UserId
        {
            get
            {
                return userId;
            }
            set
            {
                userId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property GroupId
        /// </summary>
        public string GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
            }
        }

        /// <summary>
        /// Gets or sets the property OfxExtension
        /// </summary>
        public Aspose.Finance.Ofx.OfxExtensionType OfxExtension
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
        /// Gets or sets the property AccountInfoRequest
        /// </summary>
        public Aspose.Finance.Ofx.AccountInfoRequest AccountInfoRequest
        {
            get
            {
                return accountInfoRequest;
            }
            set
            {
                accountInfoRequest = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// After the inherited content, writes the user identifier, group identifier, extension and
        /// account information request in that order, leaving out any that are null.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            WriteXml(xtw);
            // The identifiers are written before the extension, so they come ahead of both
            // aggregates in the output whatever order was parsed.
            if (userId != null)
                xtw.WriteElementString(StringTable2.fmp(1901591908), userId);
            if (groupId != null)
                xtw.WriteElementString(StringTable2.fmp(1901591827), groupId);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
            if (accountInfoRequest != null)
                accountInfoRequest.WriteAccountInfoRequest(xtw, StringTable2.fmp(1901591809));
            xtw.WriteEndElement();
        }
        #endregion
    }
    /// <summary>
    /// Represents an OFX PresentmentGroupAccountInfoTransactionResponse
    /// aggregate.
    /// </summary>
    public class PresentmentGroupAccountInfoTransactionResponse : AbstractTransactionResponse
    {
        #region Field Members

        private Aspose.Finance.Ofx.OfxExtensionType ofxExtension;
        /// <summary>
        /// Account information response, read with its node constructor and written by
        /// WriteAccountInfoResponse under key 1901591856.
        /// </summary>
        private Aspose.Finance.Ofx.AccountInfoResponse accountInfoResponse;
        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Constructor for type
        /// PresentmentGroupAccountInfoTransactionResponse
        /// </summary>
        public PresentmentGroupAccountInfoTransactionResponse()
        {

        }

        /// <summary>
        /// Unlike the request wrapper, reads no user or group identifier: only the extension and
        /// the account information response are matched here.
        /// </summary>
        internal PresentmentGroupAccountInfoTransactionResponse(
            XmlNode node) : base(node)
        {
            foreach (XmlNode xnd in node.ChildNodes)
            {
                if (xnd.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    ofxExtension = new Aspose.Finance.Ofx.OfxExtensionType(xnd);
                }
                else if (xnd.LocalName.Equals(StringTable2.fmp(1901591856)))
                {
                    accountInfoResponse = new Aspose.Finance.Ofx.AccountInfoResponse(
                        xnd);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property OfxExtension
        /// </summary>
        public Aspose.Finance.Ofx.OfxExtensionType OfxExtension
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
        /// Gets or sets the property AccountInfoResponse
        /// </summary>
        public Aspose.Finance.Ofx.AccountInfoResponse AccountInfoResponse
        {
            get
            {
                return accountInfoResponse;
            }
            set
            {
                accountInfoResponse = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the inherited content, then the extension, then the account information response.
        /// With both fields null the element holds only what WriteXml emits.
        /// </summary>
        internal void SerializeTo(XmlTextWriter xtw, string nodeName)
        {
            xtw.WriteStartElement(nodeName);
            WriteXml(xtw);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
            // The response writes its own element under key 1901591856, the key that selected it
            // during parsing.
            if (accountInfoResponse != null)
                accountInfoResponse.WriteAccountInfoResponse(xtw, StringTable2.fmp(1901591856));
            xtw.WriteEndElement();
        }
        #endregion
    }
}
