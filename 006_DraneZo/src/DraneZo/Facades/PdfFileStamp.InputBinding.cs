/*
 * Adds text, image and page-number stamps to a bound PDF document and writes the result either
 * through Save or, for the obsolete setup that names a destination, through Close. Most Add
 * methods build a DraneZo.Stamp, place it with SetPosition, margins or indents, and pass it to the
 * private ApplyStamp. AddStamp instead hands a facade Stamp to the internal overload, which picks
 * the target pages and then sets a transparency group colour space on each of them. Binding
 * through InputFile or InputStream suppresses content updates, and WriteResult resumes them when
 * Close runs. Conversion and resource optimisation requested through ConvertTo and OptimizeSize
 * run just before output on both paths.
 */
namespace DraneZo.Facades
{
    using DraneZo.Facades;
    using System;
    using System.IO;

    public sealed partial class PdfFileStamp : SaveableFacade
    {
        /// <summary>
        /// Each of the InputFile and InputStream setters clears the other field, so after a setter
        /// runs at most one of inputFile and inputStream is non-null.
        /// </summary>
        private Stream inputStream;
        /// <summary>
        /// These destinations are used only by WriteResult on Close. The OutputFile and
        /// OutputStream setters clear each other, and WriteResult checks the stream first.
        /// </summary>
        private Stream outputStream;
        private string inputFile;
        private string outputFile;
        /// <summary>
        /// Held as a double but exposed as a float. Each page number stamp copies it into
        /// RotateAngle when the stamp is created, so later changes do not affect stamps already
        /// added.
        /// </summary>
        private double pageNumberRotation;
        /// <summary>
        /// The private ApplyStamp copies this onto every PageNumberStamp when the stamp is added,
        /// so set it before calling AddPageNumber.
        /// </summary>
        private int startingNumber = 1;
        private bool keepSecurity;
        /// <summary>
        /// Set by ConvertTo and read only when convertRequested is true, so this default format
        /// alone never triggers a conversion.
        /// </summary>
        private PdfFormat convertFormat = PdfFormat.v_1_7;
        private bool convertRequested;
        /// <summary>
        /// Position codes accepted by SetPosition. Each value maps to one vertical and horizontal
        /// alignment pair there, and any other integer leaves the stamp's alignment untouched.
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
        /// Read only on the HttpResponse branch of WriteResult, together with attachmentName and
        /// saveOptions. The file and stream branches ignore all three.
        /// </summary>
        private ContentDisposition contentDisposition;
        private SaveOptions saveOptions = new PdfSaveOptions();
        /// <summary>
        /// The default attachment name comes from the string table. Override it through
        /// AttachmentName.
        /// </summary>
        private string attachmentName = StringTable5.Lookup(-844309051);
        private bool optimizeSize;
        private int stampId = -1;
        /// <summary>
        /// When this is non-null, WriteResult sends the document to this response and skips
        /// OptimizeSize and both OutputFile and OutputStream.
        /// </summary>
        private System.Web.HttpResponse response;
        private NumberingStyle numberingStyle;

