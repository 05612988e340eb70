/*
 * Holds the data carriers passed between parts of the program: results of OCR and conversion
 * steps, per-document footer settings, and a brief made of documents with its layout options.
 * Apart from two serialization methods, every class is a set of public properties over private
 * backing fields, with defaults set in constructors. ListOfBriefDocuments is the only type whose
 * data leaves the process: SerializeMe writes an instance to an XML string with XmlSerializer, and
 * Deserialise reads such a string back. Both use ASCII for the text-to-byte step, and the
 * BriefDocument entries in MyList travel inside the same XML.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Pose;

namespace LanneVan
{
    /// <summary>
    /// Carries the outcome of an OCR step: a Response value plus Action and Data strings.
    /// </summary>
    public class OCRResult
    {

        /// <summary>
        /// Action and Data start as empty strings rather than null, so callers can read them
        /// without a null check; Response is not set here and keeps the default value of its type.
        /// </summary>
        public OCRResult()
        {
            Action = string.Empty;
            Data = string.Empty;
        }

        /// <summary>
        /// Hiding the backing fields from the debugger leaves only the public properties in watch
        /// windows, so each value shows once; every backing field in this file carries the same
        /// attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OCRResponse _Response;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Action;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Data;

        public OCRResponse Response
        {
            get
            {
                return _Response;
            }

            set
            {
                _Response = value;
            }
        }

        public string Action
        {
            get
            {
                return _Action;
            }

            set
            {
                _Action = value;
            }
        }

        public string Data
        {
            get
            {
                return _Data;
            }

            set
            {
                _Data = value;
            }
        }
    }

    /// <summary>
    /// Carries the outcome of a conversion step: a response value, Action and Data strings, the
    /// path of the converted file and a page range.
    /// </summary>
    public class ConverterResult
    {

        public ConverterResult()
        {
            // Starts at ConverterResponse.ok, so a caller that returns a fresh instance without
            // touching Response reports that value.
            Response = ConverterResponse.ok;
            Action = string.Empty;
            Data = string.Empty;
            ConvertedFile = string.Empty;
            // Both page numbers start at 0, the default for an int anyway; a result whose range
            // was never filled in shows 0 to 0.
            FirstPage = 0;
            LastPage = 0;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConverterResponse _Response;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Action;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Data;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ConvertedFile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _FirstPage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _LastPage;

        public ConverterResponse Response
        {
            get
            {
                return _Response;
            }

            set
            {
                _Response = value;
            }
        }

        public string Action
        {
            get
            {
                return _Action;
            }

            set
            {
                _Action = value;
            }
        }

        public string Data
        {
            get
            {
                return _Data;
            }

            set
            {
                _Data = value;
            }
        }

        public string ConvertedFile
        {
            get
            {
                return _ConvertedFile;
            }

            set
            {
                _ConvertedFile = value;
            }
        }

        public int FirstPage
        {
            get
            {
                return _FirstPage;
            }

            set
            {
                _FirstPage = value;
            }
        }

        public int LastPage
        {
            get
            {
                return _LastPage;
            }

            set
            {
                _LastPage = value;
            }
        }

    }

    /// <summary>
    /// Per-document settings for numbering and footers: a running last page number, a page total,
    /// section number and name, document name, footer layout and weight, whether totals are shown,
    /// and the original file path and track reference.
    /// </summary>
    public class BriefInformation
    {

        /// <summary>
        /// Only LastPageNumber is assigned, and to 0, which an int already holds. Every other
        /// member keeps its default: strings null, ints 0, ShowFooterTotals false, Footer NoFooter
        /// and Weight Normal, because those are the enum members with value 0.
        /// </summary>
        public BriefInformation()
        {
            LastPageNumber = 0;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _LastPageNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _TotalPages;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _SectionNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _SectionName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _DocumentName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FooterFormat _Footer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FooterWeight _Weight;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ShowFooterTotals;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _OriginalFilePath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _OriginalTrackReference;

        /// <summary>
        /// Footer layouts numbered 0 to 3; NoFooter is 0, so a BriefInformation whose Footer was
        /// never set selects it.
        /// </summary>
        public enum FooterFormat
        {
            NoFooter = 0,
            Page=1,
            SectionPage=2,
            SectionDescPage=3
        }

        /// <summary>
        /// The values line up as bits: BoldAndHighContrast is 3, which is HighContrast (1) plus
        /// Bold (2), and Normal (0) has neither.
        /// </summary>
        public enum FooterWeight
        {
            Normal = 0,
            HighContrast = 1,
            Bold = 2,
            BoldAndHighContrast = 3
        }

        public int LastPageNumber
        {
            get
            {
                return this._LastPageNumber;
            }

            set
            {
                this._LastPageNumber = value;
            }
        }

        public int TotalPages
        {
            get
            {
                return this._TotalPages;
            }

            set
            {
                this._TotalPages = value;
            }
        }

        public int SectionNumber
        {
            get
            {
                return this._SectionNumber;
            }

            set
            {
                this._SectionNumber = value;
            }
        }

        public string SectionName
        {
            get
            {
                return this._SectionName;
            }

            set
            {
                this._SectionName = value;
            }
        }

        public string DocumentName
        {
            get
            {
                return this._DocumentName;
            }

            set
            {
                this._DocumentName = value;
            }
        }

        public FooterFormat Footer
        {
            get
            {
                return this._Footer;
            }

            set
            {
                this._Footer = value;
            }
        }

        public FooterWeight Weight
        {
            get
            {
                return this._Weight;
            }

            set
            {
                this._Weight = value;
            }
        }

        public bool ShowFooterTotals
        {
            get
            {
                return this._ShowFooterTotals;
            }

            set
            {
                this._ShowFooterTotals = value;
            }
        }

        public string OriginalFilePath
        {
            get
            {
                return _OriginalFilePath;
            }

            set
            {
                _OriginalFilePath = value;
            }
        }

        public string OriginalTrackReference
        {
            get
            {
                return _OriginalTrackReference;
            }

            set
            {
                _OriginalTrackReference = value;
            }
        }
    }

    /// <summary>
    /// One document inside a brief: its path, name, date, first and last page, and the section name
    /// and number it belongs to. It travels inside ListOfBriefDocuments.MyList, so XmlSerializer
    /// writes it through its public parameterless constructor and public read/write properties; a
    /// property added without a public setter would not appear in the XML.
    /// </summary>
    public class BriefDocument
    {
        /// <summary>
        /// Sets nothing: strings stay null, page and section numbers 0, and dDocumentDate is
        /// DateTime.MinValue until assigned. XmlSerializer needs this parameterless constructor to
        /// rebuild entries.
        /// </summary>
        public BriefDocument()
        {

        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sPath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sDocument;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dDocumentDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _nFirstPage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _nLastPage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sSection;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _nSection;

        public string sPath
        {
            get
            {
                return _sPath;
            }

            set
            {
                _sPath = value;
            }
        }

        public string sDocument
        {
            get
            {
                return _sDocument;
            }

            set
            {
                _sDocument = value;
            }
        }

        public DateTime dDocumentDate
        {
            get
            {
                return _dDocumentDate;
            }

            set
            {
                _dDocumentDate = value;
            }
        }

        public int nFirstPage
        {
            get
            {
                return _nFirstPage;
            }

            set
            {
                _nFirstPage = value;
            }
        }

        public int nLastPage
        {
            get
            {
                return _nLastPage;
            }

            set
            {
                _nLastPage = value;
            }
        }

        public string sSection
        {
            get
            {
                return _sSection;
            }

            set
            {
                _sSection = value;
            }
        }

        public int nSection
        {
            get
            {
                return _nSection;
            }

            set
            {
                _nSection = value;
            }
        }
    }

    /// <summary>
    /// XmlSerializer, used by both methods below, does not need this attribute; it matters only to
    /// serializers that check for it.
    /// </summary>
    [Serializable]
    public class ListOfBriefDocuments
    {
        /// <summary>
        /// Never created in this class, so it is null on a new instance and after deserializing XML
        /// that has no MyList element.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BriefDocument> _MyList;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _bWord;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _bPDF;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BespokeFooter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BespokeTOCPage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BespokeTOCSectionNaming;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _NoFooter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _PageNumberingIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _PageTotals;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _FooterFontName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _FooterFontSize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _FooterBold;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _TOCFontName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _TOCFontSize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _TOCBold;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _FooterHighContrast;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _LeftAlignTOCPageNumbers;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BriefTitle;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BriefAuthor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BriefDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _CreateBookmarks;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BriefTempFolder;

        /// <summary>
        /// Fixes the defaults for a new instance and for any element missing from the XML, because
        /// XmlSerializer calls this constructor first and then assigns only the members it finds.
        /// Strings start empty, both fonts are Arial with FooterFontSize 8 and TOCFontSize 10, and
        /// flags start false except CreateBookmarks. MyList and PageNumberingIndex are not
        /// assigned, so they stay null and 0.
        /// </summary>
        public ListOfBriefDocuments()
        {
            bWord = false;
            bPDF = false;
            BespokeFooter = string.Empty;
            BespokeTOCPage = string.Empty;
            BespokeTOCSectionNaming = string.Empty;
            NoFooter = false;
            PageTotals = false;
            FooterFontName = "Arial";
            FooterFontSize = (float)8;
            FooterBold = false;
            TOCFontName = "Arial";
            TOCFontSize = (float)10;
            TOCBold = false;
            FooterHighContrast = false;
            LeftAlignTOCPageNumbers = false;
            BriefTitle = string.Empty;
            BriefAuthor = string.Empty;
            BriefDescription = string.Empty;
            CreateBookmarks = true;
            BriefTempFolder = string.Empty;

        }

        /// <summary>
        /// Type.GetType with a name that has no assembly part searches only the calling assembly
        /// and the core library, so this resolves only while the class keeps this namespace and
        /// name in the same assembly as this code. If it yields null, the XmlSerializer constructor
        /// throws and Deserialise returns null.
        /// </summary>
        static Type moType = Type.GetType("LanneVan.ListOfBriefDocuments");

        /// <summary>
        /// Rebuilds an instance from XML text such as SerializeMe produces. It returns null when
        /// any step inside the try throws, for example on malformed XML or a root element that does
        /// not match, so callers must check for null.
        /// </summary>
        public static ListOfBriefDocuments Deserialise(string sSerialized)
        {
            // Each character becomes one byte, and characters outside ASCII become '?', so such
            // text in titles or paths does not come back unchanged. This runs before the try, so a
            // null sSerialized throws ArgumentNullException to the caller instead of returning
            // null.
            byte[] sSerializedBytes = System.Text.Encoding.ASCII.GetBytes(sSerialized);

            MemoryStream moStream = null;
            System.Xml.Serialization.XmlSerializer moXmlSerializer = null;
            ListOfBriefDocuments oResult = null;
            try
            {
                moStream = new MemoryStream(sSerializedBytes);
                // A new serializer is built on each call from the shared moType.
                moXmlSerializer = new System.Xml.Serialization.XmlSerializer(moType);
                // The root element must match this class; any other root throws
                // InvalidOperationException, which the catch turns into a null result.
                oResult = (ListOfBriefDocuments)moXmlSerializer.Deserialize(moStream);
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if ((moXmlSerializer != null))
                    moXmlSerializer = null;
                // Close and Dispose each sit in their own try, so a failure in one cannot skip the
                // other or leave the finally block.
                if ((moStream != null))
                {
                    try
                    {
                        moStream.Close();
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        moStream.Dispose();
                    }
                    catch (Exception ex)
                    {

                    }
                    moStream = null;
                }
            }
            // Either the rebuilt object or null if deserialization threw.
            return oResult;
        }

        /// <summary>
        /// Writes this instance, including every BriefDocument in MyList, as an XML string. It
        /// returns an empty string if serializing throws, so an empty result marks failure.
        /// </summary>
        public string SerializeMe()
        {
            XmlSerializer moXmlSerializer = null;
            MemoryStream moStream = null;
            string sResult = string.Empty;

            try
            {
                // GetType gives the runtime type, while Deserialise always reads through moType;
                // the two match for instances of this class itself.
                moXmlSerializer = new XmlSerializer(this.GetType());
                moStream = new MemoryStream();
                // Leaves the stream position at the end of what was written.
                moXmlSerializer.Serialize(moStream, this);
                // (Length - 1) + 1 is just Length: if 512 bytes were written, the array holds 512.
                byte[] aryBytes = new byte[(int)(moStream.Length - 1) + 1];
                // Rewinds so the Read below starts at the first byte; left at the end, Read would
                // copy nothing and the array would stay all zero.
                moStream.Position = 0;
                // A MemoryStream hands back all requested bytes that remain in one Read, so this
                // single call fills the array.
                moStream.Read(aryBytes, 0, (int)moStream.Length);
                // Turns each byte back into one character; any byte above 127 becomes '?',
                // matching the ASCII step in Deserialise.
                sResult = System.Text.Encoding.ASCII.GetString(aryBytes);
            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Same release pattern as in Deserialise, done here before dropping the serializer
                // reference.
                if ((moStream != null))
                {
                    try
                    {
                        moStream.Close();
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        moStream.Dispose();
                    }
                    catch (Exception ex)
                    {

                    }
                    moStream = null;
                }

                if ((moXmlSerializer != null))
                    moXmlSerializer = null;
            }
            // The full XML text, or an empty string if serialization threw.
            return sResult;
        }

        public List<BriefDocument> MyList
        {
            get
            {
                return _MyList;
            }

            set
            {
                _MyList = value;
            }
        }

        public bool bWord
        {
            get
            {
                return _bWord;
            }

            set
            {
                _bWord = value;
            }
        }

        public bool bPDF
        {
            get
            {
                return _bPDF;
            }

            set
            {
                _bPDF = value;
            }
        }

        public string BespokeFooter
        {
            get
            {
                return _BespokeFooter;
            }

            set
            {
                _BespokeFooter = value;
            }
        }

        public string BespokeTOCPage
        {
            get
            {
                return _BespokeTOCPage;
            }

            set
            {
                _BespokeTOCPage = value;
            }
        }

        public string BespokeTOCSectionNaming
        {
            get
            {
                return _BespokeTOCSectionNaming;
            }

            set
            {
                _BespokeTOCSectionNaming = value;
            }
        }

        public bool NoFooter
        {
            get
            {
                return _NoFooter;
            }

            set
            {
                _NoFooter = value;
            }
        }

        /// <summary>
        /// Not set by the constructor, so it starts at 0 on new instances and when the XML lacks
        /// it.
        /// </summary>
        public int PageNumberingIndex
        {
            get
            {
                return _PageNumberingIndex;
            }

            set
            {
                _PageNumberingIndex = value;
            }
        }

        public bool PageTotals
        {
            get
            {
                return _PageTotals;
            }

            set
            {
                _PageTotals = value;
            }
        }

        public string FooterFontName
        {
            get
            {
                return _FooterFontName;
            }

            set
            {
                _FooterFontName = value;
            }
        }

        public float FooterFontSize
        {
            get
            {
                return _FooterFontSize;
            }

            set
            {
                _FooterFontSize = value;
            }
        }

        public bool FooterBold
        {
            get
            {
                return _FooterBold;
            }

            set
            {
                _FooterBold = value;
            }
        }

        public string TOCFontName
        {
            get
            {
                return _TOCFontName;
            }

            set
            {
                _TOCFontName = value;
            }
        }

        public float TOCFontSize
        {
            get
            {
                return _TOCFontSize;
            }

            set
            {
                _TOCFontSize = value;
            }
        }

        public bool TOCBold
        {
            get
            {
                return _TOCBold;
            }

            set
            {
                _TOCBold = value;
            }
        }

        public bool FooterHighContrast
        {
            get
            {
                return _FooterHighContrast;
            }

            set
            {
                _FooterHighContrast = value;
            }
        }

        public bool LeftAlignTOCPageNumbers
        {
            get
            {
                return _LeftAlignTOCPageNumbers;
            }

            set
            {
                _LeftAlignTOCPageNumbers = value;
            }
        }

        public string BriefTitle
        {
            get
            {
                return _BriefTitle;
            }

            set
            {
                _BriefTitle = value;
            }
        }

        public string BriefAuthor
        {
            get
            {
                return _BriefAuthor;
            }

            set
            {
                _BriefAuthor = value;
            }
        }

        public string BriefDescription
        {
            get
            {
                return _BriefDescription;
            }

            set
            {
                _BriefDescription = value;
            }
        }

        public bool CreateBookmarks
        {
            get
            {
                return _CreateBookmarks;
            }

            set
            {
                _CreateBookmarks = value;
            }
        }

        /// <summary>
        /// Starts as an empty string in the constructor, and keeps that value when deserialized XML
        /// lacks the element.
        /// </summary>
        public string BriefTempFolder
        {
            get
            {
                return _BriefTempFolder;
            }

            set
            {
                _BriefTempFolder = value;
            }
        }
    }
}
