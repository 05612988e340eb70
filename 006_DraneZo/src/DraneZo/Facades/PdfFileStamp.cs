using System;
using System.Drawing;
using System.IO;
using DraneZo;
namespace DraneZo.Facades
{
    /// <summary>
    /// This class adds stamps, page numbers, headers and footers to PDF file.
    /// 
    /// </summary>
    public sealed partial class PdfFileStamp : SaveableFacade
    {
        #region Positions

        /// <summary>
        /// These values are the position argument of AddPageNumber and must stay in step with the
        /// cases in SetStampPoint.
        /// </summary>
        public const int PosBottomMiddle = 0;
        public const int PosBottomRight = 1;
        public const int PosUpperRight = 2;
        public const int PosSidesRight = 3;
        public const int PosUpperMiddle = 4;
        public const int PosBottomLeft = 5;
        public const int PosSidesLeft = 6;
        public const int PosUpperLeft = 7;

        #endregion

        #region Fields

        private Stream m_inputStream;
        private Stream m_outputStream;
        private string m_inputFile;
        private string m_outputFile;
        private double m_pageNumberRotation;
        private bool m_keepSecurity;
        private bool m_optimizeSize;
        private NumberingStyle m_numberingStyle;
        /// <summary>
        /// Starts at 1 unless StartingNumber is set.
        /// </summary>
        private int m_startingNumber = 1;
        /// <summary>
        /// Stays -1 until a caller assigns StampId.
        /// </summary>
        private int m_stampId = -1;

        #endregion

        #region Initialization

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, string outputFile)
        {
            // The legacy constructors go through the property setters. The input is therefore
            // bound and page updates are suppressed just as when the properties are set directly.
            this.InputFile = inputFile;
            this.OutputFile = outputFile;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, Stream outputStream)
        {
            this.InputStream = inputStream;
            this.OutputStream = outputStream;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, string outputFile, bool keepSecurity)
        {
            this.InputFile = inputFile;
            this.OutputFile = outputFile;
            this.KeepSecurity = keepSecurity;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, Stream outputStream, bool keepSecurity)
        {
            this.InputStream = inputStream;
            this.OutputStream = outputStream;
            this.KeepSecurity = keepSecurity;
        }

        public PdfFileStamp()
        {
        }

        public PdfFileStamp(Document document) : base(document)
        {
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Document document, string outputFile) : base(document)
        {
            this.OutputFile = outputFile;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Document document, Stream outputStream) : base(document)
        {
            this.OutputStream = outputStream;
        }

        #endregion

        #region Optimization Settings

        /// <summary>
        /// OptimizeSize is boolean flag. If it is true PDF file will be optimized 
        /// to reduce resulting file size. This property takes effect only for 
        /// deferred execution model
        /// </summary>
        public bool OptimizeSize
        {
            get { return m_optimizeSize; }
            set { m_optimizeSize = value; }
        }

        /// <summary>
        /// KeepSecurity is boolean flag. If it is true PDF file will keep all 
        /// security restrictions even if this prohibits required modifications.
        /// If it is false PDF file will be modified unconditionally and all
        /// security restrictions will be removed.
        /// </summary>
        public bool KeepSecurity
        {
            get { return m_keepSecurity; }
            set { m_keepSecurity = value; }
        }

        #endregion

        #region Input

