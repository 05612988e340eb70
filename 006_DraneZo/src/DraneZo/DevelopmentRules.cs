/*
 * Builds library stamp objects from settings gathered on a mutable facade, and holds stamp,
 * text-property, serialization-result, hyperlink and file-parameter data. The facade Stamp only
 * stores values until the internal CreateStamp reads them and creates one text, image or PDF-page
 * stamp from whichever source is bound. For a PDF source, the page is opened and checked first.
 * FieldSerializationResult gathers warning and error messages and only ever raises its status.
 * FileParams reads and writes size, dates and checksum through a shared attribute map, keyed by
 * entries from StringTable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Text;
using Rectangle = DraneZo.Rectangle;

namespace DraneZo
{
   

    namespace Facades
    {
        /// <summary>
        /// Facade that collects settings for a single stamp and turns them into an DraneZo.Stamp
        /// on demand. Binding a new source discards the previous one.
        /// </summary>
        public sealed class Stamp
        {
            #region FIELDS

            /// <summary>
            /// Copied to or from callers by reference through Pages; nothing in this class reads it
            /// when building the stamp.
            /// </summary>
            int[] pages;
            int pageNumber;
            /// <summary>
            /// 1-based page of the bound PDF source. CleanState resets it to 0, and BindPdf sets it
            /// again; CheckPageNumber validates it.
            /// </summary>
            int stampPageNumber;
            /// <summary>
            /// Text source. When it is non-null, CreateStamp makes a text stamp even if other
            /// sources are also set.
            /// </summary>
            FormattedText _logoText;

            Stream _image;
            string _imageFileName;
            Stream _pdfStream;
            string _pdfFile;

            /// <summary>
            /// Filled only by CheckPageNumber during CreateStamp; no bind method sets it directly.
            /// </summary>
            Page _pdfPage;

            double xIndent;
            double yIndent;

            bool background;
            float rotation;
            int stampId;

            BlendingColorSpace blendingSpace;

            private TextState textState;
            #endregion
            #region Sizing parameters

            /// <summary>
            /// -1 means "not set". CreateStamp copies a dimension only when it is greater than
            /// zero, so the image keeps its own size for that dimension otherwise.
            /// </summary>
            double imageWidth = -1;
            double imageHeight = -1;
            double opacity = 1.0;
            private int imageQuality = 100;

            #endregion

            public Stamp()
            {
            }


            #region PROPERTIES
            public int StampId
            {
                get => stampId;
                set
                {
                    // Zero is the unset default, so only positive ids are accepted; CreateStamp
                    // calls setStampId only when an id was assigned.
                    if (value <= 0)
                        throw new Exception(StringTable.GetString(1487432757));
                    stampId = value;
                }
            }

            public int Quality
            {
                get => imageQuality;
                set
                {
                    // Both ends are inclusive: 0 and 100 are stored, and -1 or 101 throw.
                    if (value >= 0 && value <= 100)
                        imageQuality = value;
                    else
                        throw new ArgumentException(StringTable.GetString(1487432720));
                }
            }

            public float Opacity
            {
                get => (float)opacity;

                set
                {
                    // Out-of-range values are clamped instead of rejected: 1.5 is stored as 1 and
                    // -0.2 as 0.
                    if (value < 0)
                        opacity = 0;
                    else if (value > 1)
                        opacity = 1;
                    else
                        opacity = value;
                }
            }

            public int PageNumber
            {
                get => this.pageNumber;

                set => this.pageNumber = value;
            }

            public int[] Pages
            {
                get => this.pages;

                set => this.pages = value;
            }

            public float Rotation
            {
                get => this.rotation;

                set => this.rotation = value;
            }

            public bool IsBackground
            {
                get => this.background;

                set => this.background = value;
            }

            public BlendingColorSpace BlendingSpace
            {
                get => this.blendingSpace;

                set => this.blendingSpace = value;
            }

            #endregion

            #region METHODS
            /// <summary>
            /// Bind stamp with pdf page
            /// </summary>
            /// <param name="pdfFile">Full path to pdf file</param>
            /// <param name="pageNumber">The number of page to be used as stamp.</param>
            public void BindPdf(string pdfFile, int pageNumber)
            {
                // Clearing first leaves the file path and page number as the only source, so
                // CreateStamp takes the PDF branch.
                CleanState();
                this._pdfFile = pdfFile;
                this.stampPageNumber = pageNumber;
            }

            /// <summary>
            /// Bind stamp with pdf page
            /// </summary>
            /// <param name="pdfStream">pdf stream</param>
            /// <param name="pageNumber">The number of page to be used as stamp.</param>
            public void BindPdf(Stream pdfStream, int pageNumber)
            {
                CleanState();
                this._pdfStream = pdfStream;
                this.stampPageNumber = pageNumber;
            }

            /// <summary>
            /// Bind stamp with full path to image file
            /// </summary>
            /// <param name="imageFile">Full path to image file to be used as stamp.</param>
            public void BindImage(string imageFile)
            {
                CleanState();
                this._image = null;
                this._imageFileName = imageFile;
            }

            /// <summary>
            /// Bind stamp with formatted text
            /// </summary>
            /// <param name="formattedText">Formatted text to be used as a stamp.</param>
            public void BindLogo(FormattedText formattedText)
            {
                CleanState();
                this._logoText = formattedText;
            }

            /// <summary>
            /// Bind stamp with TextState object containing the characteristics for Text stamp
            /// </summary>
            /// <param name="textState">TextState object</param>
            public void BindTextState(TextState textState)
            {
                // Does not call CleanState, so it can be called before or after any Bind method
                // without losing the bound source. It only affects text stamps.
                this.textState = textState;
            }

            /// <summary>
            /// Sets X and Y of stamp origin point
            /// </summary>
            /// <param name="originX">X of origin point</param>
            /// <param name="originY">Y of origin point</param>
            public void SetOrigin(float originX, float originY)
            {
                // Stored as doubles and copied unchanged to the stamp's XIndent and YIndent in
                // CreateStamp.
                this.xIndent = originX;
                this.yIndent = originY;
            }

            /// <summary>
            /// Sets weidth and height of image
            /// </summary>
            /// <param name="width">Desired width</param>
            /// <param name="height">Desired height</param>
            public void SetImageSize(float width, float height)
            {
                // Values of zero or below are kept, but CreateStamp then leaves that dimension
                // alone. For example, SetImageSize(0, 50) sets only Height to 50.
                this.imageWidth = width;
                this.imageHeight = height;
            }

            /// <summary>
            /// Bind stamp with stream containing image
            /// </summary>
            /// <param name="image">Stream containing image file to be used as a stamp.</param>
            public void BindImage(Stream image)
            {
                CleanState();
                this._imageFileName = null;
                this._image = image;
            }

            #endregion

            #region INTERNALS
            /// <summary>
            /// Each call opens a new Document for a PDF source, so the page is looked up again
            /// every time. The remaining settings (origin, opacity, background, rotation, id) are
            /// applied the same way to whichever stamp type is produced.
            /// </summary>
            internal DraneZo.Stamp CreateStamp()
            {
                // The stream is preferred over the file path. After BindPdf only one of them is
                // non-null, because CleanState clears the other.
                if (this._pdfStream != null)
                {
                    CheckPageNumber(new Document(this._pdfStream), this.stampPageNumber);
                }
                else if (this._pdfFile != null)
                {
                    CheckPageNumber(new Document(this._pdfFile), this.stampPageNumber);
                }

                DraneZo.Stamp st = null;

                // Source priority is text, then image, then PDF page. If no source was bound, the
                // final else throws an ArgumentException.
                if (this._logoText != null)
                {
                    // The optional TextState is applied first, and then colors, font and size are
                    // taken from the FormattedText. Those four values always override anything in
                    // the bound TextState.
                    st = new TextStamp(_logoText);
                    // Apply text state
                    if (textState != null)
                        ((TextStamp)st).TextState.ApplyChangesFrom(textState);
                    ((st as TextStamp)).TextState.ForegroundColor = Color.FromRgb(_logoText.GetForegroundColor());
                    ((st as TextStamp)).TextState.BackgroundColor = Color.FromRgb(_logoText.GetBackgroundColor());
                    ((st as TextStamp)).TextState.Font = _logoText.GetFont();
                    ((st as TextStamp)).TextState.FontSize = _logoText.GetSize();
                }
                else if (this._image != null || this._imageFileName != null)
                {
                    // Stream and file name are exclusive after either BindImage overload, since
                    // each one nulls the other.
                    if (this._image != null)
                        st = new ImageStamp(this._image);
                    else if (this._imageFileName != null)
                        st = new ImageStamp(this._imageFileName);

                    // Quality is copied unconditionally, so its default of 100 applies when it was
                    // never set.
                    if (imageWidth > 0)
                        (st as ImageStamp).Width = imageWidth;
                    if (imageHeight > 0)
                        (st as ImageStamp).Height = imageHeight;
                    (st as ImageStamp).Quality = this.Quality;
                }
                else if (this._pdfPage != null)
                {
                    st = new PdfPageStamp(this._pdfPage);
                }
                else
                    throw new ArgumentException(StringTable.GetString(1487432775));

                // Opacity is already clamped to 0..1 by its setter, and rotation is passed through
                // unchanged.
                st.XIndent = xIndent;
                st.YIndent = yIndent;
                st.Opacity = opacity;
                st.Background = IsBackground;
                st.RotateAngle = rotation;
                if (stampId > 0)
                    st.setStampId(StampId);

                return st;
            }

            #endregion

            #region PRIVATE
            /// <summary>
            /// Called by every Bind method except BindTextState, so only the last bound source
            /// survives. Size, origin, opacity and the other settings are kept.
            /// </summary>
            private void CleanState()
            {
                this._image = null;
                this._imageFileName = null;
                this._logoText = null;
                this._pdfPage = null;
                this._pdfStream = null;
                this._pdfFile = null;
                // Reset so that a stale page number from an earlier PDF binding cannot be paired
                // with a new source.
                this.stampPageNumber = 0;
            }

            private void CheckPageNumber(Document doc, int pn)
            {
                // Page numbers are 1-based. With a 3-page document, 0 and 4 are rejected and 1
                // through 3 pass.
                if ((pn < 1 || pn > doc.Pages.Count))
                {
                    // Disposed only on this failing path before throwing. On success the document
                    // stays open, because the returned page comes from it.
                    doc.Dispose();
                    throw new Exception(StringTable.GetString(1487433654));
                }

                // Stores the page for the PDF-page branch of CreateStamp, which runs next.
                this._pdfPage = doc.Pages.GetPage(pn);
            }
            #endregion
        }

        /// <summary>
        /// Read-only description of a stamp on a page. Only internal code can create it, through
        /// one of its two constructors.
        /// </summary>
        public sealed class StampInfo
        {
            #region FIELDS
            private int stampId;

            private int indexOnPage;

            private StampType stampType;

            private Rectangle rectangle;

            private System.Drawing.Image image;

            private XForm form;

            private bool visible;
            #endregion

            #region ctors
            /// <summary>
            /// Image-based variant: Form stays null, so Text returns an empty string.
            /// </summary>
            internal StampInfo(int id, StampType type, int index, Rectangle rect, System.Drawing.Image img, bool visible)
            {
                this.stampId = id;
                this.stampType = type;
                this.indexOnPage = index;
                this.rectangle = rect;
                this.image = img;
                this.visible = visible;
            }

            /// <summary>
            /// Form-based variant: Image stays null, and Text extracts content from the form.
            /// </summary>
            internal StampInfo(int id, StampType type, int index, Rectangle rect, XForm xForm, bool visible)
            {
                this.stampId = id;
                this.stampType = type;
                this.indexOnPage = index;
                this.rectangle = rect;
                this.form = xForm;
                this.visible = visible;
            }
            #endregion

            #region properties
            public int StampId
            {
                get => this.stampId;
            }

            public int IndexOnPage
            {
                get => this.indexOnPage;
            }

            public StampType StampType
            {
                get => this.stampType;
            }

            public Rectangle Rectangle
            {
                get => this.rectangle;
            }

            public System.Drawing.Image Image
            {
                get => this.image;
            }

            public XForm Form
            {
                get => this.form;
            }

            public string Text
            {
                get
                {
                    // A new TextAbsorber visits the form on every read, so repeated reads repeat
                    // the extraction.
                    if (this.Form != null)
                    {
                        // Create TextAbsorber object to extract text  
                        TextAbsorber absorber = new TextAbsorber();

                        // Accept the absorber for  XForm object  
                        absorber.Visit(this.Form);

                        return absorber.Text;
                    }
                    else
                        return String.Empty;
                }
            }

            public bool Visible
            {
                get => this.visible;
            }

            #endregion

        }

        /// <summary>
        /// Tracks text size and color, with flags that tell an explicitly assigned value apart from
        /// a default.
        /// </summary>
        public sealed class TextProperties
        {
            #region fields
            private System.Drawing.Color color;
            private double textSize;
            /// <summary>
            /// Stays false until the Color setter runs; before that, Color returns
            /// default(System.Drawing.Color).
            /// </summary>
            private bool isColorSpecified;
            private bool isTextSizeSpecified;
            #endregion
            #region ctors
            /// <summary>
            /// Creates instance of TextProperties with specified size
            /// </summary>
            /// <param name="textSize">Text size</param>
            public TextProperties(double textSize)
            {
                // The only constructor requires a size, so IsTextSizeSpecified is already true
                // when it returns.
                this.textSize = textSize;
                isTextSizeSpecified = true;
            }
            #endregion
            #region properties
            public System.Drawing.Color Color
            {
                get => this.color;

                set
                {
                    // Assigning any value, even one equal to the current color, marks the color as
                    // specified.
                    color = value;
                    isColorSpecified = true;
                }
            }

            public bool IsColorSpecified
            {
                get => isColorSpecified;
            }

            public double TextSize
            {
                get => this.textSize;

                set
                {
                    this.textSize = value;
                    isTextSizeSpecified = true;
                }
            }

            public bool IsTextSizeSpecified
            {
                get => this.isTextSizeSpecified;
            }


            #endregion

        }

        [Obsolete("Use DraneZo.VerticalAlignment type")]
        public sealed class VerticalAlignmentType
        {
            #region fields
            private String name;
            #endregion
            #region constructors
            public VerticalAlignmentType(String name)
            {
                this.name = name;
            }
            #endregion

            #region Static fields
            /// <summary>
            /// Shared instances whose ToString returns the string loaded from StringTable at type
            /// initialization.
            /// </summary>
            public static VerticalAlignmentType Top = new VerticalAlignmentType(StringTable.GetString(1487550570));
            public static VerticalAlignmentType Center = new VerticalAlignmentType(StringTable.GetString(1487575198));
            public static VerticalAlignmentType Bottom = new VerticalAlignmentType(StringTable.GetString(1487563477));
            #endregion

            /// <summary>
            /// Returns the name given to the constructor, which may be null if the constructor
            /// received null.
            /// </summary>
            public override string ToString()
            {
                return this.name;
            }
        }
    }
    /// <summary>
    /// Collects the outcome of serializing one field: a status plus deduplicated warning and error
    /// messages.
    /// </summary>
    public class FieldSerializationResult
    {
        public FieldSerializationStatus FieldSerializationStatus { get; private set; }
        /// <summary>
        /// The private setter lets the constructors and merge methods change the status while
        /// callers can only read it.
        /// </summary>
        private void SetFieldSerializationStatus(FieldSerializationStatus status)
        {
            FieldSerializationStatus = status;
        }

        private readonly string m_fieldFullName;
        private readonly HashSet<string> m_warningMessages;
        private readonly HashSet<string> m_errorMessages;

        /// <summary>
        /// Starts at Success with empty message sets; the other constructors chain here so both
        /// sets always exist.
        /// </summary>
        internal FieldSerializationResult()
        {
            m_warningMessages = new HashSet<string>();
            m_errorMessages = new HashSet<string>();
            SetFieldSerializationStatus(FieldSerializationStatus.Success);
        }

        internal FieldSerializationResult(string fieldFullName)
            : this()
        {
            m_fieldFullName = fieldFullName;
        }

        /// <summary>
        /// Sets the status directly rather than escalating it, since the chained constructor has
        /// just set Success.
        /// </summary>
        internal FieldSerializationResult(string fieldFullName, FieldSerializationStatus fieldSerializationStatus, string message)
            : this(fieldFullName)
        {
            SetFieldSerializationStatus(fieldSerializationStatus);
            // A message is recorded only for Warning or Error. For any other status the message is
            // dropped and only the status is set.
            if (fieldSerializationStatus == FieldSerializationStatus.Warning)
                WarningMessages.Add(message);
            if (fieldSerializationStatus == FieldSerializationStatus.Error)
                ErrorMessages.Add(message);
        }

        public string FieldFullName { get { return m_fieldFullName; } }
        public HashSet<string> WarningMessages { get { return m_warningMessages; } }
        public HashSet<string> ErrorMessages { get { return m_errorMessages; } }

        internal void AddMessage(FieldSerializationStatus status, string message)
        {
            // The status escalates only when the new enum value is greater than the current one,
            // so a later, lower status never downgrades the result.
            if (status > FieldSerializationStatus)
                SetFieldSerializationStatus(status);

            if (status == FieldSerializationStatus.Warning)
                WarningMessages.Add(message);
            if (status == FieldSerializationStatus.Error)
                ErrorMessages.Add(message);
        }

        /// <summary>
        /// Combines another result into this one. FieldFullName is not changed, so the merged
        /// messages keep this object's field name.
        /// </summary>
        internal void MergeFrom(FieldSerializationResult fieldSerializationResult)
        {
            // A null argument is ignored, so callers can merge optional results without checking.
            if (fieldSerializationResult == null) return;

            if (fieldSerializationResult.FieldSerializationStatus > FieldSerializationStatus)
            {
                SetFieldSerializationStatus(fieldSerializationResult.FieldSerializationStatus);
            }

            // Both sets are HashSets, so a message already present is not added a second time.
            foreach (string warningMessage in fieldSerializationResult.WarningMessages)
            {
                WarningMessages.Add(warningMessage);
            }

            foreach (string errorMessage in fieldSerializationResult.ErrorMessages)
            {
                ErrorMessages.Add(errorMessage);
            }
        }

    }
    /// <summary>
    /// Hyperlink that points to a file path. NewWindow holds an ExtendedBoolean rather than a plain
    /// bool.
    /// </summary>
    public sealed class FileHyperlink : Hyperlink
    {
        #region fields
        /// <summary>
        /// Left at default(ExtendedBoolean) until NewWindow is assigned.
        /// </summary>
        private ExtendedBoolean newWindow;
        private string path;
        #endregion
        #region ctors
        public FileHyperlink(string path)
        {
            this.path = path;
        }
        #endregion

        #region properties
        /// <summary>
        /// Sets or gets whenever the external file should be open within the viewer app (<b>true</b>) or in a new window (<b>false</b>).
        /// </summary>
        public ExtendedBoolean NewWindow
        {
            get { return newWindow; }
            set { newWindow = value; }
        }

        /// <summary>
        /// Gets or sets the target file path for the hyperlink.
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        #endregion
    }
    /// <summary>
    /// Provides access to the PDF-specific file specification properties. Properties allow 
    /// to view the parameters and Mac-specific information about the file.
    /// </summary>
    /// <remarks>
    /// The FileParams events is a PDF-specific version of the stream 
    /// specification. It contains the size, creation and modification 
    /// dates, the checksum and some Mac specific information.
    /// </remarks>
    public sealed class FileParams
    {
        #region field

        /// <summary>
        /// Attribute map shared by every property. Reads and writes go straight to it, so changes
        /// are seen by any other holder of the same map.
        /// </summary>
        internal IAttributeMap3 sp;
        #endregion

        /// <summary>
        /// Constructor for new FileParams object.
        /// </summary>
        /// <param name="params">COS Params events object.</param>
        internal FileParams(IAttributeMap3 @params)
        {
            this.sp = @params;
        }

        /// <summary>
        /// Wraps the specification's parameter object in a CosObjectStore; it throws when the
        /// specification has no parameters.
        /// </summary>
        public FileParams(FileSpecification spec)
        {
            // GetParams is called twice: once for this check and again for the wrapper.
            if (spec.GetParams() == null)
            {
                throw new Exception(StringTable.GetString(1487433500));
            }
            this.sp = new CosObjectStore((IKeyedSource)spec.GetParams());
        }

        /// <summary>
        /// Returns the size of the document in bytes.
        /// </summary>
        public int Size
        {
            // -1 is passed to MathUtil.GetInt as the fallback value, which Size returns when the
            // size entry is absent.
            get { return MathUtil.GetInt(sp, StringTable.GetString(1487063679), -1); }
        }

        internal void SetSize(int size)
        {
            // The size is wrapped as a PDF integer before being stored under the same key that
            // Size reads.
            PdfIntegerValue primSize = PdfDateConverter.CreateInteger(size);
            sp.Set(StringTable.GetString(1487063679), (IPdfObject)primSize);
        }

        /// <summary>
        /// Gets the creation date of the document.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // Returns DateTime.MinValue when the key is missing, so callers can tell an absent
                // date by comparing with MinValue.
                if (sp.Contains(StringTable.GetString(1487220249)))
                {
                    IStringSegment timeValue = (IStringSegment)sp.Get(StringTable.GetString(1487220249));
                    return PdfDateConverter.ConvertDate(timeValue).ToDateTime();
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
            set
            {
                // The new string object is created with the map as its source, filled with the
                // converted date, and then stored under the same key the getter reads.
                IStringSegment primTime = new CosStringObject((IKeyedSource)sp);
                PdfDateConverter.ConvertDate(value, primTime);
                sp.Set(StringTable.GetString(1487220249), (IPdfObject)primTime);
            }
        }

        /// <summary>
        /// Gets the modification date of the document.
        /// </summary>
        public DateTime ModDate
        {
            get
            {
                // Uses a different key from CreationDate but the same missing-key rule, returning
                // DateTime.MinValue.
                if (sp.Contains(StringTable.GetString(1487220332)))
                {
                    IStringSegment timeValue = (IStringSegment)sp.Get(StringTable.GetString(1487220332));
                    return PdfDateConverter.ConvertDate(timeValue).ToDateTime();
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
            set
            {
                // Same write steps as the CreationDate setter, applied to the modification-date
                // key.
                IStringSegment primTime = new CosStringObject((IKeyedSource)sp);
                PdfDateConverter.ConvertDate(value, primTime);
                sp.Set(StringTable.GetString(1487220332), (IPdfObject)primTime);
            }
        }

        /// <summary>
        /// Gets the checksum of the file.
        /// </summary>
        public string CheckSum
        {

            get
            {
                string checkSum = null;
                // Any exception while reading or converting the entry yields null, so callers get
                // null rather than an exception when the checksum cannot be read.
                try
                {
                    string checkSumAsBase64 = MathUtil.ConvertString(MathUtil.GetEntry(sp, StringTable.GetString(1487554000)));
                    checkSum = checkSumAsBase64;
                }
                catch (Exception)
                {
                    checkSum = null;
                }
                return checkSum;
            }
        }
    }
}
