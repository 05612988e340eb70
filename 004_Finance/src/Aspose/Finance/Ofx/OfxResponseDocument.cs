/*
 * Loads an OFX response from a file or stream into one object per recognised message set. It
 * writes those sets back out as XML-style or SGML-style OFX text, or pulls statement fields out
 * into a spreadsheet or CSV file. Loading picks a parser from the file extension or, failing that,
 * from how the trimmed text begins. It then sends the OFX element's children through
 * ParseMessageSets and the header text into shared header fields. Saving builds the header from
 * those same fields and the body from WriteMessageSets. Building a header rewrites ofxVersion_ and
 * may reset two header fields, so each save can change what a later save emits.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Represents an OFX response file.
    /// </summary>
    public class OfxResponseDocument
    {
        #region Private List
        /// <summary>
        /// One field per message-set type. Each stays null until ParseMessageSets meets a child
        /// element with the matching name or a property setter assigns it, and WriteMessageSets
        /// skips the null ones.
        /// </summary>
        private SignonResponseMessageSetV1 responseV1_;
        private SignupResponseMessageSetV1 responseV2_;
        private BankResponseMessageSetV1 responseV3_;
        private CreditcardResponseMessageSetV1 responseV4_;
        private InvestmentStatementResponseMessageSetV1 responseV5_;
        private InterTransferResponseMessageSetV1 responseV6_;
        private WireTransferResponseMessageSetV1 responseV7_;
        private BillPayResponseMessageSetV1 responseV8_;
        private EmailResponseMessageSetV1 responseV9_;
        private LoanResponseMessageSetV1 responseV10_;
        private SecurityListResponseMessageSetV1 responseV11_;
        private PresentmentDirResponseMessageSetV1 responseV12_;
        private PresentmentDeliveryResponseMessageSetV1 responseV13_;
        private ProfileResponseMessageSetV1 responseV14_;
        private Tax1098ResponseMessageSetV1 responseV15_;
        private Tax1099ResponseMessageSetV1 responseV16_;
        private TaxW2ResponseMessageSetV1 responseV17_;
        /// <summary>
        /// Filled from the OfxAggregateV1x element or through SetUnknownMessageSet, and read back
        /// through OfxGetOfxAggregateV1x; no public property exposes it.
        /// </summary>
        private StatementMessageSet responseV98_;
        private EntryListMessageSet responseV18_;
        /// <summary>
        /// Chooses the parse branch in OfxLoadV1xV2x and decides, in GetOfxHeaderV2x and
        /// GetOfxHeaderV1x, whether two header fields are replaced with defaults; both header
        /// builders overwrite it.
        /// </summary>
        private OfxVersionEnum ofxVersion_;
        internal CacheEntry licenseInfo;
        #endregion

        /// <summary>
        /// Equals 20 × 1024 × 1024 bytes. The constructors round the stream length up to whole
        /// blocks of this size, so lengths 0, 1, 20971520 and 20971521 count as 0, 1, 1 and 2.
        /// </summary>
        private const long UsageBlockSize = 20971520L;

        #region OFX Default Header V2x Properties
        /// <summary>
        /// The values for the OfxHeaderV1xOfxHeader, Data, OfxVersion and Security keys live in
        /// these V2x-named fields. Both header parsers and both header builders read and write
        /// them, so a value loaded from one format carries into a save in the other.
        /// </summary>
        private string ofxHeaderV2xOfxHeader_ = "100";
        private string ofxHeaderV2xData_ = "Ofxv2";
        private string ofxHeaderV2xVersion_ = "200";
        private string ofxHeaderV2xSecurity_ = "NONE";

        #endregion

        #region OFX Default Header V1x Properties
        /// <summary>
        /// Loading replaces these only when a header line carries the matching key. Only the SGML
        /// parser sets sending organization, compliance and the two file UIDs, while the charset is
        /// set by both parsers and written by both builders.
        /// </summary>
        private string ofxHeaderV1xSendingOrganization_ = "USASCII";
        private string ofxHeaderV1xCharSet_ = "2000";
        /// <summary>
        /// Left null until loaded; StringBuilder.Append ignores null, so GetOfxHeaderV1x then
        /// writes the compliance key with an empty value.
        /// </summary>
        private string ofxHeaderV1xCompliance_;
        private string ofxHeaderV1xOldFileUID_ = "NONE";
        private string ofxHeaderV1xNewFileUID_ = "NONE";

        #endregion

        #region - Constructor -
        /// <summary>
        /// Initialize a default new instance of <see cref="OfxResponseDocument"/> class.
        /// </summary>
        public OfxResponseDocument()
        {
            // Counts one unit with the usage tracker; unlike the loading constructors, this one
            // performs no load check and no size-based count.
            UsageTracker.Instance().AddLongTotal(1L);
        }

        /// <summary>
        /// Initialize a new instance of <see cref="OfxResponseDocument"/> class.
        /// </summary>
        /// <param name="fileName">The file to load from.</param>
        public OfxResponseDocument(string fileName)
        {
            // The load check runs before the version is set or the file is opened.
            DocumentSetup.CheckLoad();

            // The version starts as Unkown and only the extension can change it before loading.
            // Any extension other than .qfx or .ofx, including none, leaves it Unkown, so
            // OfxLoadV1xV2x inspects the content instead.
            this.SetVersion(OfxVersionEnum.Unkown);
            var ext = Path.GetExtension(fileName);
            if (ext != null)
            {
                // ToLower makes the match case-insensitive, so report.QFX and report.qfx both
                // select V1x. An extension fixes the parser without checking content: a .ofx file
                // goes straight to XmlDocument.Load and must be well-formed XML.
                switch (ext.ToLower())
                {
                    case ".qfx":
                        this.SetVersion(OfxVersionEnum.V1x);
                        break;
                    case ".ofx":
                        this.SetVersion(OfxVersionEnum.V2x);
                        break;
                }
            }

            // The file stream is disposed when the block ends, after its Length has been read for
            // usage counting.
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                this.OfxLoadV1xV2x(stream);
                // Counting happens only after a successful load; if parsing throws, no blocks are
                // recorded. Example: a 30000000-byte file counts (30000000 + 20971519) / 20971520
                // = 2.
                UsageTracker.Instance().AddLongTotal((stream.Length + UsageBlockSize - 1) / UsageBlockSize);
            }
        }

        /// <summary>
        /// Initialize a new instance of <see cref="OfxResponseDocument"/> class.
        /// </summary>
        /// <param name="stream">The stream to load from.</param>
        public OfxResponseDocument(Stream stream)
        {
            DocumentSetup.CheckLoad();

            // A stream has no extension, so the version stays Unkown and the parser is always
            // chosen from the content.
            this.SetVersion(OfxVersionEnum.Unkown);
            this.OfxLoadV1xV2x(stream);
            // Length is read after loading, so the stream must support it, and the count covers
            // the whole stream rather than only the bytes read from its starting position.
            UsageTracker.Instance().AddLongTotal((stream.Length + UsageBlockSize - 1) / UsageBlockSize);
        }

        /// <summary>
        /// Initialize a new instance of <see cref="OfxResponseDocument"/> class.
        /// </summary>
        /// <param name="fileName">The file to load from.</param>
        /// <param name="options">Additional options related to loading.</param>
        public OfxResponseDocument(string fileName, LoadOptions options)
        {
            // Load options are applied before the version is set and the file is opened; this
            // overload calls ApplyLoadOptions instead of CheckLoad. The extension handling that
            // follows matches the single-argument file constructor.
            DocumentSetup.ApplyLoadOptions(this, options);
            this.SetVersion(OfxVersionEnum.Unkown);
            var ext = Path.GetExtension(fileName);
            if (ext != null)
            {
                switch (ext.ToLower())
                {
                    case ".qfx":
                        this.SetVersion(OfxVersionEnum.V1x);
                        break;
                    case ".ofx":
                        this.SetVersion(OfxVersionEnum.V2x);
                        break;
                }
            }

            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                this.OfxLoadV1xV2x(stream);
                UsageTracker.Instance().AddLongTotal((stream.Length + UsageBlockSize - 1) / UsageBlockSize);
            }
        }

        /// <summary>
        /// Initialize a new instance of <see cref="OfxResponseDocument"/> class.
        /// </summary>
        /// <param name="stream">The stream to load from.</param>
        /// <param name="options">Additional options related to loading.</param>
        public OfxResponseDocument(Stream stream, LoadOptions options)
        {
            // Same as the stream constructor apart from applying the given options first; the
            // caller keeps ownership of the stream, which is not disposed here.
            DocumentSetup.ApplyLoadOptions(this, options);
            this.SetVersion(OfxVersionEnum.Unkown);
            this.OfxLoadV1xV2x(stream);
            UsageTracker.Instance().AddLongTotal((stream.Length + UsageBlockSize - 1) / UsageBlockSize);
        }

        internal OfxVersionEnum GetVersion()
        {
            return this.ofxVersion_;
        }

        internal void SetVersion(OfxVersionEnum value)
        {
            this.ofxVersion_ = value;
        }

        /// <summary>
        /// SignonResponseMessageSet.
        /// </summary>		
        public SignonResponseMessageSetV1 SignonResponseMessageSetV1
        {
            // Setting any of these properties replaces the set that WriteMessageSets will emit;
            // setting null drops that set from the output.
            get { return responseV1_; }
            set { responseV1_ = value; }
        }

        /// <summary>
        /// Apply for new OFX account.
        /// </summary>		
        public SignupResponseMessageSetV1 SignupResponseMessageSetV1
        {
            get { return responseV2_; }
            set { responseV2_ = value; }
        }

        /// <summary>
        /// Return results of bank account statement requests.
        /// </summary>		
        public BankResponseMessageSetV1 BankResponseMessageSetV1
        {
            get { return responseV3_; }
            set { responseV3_ = value; }
        }

        /// <summary>
        /// Return results of credit card statement requests.
        /// </summary>		
        public CreditcardResponseMessageSetV1 CreditcardResponseMessageSetV1
        {
            get { return responseV4_; }
            set { responseV4_ = value; }
        }

        /// <summary>
        /// Return results of investment statement requests.
        /// </summary>		
        public InvestmentStatementResponseMessageSetV1 InvestmentStatementResponseMessageSetV1
        {
            get { return responseV5_; }
            set { responseV5_ = value; }
        }

        /// <summary>
        /// Initiate account-to-account transfers
        /// </summary>		
        public InterTransferResponseMessageSetV1 InterTransferResponseMessageSetV1
        {
            get { return responseV6_; }
            set { responseV6_ = value; }
        }

        /// <summary>
        /// Transfer wires.
        /// </summary>		
        public WireTransferResponseMessageSetV1 WireTransferResponseMessageSetV1
        {
            get { return responseV7_; }
            set { responseV7_ = value; }
        }

        /// <summary>
        /// Schedule and pay bills.
        /// </summary>		
        public BillPayResponseMessageSetV1 BillPayResponseMessageSetV1
        {
            get { return responseV8_; }
            set { responseV8_ = value; }
        }

        /// <summary>
        /// Receive e-mail from the financial institution.
        /// </summary>		
        public EmailResponseMessageSetV1 EmailResponseMessageSetV1
        {
            get { return responseV9_; }
            set { responseV9_ = value; }
        }

        /// <summary>
        /// Fetch information about loan accounts.
        /// </summary>		
        public LoanResponseMessageSetV1 LoanResponseMessageSetV1
        {
            get { return responseV10_; }
            set { responseV10_ = value; }
        }

        /// <summary>
        /// Download capital markets security lists.
        /// </summary>		
        public SecurityListResponseMessageSetV1 SecurityListResponseMessageSetV1
        {
            get { return responseV11_; }
            set { responseV11_ = value; }
        }

        /// <summary>
        /// Retrieve bill payment date for a particular biller.
        /// </summary>		
        public PresentmentDirResponseMessageSetV1 PresentmentDirResponseMessageSetV1
        {
            get { return responseV12_; }
            set { responseV12_ = value; }
        }

        /// <summary>
        /// Retrieve bills.
        /// </summary>		
        public PresentmentDeliveryResponseMessageSetV1 PresentmentDeliveryResponseMessageSetV1
        {
            get { return responseV13_; }
            set { responseV13_ = value; }
        }

        /// <summary>
        /// Application profile.
        /// </summary>		
        public ProfileResponseMessageSetV1 ProfileResponseMessageSetV1
        {
            get { return responseV14_; }
            set { responseV14_ = value; }
        }

        /// <summary>
        /// Fetch information about 1098 tax forms.
        /// </summary>		
        public Tax1098ResponseMessageSetV1 Tax1098ResponseMessageSetV1
        {
            get { return responseV15_; }
            set { responseV15_ = value; }
        }

        /// <summary>
        /// Fetch information about 1099 tax forms.
        /// </summary>		
        public Tax1099ResponseMessageSetV1 Tax1099ResponseMessageSetV1
        {
            get { return responseV16_; }
            set { responseV16_ = value; }
        }

        /// <summary>
        /// Fetch information about W-2 tax forms.
        /// </summary>		
        public TaxW2ResponseMessageSetV1 TaxW2ResponseMessageSetV1
        {
            get { return responseV17_; }
            set { responseV17_ = value; }
        }

        /// <summary>
        /// Returns whatever the OfxAggregateV1x element produced or SetUnknownMessageSet stored;
        /// null if neither happened.
        /// </summary>
        internal StatementMessageSet OfxGetOfxAggregateV1x()
        {
            return responseV98_;
        }

        internal void SetUnknownMessageSet(StatementMessageSet value)
        {
            responseV98_ = value;
        }

        /// <summary>
        /// Compares each direct child of the OFX element case-sensitively, by local name, with the
        /// description of each message-set enum value, and the first match builds that set from the
        /// node. Children with no match are skipped. If two children share a name, the later one
        /// replaces the earlier set. Sets absent from the input keep their previous value, which is
        /// null on a freshly loaded document.
        /// </summary>
        internal void ParseMessageSets(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals(OfxMessageSetEnum.SignonResponseMessageSetV1.GetDescription()))
                {
                    this.responseV1_ = new SignonResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.SignupResponseMessageSetV1.GetDescription()))
                {
                    this.responseV2_ = new SignupResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.BankResponseMessageSetV1.GetDescription()))
                {
                    this.responseV3_ = new BankResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.CreditcardResponseMessageSetV1.GetDescription()))
                {
                    this.responseV4_ = new CreditcardResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.InvestmentStatementResponseMessageSetV1.GetDescription()))
                {
                    this.responseV5_ = new InvestmentStatementResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.InterTransferResponseMessageSetV1.GetDescription()))
                {
                    this.responseV6_ = new InterTransferResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.WireTransferResponseMessageSetV1.GetDescription()))
                {
                    this.responseV7_ = new WireTransferResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.BillPayResponseMessageSetV1.GetDescription()))
                {
                    this.responseV8_ = new BillPayResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.EmailResponseMessageSetV1.GetDescription()))
                {
                    this.responseV9_ = new EmailResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.LoanResponseMessageSetV1.GetDescription()))
                {
                    this.responseV10_ = new LoanResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.SecurityListResponseMessageSetV1.GetDescription()))
                {
                    this.responseV11_ = new SecurityListResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.PresentmentDirResponseMessageSetV1.GetDescription()))
                {
                    this.responseV12_ = new PresentmentDirResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.PresentmentDeliveryResponseMessageSetV1.GetDescription()))
                {
                    this.responseV13_ = new PresentmentDeliveryResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.ProfileResponseMessageSetV1.GetDescription()))
                {
                    this.responseV14_ = new ProfileResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.Tax1098ResponseMessageSetV1.GetDescription()))
                {
                    this.responseV15_ = new Tax1098ResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.Tax1099ResponseMessageSetV1.GetDescription()))
                {
                    this.responseV16_ = new Tax1099ResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.TaxW2ResponseMessageSetV1.GetDescription()))
                {
                    this.responseV17_ = new TaxW2ResponseMessageSetV1(n);
                }
                else if (n.LocalName.Equals(OfxMessageSetEnum.OfxAggregateV1x.GetDescription()))
                {
                    this.responseV98_ = new StatementMessageSet(n);
                }
            }
        }

        /// <summary>
        /// Writes one OFX element containing each non-null message set, always in the fixed order
        /// below whatever the input order was. Each set type has its own writer method, which
        /// receives the element name to use. With every field null the result is an empty OFX
        /// element.
        /// </summary>
        internal void WriteMessageSets(XmlTextWriter writer)
        {
            writer.WriteStartElement(OfxMessageSetEnum.OFX.GetDescription());

            if (this.responseV1_ != null)
            {
                this.responseV1_.WriteSignonResponseMessageSet(writer, OfxMessageSetEnum.SignonResponseMessageSetV1.GetDescription());
            }

            if (this.responseV2_ != null)
            {
                this.responseV2_.OfxSave(writer, OfxMessageSetEnum.SignupResponseMessageSetV1.GetDescription());
            }

            if (this.responseV3_ != null)
            {
                this.responseV3_.WriteBankResponses(writer, OfxMessageSetEnum.BankResponseMessageSetV1.GetDescription());
            }

            if (this.responseV4_ != null)
            {
                this.responseV4_.WriteResponseSetXml(writer, OfxMessageSetEnum.CreditcardResponseMessageSetV1.GetDescription());
            }

            if (this.responseV5_ != null)
            {
                this.responseV5_.WriteXml(writer, OfxMessageSetEnum.InvestmentStatementResponseMessageSetV1.GetDescription());
            }

            if (this.responseV6_ != null)
            {
                this.responseV6_.WriteResponses(writer, OfxMessageSetEnum.InterTransferResponseMessageSetV1.GetDescription());
            }

            if (this.responseV7_ != null)
            {
                this.responseV7_.OfxSave(writer, OfxMessageSetEnum.WireTransferResponseMessageSetV1.GetDescription());
            }

            if (this.responseV8_ != null)
            {
                this.responseV8_.WriteResponses(writer, OfxMessageSetEnum.BillPayResponseMessageSetV1.GetDescription());
            }

            if (this.responseV9_ != null)
            {
                this.responseV9_.WriteElement(writer, OfxMessageSetEnum.EmailResponseMessageSetV1.GetDescription());
            }

            if (this.responseV10_ != null)
            {
                this.responseV10_.SerializeResponses(writer, OfxMessageSetEnum.LoanResponseMessageSetV1.GetDescription());
            }

            if (this.responseV11_ != null)
            {
                this.responseV11_.WriteSecurityListResponseMessageSet(writer, OfxMessageSetEnum.SecurityListResponseMessageSetV1.GetDescription());
            }

            if (this.responseV12_ != null)
            {
                this.responseV12_.WriteResponses(writer, OfxMessageSetEnum.PresentmentDirResponseMessageSetV1.GetDescription());
            }

            if (this.responseV13_ != null)
            {
                this.responseV13_.WriteXml(writer, OfxMessageSetEnum.PresentmentDeliveryResponseMessageSetV1.GetDescription());
            }

            if (this.responseV14_ != null)
            {
                this.responseV14_.WriteProfileResponses(writer, OfxMessageSetEnum.ProfileResponseMessageSetV1.GetDescription());
            }

            if (this.responseV15_ != null)
            {
                this.responseV15_.WriteResponses(writer, OfxMessageSetEnum.Tax1098ResponseMessageSetV1.GetDescription());
            }

            if (this.responseV16_ != null)
            {
                this.responseV16_.WriteTransactionResponses(writer, OfxMessageSetEnum.Tax1099ResponseMessageSetV1.GetDescription());
            }

            if (this.responseV17_ != null)
            {
                this.responseV17_.WriteResponseSetXml(writer, OfxMessageSetEnum.TaxW2ResponseMessageSetV1.GetDescription());
            }

            writer.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// There are three paths. A known V2x version parses XML straight from the stream, and a
        /// known V1x version reads the text and parses it as SGML. Otherwise the text is trimmed
        /// and its start decides.
        /// </summary>
        private void OfxLoadV1xV2x(Stream stream)
        {

            if (this.GetVersion() == OfxVersionEnum.V2x)
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                // Load reads from the stream's current position; with XmlResolver set to null,
                // external references in the document are not resolved.
                doc.Load(stream);
                this.OfxLoadV2x(doc);
            }
            else if (this.GetVersion() == OfxVersionEnum.V1x)
            {
                // This branch does not trim, so any leading whitespace stays in the text and ends
                // up in the header part that OfxLoadV1x splits off.
                var strContent = this.OfxGetStreamContent(stream);
                this.OfxLoadV1x(strContent);
            }
            else
            {
                // Reading the whole stream as text lets both prefixes be checked, and trimming
                // lets leading whitespace or blank lines come before them.
                var strContent = this.OfxGetStreamContent(stream);
                strContent = strContent.Trim();
                // StartsWith is case-sensitive here, so a lowercase ofxheader prefix falls through
                // to the format error. Text beginning with an XML declaration becomes V2x, text
                // beginning with OFXHEADER becomes V1x, and text that begins directly with <OFX>
                // throws.
                if (strContent.StartsWith("<?xml"))
                {
                    // Recording V2x matters for saving: GetOfxHeaderV2x keeps the loaded header
                    // values only when the version is already V2x.
                    this.SetVersion(OfxVersionEnum.V2x);
                    var doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(strContent);
                    this.OfxLoadV2x(doc);
                }
                else if (strContent.StartsWith("OFXHEADER"))
                {
                    // Likewise, GetOfxHeaderV1x keeps the loaded values only when the version is
                    // already V1x.
                    this.SetVersion(OfxVersionEnum.V1x);
                    this.OfxLoadV1x(strContent);
                }
                else
                {
                    // Any other start, including empty or whitespace-only content, is rejected as
                    // a file-format error.
                    throw new OfxException(OfxExceptionType.FileFormat, OfxDeclare.OfxFileFormatException);
                }
            }
        }

        private void OfxLoadV1x(string fileData)
        {
            // The SGML delimiter pattern is rewritten to the XML delimiter form first, so the tag
            // search and the XML parse below both see the rewritten text.
            fileData = System.Text.RegularExpressions.Regex.Replace(fileData, OfxDeclare.OfxVersion1xOfxDelimiter, OfxDeclare.OfxVersion2xOfxDelimiter);
            // The search ignores case and takes the first occurrence: everything before it is
            // treated as header text and everything from it onward as the body.
            var index = fileData.IndexOf(@"<OFX>", StringComparison.OrdinalIgnoreCase);
            if (index == -1)
            {
                // Text with no OFX tag is a format error even when its header lines are valid.
                throw new OfxException(OfxExceptionType.FileFormat, OfxDeclare.OfxFileFormatException);
            }

            var subStrContent = fileData.Substring(index);
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            // Only the body from the OFX tag onward is parsed, with InvariantFormatter.LabelPrefix
            // prepended; after the delimiter rewrite it must be well-formed XML, or LoadXml
            // throws.
            doc.LoadXml(InvariantFormatter.LabelPrefix + subStrContent);

            // Only a top-level element whose local name matches the OFX description is parsed;
            // other node types at that level are skipped.
            foreach (XmlNode child in doc.ChildNodes)
            {
                if (child.LocalName.Equals(OfxMessageSetEnum.OFX.GetDescription()) && child.NodeType == XmlNodeType.Element)
                {
                    this.ParseMessageSets(child);
                }
            }

            // Headers are read after the body, so if the body parse throws, header parsing never
            // runs.
            var strHead = fileData.Substring(0, index);
            this.OfxLoadHeaders(strHead);
        }

        /// <summary>
        /// Each regex match yields a named Key and Value group. The key is compared
        /// case-sensitively with each header description, and the value is stored in the matching
        /// field. Unknown keys are ignored, and a key repeated later overwrites the earlier value.
        /// A null or empty header leaves every field at its default.
        /// </summary>
        private void OfxLoadHeaders(string header)
        {
            if (!string.IsNullOrEmpty(header))
            {
                var matches = System.Text.RegularExpressions.Regex.Matches(header, OfxDeclare.OfxHeaders);
                foreach (System.Text.RegularExpressions.Match m in matches)
                {
                    var g = m.Groups;
                    var key = g["Key"].Value;
                    var value = g["Value"].Value;
                    if (key.Equals(OfxEnum.OfxHeaderV1xOfxHeader.GetDescription()))
                    {
                        this.ofxHeaderV2xOfxHeader_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xSendingOrganization.GetDescription()))
                    {
                        this.ofxHeaderV1xSendingOrganization_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xData.GetDescription()))
                    {
                        this.ofxHeaderV2xData_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xOfxVersion.GetDescription()))
                    {
                        this.ofxHeaderV2xVersion_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xCompliance.GetDescription()))
                    {
                        this.ofxHeaderV1xCompliance_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xNewFileUID.GetDescription()))
                    {
                        this.ofxHeaderV1xNewFileUID_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xOldFileUID.GetDescription()))
                    {
                        this.ofxHeaderV1xOldFileUID_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xSecurity.GetDescription()))
                    {
                        this.ofxHeaderV2xSecurity_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xCharSet.GetDescription()))
                    {
                        this.ofxHeaderV1xCharSet_ = value;
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the stream as UTF-8 from its current position to the end, before any format
        /// check is made.
        /// </summary>
        private string OfxGetStreamContent(Stream stream)
        {
            string fileData = null;
            // The reader is left undisposed, so the caller's stream stays open; the constructors
            // read stream.Length after loading.
            var reader = new StreamReader(stream, Encoding.UTF8);
            // Every occurrence of OfxXMLEndTag is replaced with OfxNewLine in the whole text.
            fileData = reader.ReadToEnd().Replace(OfxDeclare.OfxXMLEndTag, OfxDeclare.OfxNewLine);
            return fileData;
        }

        /// <summary>
        /// Walks only the document's top-level nodes: an OFX element supplies the message sets and
        /// an OFX processing instruction supplies the header. Nodes of other types or names,
        /// including the XML declaration, are ignored, so a document without the OFX processing
        /// instruction keeps the default header values.
        /// </summary>
        private void OfxLoadV2x(XmlDocument doc)
        {
            foreach (XmlNode child in doc.ChildNodes)
            {
                if (child.LocalName.Equals(OfxMessageSetEnum.OFX.GetDescription()) && child.NodeType == XmlNodeType.Element)
                {
                    this.ParseMessageSets(child);
                }
                else if (child.LocalName.Equals(OfxMessageSetEnum.OFX.GetDescription()) && child.NodeType == XmlNodeType.ProcessingInstruction)
                {
                    // A processing instruction's Value is its text after the target name, which
                    // carries the header pairs.
                    this.OfxLoadHeadersV2x(child.Value);
                }
            }
        }

        /// <summary>
        /// Matches keys the same way as OfxLoadHeaders, but with the XML header pattern and only
        /// five keys, so sending organization, compliance and the file UIDs are never set from an
        /// XML-style file.
        /// </summary>
        private void OfxLoadHeadersV2x(string fileHeader)
        {
            if (!string.IsNullOrEmpty(fileHeader))
            {
                var matches = System.Text.RegularExpressions.Regex.Matches(fileHeader, OfxDeclare.OfxXmlStandardHeaderV2);
                foreach (System.Text.RegularExpressions.Match m in matches)
                {
                    var g = m.Groups;
                    var key = g["Key"].Value;
                    var value = g["Value"].Value;

                    if (key.Equals(OfxEnum.OfxHeaderV1xOfxHeader.GetDescription()))
                    {
                        this.ofxHeaderV2xOfxHeader_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xData.GetDescription()))
                    {
                        this.ofxHeaderV2xData_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xOfxVersion.GetDescription()))
                    {
                        this.ofxHeaderV2xVersion_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xSecurity.GetDescription()))
                    {
                        this.ofxHeaderV2xSecurity_ = value;
                    }
                    else if (key.Equals(OfxEnum.OfxHeaderV1xCharSet.GetDescription()))
                    {
                        this.ofxHeaderV1xCharSet_ = value;
                    }
                }
            }
        }

        #region - Save to file or stream -

        /// <summary>
        /// Saves the document to a file. The format of the saved file will be based on the current format of the document.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="ofxVersion">The ofx version.</param>
        public void Save(string fileName, OfxVersionEnum ofxVersion)
        {
            // Only the version argument picks the output form.
            DocumentSetup.CheckSave();
            // File.Create creates or truncates the file before the version is checked, so a
            // version other than V2x or V1x leaves an empty file.
            using (var fs = File.Create(fileName))
            using (var sw = new StreamWriter(fs, Encoding.UTF8))
            {
                if (ofxVersion == OfxVersionEnum.V2x)
                {
                    // The XML form writes the InvariantFormatter prefix, then the header from
                    // GetOfxHeaderV2x, then the indented message sets, each followed by a line
                    // break from WriteLine. Building the header sets the document's version to
                    // V2x.
                    sw.WriteLine(InvariantFormatter.LabelPrefix);
                    sw.WriteLine(this.GetOfxHeaderV2x());
                    sw.WriteLine(this.GetOfxResponseContent());
                    sw.Flush();
                    // The using blocks dispose the writer and stream again afterwards, which has
                    // no further effect once they are closed.
                    sw.Close();
                    fs.Close();
                }
                else if (ofxVersion == OfxVersionEnum.V1x)
                {
                    var strContent = this.GetOfxResponseContent();
                    // Upper-cases each whole tag match, opening or closing, including anything
                    // inside the brackets: '<stmtrs>' becomes '<STMTRS>' and '</bankid>' becomes
                    // '</BANKID>'. Text between tags is left as it is.
                    var strContent1 = System.Text.RegularExpressions.Regex.Replace(strContent, @"<(?:/)?([^>]+)>", a => a.ToString().ToUpper());
                    // Without RegexOptions.Multiline, $ anchors at the end of the string, so this
                    // deletes only a final stretch that contains '::' and no '>' up to the end.
                    // Text such as '</OFX>' followed by a line break is not matched.
                    var strContent2 = System.Text.RegularExpressions.Regex.Replace(strContent1, @"[^>]+\:\:[^>]+$", string.Empty);
                    // The SGML header comes first; building it sets the version to V1x and may
                    // reset two header values.
                    sw.WriteLine(this.GetOfxHeaderV1x());
                    sw.WriteLine(strContent2);
                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Saves the document to a stream. The format of the saved file will be based on the current format of the document.
        /// </summary>
        /// <param name="stream">A stream to save the document.</param>
        /// <param name="ofxVersion">The version of ofx.</param>
        public void Save(Stream stream, OfxVersionEnum ofxVersion)
        {
            DocumentSetup.CheckSave();
            // Everything is written to a memory buffer first and copied to the target in one step.
            var ms = new MemoryStream();

            // Disposing the writer closes only the memory buffer; the caller's stream stays open.
            using (var sw = new StreamWriter(ms, Encoding.UTF8))
            {
                // A version other than V2x or V1x puts no OFX text in the buffer, but the copy and
                // rewind below still run.
                if (ofxVersion == OfxVersionEnum.V2x)
                {
                    sw.WriteLine(InvariantFormatter.LabelPrefix);
                    sw.WriteLine(this.GetOfxHeaderV2x());
                    sw.WriteLine(this.GetOfxResponseContent());
                }
                else if (ofxVersion == OfxVersionEnum.V1x)
                {
                    var strContent = this.GetOfxResponseContent();
                    var strContent1 = System.Text.RegularExpressions.Regex.Replace(strContent, @"<(?:/)?([^>]+)>", a => a.ToString().ToUpper());
                    var strContent2 = System.Text.RegularExpressions.Regex.Replace(strContent1, @"[^>]+\:\:[^>]+$", string.Empty);
                    sw.WriteLine(this.GetOfxHeaderV1x());
                    sw.WriteLine(strContent2);
                }

                sw.Flush();
                ms.Seek(0, SeekOrigin.Begin);

                // WriteTo copies the whole buffer into the target at the target's current
                // position.
                ms.WriteTo(stream);
                // The target is rewound so the caller can read the result immediately; a stream
                // that cannot seek makes this call throw.
                stream.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Saves the document to a file. The format of the saved file will be based on the given format of the document.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="saveOptions">The save options.</param>
        public void Save(string fileName, SaveOptions saveOptions)
        {
            // Unlike the version-based overload, a format that is none of the four below creates
            // no file at all.
            DocumentSetup.CheckSave(this, saveOptions);
            StreamWriter sw;
            FileStream fs;

            // XML and SGML produce the same output as the V2x and V1x branches of the
            // version-based overload.
            if (saveOptions.SaveFormat == SaveFormat.XML)
            {
                fs = File.Create(fileName);
                using (sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    sw.WriteLine(InvariantFormatter.LabelPrefix);
                    sw.WriteLine(this.GetOfxHeaderV2x());
                    sw.WriteLine(this.GetOfxResponseContent());
                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }
            else if (saveOptions.SaveFormat == SaveFormat.SGML)
            {
                fs = File.Create(fileName);
                using (sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    var strContent = this.GetOfxResponseContent();
                    var strContent1 = System.Text.RegularExpressions.Regex.Replace(strContent, @"<(?:/)?([^>]+)>", a => a.ToString().ToUpper());
                    var strContent2 = System.Text.RegularExpressions.Regex.Replace(strContent1, @"[^>]+\:\:[^>]+$", string.Empty);
                    sw.WriteLine(this.GetOfxHeaderV1x());
                    sw.WriteLine(strContent2);
                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }
            else if (saveOptions.SaveFormat == SaveFormat.XLSX)
            {
                // Path.GetTempFileName creates an empty temporary file. File.Create reopens it,
                // truncated, for reading and writing, so OfxToExcel can read back what is written
                // here.
                var tempfile = Path.GetTempFileName();
                fs = File.Create(tempfile);
                try
                {
                    // The writer is not disposed. The finally block closes the stream and deletes
                    // the temporary file even when the conversion throws.
                    sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.WriteLine(InvariantFormatter.LabelPrefix);
                    sw.WriteLine(this.GetOfxHeaderV2x());
                    sw.WriteLine(this.GetOfxResponseContent());
                    sw.Flush();
                    // Rewinds after flushing so the XML text is read back from its first byte.
                    fs.Seek(0, SeekOrigin.Begin);
                    // The converter gets the writer only to reach its base stream; the spreadsheet
                    // itself is written to fileName.
                    this.OfxToExcel(sw, fileName);
                }
                finally
                {
                    fs.Close();
                    // The stream is closed first so that the file is no longer open when it is
                    // deleted.
                    File.Delete(tempfile);
                }
            }
            else if (saveOptions.SaveFormat == SaveFormat.CSV)
            {
                // Uses the same temporary-file round trip as the XLSX branch, with OfxToCsv
                // reading the text back.
                var tempfile = Path.GetTempFileName();
                fs = File.Create(tempfile);
                try
                {
                    sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.WriteLine(InvariantFormatter.LabelPrefix);
                    sw.WriteLine(this.GetOfxHeaderV2x());
                    sw.WriteLine(this.GetOfxResponseContent());
                    sw.Flush();
                    fs.Seek(0, SeekOrigin.Begin);
                    this.OfxToCsv(sw, fileName);
                }
                finally
                {
                    fs.Close();
                    File.Delete(tempfile);
                }
            }
        }

        /// <summary>
        /// Saves Ofx document to a stream with the specified format.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="saveOptions">The save options.</param>
        public void Save(Stream stream, SaveOptions saveOptions)
        {
            // Only XML and SGML are written to a stream. XLSX, CSV and any other format give the
            // target no OFX text but still rewind it.
            DocumentSetup.CheckSave(this, saveOptions);
            var ms = new MemoryStream();
            using (var sw = new StreamWriter(ms, Encoding.UTF8))
            {
                if (saveOptions.SaveFormat == SaveFormat.XML)
                {
                    sw.WriteLine(InvariantFormatter.LabelPrefix);
                    sw.WriteLine(this.GetOfxHeaderV2x());
                    sw.WriteLine(this.GetOfxResponseContent());
                }
                else if (saveOptions.SaveFormat == SaveFormat.SGML)
                {
                    var strContent = this.GetOfxResponseContent();
                    var strContent1 = System.Text.RegularExpressions.Regex.Replace(strContent, @"<(?:/)?([^>]+)>", a => a.ToString().ToUpper());
                    var strContent2 = System.Text.RegularExpressions.Regex.Replace(strContent1, @"[^>]+\:\:[^>]+$", string.Empty);
                    sw.WriteLine(this.GetOfxHeaderV1x());
                    sw.WriteLine(strContent2);
                }

                sw.Flush();
                ms.Seek(0, SeekOrigin.Begin);

                // Copies and rewinds as in the version-based stream overload, so the target must
                // be writable and seekable.
                ms.WriteTo(stream);
                stream.Seek(0, SeekOrigin.Begin);
            }
        }

        #endregion

        /// <summary>
        /// When the version is V1x or Unkown, the OfxHeaderV1xOfxHeader and Data values are
        /// replaced with the XML-form defaults, while version, security and charset keep their
        /// current values. The version is then set to V2x, so a second XML save keeps whatever the
        /// first one wrote.
        /// </summary>
        private string GetOfxHeaderV2x()
        {
            if (this.GetVersion() == OfxVersionEnum.V1x || this.GetVersion() == OfxVersionEnum.Unkown)
            {
                this.ofxHeaderV2xOfxHeader_ = OfxDeclare.OfxHeaderV2xDefaultHeaderValue;
                this.ofxHeaderV2xData_ = OfxDeclare.OfxHeaderV2xData;
            }

            this.SetVersion(OfxVersionEnum.V2x);
            // Produces an XML declaration line followed by five key="value" lines joined by
            // OfxNewLine, with no break after the last line; the caller's WriteLine supplies that
            // one.
            var strHeader = new StringBuilder(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""no""?>" + OfxDeclare.OfxNewLine);
            strHeader.Append(OfxEnum.OfxHeaderV1xOfxHeader.GetDescription()).Append("=\"").Append(this.ofxHeaderV2xOfxHeader_).Append("\"" + OfxDeclare.OfxNewLine);
            strHeader.Append(OfxEnum.OfxHeaderV1xData.GetDescription()).Append("=\"").Append(this.ofxHeaderV2xData_).Append("\"" + OfxDeclare.OfxNewLine);
            strHeader.Append(OfxEnum.OfxHeaderV1xOfxVersion.GetDescription()).Append("=\"").Append(this.ofxHeaderV2xVersion_).Append("\"" + OfxDeclare.OfxNewLine);
            strHeader.Append(OfxEnum.OfxHeaderV1xSecurity.GetDescription()).Append("=\"").Append(this.ofxHeaderV2xSecurity_).Append("\"" + OfxDeclare.OfxNewLine);
            strHeader.Append(OfxEnum.OfxHeaderV1xCharSet.GetDescription()).Append("=\"").Append(this.ofxHeaderV1xCharSet_).Append("\"");
            return strHeader.ToString();
        }

        /// <summary>
        /// Mirrors GetOfxHeaderV2x: a V2x or Unkown document gets the SGML defaults for the same
        /// two values, and the version becomes V1x. Saving as XML and then as SGML therefore
        /// changes those two fields twice.
        /// </summary>
        private string GetOfxHeaderV1x()
        {
            if (this.GetVersion() == OfxVersionEnum.V2x || this.GetVersion() == OfxVersionEnum.Unkown)
            {
                this.ofxHeaderV2xOfxHeader_ = OfxDeclare.OfxHeaderV1xDefaultHeaderValue;
                this.ofxHeaderV2xData_ = OfxDeclare.OfxHeaderV1xData;
            }

            this.SetVersion(OfxVersionEnum.V1x);
            // Builds nine KEY:value lines, each ended by a bare '\n' whatever the platform.
            var strHeader = new StringBuilder(OfxEnum.OfxHeaderV1xOfxHeader.GetDescription());
            strHeader.Append(":").Append(this.ofxHeaderV2xOfxHeader_).Append('\n');
            strHeader.Append(OfxEnum.OfxHeaderV1xSendingOrganization.GetDescription()).Append(":").Append(this.ofxHeaderV1xSendingOrganization_).Append('\n');
            strHeader.Append(OfxEnum.OfxHeaderV1xData.GetDescription()).Append(":").Append(this.ofxHeaderV2xData_).Append('\n');
            strHeader.Append(OfxEnum.OfxHeaderV1xOfxVersion.GetDescription()).Append(":").Append(this.ofxHeaderV2xVersion_).Append('\n');
            strHeader.Append(OfxEnum.OfxHeaderV1xCompliance.GetDescription()).Append(":").Append(this.ofxHeaderV1xCompliance_).Append('\n');
            strHeader.Append(OfxEnum.OfxHeaderV1xNewFileUID.GetDescription()).Append(":").Append(this.ofxHeaderV1xNewFileUID_).Append('\n');
            strHeader.Append(OfxEnum.OfxHeaderV1xOldFileUID.GetDescription()).Append(":").Append(this.ofxHeaderV1xOldFileUID_).Append('\n');
            strHeader.Append(OfxEnum.OfxHeaderV1xSecurity.GetDescription()).Append(":").Append(this.ofxHeaderV2xSecurity_).Append('\n');
            strHeader.Append(OfxEnum.OfxHeaderV1xCharSet.GetDescription()).Append(":").Append(this.ofxHeaderV1xCharSet_).Append('\n');
            return strHeader.ToString();
        }

        /// <summary>
        /// Renders the message sets as indented XML text, two spaces per level, with no XML
        /// declaration because WriteStartDocument is never called. Flush pushes the writer's
        /// buffered output into the StringWriter before the text is read.
        /// </summary>
        private string GetOfxResponseContent()
        {
            var writer = new StringWriter();
            var xmlWriter = new XmlTextWriter(writer);
            xmlWriter.Formatting = System.Xml.Formatting.Indented;
            xmlWriter.Indentation = 2;
            xmlWriter.IndentChar = ' ';
            this.WriteMessageSets(xmlWriter);
            xmlWriter.Flush();
            return writer.ToString();
        }

        /// <summary>
        /// Builds a workbook through DocumentSession and takes the worksheet at the active index of
        /// its item collection. It fills that sheet from the XML text in the temporary stream and
        /// saves it to fileName, replacing any existing file.
        /// </summary>
        private void OfxToExcel(StreamWriter sw, string fileName)
        {
            var session = new DocumentSession();
            var sheets = session.GetItems();
            var sheet = sheets[sheets.GetActiveIndex()];

            var sr = sw.BaseStream;
            using (var fsExcel = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                // Reads from the base stream's current position, which the caller has rewound to
                // the start; closing this reader also closes that temporary stream.
                var sourceText = new StreamReader(sr);
                var doc = new XmlDocument();
                doc.Load(sourceText);
                // The document element is passed in, so the sheet's relative XPath lookups start
                // from the root element.
                GenerateExcelSheet(doc.DocumentElement, sheet);
                session.SaveToStream(fsExcel, new ActiveOptions());

                sourceText.Close();
                fsExcel.Close();
            }
        }

        /// <summary>
        /// Turns the XML text in the temporary stream into a CSV file at fileName, with a fixed
        /// 14-column header and one line per STMTRS element.
        /// </summary>
        private void OfxToCsv(StreamWriter sw, string fileName)
        {
            var sr = sw.BaseStream;
            using (var fsExcel = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
            var sourceText = new StreamReader(sr);
            var doc = new XmlDocument();
            doc.Load(sourceText);
            var recordsNode = doc.DocumentElement;
            // The CSV is written as UTF-8, and each line ends with the writer's platform line
            // break.
            var sw1 = new StreamWriter(fsExcel, Encoding.UTF8);
            sw1.WriteLine(
                          "ACCTID,SRVRTID,ACCTTYPE,BANKID,AccountBalance,DTASOF,BALAMT,NAME,DTPOSTED,TRNTYPE,TRNAMT,FITID,CHECKNUM,MEMO");
            // STMTRS elements at any depth below the root are selected. Each one
            // produces one comma-separated line. Values are joined as they are, with no quoting.
            var records = recordsNode.SelectNodes(@"//STMTRS");
            foreach (XmlNode record in records)
            {
                var acct = string.Empty;
                var actype = string.Empty;
                var bankid = string.Empty;
                var avalbal = string.Empty;
                var dtasto = string.Empty;
                var balamt = string.Empty;

                // Each lookup takes the first match of the path under the current STMTRS and falls
                // back to an empty string when it is absent.
                if (record.SelectSingleNode(@"BANKACCTFROM/BANKID") != null)
                {
                    bankid = record.SelectSingleNode(@"BANKACCTFROM/BANKID").InnerText;
                }

                if (record.SelectSingleNode(@"BANKACCTFROM/ACCTID") != null)
                {
                    acct = record.SelectSingleNode(@"BANKACCTFROM/ACCTID").InnerText;
                }
                if (record.SelectSingleNode(@"BANKACCTFROM/ACCTTYPE") != null)
                {
                    actype = record.SelectSingleNode(@"BANKACCTFROM/ACCTTYPE").InnerText;
                }
                if (record.SelectSingleNode(@"LEDGERBAL/BALAMT") != null)
                {
                    avalbal = record.SelectSingleNode(@"LEDGERBAL/BALAMT").InnerText;
                }
                if (record.SelectSingleNode(@"LEDGERBAL/DTASOF") != null)
                {
                    dtasto = record.SelectSingleNode(@"LEDGERBAL/DTASOF").InnerText;
                }
                if (record.SelectSingleNode(@"AVAILBAL/BALAMT") != null)
                {
                    balamt = record.SelectSingleNode(@"AVAILBAL/BALAMT").InnerText;
                }
                // Fields line up with the header as ACCTID, an empty SRVRTID, ACCTTYPE, BANKID,
                // ledger BALAMT under AccountBalance, ledger DTASOF, and available BALAMT under
                // BALAMT. Seven empty columns from NAME to MEMO follow. Example: ACCTID 123,
                // ACCTTYPE CHECKING, BANKID 999, ledger 10.00 and available 8.00 with no DTASOF
                // gives '123,,CHECKING,999,10.00,,8.00,,,,,,,'.
                sw1.WriteLine(acct + ",," + actype + "," + bankid + "," + avalbal + "," + dtasto + "," + balamt + ",,,,,,,");
            }
            // Flushing before closing writes out the buffered lines.
            sw1.Flush();
            sw1.Close();
            fsExcel.Close();
            }
        }

        /// <summary>
        /// Lays out one account summary and its transaction list on a worksheet, reading every
        /// value relative to recordsNode. Row 0 holds summary headers and row 1 their values. Row 4
        /// holds transaction headers, and transactions fill the rows from 5 down. Missing elements
        /// produce empty cells.
        /// </summary>
        private static void GenerateExcelSheet(XmlNode recordsNode, Worksheet2 sheet)
        {
            var bankid = string.Empty;
            var acct = string.Empty;
            var actype = string.Empty;
            var avalbal = string.Empty;
            if (recordsNode.SelectSingleNode(@"BANKACCTFROM/BANKID") != null)
            {
                bankid = recordsNode.SelectSingleNode(@"BANKACCTFROM/BANKID").InnerText;
            }

            if (recordsNode.SelectSingleNode(@"BANKACCTFROM/ACCTID") != null)
            {
                acct = recordsNode.SelectSingleNode(@"BANKACCTFROM/ACCTID").InnerText;
            }
            if (recordsNode.SelectSingleNode(@"BANKACCTFROM/ACCTTYPE") != null)
            {
                actype = recordsNode.SelectSingleNode(@"BANKACCTFROM/ACCTTYPE").InnerText;
            }
            if (recordsNode.SelectSingleNode(@"LEDGERBAL/BALAMT") != null)
            {
                avalbal = recordsNode.SelectSingleNode(@"LEDGERBAL/BALAMT").InnerText;
            }
            // The summary columns are 0 BANKID, 1 ACCTID, 2 ACCTTYPE, and 3 AvailableBalance
            // filled from LEDGERBAL/BALAMT. Column 4, BalanceDate, is left empty, and column 5,
            // DTASOF, has a header but no value in row 1.
            sheet.CellTable().GetCell(0, 5).PutValue("DTASOF");
            sheet.CellTable().GetCell(0, 0).PutValue("BANKID");
            sheet.CellTable().GetCell(1, 0).PutValue(bankid);
            sheet.CellTable().GetCell(0, 2).PutValue("ACCTTYPE");
            sheet.CellTable().GetCell(1, 2).PutValue(actype);
            sheet.CellTable().GetCell(0, 4).PutValue("BalanceDate");
            sheet.CellTable().GetCell(1, 4).PutValue(string.Empty);
            sheet.CellTable().GetCell(0, 3).PutValue("AvailableBalance");
            sheet.CellTable().GetCell(1, 3).PutValue(avalbal);
            sheet.CellTable().GetCell(0, 1).PutValue("ACCTID");
            sheet.CellTable().GetCell(1, 1).PutValue(acct);
            sheet.CellTable().GetCell(4, 0).PutValue("Date");
            sheet.CellTable().GetCell(4, 1).PutValue("Amount");
            sheet.CellTable().GetCell(4, 2).PutValue("TRNTYPE");
            sheet.CellTable().GetCell(4, 3).PutValue("FITID");
            sheet.CellTable().GetCell(4, 4).PutValue("CHECKNUM");
            sheet.CellTable().GetCell(4, 5).PutValue("MEMO");
            // Only STMTTRN elements directly under a BANKTRANLIST child of recordsNode are listed,
            // in document order.
            var records = recordsNode.SelectNodes(@"BANKTRANLIST/STMTTRN");
            // Rows 2 and 3 stay empty; with three transactions the rows used are 5, 6 and 7.
            var cellIndex = 5;
            foreach (XmlNode record in records)
            {
                var dtPosted = string.Empty;
                var trnamt = string.Empty;
                var trntype = string.Empty;

                var fitid = string.Empty;

                var checknum = string.Empty;

                var memo = string.Empty;
                if (record.SelectSingleNode(@"DTPOSTED") != null)
                {
                    dtPosted = record.SelectSingleNode(@"DTPOSTED").InnerText;
                }
                if (record.SelectSingleNode(@"TRNAMT") != null)
                {
                    trnamt = record.SelectSingleNode(@"TRNAMT").InnerText;
                }
                if (record.SelectSingleNode(@"TRNTYPE") != null)
                {
                    trntype = record.SelectSingleNode(@"TRNTYPE").InnerText;
                }
                if (record.SelectSingleNode(@"FITID") != null)
                {
                    fitid = record.SelectSingleNode(@"FITID").InnerText;
                }
                if (record.SelectSingleNode(@"CHECKNUM") != null)
                {
                    checknum = record.SelectSingleNode(@"CHECKNUM").InnerText;
                }
                if (record.SelectSingleNode(@"MEMO") != null)
                {
                    memo = record.SelectSingleNode(@"MEMO").InnerText;
                }
                // Each element's text goes into the column under its row-4 header: date, amount,
                // type, FITID, check number and memo.
                sheet.CellTable().GetCell(cellIndex, 0).PutValue(dtPosted);
                sheet.CellTable().GetCell(cellIndex, 1).PutValue(trnamt);
                sheet.CellTable().GetCell(cellIndex, 2).PutValue(trntype);
                sheet.CellTable().GetCell(cellIndex, 3).PutValue(fitid);
                sheet.CellTable().GetCell(cellIndex, 4).PutValue(checknum);
                sheet.CellTable().GetCell(cellIndex, 5).PutValue(memo);
                cellIndex++;
            }
        }
    }
}
