/*
 * Adds stamps to the pages of a bound PDF document and writes the result: page numbers, text or
 * image headers and footers, and caller-built stamps. A document is bound through a base
 * constructor, or through the obsolete InputFile and InputStream setters, which also suspend
 * document updates. Each stamp-building method sets alignment, margins and rotation on a new stamp
 * and passes it to ApplyStamp, which copies the facade's StartingNumber into page-number stamps.
 * Output goes through the Save overrides, or through Close, which resumes updates and writes to
 * the HTTP response, output stream or output file chosen earlier. Format conversion requested
 * through ConvertTo runs before either kind of save, and OptimizeSize applies to both except the
 * HTTP response save.
 */
using DraneZo;
using System;
using System.IO;

namespace DraneZo.Facades
{
    public sealed partial class PdfFileStamp : SaveableFacade
    {
        /// <summary>
        /// Position codes read by SetPosition. Each code maps to one pair of vertical and
        /// horizontal alignments. Any other integer leaves the stamp's alignment as it was.
        /// </summary>
        public const int PosBottomMiddle = 0;
        public const int PosBottomRight = 1;
        public const int PosUpperRight = 2;
        public const int PosSidesRight = 3;
        public const int PosUpperMiddle = 4;
        public const int PosBottomLeft = 5;
        public const int PosSidesLeft = 6;
        public const int PosUpperLeft = 7;

        /// <summary>
        /// Only one of inputStream and inputFile is kept by the setters, because each setter clears
        /// the other. The same holds for outputStream and outputFile.
        /// </summary>
        private Stream inputStream;
        private Stream outputStream;
        private string inputFile;
        private string outputFile;
        /// <summary>
        /// Held as a double but exposed as a float. Every AddPageNumber overload reads it when it
        /// builds its stamp, so it must be set before that call.
        /// </summary>
        private double pageNumberRotation;
        private bool keepSecurity;
        /// <summary>
        /// Turned on by the ConvertTo setter. Checked before each save, in PrepareForSave and in
        /// WriteResult.
        /// </summary>
        private bool convertRequested;
        private ContentDisposition contentDisposition;
        private bool optimizeSize;
        /// <summary>
        /// When non-null, WriteResult sends the document here and ignores OutputStream and
        /// OutputFile.
        /// </summary>
        private System.Web.HttpResponse response;
        private NumberingStyle numberingStyle;
        /// <summary>
        /// Starts at 1. ApplyStamp copies it into each page-number stamp, so it affects
        /// AddPageNumber calls but not AddStamp.
        /// </summary>
        private int startingNumber = 1;
        /// <summary>
        /// Used only when convertRequested is set.
        /// </summary>
        private PdfFormat convertFormat = PdfFormat.v_1_7;
        /// <summary>
        /// Passed only to the HTTP response save in WriteResult.
        /// </summary>
        private SaveOptions saveOptions = new PdfSaveOptions();
        /// <summary>
        /// Used as the attachment name when the result is written to the HTTP response.
        /// </summary>
        private string attachmentName = StringTable.Get(516642347);
        private int stampId = -1;

        /// <summary>
        /// The obsolete constructors assign through the property setters. The input is therefore
        /// bound and its updates suspended during construction.
        /// </summary>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, string outputFile)
        {
            InputFile = inputFile;
            OutputFile = outputFile;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, Stream outputStream)
        {
            InputStream = inputStream;
            OutputStream = outputStream;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, string outputFile, bool keepSecurity)
        {
            InputFile = inputFile;
            OutputFile = outputFile;
            KeepSecurity = keepSecurity;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, Stream outputStream, bool keepSecurity)
        {
            InputStream = inputStream;
            OutputStream = outputStream;
            KeepSecurity = keepSecurity;
        }

        /// <summary>
        /// Binds nothing. A document must be bound before the methods that start with
        /// AssertDocument are called.
        /// </summary>
        public PdfFileStamp()
        {
        }

        /// <summary>
        /// Binds through the base constructor, which does not call SuspendUpdate the way the
        /// InputFile and InputStream setters do.
        /// </summary>
        public PdfFileStamp(Document document) : base(document)
        {
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Document document, string outputFile) : base(document)
        {
            OutputFile = outputFile;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Document document, Stream outputStream) : base(document)
        {
            OutputStream = outputStream;
        }