        /// <summary>
        /// Gets name of input PDF file.
        /// Should be specified in the constructor.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get { return m_inputFile; }
            set
            {
                // BindPdf runs before the field is set, so if binding throws, the previous input
                // file name is kept.
                this.BindPdf(value, null);
                m_inputFile = value;
                m_inputStream = null;
                
                // Page updates stay suppressed from here until ApplyStamps resumes them during
                // Close.
                this.Document.SuppressPageUpdates();
            }
        }

        /// <summary>
        /// Gets input PDF stream
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get { return m_inputStream; }
            set
            {
                // The file name is cleared, so after this setter only the stream input is
                // recorded.
                m_inputFile = null;
                m_inputStream = value;
                this.BindPdf(value, null);
                this.Document.SuppressPageUpdates();
                
            }
        }

        #endregion

        #region Output

        /// <summary>
        /// Get output PDF file.
        /// Should be specified in the constructor
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            get { return m_outputFile; }
            set
            {
                // File and stream destinations exclude each other, and the one assigned last is
                // used.
                m_outputStream = null;
                m_outputFile = value;
            }
        }

        /// <summary>
        /// Get output PDF stream
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            get { return m_outputStream; }
            set
            {
                m_outputStream = value;
                m_outputFile = null;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the page-number rotation.
        /// 
        /// </summary>
        /// <remarks>
        /// Default value is 0. Only meaningful if you add your own page numbers.
        /// </remarks>
        public float PageNumberRotation
        {
            // Stored as double and exposed as float. Values only arrive as float, so a round trip
            // is exact: for example, 45f is kept as 45.0. Each page-number stamp copies the angle
            // when it is created, so changing it later does not affect stamps already added.
            get
            {
                return (float)m_pageNumberRotation;
            }
            set
            {
                m_pageNumberRotation = (double)value;
            }
        }

        private bool m_shouldConvert = false;
        private PdfFormat m_convertedPdf = PdfFormat.v_1_7;
        public PdfFormat ConvertTo
        {
            // Setter-only. Any assignment turns conversion on for both ApplyStamps and
            // ApplyStampsForStream, and nothing in this class turns it off again.
            set
            {
                m_shouldConvert = true;
                m_convertedPdf = value;
            }
        }

        public float PageHeight
        {
            get
            {
                // The height comes from page 1 only, since Pages is indexed from 1. A document
                // whose first page is 612 by 792 reports 792 even if later pages differ. With no
                // document, or no pages, the fixed fallback 842 is returned.
                float height = 842;
                if (this.Document != null)
                {
                    if (this.Document.Pages.Count > 0)
                        height = (float)this.Document.Pages[1].Rect.Height;
                }
                return height;
            }
        }

        public float PageWidth
        {
            get
            {
                // Same rule as PageHeight: the width of page 1, or the fixed fallback 595.
                float width = 595;
                if (this.Document != null)
                {
                    if (this.Document.Pages.Count > 0)
                        width = (float)this.Document.Pages[1].Rect.Width;
                }
                return width;
            }
        }

        /// <summary>
        /// Gets or sets the starting page number.
        /// 
        /// </summary>
        /// <remarks>
        ///For example, if you ultimately add 10 pages to a file, but the first three pages of a file are covers 
        /// and/or a table of contents and you want the 4th PDF page to be page number 1 on the pages you are stamping,
        ///  then set this property to 0.
        /// </remarks>
        public int StartingNumber
        {
            get
            {
                return this.m_startingNumber;
            }
            set
            {
                this.m_startingNumber = value;
            }
        }

        /// <summary>
        /// Cleanup all resources and close facade.
        /// </summary>
        public override void Close()
        {
            // Stamps are applied and output saved before base.Close, while the document is still
            // bound. The legacy input and output references are cleared only afterwards.
            try
            {
                this.ApplyStamps();
            }
            finally
            {
                base.Close();
            }
            m_inputFile = null;
            m_outputFile = null;
            m_inputStream = null;
            m_outputStream = null;
        }

        /// <summary>
        /// Runs from Close. It ends the page-update suppression started when input was bound. Then
        /// it converts if requested, optimizes if requested, and writes to the legacy destination,
        /// in that order.
        /// </summary>
        private void ApplyStamps()
        {
            this.AssertDocument();

            this.Document.ResumePageUpdates();

            if (m_shouldConvert)
            {
                // The memory stream only receives Convert's output and is never read. The finally
                // block disposes it whether Convert returns false or throws.
                MemoryStream ms = new MemoryStream();
                try
                {
                    // A false return from Convert becomes an ArgumentException, so Close stops
                    // before anything is saved or optimized.
                    if (!this.Document.Convert(ms, this.m_convertedPdf, ConvertErrorAction.None))
                        throw new ArgumentException(Resources.PdfFileStampItemsForLastPageNotAssignedToAnyOtherPage);
                }
                finally
                {
                    ms.Dispose();
                }
            }
            Document pdfDoc = this.Document;
            if (this.OptimizeSize)
            {
                pdfDoc.OptimizeResources();
            }
            // OutputStream is checked before OutputFile, though the setters keep at most one of
            // them set. With neither set, the document is still converted and optimized, but
            // nothing is written here.
            if (this.OutputStream != null)
            {
                pdfDoc.Save(this.OutputStream);
            }
            else if (this.OutputFile != null)
            {
                pdfDoc.Save(this.OutputFile);
            } 
        }

        /// <summary>
        /// Does the same convert and optimize steps as ApplyStamps, for the Save overloads. It
        /// neither resumes page updates nor writes output; base.Save does the writing.
        /// </summary>
        private void ApplyStampsForStream()
        {
            if (this.m_shouldConvert)
            {
                MemoryStream ms = new MemoryStream();
                try
                {
                    if (!this.Document.Convert(ms, this.m_convertedPdf, ConvertErrorAction.None))
                        throw new ArgumentException(Resources.PdfFileStampItemsForLastPageNotAssignedToAnyOtherPage);
                }
                finally
                {
                    ms.Dispose();
                }
            }
            if (this.OptimizeSize)
            {
                this.Document.OptimizeResources();
            }
        }

        public override void Save(string destFile)
        {
            this.AssertDocument();
            // Conversion and optimization run before the base class writes, so the saved output
            // contains their result.
            this.ApplyStampsForStream();
            base.Save(destFile);
        }

        public override void Save(Stream destStream)
        {
            this.AssertDocument();
            this.ApplyStampsForStream();
            base.Save(destStream);
        }

        /// <summary>
        /// Add stamp to all pages of PDF file. All stamps will be applied
        /// after call to Close() function.
        /// </summary>
        public void AddStamp(Stamp stamp)
        {
            this.AssertDocument();
            // Facade stamps go through AddFacadeStamp, which also applies their blending colour
            // space.
            this.AddFacadeStamp(stamp);
        }

        /// <summary>
        /// Gets or sets the representation of digits in page numbering.
        /// </summary>
        public NumberingStyle NumberingStyle
        {
            get
            {
                return this.m_numberingStyle;
            }
            set
            {
                this.m_numberingStyle = value;
            }
        }

        /// <summary>
        /// Adds page number to every page in document
        /// </summary>
        /// <param name="formatString">
        /// Number format string
        /// Examples: "#", "- # -", "Page #", "page #", "Page # of ###"
        /// "#" - number, "###" - number of pages (this is only allowed with Number addStyle)
        /// </param>
        public void AddPageNumber(string formatString)
        {
            this.AssertDocument();
            DraneZo.PageNumberStamp pageNumberStamp = new DraneZo.PageNumberStamp(formatString);
            pageNumberStamp.RotateAngle = this.m_pageNumberRotation;
            // Only this overload copies NumberingStyle into the stamp; the other AddPageNumber
            // overloads do not set it.
            pageNumberStamp.NumberingStyle = this.NumberingStyle;
            // With no position given, the number goes at bottom centre, the same as position 0.
            pageNumberStamp.HorizontalAlignment = HorizontalAlignment.Center;
            pageNumberStamp.VerticalAlignment = VerticalAlignment.Bottom;
            this.AddStamp(pageNumberStamp);
        }

        /// <summary>
        /// Adds page number to every page in document
        /// </summary>
        /// <param name="formattedText">
        /// Number format text.
        /// </param>
        public void AddPageNumber(FormattedText formattedText)
        {
            this.AssertDocument();
            DraneZo.PageNumberStamp pageNumberStamp = new DraneZo.PageNumberStamp(formattedText);
            pageNumberStamp.RotateAngle = this.m_pageNumberRotation;
            pageNumberStamp.HorizontalAlignment = HorizontalAlignment.Center;
            pageNumberStamp.VerticalAlignment = VerticalAlignment.Bottom;
            this.AddStamp(pageNumberStamp);
        }

        /// <summary>
        /// Adds page number with specified format string as current page text
        /// </summary>
        /// <param name="formatString">
        /// Number format string
        /// Examples: "#", "- # -", "Page #", "page #", "Page # of ###"
        /// "#" - number, "###" - number of pages
        /// </param>
        /// <param name="position">
        /// Page number position on the page.
        /// Position value should be -
        /// 0 - central for bottom
        /// 1 - right for bottom
        /// 2 - right for top
        /// 3 - central for right
        /// 4 - central for top
        /// 5 - left for bottom
        /// 6 - left for right
        /// 7 - left for top
        /// </param>
        /// <param name="leftMargin">
        /// Left margin
        /// </param>
        /// <param name="rightMargin">
        /// Right margin
        /// </param>
        /// <param name="topMargin">
        /// Top margin
        /// </param>
        /// <param name="bottomMargin">
        /// Bottom margin
        /// </param>
        public void AddPageNumber(string formatString, int position, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
        {
            this.AssertDocument();
            DraneZo.PageNumberStamp pageNumberStamp = new DraneZo.PageNumberStamp(formatString);
            pageNumberStamp.RotateAngle = this.m_pageNumberRotation;
            // SetStampPoint only sets alignments, so the margins assigned after it stay as given.
            this.SetStampPoint(position, pageNumberStamp);
            pageNumberStamp.LeftMargin = leftMargin;
            pageNumberStamp.RightMargin = rightMargin;
            pageNumberStamp.TopMargin = topMargin;
            pageNumberStamp.BottomMargin = bottomMargin;
            this.AddStamp(pageNumberStamp);
        }

        /// <summary>
        /// Adds page number with specified format string as current page text on point
        /// </summary>
        /// <param name="formatString">
        /// Number format string
        /// Examples: "#", "- # -", "Page #", "page #", "Page # of ###"
        /// "#" - number, "###" - number of pages
        /// </param>
        /// <param name="x">
        /// x coordinate.
        /// </param>
        /// <param name="y">
        /// y coordinate.
        /// </param>
        public void AddPageNumber(string formatString, float x, float y)
        {
            DraneZo.PageNumberStamp pageNumberStamp = new DraneZo.PageNumberStamp(formatString);
            pageNumberStamp.XIndent = x;
            pageNumberStamp.YIndent = y;
            pageNumberStamp.RotateAngle = this.m_pageNumberRotation;
            // Both alignments are cleared, so the position rests on the x and y given.
            pageNumberStamp.HorizontalAlignment = HorizontalAlignment.None;
            pageNumberStamp.VerticalAlignment = VerticalAlignment.None;
            this.AddStamp(pageNumberStamp);
        }

        /// <summary>
        /// Adds page number with formatted text format as current page text
        /// </summary>
        /// <param name="formattedText">
        /// Formatted text. Can containt numbers.
        /// </param>
        /// <param name="position">
        /// Page number position on the page.
        /// Position value should be -
        /// 0 - central for bottom
        /// 1 - right for bottom
        /// 2 - right for top
        /// 3 - central for right
        /// 4 - central for top
        /// 5 - left for bottom
        /// 6 - left for right
        /// 7 - left for top
        /// </param>
        /// <param name="leftMargin">
        /// Left margin
        /// </param>
        /// <param name="rightMargin">
        /// Right margin
        /// </param>
        /// <param name="topMargin">
        /// Top margin
        /// </param>
        /// <param name="bottomMargin">
        /// Bottom margin
        /// </param>
        public void AddPageNumber(FormattedText formattedText, int position, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
        {
            DraneZo.PageNumberStamp pageNumberStamp = new DraneZo.PageNumberStamp(formattedText);
            this.SetStampPoint(position, pageNumberStamp);
            pageNumberStamp.RotateAngle = this.m_pageNumberRotation;
            pageNumberStamp.LeftMargin = leftMargin;
            pageNumberStamp.RightMargin = rightMargin;
            pageNumberStamp.TopMargin = topMargin;
            pageNumberStamp.BottomMargin = bottomMargin;
            this.AddStamp(pageNumberStamp);
        }

        /// <summary>
        /// Adds page number with formatted text format as current page text on point          
        /// </summary>
        /// <param name="formattedText">
        /// Formatted text.
        /// </param>
        /// <param name="x">
        /// x coordinate
        /// </param>
        /// <param name="y">
        /// y coordinate
        /// </param>
        public void AddPageNumber(FormattedText formattedText, float x, float y)
        {
            DraneZo.PageNumberStamp pageNumberStamp = new DraneZo.PageNumberStamp(formattedText);
            // Both alignments are cleared, so the position rests on the x and y given.
            pageNumberStamp.HorizontalAlignment = HorizontalAlignment.None;
            pageNumberStamp.VerticalAlignment = VerticalAlignment.None;
            pageNumberStamp.RotateAngle = this.m_pageNumberRotation;
            pageNumberStamp.XIndent = x;
            pageNumberStamp.YIndent = y;
            this.AddStamp(pageNumberStamp);
        }

        /// <summary>
        /// Add text to header of document
        /// </summary>
        /// <param name="formattedText">
        /// Formatted text
        /// </param>
        /// <param name="topMargin">
        /// Top margin
        /// </param>
        public void AddHeader(FormattedText formattedText, float topMargin)
        {
            this.AssertDocument();
            DraneZo.Stamp stamp = new DraneZo.TextStamp(formattedText);
            stamp.TopMargin = topMargin;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            this.AddStamp(stamp);
        }

        /// <summary>
        /// Add text to header of document
        /// </summary>
        /// <param name="formattedText">
        /// Formatted text
        /// </param>
        /// <param name="topMargin">
        /// Top margin
        /// </param>
        /// <param name="leftMargin">
        /// Left margin
        /// </param>
        /// <param name="rightMargin">
        /// Right margin
        /// </param>
        public void AddHeader(FormattedText formattedText, float topMargin, float leftMargin, float rightMargin)
        {
            DraneZo.TextStamp textStamp = new DraneZo.TextStamp(formattedText);
            textStamp.LeftMargin = leftMargin;
            textStamp.RightMargin = rightMargin;
            textStamp.TopMargin = topMargin;
            textStamp.VerticalAlignment = VerticalAlignment.Top;
            textStamp.HorizontalAlignment = HorizontalAlignment.Center;
            this.AddStamp(textStamp);
        }

        /// <summary>
        /// Add image to header of document
        /// </summary>
        /// <param name="imageFile">
        /// Name of image file
        /// </param>
        /// <param name="topMargin">
        /// Top margin
        /// </param>
        public void AddHeader(string imageFile, float topMargin)
        {
            // The image file is opened read-only and closed when the stream overload returns. A
            // missing file throws from the FileStream constructor before any stamp is made.
            using (Stream fileStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                AddHeader(fileStream, topMargin);
            }
        }

        /// <summary>
        /// Add image to header of document
        /// </summary>
        /// <param name="imageFile">
        /// Name of image file
        /// </param>
        /// <param name="topMargin">
        /// Top margin
        /// </param>
        /// <param name="leftMargin">
        /// Left margin
        /// </param>
        /// <param name="rightMargin">
        /// Right margin
        /// </param>
        public void AddHeader(string imageFile, float topMargin, float leftMargin, float rightMargin)
        {
            // Same as the shorter overload: the file is open only for the duration of the stream
            // call.
            using (Stream fileStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                AddHeader(fileStream, topMargin, leftMargin, rightMargin);
            }
        }

        /// <summary>
        /// Add image to header of document
        /// </summary>
        /// <param name="imageStream">
        /// Image stream
        /// </param>
        /// <param name="topMargin">
        /// Top margin
        /// </param>
        public void AddHeader(Stream imageStream, float topMargin)
        {
            this.AssertDocument();
            DraneZo.ImageStamp imageStamp = new DraneZo.ImageStamp(imageStream);
            imageStamp.TopMargin = topMargin;
            imageStamp.VerticalAlignment = VerticalAlignment.Top;
            imageStamp.HorizontalAlignment = HorizontalAlignment.Center;
            this.AddStamp(imageStamp);
        }

        /// <summary>
        /// Add image to header of document
        /// </summary>
        /// <param name="inputStream">
        /// Image stream
        /// </param>
        /// <param name="topMargin">
        /// Top margin
        /// </param>
        /// <param name="leftMargin">
        /// Left margin
        /// </param>
        /// <param name="rightMargin">
        /// Right margin
        /// </param>
        public void AddHeader(Stream inputStream, float topMargin, float leftMargin, float rightMargin)
        {
            this.AssertDocument();
            DraneZo.ImageStamp imageStamp = new DraneZo.ImageStamp(inputStream);
            imageStamp.HorizontalAlignment = HorizontalAlignment.Center;
            imageStamp.VerticalAlignment = VerticalAlignment.Top;
            imageStamp.LeftMargin = leftMargin;
            imageStamp.TopMargin = topMargin;
            imageStamp.RightMargin = rightMargin;
            this.AddStamp(imageStamp);
        }

        /// <summary>
        /// Add text to footer of document
        /// </summary>
        /// <param name="formattedText">
        /// Formatted text
        /// </param>
        /// <param name="bottomMargin">
        /// Bottom margin
        /// </param>
        public void AddFooter(FormattedText formattedText, float bottomMargin)
        {
            this.AssertDocument();
            DraneZo.TextStamp textStamp = new DraneZo.TextStamp(formattedText);
            textStamp.HorizontalAlignment = HorizontalAlignment.Center;
            textStamp.VerticalAlignment = VerticalAlignment.Bottom;
            textStamp.BottomMargin = bottomMargin;
            this.AddStamp(textStamp);
        }

        /// <summary>
        /// Add text to footer of document
        /// </summary>
        /// <param name="formattedText">
        /// Formatted text
        /// </param>
        /// <param name="bottomMargin">
        /// Bottom margin
        /// </param>
        /// <param name="leftMargin">
        /// Left margin
        /// </param>
        /// <param name="rightMargin">
        /// Right margin
        /// </param>
        public void AddFooter(FormattedText formattedText, float bottomMargin, float leftMargin, float rightMargin)
        {
            this.AssertDocument();
            DraneZo.TextStamp textStamp = new DraneZo.TextStamp(formattedText);
            textStamp.HorizontalAlignment = HorizontalAlignment.Center;
            textStamp.VerticalAlignment = VerticalAlignment.Bottom;
            textStamp.LeftMargin = leftMargin;
            textStamp.RightMargin = rightMargin;
            textStamp.BottomMargin = bottomMargin;
            this.AddStamp(textStamp);
        }

        /// <summary>
        /// Add image to footer of document
        /// </summary>
        /// <param name="imageFile">
        /// Name of image file
        /// </param>
        /// <param name="bottomMargin">
        /// Bottom margin
        /// </param>
        public void AddFooter(string imageFile, float bottomMargin)
        {
            // The document check runs before the image file is opened.
            this.AssertDocument();
            using (Stream fileStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                AddFooter(fileStream, bottomMargin);
            }
        }

        /// <summary>
        /// Add image to footer of document
        /// </summary>
        /// <param name="imageFile">
        /// Name of image file
        /// </param>
        /// <param name="bottomMargin">
        /// Bottom margin
        /// </param>
        /// <param name="leftMargin">
        /// Left margin
        /// </param>
        /// <param name="rightMargin">
        /// Right margin
        /// </param>
        public void AddFooter(string imageFile, float bottomMargin, float leftMargin, float rightMargin)
        {
            // The document check runs before the image file is opened.
            this.AssertDocument();
            using (Stream fileStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                AddFooter(fileStream, bottomMargin, leftMargin, rightMargin);
            }
        }

        /// <summary>
        /// Add image to footer of document
        /// </summary>
        /// <param name="imageStream">
        /// Image stream
        /// </param>
        /// <param name="bottomMargin">
        /// Bottom margin
        /// </param>
        public void AddFooter(Stream imageStream, float bottomMargin)
        {
            this.AssertDocument();
            DraneZo.ImageStamp imageStamp = new DraneZo.ImageStamp(imageStream);
            imageStamp.BottomMargin = bottomMargin;
            imageStamp.VerticalAlignment = VerticalAlignment.Bottom;
            imageStamp.HorizontalAlignment = HorizontalAlignment.Center;
            this.AddStamp(imageStamp);
        }

        /// <summary>
        /// Add image to footer of document
        /// </summary>
        /// <param name="imageStream">
        /// Image stream
        /// </param>
        /// <param name="bottomMargin">
        /// Bottom margin
        /// </param>
        /// <param name="leftMargin">
        /// Left margin
        /// </param>
        /// <param name="rightMargin">
        /// Right margin
        /// </param>
        public void AddFooter(Stream imageStream, float bottomMargin, float leftMargin, float rightMargin)
        {
            this.AssertDocument();
            DraneZo.ImageStamp imageStamp = new DraneZo.ImageStamp(imageStream);
            imageStamp.HorizontalAlignment = HorizontalAlignment.Center;
            imageStamp.VerticalAlignment = VerticalAlignment.Bottom;
            imageStamp.BottomMargin = bottomMargin;
            imageStamp.LeftMargin = leftMargin;
            imageStamp.RightMargin = rightMargin;
            this.AddStamp(imageStamp);
        }

        /// <summary>
        /// Adds page number with specified format string as current page text
        /// </summary>
        /// <param name="formatString">
        /// Number format string
        /// Examples: "#", "- # -", "Page #", "page #", "Page # of ###"
        /// "#" - number, "###" - number of pages
        /// </param>
        /// <param name="position">
        /// Page number position on the page.
        /// Position value should be -
        /// 0 - central for bottom
        /// 1 - right for bottom
        /// 2 - right for top
        /// 3 - central for right
        /// 4 - central for top
        /// 5 - left for bottom
        /// 6 - left for right
        /// 7 - left for top
        /// </param>
        public void AddPageNumber(string formatString, int position)
        {
            this.AssertDocument();
            DraneZo.PageNumberStamp pageNumberStamp = new DraneZo.PageNumberStamp(formatString);
            this.SetStampPoint(position, pageNumberStamp);
            pageNumberStamp.RotateAngle = this.m_pageNumberRotation;
            this.AddStamp(pageNumberStamp);
        }

        /// <summary>
        /// Adds page number with formatted text format as current page text
        /// </summary>
        /// <param name="formattedText">
        /// Formatted text. Can containt numbers.
        /// </param>
        /// <param name="position">
        /// Page number position on the page.
        /// Position value should be -
        /// 0 - central for bottom
        /// 1 - right for bottom
        /// 2 - right for top
        /// 3 - central for right
        /// 4 - central for top
        /// 5 - left for bottom
        /// 6 - left for right
        /// 7 - left for top
        /// </param>
        public void AddPageNumber(FormattedText formattedText, int position)
        {
            this.AssertDocument();
            DraneZo.PageNumberStamp pageNumberStamp = new DraneZo.PageNumberStamp(formattedText);
            this.SetStampPoint(position, pageNumberStamp);
            pageNumberStamp.RotateAngle = this.m_pageNumberRotation;
            this.AddStamp(pageNumberStamp);
        }

        /// <summary>
        /// Add stamp to page of PDF file.
        /// </summary>
        private void AddStamp(DraneZo.Stamp stamp)
        {
            // The page-number, header and footer methods build DraneZo stamps, so they arrive
            // here and not at the public AddStamp. They never go through AddFacadeStamp and get no
            // blending colour-space pass. AddFacadeStamp also treats the 0 passed here as "no
            // single page".
            DraneZo.PageNumberStamp pageNumberStamp = stamp as DraneZo.PageNumberStamp;
            if (pageNumberStamp != null)
                pageNumberStamp.StartingNumber = this.m_startingNumber;
            AddStamp(stamp, 0);
        }

        /// <summary>
        /// Turns a facade stamp into document stamps. CreateStamp builds one DraneZo stamp, and
        /// that same instance is attached to every target page. Then the stamp's blending colour
        /// space is applied to a set of pages.
        /// </summary>
        internal void AddFacadeStamp(Stamp stamp)
        {
            // This single instance is shared by every page it is attached to.
            DraneZo.Stamp d = stamp.CreateStamp();
            int[] pages = stamp.Pages;
            if (pages != null)
            {
                foreach (int pageNum in pages)
                {
                    // Page numbers are 1-based. Entries below 1 or above the page count are
                    // skipped without error. A duplicate entry calls AddStamp on that page once
                    // per occurrence.
                    if ((this.Document.Pages.Count >= pageNum) && (pageNum > 0))
                    {
                        // When both Pages and PageNumber are set, PageNumber acts as a filter.
                        // With Pages {1, 3, 5} and PageNumber 3, only page 3 gets the stamp.
                        // PageNumber 0 means no filter.
                        if (stamp.PageNumber == 0 || pageNum == stamp.PageNumber)
                            this.Document.Pages[pageNum].AddStamp(d);
                    }
                }
            }
            else
            {
                // Without a Pages list, placement depends only on PageNumber, which is passed on
                // unchanged, including 0.
                this.AddStamp(d, stamp.PageNumber);
            }
            {
                // The colour-space pass chooses pages its own way: Pages if given, else just
                // PageNumber, else null, which means every page. Here PageNumber does not filter
                // Pages, so with Pages {1, 3, 5} and PageNumber 3, all three pages get the group
                // colour space.
                int[] pageIndexes = stamp.Pages;
                if (pageIndexes == null && stamp.PageNumber != 0)
                    pageIndexes = new int[] { stamp.PageNumber };
                AddStamp(stamp.BlendingSpace, pageIndexes);
            }
        }

        /// <summary>
        /// A null list means every page. A non-null list, even an empty one, limits the pass to its
        /// in-range 1-based entries, so an empty array touches no page.
        /// </summary>
        void AddStamp(BlendingColorSpace stampColorSpace, int[] pageIndexes)
        {
            if (pageIndexes != null)
            {
                foreach (int pageIndex in pageIndexes)
                {
                    if (pageIndex > 0 && pageIndex <= this.Document.Pages.Count)
                        AddStamp(stampColorSpace, this.Document.Pages[pageIndex]);
                }
                return;
            }
            foreach (Page page in this.Document.Pages.GetMyEnumerator())
            {
                AddStamp(stampColorSpace, page);
            }
        }

        /// <summary>
        /// DeviceRGB and DeviceCMYK set the page's group colour space. Auto throws
        /// NotSupportedException, and any other value leaves the page as it is.
        /// </summary>
        static void AddStamp(BlendingColorSpace stampColorSpace, Page page)
        {
            switch (stampColorSpace)
            {
                case BlendingColorSpace.DeviceRGB:
                    new Group(page).ColorSpace = ColorSpace.DeviceRGB;
                    break;
                case BlendingColorSpace.DeviceCMYK:
                    new Group(page).ColorSpace = ColorSpace.DeviceCMYK;
                    break;
                case BlendingColorSpace.Auto:
                    // The stamp was attached to its pages before this pass, so this exception does
                    // not remove it.
                    throw new System.NotSupportedException(Resources.TextStampCanHaveOnlyOnePossibleColorSpace);
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets stamp point.
        /// </summary>
        /// <param name="position">
        /// Stamp position
        /// Position value should be -
        /// 0 - central for bottom
        /// 1 - right for bottom
        /// 2 - right for top
        /// 3 - central for right
        /// 4 - central for top
        /// 5 - left for bottom
        /// 6 - left for right
        /// 7 - left for top
        /// </param>
        /// <param name="stamp">
        /// Stamp object.
        /// </param>
        private void SetStampPoint(int position, DraneZo.Stamp stamp)
        {
            // Maps the Pos constants to alignments. For example, PosSidesRight (3) gives vertical
            // Center and horizontal Right. A value outside 0 to 7 leaves both alignments as they
            // were.
            switch (position)
            {
                case 0:

                    {
                        stamp.VerticalAlignment = VerticalAlignment.Bottom;
                        stamp.HorizontalAlignment = HorizontalAlignment.Center;
                        break;
                    }
                case 1:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case 2:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case 3:
                    stamp.VerticalAlignment = VerticalAlignment.Center;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case 4:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case 5:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case 6:
                    stamp.VerticalAlignment = VerticalAlignment.Center;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case 7:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                default:
                    break;
            }
        }

        public int StampId
        {
            get
            {
                return this.m_stampId;
            }
            set
            {
                this.m_stampId = value;
            }
        }

    }
}