        /// <summary>
        /// Assigning through the properties rather than the fields makes the InputFile setter call
        /// BindPdf and suppress content updates, so binding happens inside the constructor.
        /// </summary>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, string outputFile)
        {
            this.InputFile = inputFile;
            this.OutputFile = outputFile;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, Stream outputStream)
        {
            // The InputStream setter binds the caller's stream immediately. This class does not
            // dispose that stream.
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

        /// <summary>
        /// Wraps a document that is already loaded. No input file or stream is recorded, so
        /// InputFile and InputStream stay null.
        /// </summary>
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

        /// <summary>
        /// Response-based setup: Close writes the document to the response rather than to a file or
        /// stream.
        /// </summary>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, System.Web.HttpResponse response)
        {
            this.InputStream = inputStream;
            this.response = response;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, System.Web.HttpResponse response)
        {
            this.InputFile = inputFile;
            this.response = response;
        }

        public bool OptimizeSize
        {
            get
            {
                return this.optimizeSize;
            }
            set
            {
                this.optimizeSize = value;
            }
        }

        public bool KeepSecurity
        {
            get
            {
                return this.keepSecurity;
            }
            set
            {
                this.keepSecurity = value;
            }
        }

        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get
            {
                return this.inputFile;
            }
            // BindPdf runs before the field is stored, so if binding throws, inputFile keeps its
            // previous value. Content updates are suppressed after binding and are resumed only in
            // WriteResult.
            set
            {
                this.BindPdf(value, null);
                this.inputFile = value;
                this.inputStream = null;
                this.Document.SuppressAllContentUpdates();
            }
        }

        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get
            {
                return this.inputStream;
            }
            // Unlike the InputFile setter, this one clears inputFile and stores the stream before
            // binding. If BindPdf throws, inputFile is already null and inputStream already holds
            // the new value.
            set
            {
                this.inputFile = null;
                this.inputStream = value;
                this.BindPdf(value, null);
                this.Document.SuppressAllContentUpdates();
            }
        }

        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            get
            {
                return this.outputFile;
            }
            // Setting a file destination discards any stream destination, so WriteResult sees at
            // most one of them.
            set
            {
                this.outputStream = null;
                this.outputFile = value;
            }
        }

        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            get
            {
                return this.outputStream;
            }
            set
            {
                this.outputStream = value;
                this.outputFile = null;
            }
        }

        public float PageNumberRotation
        {
            get
            {
                // The stored double is narrowed to a float on read. The setter widens the value
                // without loss.
                return (float) this.pageNumberRotation;
            }
            set
            {
                this.pageNumberRotation = value;
            }
        }

        /// <summary>
        /// Write-only. Once set, the request flag is never reset in this class, so every later Save
        /// or Close performs the conversion check.
        /// </summary>
        public PdfFormat ConvertTo
        {
            set
            {
                this.convertRequested = true;
                this.convertFormat = value;
            }
        }

        public float PageHeight
        {
            get
            {
                // Falls back to 842 when there is no document or it has no pages. Otherwise it
                // reads the height of page 1, because Pages is indexed from 1 here.
                float num = 842f;
                if ((this.Document != null) && (this.Document.Pages.Count > 0))
                {
                    num = (float) this.Document.Pages[1].Rect.Height;
                }
                return num;
            }
        }

        public float PageWidth
        {
            get
            {
                // Uses the same fallback rule as PageHeight, with 595 as the default width. Only
                // the first page is measured, so other page sizes are not reflected.
                float num = 595f;
                if ((this.Document != null) && (this.Document.Pages.Count > 0))
                {
                    num = (float) this.Document.Pages[1].Rect.Width;
                }
                return num;
            }
        }

        public int StartingNumber
        {
            get
            {
                return this.startingNumber;
            }
            set
            {
                this.startingNumber = value;
            }
        }

        /// <summary>
        /// WriteResult sits inside try so that base.Close runs even if converting or writing
        /// throws. An exception skips the field clearing after finally, so the bindings are cleared
        /// only after a successful write.
        /// </summary>
        public override void Close()
        {
            try
            {
                this.WriteResult();
            }
            finally
            {
                base.Close();
            }
            this.inputFile = null;
            this.outputFile = null;
            this.inputStream = null;
            this.outputStream = null;
        }

        private void WriteResult()
        {
            // Resumes the content updates that were suppressed when the input was bound, before
            // anything is converted or saved.
            this.AssertDocument();
            this.Document.ResumeAllContentUpdates();
            // Conversion writes into a MemoryStream that is thrown away, and only its success flag
            // is checked. A false result raises ArgumentException before any output is written.
            if (this.convertRequested)
            {
                using (Stream stream = new MemoryStream())
                {
                    if (!this.Document.Convert(stream, this.convertFormat, ConvertErrorAction.None))
                    {
                        throw new ArgumentException(StringTable5.Lookup(-844308958));
                    }
                }
            }
            // A response takes priority over OutputStream and OutputFile, and this branch does not
            // apply OptimizeSize.
            if (this.response != null)
            {
                this.Document.Save(this.response, this.attachmentName, this.contentDisposition, this.saveOptions);
            }
            else
            {
                Document document = this.Document;
                if (this.OptimizeSize)
                {
                    document.OptimizeResources();
                }
                // The stream destination is checked before the file. When no response, stream or
                // file is set, Close writes nothing.
                if (this.OutputStream != null)
                {
                    document.Save(this.OutputStream);
                }
                else if (this.OutputFile != null)
                {
                    document.Save(this.OutputFile);
                }
            }
        }

        /// <summary>
        /// Runs before both Save overloads: the same conversion check as WriteResult, then optional
        /// resource optimisation. It does not resume content updates.
        /// </summary>
        private void PrepareForSave()
        {
            if (this.convertRequested)
            {
                using (Stream stream = new MemoryStream())
                {
                    if (!this.Document.Convert(stream, this.convertFormat, ConvertErrorAction.None))
                    {
                        throw new ArgumentException(StringTable5.Lookup(-844308958));
                    }
                }
            }
            if (this.OptimizeSize)
            {
                this.Document.OptimizeResources();
            }
        }

        /// <summary>
        /// Checks the document, runs conversion and optimisation, then lets the base facade write
        /// to destFile. The legacy OutputFile and Response settings are not consulted on this path.
        /// </summary>
        public override void Save(string destFile)
        {
            this.AssertDocument();
            this.PrepareForSave();
            base.Save(destFile);
        }

        public override void Save(Stream destStream)
        {
            this.AssertDocument();
            this.PrepareForSave();
            base.Save(destStream);
        }

        /// <summary>
        /// Takes a facade Stamp and goes straight to the internal ApplyStamp overload, which
        /// chooses the pages. StartingNumber is not applied on this path.
        /// </summary>
        public void AddStamp(Stamp stamp)
        {
            this.AssertDocument();
            this.ApplyStamp(stamp);
        }

        public NumberingStyle NumberingStyle
        {
            get
            {
                return this.numberingStyle;
            }
            set
            {
                this.numberingStyle = value;
            }
        }

        /// <summary>
        /// Places the page number at bottom centre. This is the only overload that copies
        /// NumberingStyle onto the stamp.
        /// </summary>
        public void AddPageNumber(string formatString)
        {
            this.AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString) {
                RotateAngle = this.pageNumberRotation,
                NumberingStyle = this.NumberingStyle,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// FormattedText variant of the bottom-centre page number. NumberingStyle is not copied
        /// here.
        /// </summary>
        public void AddPageNumber(FormattedText formattedText)
        {
            this.AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formattedText) {
                RotateAngle = this.pageNumberRotation,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// SetPosition resolves position, then the four margins are set. An unknown position code
        /// leaves the alignment as constructed, while the margins still apply.
        /// </summary>
        public void AddPageNumber(string formatString, int position, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
        {
            this.AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString) {
                RotateAngle = this.pageNumberRotation
            };
            this.SetPosition(position, stamp);
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.BottomMargin = bottomMargin;
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// Both alignments are None, unlike in the positioned overloads, so XIndent and YIndent are
        /// the only placement given here.
        /// </summary>
        public void AddPageNumber(string formatString, float x, float y)
        {
            PageNumberStamp stamp = new PageNumberStamp(formatString) {
                XIndent = x,
                YIndent = y,
                RotateAngle = this.pageNumberRotation,
                HorizontalAlignment = HorizontalAlignment.None,
                VerticalAlignment = VerticalAlignment.None
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// Rotation is set after SetPosition. The order does not matter, because SetPosition
        /// touches only the two alignment properties.
        /// </summary>
        public void AddPageNumber(FormattedText formattedText, int position, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
        {
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            this.SetPosition(position, stamp);
            stamp.RotateAngle = this.pageNumberRotation;
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.BottomMargin = bottomMargin;
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        public void AddPageNumber(FormattedText formattedText, float x, float y)
        {
            PageNumberStamp stamp = new PageNumberStamp(formattedText) {
                HorizontalAlignment = HorizontalAlignment.None,
                VerticalAlignment = VerticalAlignment.None,
                RotateAngle = this.pageNumberRotation,
                XIndent = x,
                YIndent = y
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// The text is centred horizontally and aligned to the top, and topMargin is the only
        /// margin set.
        /// </summary>
        public void AddHeader(FormattedText formattedText, float topMargin)
        {
            this.AssertDocument();
            DraneZo.Stamp stamp = new TextStamp(formattedText) {
                TopMargin = topMargin,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top
            };
            this.ApplyStamp(stamp);
        }

        public void AddHeader(FormattedText formattedText, float topMargin, float leftMargin, float rightMargin)
        {
            TextStamp stamp = new TextStamp(formattedText);
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// Opens the image read-only and closes it as soon as the stream overload returns. A
        /// missing file raises FileNotFoundException from the FileStream constructor.
        /// </summary>
        public void AddHeader(string imageFile, float topMargin)
        {
            using (Stream stream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                this.AddHeader(stream, topMargin);
            }
        }

        public void AddHeader(string imageFile, float topMargin, float leftMargin, float rightMargin)
        {
            using (Stream stream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                this.AddHeader(stream, topMargin, leftMargin, rightMargin);
            }
        }

        /// <summary>
        /// Builds an ImageStamp from the caller's stream, which this method does not dispose.
        /// </summary>
        public void AddHeader(Stream imageStream, float topMargin)
        {
            this.AssertDocument();
            ImageStamp stamp = new ImageStamp(imageStream) {
                TopMargin = topMargin,
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        public void AddHeader(Stream inputStream, float topMargin, float leftMargin, float rightMargin)
        {
            this.AssertDocument();
            ImageStamp stamp = new ImageStamp(inputStream) {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top,
                LeftMargin = leftMargin,
                TopMargin = topMargin,
                RightMargin = rightMargin
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// Mirrors the text AddHeader, using bottom alignment and bottomMargin in place of top.
        /// </summary>
        public void AddFooter(FormattedText formattedText, float bottomMargin)
        {
            this.AssertDocument();
            TextStamp stamp = new TextStamp(formattedText) {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                BottomMargin = bottomMargin
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        public void AddFooter(FormattedText formattedText, float bottomMargin, float leftMargin, float rightMargin)
        {
            this.AssertDocument();
            TextStamp stamp = new TextStamp(formattedText) {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                LeftMargin = leftMargin,
                RightMargin = rightMargin,
                BottomMargin = bottomMargin
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// AssertDocument runs before the file is opened, so an unbound facade fails without
        /// touching the file system. The stream overload then checks again.
        /// </summary>
        public void AddFooter(string imageFile, float bottomMargin)
        {
            this.AssertDocument();
            using (FileStream stream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                this.AddFooter((Stream) stream, bottomMargin);
            }
        }

        public void AddFooter(string imageFile, float bottomMargin, float leftMargin, float rightMargin)
        {
            this.AssertDocument();
            using (Stream stream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                this.AddFooter(stream, bottomMargin, leftMargin, rightMargin);
            }
        }

        public void AddFooter(Stream imageStream, float bottomMargin)
        {
            this.AssertDocument();
            ImageStamp stamp = new ImageStamp(imageStream) {
                BottomMargin = bottomMargin,
                VerticalAlignment = VerticalAlignment.Bottom,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        public void AddFooter(Stream imageStream, float bottomMargin, float leftMargin, float rightMargin)
        {
            this.AssertDocument();
            ImageStamp stamp = new ImageStamp(imageStream) {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                BottomMargin = bottomMargin,
                LeftMargin = leftMargin,
                RightMargin = rightMargin
            };
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// Position-only variant: no margins are set, so the stamp keeps the margins it was
        /// constructed with.
        /// </summary>
        public void AddPageNumber(string formatString, int position)
        {
            this.AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            this.SetPosition(position, stamp);
            stamp.RotateAngle = this.pageNumberRotation;
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        public void AddPageNumber(FormattedText formattedText, int position)
        {
            this.AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            this.SetPosition(position, stamp);
            stamp.RotateAngle = this.pageNumberRotation;
            this.ApplyStamp((DraneZo.Stamp) stamp);
        }

        /// <summary>
        /// Every stamp built in this class enters here. A page number stamp receives the current
        /// StartingNumber at this point, and then the two-argument ApplyStamp is called with page
        /// number 0.
        /// </summary>
        private void ApplyStamp(DraneZo.Stamp stamp)
        {
            PageNumberStamp pageNumberStamp = stamp as PageNumberStamp;
            if (pageNumberStamp != null)
                pageNumberStamp.StartingNumber = this.startingNumber;
            this.ApplyStamp(stamp, 0);
        }

        internal void ApplyStamp(Stamp stamp)
        {
            // The concrete stamp is built once, and the same instance is added to every target
            // page.
            DraneZo.Stamp stamp2 = stamp.BuildStamp();
            // An explicit page list takes precedence. Each number must lie in 1..Pages.Count, and
            // a non-zero PageNumber narrows the list further. Example: Pages {1,3,9} on a 5-page
            // document with PageNumber 0 stamps pages 1 and 3; with PageNumber 3, only page 3 is
            // stamped.
            if (stamp.Pages != null)
            {
                foreach (int num2 in stamp.Pages)
                {
                    if ((this.Document.Pages.Count >= num2) && (num2 > 0))
                    {
                        if ((stamp.PageNumber == 0) || (num2 == stamp.PageNumber))
                        {
                            this.Document.Pages[num2].AddStamp(stamp2);
                        }
                    }
                }
            }
            else
            {
                // Without a page list, the two-argument overload makes the choice, and PageNumber
                // is passed through unchanged.
                this.ApplyStamp(stamp2, stamp.PageNumber);
            }
            // Blending targets the same pages as the stamp: the page list, or just PageNumber when
            // only that is set, or null, meaning every page.
            int[] pages = stamp.Pages;
            if ((pages == null) && (stamp.PageNumber != 0))
            {
                pages = new int[] { stamp.PageNumber };
            }
            this.ApplyBlending(stamp.BlendingSpace, pages);
        }

        private void ApplyBlending(BlendingColorSpace space, int[] pageIndexes)
        {
            // Out-of-range indexes are skipped with the same 1..Count test as in ApplyStamp. A
            // null list walks all pages.
            if (pageIndexes != null)
            {
                foreach (int num in pageIndexes)
                {
                    if ((this.Document.Pages.Count >= num) && (num > 0))
                    {
                        SetTransparencyGroup(space, this.Document.Pages[num]);
                    }
                }
            }
            else
            {
                foreach (Page page in this.Document.Pages.hihc())
                {
                    SetTransparencyGroup(space, page);
                }
            }
        }

        /// <summary>
        /// Creates a transparency Group on the page and gives it the matching device colour space.
        /// Auto throws NotSupportedException; because blending runs after the stamp was added, the
        /// stamp is already on the page when that happens. Values not listed leave the page
        /// unchanged.
        /// </summary>
        private static void SetTransparencyGroup(BlendingColorSpace space, Page page)
        {
            switch (space)
            {
                case BlendingColorSpace.DeviceRGB:
                {
                    Group group1 = new Group(page);
                    group1.ColorSpace = ColorSpace.DeviceRGB;
                    return;
                }
                case BlendingColorSpace.DeviceCMYK:
                {
                    Group group2 = new Group(page);
                    group2.ColorSpace = ColorSpace.DeviceCMYK;
                    return;
                }
                case BlendingColorSpace.Auto:
                    throw new NotSupportedException(StringTable5.Lookup(-844303270));
            }
        }

        /// <summary>
        /// Maps the Pos constants to alignment pairs; for example, 3 (PosSidesRight) gives Center
        /// vertically and Right horizontally. Values outside 0..7 change nothing.
        /// </summary>
        private void SetPosition(int position, DraneZo.Stamp stamp)
        {
            switch (position)
            {
                case 0:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    stamp.HorizontalAlignment = HorizontalAlignment.Center;
                    return;

                case 1:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    return;

                case 2:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    return;

                case 3:
                    stamp.VerticalAlignment = VerticalAlignment.Center;
                    stamp.HorizontalAlignment = HorizontalAlignment.Right;
                    return;

                case 4:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Center;
                    return;

                case 5:
                    stamp.VerticalAlignment = VerticalAlignment.Bottom;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    return;

                case 6:
                    stamp.VerticalAlignment = VerticalAlignment.Center;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    return;

                case 7:
                    stamp.VerticalAlignment = VerticalAlignment.Top;
                    stamp.HorizontalAlignment = HorizontalAlignment.Left;
                    return;
            }
        }

        public int StampId
        {
            get
            {
                return this.stampId;
            }
            set
            {
                this.stampId = value;
            }
        }

        /// <summary>
        /// Within this class, read only by the response branch of WriteResult.
        /// </summary>
        public ContentDisposition ContentDisposition
        {
            get
            {
                return this.contentDisposition;
            }
            set
            {
                this.contentDisposition = value;
            }
        }

        public System.Web.HttpResponse Response
        {
            get
            {
                return this.response;
            }
            set
            {
                this.response = value;
            }
        }

        /// <summary>
        /// Within this class, passed to Document.Save only on the response branch of WriteResult.
        /// </summary>
        public SaveOptions SaveOptions
        {
            get
            {
                return this.saveOptions;
            }
            set
            {
                this.saveOptions = value;
            }
        }

        public string AttachmentName
        {
            get
            {
                return this.attachmentName;
            }
            set
            {
                this.attachmentName = value;
            }
        }
    }
}