        /// <summary>
        /// With a response set, Close streams the result to that response instead of to a file or
        /// stream.
        /// </summary>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, System.Web.HttpResponse response)
        {
            InputStream = inputStream;
            this.response = response;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, System.Web.HttpResponse response)
        {
            InputFile = inputFile;
            this.response = response;
        }

        public bool OptimizeSize
        {
            get { return optimizeSize; }
            set { optimizeSize = value; }
        }

        public bool KeepSecurity
        {
            get { return keepSecurity; }
            set { keepSecurity = value; }
        }

        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get { return inputFile; }
            set
            {
                // BindPdf runs before any field changes. If binding throws, the earlier inputFile
                // and inputStream values stay in place.
                BindPdf(value, (string)null);
                inputFile = value;
                inputStream = null;
                // Paired with the ResumeUpdate call in WriteResult, which Close runs before
                // writing.
                Document.SuspendUpdate();
            }
        }

        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get { return inputStream; }
            set
            {
                // Fields are cleared before binding, in the reverse order from the InputFile
                // setter. A failed BindPdf here still leaves inputFile null and inputStream set to
                // the new value.
                inputFile = null;
                inputStream = value;
                BindPdf(value, (string)null);
                Document.SuspendUpdate();
            }
        }

        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            get { return outputFile; }
            set
            {
                // Clearing the stream means the most recently set output target wins. This matters
                // because WriteResult checks OutputStream before OutputFile.
                outputStream = null;
                outputFile = value;
            }
        }

        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            get { return outputStream; }
            set
            {
                outputStream = value;
                outputFile = null;
            }
        }

        public float PageNumberRotation
        {
            // Narrowed from the stored double on every read.
            get { return (float)pageNumberRotation; }
            set { pageNumberRotation = value; }
        }

        /// <summary>
        /// Write-only. Any assignment turns on conversion, even assigning the default v_1_7.
        /// </summary>
        public PdfFormat ConvertTo
        {
            set
            {
                convertRequested = true;
                convertFormat = value;
            }
        }

        public float PageHeight
        {
            get
            {
                // This fallback is returned when no document is bound or the document has no
                // pages. Otherwise the height of page 1 is used, since Pages is indexed from 1,
                // and other pages may differ.
                float height = 842f;
                if (Document != null)
                {
                    if (Document.Pages.Count > 0)
                        height = (float)Document.Pages[1].Rect.Height;
                }
                return height;
            }
        }

        public float PageWidth
        {
            get
            {
                // Fallback width, taken under the same conditions as in PageHeight. Otherwise the
                // width comes from page 1 only.
                float width = 595f;
                if (Document != null)
                {
                    if (Document.Pages.Count > 0)
                        width = (float)Document.Pages[1].Rect.Width;
                }
                return width;
            }
        }

        public int StartingNumber
        {
            get { return startingNumber; }
            set { startingNumber = value; }
        }

        /// <summary>
        /// WriteResult runs first. The finally block still closes the base and clears all four
        /// input and output fields when writing throws, and the exception then propagates.
        /// </summary>
        public override void Close()
        {
            try
            {
                WriteResult();
            }
            finally
            {
                base.Close();
                inputFile = null;
                outputFile = null;
                inputStream = null;
                outputStream = null;
            }
        }

        private void WriteResult()
        {
            // ResumeUpdate must come before conversion and saving, so that changes held back by
            // SuspendUpdate are included.
            AssertDocument();
            Document.ResumeUpdate();
            if (convertRequested)
            {
                // The conversion log goes to a throwaway MemoryStream. A false result from Convert
                // throws ArgumentException before anything is written.
                using (Stream log = new MemoryStream())
                {
                    if (!Document.Convert(log, convertFormat, ConvertErrorAction.None))
                        throw new ArgumentException(StringTable.Get(516642504));
                }
            }
            // The HTTP response path returns early. It therefore skips OptimizeSize and never
            // touches OutputStream or OutputFile.
            if (response != null)
            {
                Document.Save(response, attachmentName, contentDisposition, saveOptions);
                return;
            }
            Document doc = Document;
            if (OptimizeSize)
                doc.OptimizeResources();
            // A stream target is checked before a file target. If neither is set, for example with
            // only the Document constructor, nothing is written, yet conversion has already run.
            if (OutputStream != null)
            {
                doc.Save(OutputStream);
                return;
            }
            if (OutputFile != null)
                doc.Save(OutputFile);
        }

        /// <summary>
        /// Does the same conversion and optimization as WriteResult, in the same order, but without
        /// ResumeUpdate or the HTTP response branch. Only the Save overrides call it.
        /// </summary>
        private void PrepareForSave()
        {
            if (convertRequested)
            {
                using (Stream log = new MemoryStream())
                {
                    if (!Document.Convert(log, convertFormat, ConvertErrorAction.None))
                        throw new ArgumentException(StringTable.Get(516642504));
                }
            }
            if (OptimizeSize)
                Document.OptimizeResources();
        }

        /// <summary>
        /// The document is converted and optimized first, then the base Save writes it to the given
        /// path.
        /// </summary>
        public override void Save(string destFile)
        {
            AssertDocument();
            PrepareForSave();
            base.Save(destFile);
        }

        public override void Save(Stream destStream)
        {
            AssertDocument();
            PrepareForSave();
            base.Save(destStream);
        }

        /// <summary>
        /// Goes through ApplyFacadeStamp rather than ApplyStamp. Page selection and blending space
        /// therefore come from the stamp, and StartingNumber is not applied.
        /// </summary>
        public void AddStamp(Stamp stamp)
        {
            AssertDocument();
            ApplyFacadeStamp(stamp);
        }

        public NumberingStyle NumberingStyle
        {
            get { return numberingStyle; }
            set { numberingStyle = value; }
        }

        /// <summary>
        /// Places the number at bottom center. Of the AddPageNumber overloads here, only this one
        /// copies NumberingStyle into the stamp.
        /// </summary>
        public void AddPageNumber(string formatString)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            stamp.RotateAngle = pageNumberRotation;
            stamp.NumberingStyle = NumberingStyle;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            ApplyStamp(stamp);
        }

        public void AddPageNumber(FormattedText formattedText)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            stamp.RotateAngle = pageNumberRotation;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            ApplyStamp(stamp);
        }

        /// <summary>
        /// SetPosition fixes the anchor edges first, then the four margins offset the stamp from
        /// them. An unknown position code leaves the stamp's default alignment with the margins
        /// still applied.
        /// </summary>
        public void AddPageNumber(string formatString, int position, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            stamp.RotateAngle = pageNumberRotation;
            SetPosition(position, stamp);
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.BottomMargin = bottomMargin;
            ApplyStamp(stamp);
        }

        /// <summary>
        /// Both alignments are set to None so that placement comes from XIndent and YIndent rather
        /// than from page edges.
        /// </summary>
        public void AddPageNumber(string formatString, float x, float y)
        {
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            stamp.XIndent = x;
            stamp.YIndent = y;
            stamp.RotateAngle = pageNumberRotation;
            stamp.HorizontalAlignment = HorizontalAlignment.None;
            stamp.VerticalAlignment = VerticalAlignment.None;
            ApplyStamp(stamp);
        }

        public void AddPageNumber(FormattedText formattedText, int position, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
        {
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            SetPosition(position, stamp);
            stamp.RotateAngle = pageNumberRotation;
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.BottomMargin = bottomMargin;
            ApplyStamp(stamp);
        }

        public void AddPageNumber(FormattedText formattedText, float x, float y)
        {
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            stamp.HorizontalAlignment = HorizontalAlignment.None;
            stamp.VerticalAlignment = VerticalAlignment.None;
            stamp.RotateAngle = pageNumberRotation;
            stamp.XIndent = x;
            stamp.YIndent = y;
            ApplyStamp(stamp);
        }

        /// <summary>
        /// Centers the text at the top of the page, offset down by topMargin.
        /// </summary>
        public void AddHeader(FormattedText formattedText, float topMargin)
        {
            AssertDocument();
            DraneZo.Stamp stamp = new TextStamp(formattedText);
            stamp.TopMargin = topMargin;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            ApplyStamp(stamp);
        }

        /// <summary>
        /// Same as the two-argument text header. The left and right margins also narrow the
        /// horizontal area the text is centered in.
        /// </summary>
        public void AddHeader(FormattedText formattedText, float topMargin, float leftMargin, float rightMargin)
        {
            TextStamp stamp = new TextStamp(formattedText);
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            ApplyStamp(stamp);
        }

        public void AddHeader(string imageFile, float topMargin)
        {
            // The image file is opened read-only and closed as soon as the stream overload
            // returns.
            using (Stream imageStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
                AddHeader(imageStream, topMargin);
        }

        public void AddHeader(string imageFile, float topMargin, float leftMargin, float rightMargin)
        {
            using (Stream imageStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
                AddHeader(imageStream, topMargin, leftMargin, rightMargin);
        }

        /// <summary>
        /// Centers the image at the top, offset by topMargin.
        /// </summary>
        public void AddHeader(Stream imageStream, float topMargin)
        {
            AssertDocument();
            ImageStamp stamp = new ImageStamp(imageStream);
            stamp.TopMargin = topMargin;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            ApplyStamp(stamp);
        }

        public void AddHeader(Stream inputStream, float topMargin, float leftMargin, float rightMargin)
        {
            AssertDocument();
            ImageStamp stamp = new ImageStamp(inputStream);
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            stamp.LeftMargin = leftMargin;
            stamp.TopMargin = topMargin;
            stamp.RightMargin = rightMargin;
            ApplyStamp(stamp);
        }

        /// <summary>
        /// Centers the text at the bottom, offset up by bottomMargin.
        /// </summary>
        public void AddFooter(FormattedText formattedText, float bottomMargin)
        {
            AssertDocument();
            TextStamp stamp = new TextStamp(formattedText);
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            stamp.BottomMargin = bottomMargin;
            ApplyStamp(stamp);
        }

        public void AddFooter(FormattedText formattedText, float bottomMargin, float leftMargin, float rightMargin)
        {
            AssertDocument();
            TextStamp stamp = new TextStamp(formattedText);
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.BottomMargin = bottomMargin;
            ApplyStamp(stamp);
        }

        public void AddFooter(string imageFile, float bottomMargin)
        {
            AssertDocument();
            // The file is opened read-only and disposed after the stream overload returns.
            using (FileStream imageStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
                AddFooter((Stream)imageStream, bottomMargin);
        }

        public void AddFooter(string imageFile, float bottomMargin, float leftMargin, float rightMargin)
        {
            AssertDocument();
            using (Stream imageStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
                AddFooter(imageStream, bottomMargin, leftMargin, rightMargin);
        }

        /// <summary>
        /// Centers the image at the bottom, offset by bottomMargin.
        /// </summary>
        public void AddFooter(Stream imageStream, float bottomMargin)
        {
            AssertDocument();
            ImageStamp stamp = new ImageStamp(imageStream);
            stamp.BottomMargin = bottomMargin;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            ApplyStamp(stamp);
        }

        public void AddFooter(Stream imageStream, float bottomMargin, float leftMargin, float rightMargin)
        {
            AssertDocument();
            ImageStamp stamp = new ImageStamp(imageStream);
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            stamp.BottomMargin = bottomMargin;
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            ApplyStamp(stamp);
        }

        /// <summary>
        /// Places the number at one of the position codes with no margins. Rotation is applied
        /// after positioning.
        /// </summary>
        public void AddPageNumber(string formatString, int position)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            SetPosition(position, stamp);
            stamp.RotateAngle = pageNumberRotation;
            ApplyStamp(stamp);
        }

        public void AddPageNumber(FormattedText formattedText, int position)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            SetPosition(position, stamp);
            stamp.RotateAngle = pageNumberRotation;
            ApplyStamp(stamp);
        }

        /// <summary>
        /// StartingNumber is copied only into PageNumberStamp instances; other stamps pass through
        /// unchanged. The base overload then receives 0, the same value ApplyFacadeStamp passes for
        /// a stamp with no single page selected.
        /// </summary>
        private void ApplyStamp(DraneZo.Stamp stamp)
        {
            PageNumberStamp pageNumberStamp = stamp as PageNumberStamp;
            if (pageNumberStamp != null)
                pageNumberStamp.StartingNumber = startingNumber;
            ApplyStamp(stamp, 0);
        }

        internal void ApplyFacadeStamp(Stamp stamp)
        {
            // CreateStamp is called once, so every selected page receives the same created stamp
            // instance.
            DraneZo.Stamp created = stamp.CreateStamp();
            if (stamp.Pages != null)
            {
                // Numbers outside 1..page count are skipped. When PageNumber is nonzero, only that
                // listed page is stamped. Example: with Pages {1, 3, 9} on a 5-page document,
                // PageNumber 3 stamps page 3 only, and PageNumber 0 stamps pages 1 and 3.
                foreach (int pageNumber in stamp.Pages)
                {
                    if (Document.Pages.Count >= pageNumber && pageNumber > 0)
                    {
                        if (stamp.PageNumber == 0 || pageNumber == stamp.PageNumber)
                            Document.Pages[pageNumber].AddStamp(created);
                    }
                }
            }
            else
            {
                // Without a page list, the stamp's PageNumber is passed straight through. The
                // facade's StartingNumber is not copied here.
                ApplyStamp(created, stamp.PageNumber);
            }

            // The blending space follows the full Pages list even when PageNumber narrowed the
            // stamping. In the example above, both pages 1 and 3 get it. A null list with
            // PageNumber 0 stays null, which means every page.
            int[] pages = stamp.Pages;
            if (pages == null && stamp.PageNumber != 0)
                pages = new int[] { stamp.PageNumber };
            ApplyBlendingSpace(stamp.BlendingSpace, pages);
        }

        /// <summary>
        /// A null list means every page. Listed numbers outside 1..page count are skipped.
        /// </summary>
        private void ApplyBlendingSpace(BlendingColorSpace blendingSpace, int[] pages)
        {
            if (pages != null)
            {
                foreach (int pageNumber in pages)
                {
                    if (Document.Pages.Count >= pageNumber && pageNumber > 0)
                        SetPageBlendingSpace(blendingSpace, Document.Pages[pageNumber]);
                }
                return;
            }
            foreach (Page page in Document.Pages.EnumeratePages())
                SetPageBlendingSpace(blendingSpace, page);
        }

        /// <summary>
        /// Builds a Group on the page and sets its color space for DeviceRGB or DeviceCMYK. Auto
        /// throws NotSupportedException after the stamps have already been added by
        /// ApplyFacadeStamp. Any other value leaves the page unchanged.
        /// </summary>
        private static void SetPageBlendingSpace(BlendingColorSpace blendingSpace, Page page)
        {
            switch (blendingSpace)
            {
                case BlendingColorSpace.DeviceRGB:
                    {
                        Group group = new Group(page);
                        group.ColorSpace = ColorSpace.DeviceRGB;
                        return;
                    }
                case BlendingColorSpace.DeviceCMYK:
                    {
                        Group group = new Group(page);
                        group.ColorSpace = ColorSpace.DeviceCMYK;
                        return;
                    }
                case BlendingColorSpace.Auto:
                    throw new NotSupportedException(StringTable.Get(516644992));
                default:
                    return;
            }
        }

        /// <summary>
        /// Example: code 3 (PosSidesRight) gives vertical Center and horizontal Right. Codes
        /// outside 0..7 fall to the default branch and change nothing.
        /// </summary>
        private void SetPosition(int position, DraneZo.Stamp stamp)
        {
            switch (position)
            {
                case PosBottomMiddle:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    stamp.HorizontalAlignment = HorizontalAlignment.Center;
                    return;
                case PosBottomRight:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    return;
                case PosUpperRight:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    return;
                case PosSidesRight:
                    stamp.VerticalAlignment = VerticalAlignment.Center;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    return;
                case PosUpperMiddle:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Center;
                    return;
                case PosBottomLeft:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    return;
                case PosSidesLeft:
                    stamp.VerticalAlignment = VerticalAlignment.Center;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    return;
                case PosUpperLeft:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    return;
                default:
                    return;
            }
        }

        public int StampId
        {
            get { return stampId; }
            set { stampId = value; }
        }

        /// <summary>
        /// Used only when the result is written to the HTTP response.
        /// </summary>
        public ContentDisposition ContentDisposition
        {
            get { return contentDisposition; }
            set { contentDisposition = value; }
        }

        /// <summary>
        /// Lets a response be set after construction. Once it is non-null, Close writes only to it.
        /// </summary>
        public System.Web.HttpResponse Response
        {
            get { return response; }
            set { response = value; }
        }

        public SaveOptions SaveOptions
        {
            get { return saveOptions; }
            set { saveOptions = value; }
        }

        public string AttachmentName
        {
            get { return attachmentName; }
            set { attachmentName = value; }
        }
    }
}
