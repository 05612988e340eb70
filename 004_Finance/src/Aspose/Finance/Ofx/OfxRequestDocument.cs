/*
 * Holds the request message sets of an OFX document, loads them from an SGML-style (1.x) or XML
 * (2.x) file or stream, and saves them back in either form. Loading picks a parser from the
 * version the constructor set or, while that is still unknown, from whether the trimmed text
 * starts with an XML declaration or with OFXHEADER. Both parsers end in ReadMessageSets, which
 * builds one object per recognised child of the OFX element, and the header text is parsed into
 * the string fields. Saving writes a header built from those fields, then XML that
 * WriteMessageSets produces from the non-null sets. The document version is shared state: loading
 * sets it and each header builder changes it, which decides whether the next header build resets
 * the OFXHEADER and VERSION values.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;


namespace Aspose.Finance.Ofx
{
	public class OfxRequestDocument
	{
		/// <summary>
		/// Each message-set field stays null unless ReadMessageSets finds the matching child
		/// element or the caller assigns it through its property; WriteMessageSets skips the null
		/// ones.
		/// </summary>
		private SignonRequestMessageSetV1 signonMessageSet;

		private SignupRequestMessageSetV1 signupMessageSet;

		private BankRequestMessageSetV1 bankMessageSet;

		private CreditcardRequestMessageSetV1 creditcardMessageSet;

		private InvestmentStatementRequestMessageSetV1 investmentStatementMessageSet;

		private InterTransferRequestMessageSetV1 interTransferMessageSet;

		private WireTransferRequestMessageSetV1 wireTransferMessageSet;

		private BillPayRequestMessageSetV1 billPayMessageSet;

		private EmailRequestMessageSetV1 emailMessageSet;

		private ImageRequestMessageSetV1 imageMessageSet;

		private LoanRequestMessageSetV1 loanMessageSet;

		private SecurityListRequestMessageSetV1 securityListMessageSet;

		private PresentmentDirRequestMessageSetV1 presentmentDirMessageSet;

		private PresentmentDeliveryRequestMessageSetV1 presentmentDeliveryMessageSet;

		private ProfileRequestMessageSetV1 profileMessageSet;

		private Tax1098RequestMessageSetV1 tax1098MessageSet;

		private Tax1099RequestMessageSetV1 tax1099MessageSet;

		private TaxW2RequestMessageSetV1 taxW2MessageSet;

		/// <summary>
		/// Filled from an OFXEXTENSION element by ReadMessageSets and exposed through
		/// GetCustomMessageSet and SetCustomMessageSet.
		/// </summary>
		private EntryListMessageSet customMessageSet;

		/// <summary>
		/// LoadStream branches on this value, and the two header builders both read it and
		/// overwrite it with the format they write.
		/// </summary>
		private OfxVersionEnum documentVersion;

		internal CacheEntry contentHandler;

		/// <summary>
		/// Header values: ParseSgmlHeader and ParseXmlHeader replace them from a loaded header, and
		/// BuildXmlHeader and BuildSgmlHeader write them out, so a loaded header is carried into
		/// the saved one.
		/// </summary>
		private string ofxHeader = "OFXHEADER";

		private string headerVersion = "VERSION";

		private string security = "SECURITY";

		private string encoding = "SECURITY";

		private string encryption = "SECURITY";

		private string compression = "OLDFILEUID";

		private string charset = "CHARSET";

		private string newFileUid = "COMPRESSION";

		private string oldFileUid = "SECURITY";

		/// <summary>
		/// Creates an empty document with every message set null and the version at the enum's
		/// default; it adds a fixed 1 to the usage total, whereas the loading constructors add a
		/// count based on input size.
		/// </summary>
		public OfxRequestDocument()
		{
			UsageTracker.Instance().AddLongTotal(1);
		}

		public OfxRequestDocument(string fileName)
		{
			DocumentSetup.nxm();
			// The version has to be set before LoadStream, which branches on it; Unkown makes
			// LoadStream detect the format from the content.
			SetVersion(OfxVersionEnum.Unkown);
			// An extension of .xml, in any case since it is lower-cased, forces the XML parser
			// without looking at the content; other extensions leave the version for LoadStream to
			// detect.
			string text = Path.GetExtension(fileName);
			if (text != null)
			{
				string text2;
				if ((text2 = text.ToLower()) != null)
				{
					switch (text2)
					{
					case "ofx":
						SetVersion(OfxVersionEnum.V1x);
						break;
					case ".xml":
						SetVersion(OfxVersionEnum.V2x);
						break;
					}
				}
			}
			// The file is opened read-only and closed when the block ends, after its length has
			// been read for the usage count.
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				LoadStream(fileStream);
				// Rounds the byte length up to whole blocks of 20,971,520 bytes: 1 byte gives (1 +
				// 20971519) / 20971520 = 1, 20,971,521 bytes gives 2, and an empty file gives 0.
				UsageTracker.Instance().AddLongTotal((fileStream.Length + 20971519) / 20971520);
			}
		}

		/// <summary>
		/// Reads the caller's stream from its current position; Length is read afterwards for the
		/// usage count, so the stream must support seeking or Length throws NotSupportedException.
		/// </summary>
		public OfxRequestDocument(Stream stream)
		{
			DocumentSetup.nxm();
			SetVersion(OfxVersionEnum.Unkown);
			LoadStream(stream);
			UsageTracker.Instance().AddLongTotal((stream.Length + 20971519) / 20971520);
		}

		/// <summary>
		/// Same flow as the file-name constructor, except that DocumentSetup.gxp receives this
		/// document and the options in place of the parameterless setup call.
		/// </summary>
		public OfxRequestDocument(string fileName, LoadOptions options)
		{
			DocumentSetup.gxp(this, options);
			SetVersion(OfxVersionEnum.Unkown);
			string text = Path.GetExtension(fileName);
			if (text != null)
			{
				string text2;
				if ((text2 = text.ToLower()) != null)
				{
					switch (text2)
					{
					case "ofx":
						SetVersion(OfxVersionEnum.V1x);
						break;
					case ".xml":
						SetVersion(OfxVersionEnum.V2x);
						break;
					}
				}
			}
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				LoadStream(fileStream);
				UsageTracker.Instance().AddLongTotal((fileStream.Length + 20971519) / 20971520);
			}
		}

		/// <summary>
		/// Stream counterpart of the options constructor; the same seeking requirement applies
		/// because Length is read after loading.
		/// </summary>
		public OfxRequestDocument(Stream stream, LoadOptions options)
		{
			DocumentSetup.gxp(this, options);
			SetVersion(OfxVersionEnum.Unkown);
			LoadStream(stream);
			UsageTracker.Instance().AddLongTotal((stream.Length + 20971519) / 20971520);
		}

		internal OfxVersionEnum GetVersion()
		{
			return documentVersion;
		}

		internal void SetVersion(OfxVersionEnum version)
		{
			documentVersion = version;
		}

		/// <summary>
		/// Each message-set property is a plain field accessor; ReadMessageSets fills the fields on
		/// load and WriteMessageSets writes only the non-null ones, so setting a property to null
		/// drops that set from saved output.
		/// </summary>
		public SignonRequestMessageSetV1 SignonRequestMessageSetV1
		{
			get
			{
				return signonMessageSet;
			}
			set
			{
				signonMessageSet = value;
			}
		}

		public SignupRequestMessageSetV1 SignupRequestMessageSetV1
		{
			get
			{
				return signupMessageSet;
			}
			set
			{
				signupMessageSet = value;
			}
		}

		public BankRequestMessageSetV1 BankRequestMessageSetV1
		{
			get
			{
				return bankMessageSet;
			}
			set
			{
				bankMessageSet = value;
			}
		}

		public CreditcardRequestMessageSetV1 CreditcardRequestMessageSetV1
		{
			get
			{
				return creditcardMessageSet;
			}
			set
			{
				creditcardMessageSet = value;
			}
		}

		public InvestmentStatementRequestMessageSetV1 InvestmentStatementRequestMessageSetV1
		{
			get
			{
				return investmentStatementMessageSet;
			}
			set
			{
				investmentStatementMessageSet = value;
			}
		}

		public InterTransferRequestMessageSetV1 InterTransferRequestMessageSetV1
		{
			get
			{
				return interTransferMessageSet;
			}
			set
			{
				interTransferMessageSet = value;
			}
		}

		public WireTransferRequestMessageSetV1 WireTransferRequestMessageSetV1
		{
			get
			{
				return wireTransferMessageSet;
			}
			set
			{
				wireTransferMessageSet = value;
			}
		}

		public BillPayRequestMessageSetV1 BillPayRequestMessageSetV1
		{
			get
			{
				return billPayMessageSet;
			}
			set
			{
				billPayMessageSet = value;
			}
		}

		public EmailRequestMessageSetV1 EmailRequestMessageSetV1
		{
			get
			{
				return emailMessageSet;
			}
			set
			{
				emailMessageSet = value;
			}
		}

		public ImageRequestMessageSetV1 ImageRequestMessageSetV1
		{
			get
			{
				return imageMessageSet;
			}
			set
			{
				imageMessageSet = value;
			}
		}

		public LoanRequestMessageSetV1 LoanRequestMessageSetV1
		{
			get
			{
				return loanMessageSet;
			}
			set
			{
				loanMessageSet = value;
			}
		}

		public SecurityListRequestMessageSetV1 SecurityListRequestMessageSetV1
		{
			get
			{
				return securityListMessageSet;
			}
			set
			{
				securityListMessageSet = value;
			}
		}

		public PresentmentDirRequestMessageSetV1 PresentmentDirRequestMessageSetV1
		{
			get
			{
				return presentmentDirMessageSet;
			}
			set
			{
				presentmentDirMessageSet = value;
			}
		}

		public PresentmentDeliveryRequestMessageSetV1 PresentmentDeliveryRequestMessageSetV1
		{
			get
			{
				return presentmentDeliveryMessageSet;
			}
			set
			{
				presentmentDeliveryMessageSet = value;
			}
		}

		public ProfileRequestMessageSetV1 ProfileRequestMessageSetV1
		{
			get
			{
				return profileMessageSet;
			}
			set
			{
				profileMessageSet = value;
			}
		}

		public Tax1098RequestMessageSetV1 Tax1098RequestMessageSetV1
		{
			get
			{
				return tax1098MessageSet;
			}
			set
			{
				tax1098MessageSet = value;
			}
		}

		public Tax1099RequestMessageSetV1 Tax1099RequestMessageSetV1
		{
			get
			{
				return tax1099MessageSet;
			}
			set
			{
				tax1099MessageSet = value;
			}
		}

		public TaxW2RequestMessageSetV1 TaxW2RequestMessageSetV1
		{
			get
			{
				return taxW2MessageSet;
			}
			set
			{
				taxW2MessageSet = value;
			}
		}

		internal EntryListMessageSet GetCustomMessageSet()
		{
			return customMessageSet;
		}

		internal void SetCustomMessageSet(EntryListMessageSet messageSet)
		{
			customMessageSet = messageSet;
		}

		/// <summary>
		/// Replaces a field for each child whose local name equals a message-set tag exactly, case
		/// included; children with other names are ignored, and when a tag occurs twice the later
		/// child wins. Fields whose tag is absent keep their current values.
		/// </summary>
		internal void ReadMessageSets(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals("SIGNONMSGSRQV1"))
				{
					signonMessageSet = new SignonRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("SIGNUPMSGSRQV1"))
				{
					signupMessageSet = new SignupRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("BANKMSGSRQV1"))
				{
					bankMessageSet = new BankRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("CREDITCARDMSGSRQV1"))
				{
					creditcardMessageSet = new CreditcardRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("INVSTMTMSGSRQV1"))
				{
					investmentStatementMessageSet = new InvestmentStatementRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("INTRAMSGSRQV1"))
				{
					interTransferMessageSet = new InterTransferRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("WIREMSGSRQV1"))
				{
					wireTransferMessageSet = new WireTransferRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("BILLPAYMSGSRQV1"))
				{
					billPayMessageSet = new BillPayRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("EMAILMSGSRQV1"))
				{
					emailMessageSet = new EmailRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("IMAGEMSGSRQV1"))
				{
					imageMessageSet = new ImageRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("LOANMSGSRQV1"))
				{
					loanMessageSet = new LoanRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("SECLISTMSGSRQV1"))
				{
					securityListMessageSet = new SecurityListRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("PRESDIRMSGSRQV1"))
				{
					presentmentDirMessageSet = new PresentmentDirRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("PRESDLVMSGSRQV1"))
				{
					presentmentDeliveryMessageSet = new PresentmentDeliveryRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("PROFMSGSRQV1"))
				{
					profileMessageSet = new ProfileRequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("TAX1098MSGSRQV1"))
				{
					tax1098MessageSet = new Tax1098RequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("TAX1099MSGSRQV1"))
				{
					tax1099MessageSet = new Tax1099RequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("TAXW2MSGSRQV1"))
				{
					taxW2MessageSet = new TaxW2RequestMessageSetV1(childNode);
				}
				else if (childNode.LocalName.Equals("OFXEXTENSION"))
				{
					customMessageSet = new EntryListMessageSet(childNode);
				}
			}
		}

		/// <summary>
		/// Wraps the sets in one OFX element and writes each non-null set with its tag through that
		/// set's own writer method; the fixed order here, not the order in the loaded file, decides
		/// the saved order.
		/// </summary>
		internal void WriteMessageSets(XmlTextWriter writer)
		{
			writer.WriteStartElement("OFX");
			if (signonMessageSet != null)
			{
				signonMessageSet.WriteSignonRequestMessageSet(writer, "SIGNONMSGSRQV1");
			}
			if (signupMessageSet != null)
			{
				signupMessageSet.kzk(writer, "SIGNUPMSGSRQV1");
			}
			if (bankMessageSet != null)
			{
				bankMessageSet.WriteXmlElement(writer, "BANKMSGSRQV1");
			}
			if (creditcardMessageSet != null)
			{
				creditcardMessageSet.WriteRequestSetXml(writer, "CREDITCARDMSGSRQV1");
			}
			if (investmentStatementMessageSet != null)
			{
				investmentStatementMessageSet.WriteXml(writer, "INVSTMTMSGSRQV1");
			}
			if (interTransferMessageSet != null)
			{
				interTransferMessageSet.WriteRequests(writer, "INTRAMSGSRQV1");
			}
			if (wireTransferMessageSet != null)
			{
				wireTransferMessageSet.lwb(writer, "WIREMSGSRQV1");
			}
			if (billPayMessageSet != null)
			{
				billPayMessageSet.WriteRequests(writer, "BILLPAYMSGSRQV1");
			}
			if (emailMessageSet != null)
			{
				emailMessageSet.WriteElement(writer, "EMAILMSGSRQV1");
			}
			if (imageMessageSet != null)
			{
				imageMessageSet.WriteElement(writer, "IMAGEMSGSRQV1");
			}
			if (loanMessageSet != null)
			{
				loanMessageSet.SerializeRequests(writer, "LOANMSGSRQV1");
			}
			if (securityListMessageSet != null)
			{
				securityListMessageSet.WriteSecurityListRequestMessageSet(writer, "SECLISTMSGSRQV1");
			}
			if (presentmentDirMessageSet != null)
			{
				presentmentDirMessageSet.WriteRequests(writer, "PRESDIRMSGSRQV1");
			}
			if (presentmentDeliveryMessageSet != null)
			{
				presentmentDeliveryMessageSet.WriteXml(writer, "PRESDLVMSGSRQV1");
			}
			if (profileMessageSet != null)
			{
				profileMessageSet.WriteProfileRequests(writer, "PROFMSGSRQV1");
			}
			if (tax1098MessageSet != null)
			{
				tax1098MessageSet.WriteXml(writer, "TAX1098MSGSRQV1");
			}
			if (tax1099MessageSet != null)
			{
				tax1099MessageSet.WriteTransactionRequests(writer, "TAX1099MSGSRQV1");
			}
			if (taxW2MessageSet != null)
			{
				taxW2MessageSet.WriteRequestSetXml(writer, "TAXW2MSGSRQV1");
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// A known version skips detection: V2x reads the stream straight into an XmlDocument, and
		/// V1x reads it as text for the SGML path.
		/// </summary>
		private void LoadStream(Stream stream)
		{
			if (GetVersion() == OfxVersionEnum.V2x)
			{
				XmlDocument xmlDocument = new XmlDocument();
				// A null resolver keeps XmlDocument from fetching external resources, such as a
				// DTD, that the input refers to.
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(stream);
				LoadXmlDocument(xmlDocument);
				return;
			}
			if (GetVersion() == OfxVersionEnum.V1x)
			{
				string ofxContent = ReadStreamText(stream);
				ParseSgml(ofxContent);
				return;
			}
			// Reached only while the version is unknown; the text is trimmed so leading blank
			// lines do not hide the marker, e.g. "  <?xml ..." becomes V2x and "OFXHEADER:..."
			// becomes V1x, both checks being case-sensitive.
			string content = ReadStreamText(stream);
			content = content.Trim();
			if (content.StartsWith("<?xml"))
			{
				SetVersion(OfxVersionEnum.V2x);
				XmlDocument xmlDocument2 = new XmlDocument();
				xmlDocument2.XmlResolver = null;
				xmlDocument2.LoadXml(content);
				LoadXmlDocument(xmlDocument2);
			}
			else
			{
				// Anything else, for example text that begins directly with "<OFX>" and has no
				// header, throws OfxException of type FileFormat.
				if (!content.StartsWith("OFXHEADER"))
				{
					throw new OfxException(OfxExceptionType.FileFormat, "文件不是OFX格式");
				}
				SetVersion(OfxVersionEnum.V1x);
				ParseSgml(content);
			}
		}

		private void ParseSgml(string text)
		{
			// Applies to header and body alike, so an attribute written as id = "5" becomes id="5"
			// before parsing.
			text = Regex.Replace(text, "\\s*=\\s*", "=");
			// IndexOf finds the first occurrence while ignoring case; if there is none the text is
			// rejected as not being OFX.
			int num = text.IndexOf("<OFX", StringComparison.OrdinalIgnoreCase);
			if (num == -1)
			{
				throw new OfxException(OfxExceptionType.FileFormat, "文件不是OFX格式");
			}
			string body = text.Substring(num);
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			// InvariantFormatter.LabelPrefix is the same text the XML saves write first; LoadXml
			// needs the SGML body to be well-formed already, and an unclosed tag makes it throw
			// XmlException.
			xmlDocument.LoadXml(InvariantFormatter.LabelPrefix + body);
			// Only a top-level element named OFX is read; any other top-level node is skipped.
			foreach (XmlNode childNode in xmlDocument.ChildNodes)
			{
				if (childNode.LocalName.Equals("OFX") && childNode.NodeType == XmlNodeType.Element)
				{
					ReadMessageSets(childNode);
				}
			}
			// The header is whatever precedes the body, with whitespace around '=' already
			// collapsed; when the body starts at position 0 it is empty and ParseSgmlHeader
			// returns at once.
			string header = text.Substring(0, num);
			ParseSgmlHeader(header);
		}

		/// <summary>
		/// Each match is one KEY:value line, because '.' never matches '\n'; the greedy prolog
		/// group runs to the last colon, so "VERSION:102" gives VERSION and 102 while "A:B:C" gives
		/// A:B and C. Keys are compared exactly, unknown keys are ignored, and a repeated key keeps
		/// its last value.
		/// </summary>
		private void ParseSgmlHeader(string header)
		{
			if (string.IsNullOrEmpty(header))
			{
				return;
			}
			MatchCollection matchCollection = Regex.Matches(header, "(?<prolog>.+):(?<value>.+)");
			foreach (Match item in matchCollection)
			{
				GroupCollection groups = item.Groups;
				string value = groups["prolog"].Value;
				string value2 = groups["value"].Value;
				if (value.Equals("OFXHEADER"))
				{
					ofxHeader = value2;
				}
				else if (value.Equals("COMPRESSION"))
				{
					compression = value2;
				}
				else if (value.Equals("VERSION"))
				{
					headerVersion = value2;
				}
				else if (value.Equals("SECURITY"))
				{
					security = value2;
				}
				else if (value.Equals("CHARSET"))
				{
					charset = value2;
				}
				else if (value.Equals("NEWFILEUID"))
				{
					newFileUid = value2;
				}
				else if (value.Equals("OLDFILEUID"))
				{
					oldFileUid = value2;
				}
				else if (value.Equals("ENCODING"))
				{
					encoding = value2;
				}
				else if (value.Equals("ENCRYPTION"))
				{
					encryption = value2;
				}
			}
		}

		/// <summary>
		/// Decodes as UTF-8 unless a byte-order mark selects another encoding, and turns "&lt;OFX
		/// &gt;" back into "&lt;OFX&gt;", undoing the space the SGML save inserts. The reader is
		/// not disposed, so this method itself does not close the stream.
		/// </summary>
		private string ReadStreamText(Stream stream)
		{
			string text = null;
			StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
			text = streamReader.ReadToEnd().Replace("<OFX >", "<OFX>");
			return text;
		}

		/// <summary>
		/// A top-level OFX element supplies the message sets, and a top-level &lt;?OFX ...?&gt;
		/// processing instruction, whose Value is the text after its target, supplies the header;
		/// other nodes, including the xml-stylesheet instruction the XML save writes, are ignored.
		/// </summary>
		private void LoadXmlDocument(XmlDocument document)
		{
			foreach (XmlNode childNode in document.ChildNodes)
			{
				if (childNode.LocalName.Equals("OFX") && childNode.NodeType == XmlNodeType.Element)
				{
					ReadMessageSets(childNode);
				}
				else if (childNode.LocalName.Equals("OFX") && childNode.NodeType == XmlNodeType.ProcessingInstruction)
				{
					ParseXmlHeader(childNode.Value);
				}
			}
		}

		/// <summary>
		/// Reads KEY="value" pairs, e.g. VERSION="211" sets headerVersion to 211; only the five
		/// keys BuildXmlHeader writes are stored, so CHARSET, COMPRESSION and both file UIDs keep
		/// their current values.
		/// </summary>
		private void ParseXmlHeader(string header)
		{
			if (string.IsNullOrEmpty(header))
			{
				return;
			}
			MatchCollection matchCollection = Regex.Matches(header, "(?<prolog>\\w+)=\"(?<value>[^\"]*)\"");
			foreach (Match item in matchCollection)
			{
				GroupCollection groups = item.Groups;
				string value = groups["prolog"].Value;
				string value2 = groups["value"].Value;
				if (value.Equals("OFXHEADER"))
				{
					ofxHeader = value2;
				}
				else if (value.Equals("VERSION"))
				{
					headerVersion = value2;
				}
				else if (value.Equals("SECURITY"))
				{
					security = value2;
				}
				else if (value.Equals("ENCODING"))
				{
					encoding = value2;
				}
				else if (value.Equals("ENCRYPTION"))
				{
					encryption = value2;
				}
			}
		}

		/// <summary>
		/// File.Create truncates an existing file. A V2x save writes LabelPrefix, the XML header
		/// and the body on separate lines; a V1x save writes the SGML header and then the body with
		/// "&lt;OFX&gt;" changed to "&lt;OFX &gt;".
		/// </summary>
		public void Save(string fileName, OfxVersionEnum ofxVersion)
		{
			DocumentSetup.gxq();
			// The writer is closed on every path, so any other value leaves the file created but
			// empty.
			using (FileStream fileStream = File.Create(fileName))
			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
			{
			if (ofxVersion == OfxVersionEnum.V2x)
			{
				streamWriter.WriteLine(InvariantFormatter.LabelPrefix);
				streamWriter.WriteLine(BuildXmlHeader());
				streamWriter.WriteLine(BuildBodyXml());
				streamWriter.Flush();
				streamWriter.Close();
				fileStream.Close();
				return;
			}
			if (ofxVersion == OfxVersionEnum.V1x)
			{
				string text = BuildBodyXml();
				// ReadStreamText turns this spaced tag back, so a file saved this way loads
				// through the SGML path again.
				string text2 = Regex.Replace(text, "<OFX>", "<OFX >");
				// Because '.' stops at a line end and the match is greedy, this removes from the
				// first "<?xml" to the last "?>" on that same line.
				string text3 = Regex.Replace(text2, "<\\?xml.+\\?>", string.Empty);
				streamWriter.WriteLine(BuildSgmlHeader());
				streamWriter.WriteLine(text3);
				streamWriter.Flush();
				streamWriter.Close();
				fileStream.Close();
			}
			}
		}

		/// <summary>
		/// Builds the output in a memory buffer and then copies all of it into the caller's stream
		/// at its current position; the final Seek to 0 needs a seekable stream and leaves the
		/// position at the start rather than after the data. For any other version value the buffer
		/// stays empty, yet the copy and seek still run.
		/// </summary>
		public void Save(Stream stream, OfxVersionEnum ofxVersion)
		{
			DocumentSetup.gxq();
			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (StreamWriter streamWriter = new StreamWriter(memoryStream, Encoding.UTF8))
				{
					if (ofxVersion == OfxVersionEnum.V2x)
					{
						streamWriter.WriteLine(InvariantFormatter.LabelPrefix);
						streamWriter.WriteLine(BuildXmlHeader());
						streamWriter.WriteLine(BuildBodyXml());
						streamWriter.Flush();
					}
					else if (ofxVersion == OfxVersionEnum.V1x)
					{
						string text = BuildBodyXml();
						string text2 = Regex.Replace(text, "<OFX>", "<OFX >");
						string text3 = Regex.Replace(text2, "<\\?xml.+\\?>", string.Empty);
						streamWriter.WriteLine(BuildSgmlHeader());
						streamWriter.WriteLine(text3);
						streamWriter.Flush();
					}
					memoryStream.Seek(0L, SeekOrigin.Begin);
					memoryStream.WriteTo(stream);
					stream.Seek(0L, SeekOrigin.Begin);
				}
			}
		}

		/// <summary>
		/// Same output as the version-based file save, chosen by SaveFormat: XML matches V2x and
		/// SGML matches V1x, and any other format leaves the file created but empty.
		/// </summary>
		public void Save(string fileName, SaveOptions saveOptions)
		{
			DocumentSetup.gxq(this, saveOptions);
			using (FileStream fileStream = File.Create(fileName))
			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
			{
			if (saveOptions.SaveFormat == SaveFormat.XML)
			{
				streamWriter.WriteLine(InvariantFormatter.LabelPrefix);
				streamWriter.WriteLine(BuildXmlHeader());
				streamWriter.WriteLine(BuildBodyXml());
				streamWriter.Flush();
				streamWriter.Close();
				fileStream.Close();
				return;
			}
			if (saveOptions.SaveFormat == SaveFormat.SGML)
			{
				string text = BuildBodyXml();
				string text2 = Regex.Replace(text, "<OFX>", "<OFX >");
				string text3 = Regex.Replace(text2, "<\\?xml.+\\?>", string.Empty);
				streamWriter.WriteLine(BuildSgmlHeader());
				streamWriter.WriteLine(text3);
				streamWriter.Flush();
				streamWriter.Close();
				fileStream.Close();
			}
			}
		}

		/// <summary>
		/// Stream counterpart of the SaveOptions overload, with the same buffer copy into the
		/// caller's stream and the same seek back to 0.
		/// </summary>
		public void Save(Stream stream, SaveOptions saveOptions)
		{
			DocumentSetup.gxq(this, saveOptions);
			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (StreamWriter streamWriter = new StreamWriter(memoryStream, Encoding.UTF8))
				{
					if (saveOptions.SaveFormat == SaveFormat.XML)
					{
						streamWriter.WriteLine(InvariantFormatter.LabelPrefix);
						streamWriter.WriteLine(BuildXmlHeader());
						streamWriter.WriteLine(BuildBodyXml());
						streamWriter.Flush();
					}
					else if (saveOptions.SaveFormat == SaveFormat.SGML)
					{
						string text = BuildBodyXml();
						string text2 = Regex.Replace(text, "<OFX>", "<OFX >");
						string text3 = Regex.Replace(text2, "<\\?xml.+\\?>", string.Empty);
						streamWriter.WriteLine(BuildSgmlHeader());
						streamWriter.WriteLine(text3);
						streamWriter.Flush();
					}
					memoryStream.Seek(0L, SeekOrigin.Begin);
					memoryStream.WriteTo(stream);
					stream.Seek(0L, SeekOrigin.Begin);
				}
			}
		}

		/// <summary>
		/// Side effect: the version becomes V2x. When the document was V1x or at the enum default,
		/// ofxHeader and headerVersion are reset first, while a loaded XML header keeps its values.
		/// Output is an xml-stylesheet instruction followed by an OFX instruction with five quoted
		/// attributes, the form ParseXmlHeader reads back.
		/// </summary>
		private string BuildXmlHeader()
		{
			if (GetVersion() == OfxVersionEnum.V1x || GetVersion() == default(OfxVersionEnum))
			{
				ofxHeader = "OFXHEADER";
				headerVersion = "VERSION";
			}
			SetVersion(OfxVersionEnum.V2x);
			StringBuilder stringBuilder = new StringBuilder("<?xml-stylesheet type=\"text/xsl\" href=\"ofx.xsl\"?>");
			stringBuilder.Append("<?OFX OFXHEADER=\"").Append(ofxHeader).Append("\" ");
			stringBuilder.Append("VERSION=\"").Append(headerVersion).Append("\" ");
			stringBuilder.Append("SECURITY=\"").Append(security).Append("\" ");
			stringBuilder.Append("ENCODING=\"").Append(encoding).Append("\" ");
			stringBuilder.Append("ENCRYPTION=\"").Append(encryption).Append("\"?>");
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Mirror of BuildXmlHeader: it resets ofxHeader and headerVersion when the version is V2x
		/// or the enum default and then sets V1x, so saving alternately as XML and SGML resets
		/// these two values on every switch. It writes nine KEY:value lines, each ended with '\n',
		/// which ParseSgmlHeader reads back one per line.
		/// </summary>
		private string BuildSgmlHeader()
		{
			if (GetVersion() == OfxVersionEnum.V2x || GetVersion() == default(OfxVersionEnum))
			{
				ofxHeader = "OFXHEADER";
				headerVersion = "2.11";
			}
			SetVersion(OfxVersionEnum.V1x);
			// The OFXHEADER label is written first, so the saved text starts with it.
			StringBuilder stringBuilder = new StringBuilder("OFXHEADER:");
			stringBuilder.Append(ofxHeader).Append('\n');
			stringBuilder.Append("COMPRESSION:").Append(compression).Append('\n');
			stringBuilder.Append("VERSION:").Append(headerVersion).Append('\n');
			stringBuilder.Append("SECURITY:").Append(security).Append('\n');
			stringBuilder.Append("CHARSET:").Append(charset).Append('\n');
			stringBuilder.Append("NEWFILEUID:").Append(newFileUid).Append('\n');
			stringBuilder.Append("OLDFILEUID:").Append(oldFileUid).Append('\n');
			stringBuilder.Append("ENCODING:").Append(encoding).Append('\n');
			stringBuilder.Append("ENCRYPTION:").Append(encryption).Append('\n');
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Indents by two spaces, and the writer is flushed before the StringWriter is read so no
		/// buffered output is lost; since WriteStartDocument is never called, XmlTextWriter emits
		/// no XML declaration.
		/// </summary>
		private string BuildBodyXml()
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			xmlTextWriter.Formatting = Formatting.Indented;
			xmlTextWriter.Indentation = 2;
			xmlTextWriter.IndentChar = ' ';
			WriteMessageSets(xmlTextWriter);
			xmlTextWriter.Flush();
			return stringWriter.ToString();
		}
	}
}
