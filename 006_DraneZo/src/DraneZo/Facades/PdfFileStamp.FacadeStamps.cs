using System;
using System.IO;
using System.Text;
using System.Web;

namespace DraneZo.Facades
{
    /// <summary>
    /// The PdfFileStamp class is an SaveableFacade, allowing users to stamp another sample generating
    /// PDF file. Usually one sample file containing form, letterhead, or logo
    /// is generated with some app in run-time, and another file is stamped with it.
    /// </summary>
    /// <example>
    /// <para>The following code sample demonstrates, how to get started with using the PdfFileStamp to add Stamps to
    /// PDF documents.
    /// </para>
    /// <code>
    /// // open document
    /// Document document = new Document(_dataDir + "PdfFileStamp.pdf");
    /// Stamp stamp = new Stamp();
    /// stamp.Xindent = 100;
    /// stamp.Yindent = 100;
    /// // Set this stamp to appear on pages 1 to 5
    /// stamp.Pages = new int[] { 1, 2, 3, 4, 5 };
    /// // Create a new PdfFileStamp object, and bind the stamp to it
    /// DraneZo.Facades.PdfFileStamp fileStamp = new DraneZo.Facades.PdfFileStamp(document);
    /// // Initialize the blank image stamp
    /// fileStamp.AddStamp(stamp);
    /// // Save the document
    /// fileStamp.Save(_dataDir + "fileStampBlankImage_out.pdf");
    /// </code>
    /// </example>
    public sealed partial class PdfFileStamp : SaveableFacade
    {
        #region PosXX Constants
        /// <summary>
        /// Constant for positioning stamp at bottom middle.
        /// </summary>
        public const int PosBottomMiddle = 0;
        /// <summary>
        /// Constant for positioning stamp at bottom right.
        /// </summary>
        public const int PosBottomRight = 1;
        /// <summary>
        /// Constant for positioning stamp at upper right.
        /// </summary>
        public const int PosUpperRight = 2;
        /// <summary>
        /// Constant for positioning stamp at side right.
        /// </summary>
        public const int PosSidesRight = 3;
        /// <summary>
        /// Constant for positioning stamp at upper middle.
        /// </summary>
        public const int PosUpperMiddle = 4;
        /// <summary>
        /// Constant for positioning stamp at bottom left.
        /// </summary>
        public const int PosBottomLeft = 5;
        /// <summary>
        /// Constant for positioning stamp at side left.
        /// </summary>
        public const int PosSidesLeft = 6;
        /// <summary>
        /// Constant for positioning stamp at upper left.
        /// </summary>
        public const int PosUpperLeft = 7;
        #endregion

        #region Get/Set Methods
        /// <summary>
        /// Get/Set Option to optimize output file size, when sample uses linked resources.
        /// </summary>
        public bool OptimizeSize
        {
            get { return this.optimizeSize; }
            set { this.optimizeSize = value; }
        }

        /// <summary>
        /// Get/Set option to keep destination sample encryption.
        /// </summary>
        public bool KeepSecurity
        {
            get { return this.keepSecurity; }
            set { this.keepSecurity = value; }
        }

        /// <summary>
        /// Get/Set name of the input sample to use.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get { return this.inputFile; }
            set
            {
                // Binding comes first, so a file that fails to bind leaves the recorded input name
                // and stream unchanged. Only one input source is kept: the stream is cleared once
                // the name is stored.
                BindPdf(value);
                this.inputFile = value;

                this.inputStream = null;

                // Runs after BindPdf, so it acts on whatever Document the binding left in place.
                this.Document.ResetResultParams();
            }
        }

        /// <summary>
        /// Get/Set input stream to take the source sample to process from.
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get { return this.inputStream; }
            set
            {
                // Unlike InputFile, the name is cleared and the stream recorded before binding. A
                // stream that fails to bind still leaves them changed.
                this.inputFile = null;
                this.inputStream = value;
                BindPdf(value);
                this.Document.ResetResultParams();
            }
        }

        /// <summary>
        /// Get/Set name of the output sample to save result to.
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            get { return this.outputFile; }
            set
            {
                // Setting a file destination clears any stream destination, so these properties
                // never leave both set.
                this.outputStream = null;
                this.outputFile = value;
            }
        }

        /// <summary>
        /// Get/Set output stream to receive result.
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            get { return this.outputStream; }
            set
            {
                // Clears the file destination; see OutputFile.
                this.outputStream = value;
                this.outputFile = null;
            }
        }

        /// <summary>
        /// Get/Set rotation angle of source page.
        /// </summary>
        public float PageNumberRotation
        {
            // The field is a double, assigned as-is to each new page number stamp's RotateAngle;
            // reading it narrows it to float. It affects only stamps created after it is set.
            get { return (float)this.pageNumberRotation; }
            set { this.pageNumberRotation = value; }
        }

        /// <summary>
        /// Set format to convert result sample to - pdf 1.2 for example.
        /// </summary>
        public PdfFormat ConvertTo
        {
            // Write-only. Setting any value, even the default v_1_7, turns conversion on for every
            // later save. Nothing in this class turns it off again.
            set
            {
                this.needConvert = true;
                this.format = value;
            }
        }


        /// <summary>
        /// Page Height
        /// </summary>
        public float PageHeight
        {
            get
            {
                // 842 is returned when no document is bound or it has no pages. Otherwise this is
                // the height of page 1 only (pages are 1-based), even if later pages differ.
                float defaultHeight = 842f;
                if (this.Document != null && this.Document.Pages.Count > 0)
                {
                    defaultHeight = (float)this.Document.Pages[1].Rect.Height;
                }

                return defaultHeight;
            }
        }

        /// <summary>
        /// Page Width
        /// </summary>
        public float PageWidth
        {
            get
            {
                // 595 is returned when no document is bound or it has no pages. Otherwise this is
                // the width of page 1 only.
                float defaultWidth = 595f;
                if (this.Document != null && this.Document.Pages.Count > 0)
                {
                    defaultWidth = (float)this.Document.Pages[1].Rect.Width;
                }

                return defaultWidth;
            }
        }
        /// <summary>
        /// Get/Set starting number for page numbers.
        /// </summary>
        public int StartingNumber
        {
            get { return this.pageNumberStart ; }
            set { this.pageNumberStart = value; }
        }
        #endregion

        /// <summary>
        /// Method to close facade, release resources, clear inner fields and properties.
        /// </summary>
        public override void Close()
        {
            // Writes to the destinations set by the obsolete properties or constructors before
            // base.Close runs. The destination fields are cleared only afterwards, so Save still
            // sees them. When no destination is set, nothing is written.
            try
            {
                Save();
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

        /// <summary>
        /// Writes to the legacy destinations in priority order: HTTP response, then output stream,
        /// then output file. Only the first one that is set is used.
        /// </summary>
        private void Save()
        {
            AssertDocument();
            this.Document.CheckLockedResources();

            Stream converted = null;
            if (this.needConvert)
            {
                // Conversion writes into a temporary stream that is disposed straight after,
                // whether or not it succeeds. A false return from Convert is raised as
                // ArgumentException.
                converted = new MemoryStream();
                try
                {
                    if (!this.Document.Convert(
                        converted,
                        this.format,
                        ConvertErrorAction.None))
                    {
                        throw new ArgumentException(ExceptionMessage.canNotConvert);
                    }
                }
                finally
                {
                    converted.Dispose();
                }
            }

            // A response takes priority and returns at once. Size optimisation is then never
            // reached, so OptimizeSize has no effect here, and the output stream and file are
            // ignored.
            if (null != this.response)
            {
                this.Document.Save(this.response, this.attachmentName, this.contentDisposition, this.saveOptions);
                return;
            }

            Document doc = this.Document;
            if (this.optimizeSize)
            {
                doc.OptimizeResources();
            }

            // A stream destination wins over a file. With neither set, the method returns without
            // writing.
            if (null != outputStream)
            {
                doc.Save(outputStream);
                return;
            }

            if (null != outputFile)
            {
                doc.Save(outputFile);
            }
        }

        /// <summary>
        /// Saves the result sample to specified destination.
        /// </summary>
        public override void Save(string destFile)
        {
            // These overloads never use the response or the legacy destinations. They convert and
            // optimise, then leave the writing to the base class.
            AssertDocument();
            OptimizeAndConvert();
            base.Save(destFile);
        }

        /// <summary>
        /// Saves the result sample to specified destination.
        /// </summary>
        public override void Save(Stream destStream)
        {
            AssertDocument();
            OptimizeAndConvert();
            base.Save(destStream);
        }

        /// <summary>
        /// Shared by the public Save overloads. Conversion runs only once ConvertTo has been set.
        /// Resource optimisation always follows conversion, never precedes it.
        /// </summary>
        private void OptimizeAndConvert()
        {
            if (this.needConvert)
            {
                Stream converted = new MemoryStream();
                try
                {
                    if (!this.Document.Convert(converted, this.format, ConvertErrorAction.None))
                    {
                        throw new ArgumentException(ExceptionMessage.canNotConvert);
                    }
                }
                finally
                {
                    converted.Dispose();
                }
            }

            if (this.optimizeSize)
            {
                this.Document.OptimizeResources();
            }
        }

        /// <summary>
        /// Method allows to use existing DraneZo.TextStamp or DraneZo.ImageStamp for adding
        /// to associated sample.
        /// </summary>
        /// <param name="stamp">DraneZo.TextStamp or DraneZo.ImageStamp.</param>
        public void AddStamp(Stamp stamp)
        {
            // Where the stamp lands follows its Pages and PageNumber; see AddFacadeStamp.
            AssertDocument();
            this.AddFacadeStamp(stamp);
        }

        /// <summary>
        /// Method sets numbering style for page numbers in stamp.
        /// </summary>
        public NumberingStyle NumberingStyle
        {
            // Only AddPageNumber(string) copies this onto its stamp. Set it before that call; the
            // other page number overloads leave the stamp's own style.
            get { return numberingStyle; }
            set { numberingStyle = value; }
        }

        /// <summary>
        /// Method adds page number at the bottom center of pages.
        /// </summary>
        public void AddPageNumber(string formatString)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            stamp.RotateAngle = this.pageNumberRotation;
            stamp.NumberingStyle = this.NumberingStyle;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            this.AddStamp(stamp);
        }

        /// <summary>
        /// Method adds page number at the bottom center of pages.
        /// </summary>
        public void AddPageNumber(FormattedText formattedText)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            stamp.RotateAngle = this.pageNumberRotation;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            this.AddStamp(stamp);
        }

        /// <summary>
        /// The method is used to add page number to pdf with specified format and position.
        /// </summary>
        /// <param name="formatString">The format pattern for page number.</param>
        /// <param name="position"> Predefined position for page number: PosXX constants</param>
        /// <param name="leftMargin">Left margin of stamp.</param>
        /// <param name="rightMargin">Right margin of stamp</param>
        /// <param name="topMargin">Top margin of stamp.</param>
        /// <param name="bottomMargin"> Bottom margin of stamp.</param>
        public void AddPageNumber(string formatString, int position, float leftMargin, float rightMargin,
                                  float topMargin, float bottomMargin)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            stamp.RotateAngle = this.pageNumberRotation;
            // Alignment comes from the position, and an unknown position keeps the stamp's default
            // alignment. The margins are applied for every position.
            AdjustPageNumberPosition(position, stamp);
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.BottomMargin = bottomMargin;
            this.AddStamp(stamp);
        }


        /// <summary>
        /// The method is used to add page number on specified X,Y position.
        /// </summary>
        /// <param name="formatString">The format pattern for page number.</param>
        /// <param name="x">The X - axis position.</param>
        /// <param name="y">The Y - axis position.</param>
        public void AddPageNumber(string formatString, float x, float y)
        {
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            stamp.XIndent = x;
            stamp.YIndent = y;
            stamp.RotateAngle = this.pageNumberRotation;
            // With both alignments None, XIndent and YIndent alone place the stamp.
            stamp.HorizontalAlignment = HorizontalAlignment.None;
            stamp.VerticalAlignment = VerticalAlignment.None;
            this.AddStamp(stamp);
        }


        /// <summary>
        /// The method is used to add page number to pdf with specified format and position.
        /// </summary>
        /// <param name="formattedText">The format pattern for page number.</param>
        /// <param name="position"> Predefined position for page number: PosXX constants</param>
        /// <param name="leftMargin">Left margin of stamp.</param>
        /// <param name="rightMargin">Right margin of stamp</param>
        /// <param name="topMargin">Top margin of stamp.</param>
        /// <param name="bottomMargin"> Bottom margin of stamp.</param>
        public void AddPageNumber(FormattedText formattedText, int position, float leftMargin, float rightMargin,
                                  float topMargin, float bottomMargin)
        {
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            AdjustPageNumberPosition(position, stamp);
            stamp.RotateAngle = this.pageNumberRotation;
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.BottomMargin = bottomMargin;
            this.AddStamp(stamp);
        }


        /// <summary>
        /// The method is used to add page number to pdf with specified format and position.
        /// </summary>
        /// <param name="formattedText">The format pattern for page number.</param>
        /// <param name="x">The X - axis position.</param>
        /// <param name="y">The Y - axis position.</param>
        public void AddPageNumber(FormattedText formattedText, float x, float y)
        {
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            stamp.HorizontalAlignment = HorizontalAlignment.None;
            stamp.VerticalAlignment = VerticalAlignment.None;
            stamp.RotateAngle = this.pageNumberRotation;
            stamp.XIndent = x;
            stamp.YIndent = y;
            this.AddStamp(stamp);
        }


        /// <summary>
        /// Method adds header to sample, specifying vertical margin from page top.
        /// </summary>
        /// <param name="formattedText">Text of header.</param>
        /// <param name="topMargin">Specifies vertical margin from page top.</param>
        public void AddHeader(FormattedText formattedText, float topMargin)
        {
            AssertDocument();
            DraneZo.Stamp stamp = new DraneZo.TextStamp(formattedText);
            stamp.TopMargin = topMargin;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            AddStamp(stamp);
        }

        /// <summary>
        /// Method adds header to sample, specifying vertical margin from page top, left and right margin, within which
        /// header will be centered.
        /// </summary>
        /// <param name="formattedText">Header text.</param>
        /// <param name="topMargin">Vertical margin from page top.</param>
        /// <param name="leftMargin">Left margin for centering header.</param>
        /// <param name="rightMargin">Right margin for centering header.</param>
        public void AddHeader(FormattedText formattedText, float topMargin, float leftMargin, float rightMargin)
        {
            DraneZo.Stamp stamp = new DraneZo.TextStamp(formattedText);
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.TopMargin = topMargin;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            AddStamp(stamp);
        }

        /// <summary>
        /// Method adds header to sample, specifying vertical margin from page top.
        /// </summary>

        /// <param name="imageFile"> Image file to be used as header.</param>
        /// <param name="topMargin">Vertical margin from page top.</param>
        public void AddHeader(string imageFile, float topMargin)
        {
            // The image file stays open only while the stream overload runs. It is closed when
            // that call returns, even if the call throws.
            using (Stream inputStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                this.AddHeader(inputStream, topMargin);
            }
        }

        /// <summary>
        /// Method adds header to sample, specifying vertical margin from page top, left and right margin, within which
        /// header will be centered.
        /// </summary>
        /// <param name="imageFile">Image file to be used as header.</param>
        /// <param name="topMargin">Vertical margin from page top.</param>
        /// <param name="leftMargin">Left margin for centering header.</param>
        /// <param name="rightMargin">Right margin for centering header.</param>
        public void AddHeader(string imageFile, float topMargin, float leftMargin, float rightMargin)
        {
            using (Stream inputStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                this.AddHeader(inputStream, topMargin, leftMargin, rightMargin);
            }
        }

        /// <summary>
        /// Method adds header to sample, specifying vertical margin from page top.
        /// </summary>

        /// <param name="imageStream"> Image file to be used as header.</param>
        /// <param name="topMargin">Vertical margin from page top.</param>
        public void AddHeader(Stream imageStream, float topMargin)
        {
            AssertDocument();
            ImageStamp stamp = new ImageStamp(imageStream);
            stamp.TopMargin = topMargin;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            AddStamp(stamp);
        }

        /// <summary>
        /// Method adds header to sample, specifying vertical margin from page top, left and right margin, within which
        /// header will be centered.
        /// </summary>
        /// <param name="inputStream">Header image.</param>
        /// <param name="topMargin">Vertical margin from page top.</param>
        /// <param name="leftMargin">Left margin for centering header.</param>
        /// <param name="rightMargin">Right margin for centering header.</param>
        public void AddHeader(Stream inputStream, float topMargin, float leftMargin, float rightMargin)
        {
            AssertDocument();
            ImageStamp stamp = new ImageStamp(inputStream);
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Top;
            stamp.LeftMargin = leftMargin;
            stamp.TopMargin = topMargin;
            stamp.RightMargin = rightMargin;
            AddStamp(stamp);
        }


        /// <summary>
        /// Method adds footer to sample, specifying vertical margin from page bottom.
        /// </summary>
        /// <param name="formattedText">Footer text.</param>
        /// <param name="bottomMargin">Vertical margin from page bottom.</param>
        public void AddFooter(FormattedText formattedText, float bottomMargin)
        {
            AssertDocument();
            DraneZo.TextStamp stamp = new DraneZo.TextStamp(formattedText);
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            stamp.BottomMargin = bottomMargin;
            this.AddStamp(stamp);
        }

        /// <summary>
        /// Method adds footer to sample, specifying vertical margin from page bottom, left and right margin, within which
        /// footer will be centered.
        /// </summary>
        /// <param name="formattedText">Footer text.</param>
        /// <param name="bottomMargin">Vertical margin from page bottom.</param>
        /// <param name="leftMargin">Left margin for centering footer.</param>
        /// <param name="rightMargin">Right margin for centering footer.</param>
        public void AddFooter(FormattedText formattedText, float bottomMargin, float leftMargin, float rightMargin)
        {
            AssertDocument();
            DraneZo.TextStamp stamp = new DraneZo.TextStamp(formattedText);
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            stamp.BottomMargin = bottomMargin;
            this.AddStamp(stamp);
        }

        /// <summary>
        /// Method adds footer to sample, specifying vertical margin from page bottom.
        /// </summary>
        /// <param name="imageFile">Footer image file.</param>
        /// <param name="bottomMargin">Vertical margin from page bottom.</param>
        public void AddFooter(string imageFile, float bottomMargin)
        {
            AssertDocument();
            // The document check runs before the file is opened, so a missing document is reported
            // even when the image path is also bad.
            using (FileStream footerStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                this.AddFooter(footerStream, bottomMargin);
            }
        }

        /// <summary>
        /// Method adds footer to sample, specifying vertical margin from page bottom, left and right margin, within
        /// which footer will be centered.
        /// </summary>
        /// <param name="imageFile">Footer image file.</param>
        /// <param name="bottomMargin">Vertical margin from page bottom.</param>
        /// <param name="leftMargin">Left margin for centering footer.</param>
        /// <param name="rightMargin">Right margin for centering footer.</param>
        public void AddFooter(string imageFile, float bottomMargin, float leftMargin, float rightMargin)
        {
            AssertDocument();
            using (Stream footerStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
            {
                this.AddFooter(footerStream, bottomMargin, leftMargin, rightMargin);
            }
        }

        /// <summary>
        /// Method adds footer to sample, specifying vertical margin from page bottom.
        /// </summary>
        /// <param name="imageStream">Footer image file.</param>
        /// <param name="bottomMargin">Vertical margin from page bottom.</param>
        public void AddFooter(Stream imageStream, float bottomMargin)
        {
            AssertDocument();
            DraneZo.ImageStamp stamp = new DraneZo.ImageStamp(imageStream);
            stamp.BottomMargin = bottomMargin;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            AddStamp(stamp);
        }

        /// <summary>
        /// Method adds footer to sample, specifying vertical margin from page bottom, left and right margin, within
        /// which footer will be centered.
        /// </summary>
        /// <param name="imageStream">Fooetr image file.</param>
        /// <param name="bottomMargin">Vertical margin from page bottom.</param>
        /// <param name="leftMargin">Left margin for centering footer.</param>
        /// <param name="rightMargin">Right margin for centering footer.</param>
        public void AddFooter(Stream imageStream, float bottomMargin, float leftMargin, float rightMargin)
        {
            AssertDocument();
            DraneZo.ImageStamp stamp = new DraneZo.ImageStamp(imageStream);
            stamp.HorizontalAlignment = HorizontalAlignment.Center;
            stamp.VerticalAlignment = VerticalAlignment.Bottom;
            stamp.BottomMargin = bottomMargin;
            stamp.LeftMargin = leftMargin;
            stamp.RightMargin = rightMargin;
            AddStamp(stamp);
        }

        /// <summary>
        /// The method is used to add page number to pdf with specified format and position.
        /// </summary>
        /// <param name="formatString">The format pattern for page number.</param>
        /// <param name="position"> Predefined position for page number: PosXX constants</param>

        public void AddPageNumber(string formatString, int position)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formatString);
            AdjustPageNumberPosition(position, stamp);
            stamp.RotateAngle = this.pageNumberRotation;
            this.AddStamp(stamp);
        }


        /// <summary>
        /// The method is used to add page number to pdf with specified format and position.
        /// </summary>
        /// <param name="formattedText">The format pattern for page number.</param>
        /// <param name="position"> Predefined position for page number: PosXX constants</param>
        public void AddPageNumber(FormattedText formattedText, int position)
        {
            AssertDocument();
            PageNumberStamp stamp = new PageNumberStamp(formattedText);
            AdjustPageNumberPosition(position, stamp);
            stamp.RotateAngle = this.pageNumberRotation;
            this.AddStamp(stamp);
        }

        private void AddStamp(DraneZo.Stamp stamp)
        {
            // Page number 0 is passed, the same value AddFacadeStamp forwards for a facade stamp
            // without a PageNumber. There, 0 means no restriction to one page.
            PageNumberStamp pageNumberStamp = stamp as PageNumberStamp;
            if (pageNumberStamp != null)
                pageNumberStamp.StartingNumber = this.pageNumberStart;
            this.AddStamp(stamp, 0);
        }

        internal void AddFacadeStamp(Stamp stamp)
        {
            DraneZo.Stamp coreStamp = stamp.WrapAsCoreObject();
            // Numbers in Pages are 1-based, and any outside 1..page count are skipped. A nonzero
            // PageNumber narrows the list to that one page. With Pages {1, 2, 3}, PageNumber 2
            // stamps page 2 only, and PageNumber 4 stamps nothing. The single core object from
            // WrapAsCoreObject is added to every page chosen.
            if (stamp.Pages != null)
            {
                foreach (int number in stamp.Pages)
                {
                    if (this.Document.Pages.Count >= number && number > 0)
                    {
                        if (stamp.PageNumber == 0 || number == stamp.PageNumber)
                        {
                            this.Document.Pages[number].AddStamp(coreStamp);
                        }
                    }
                }
            }
            else
            {
                // Without a Pages list, the core overload chooses the pages, using PageNumber as
                // given (0 when unset).
                this.AddStamp(coreStamp, stamp.PageNumber);
            }

            // These are the pages that get the blending color space: the Pages list, else the
            // single PageNumber, else null, which means every page. With Pages set, the whole list
            // is used, even where PageNumber narrowed the stamping: Pages {1, 2, 3} with
            // PageNumber 2 sets it on all three. This runs after stamping, so an exception here
            // leaves the stamp already on its pages.
            int[] pageNumbers = stamp.Pages;
            if (pageNumbers == null && stamp.PageNumber != 0)
                pageNumbers = new [] {stamp.PageNumber};
            AdoptColorSpace(stamp.BlendingSpace, pageNumbers);
        }

        /// <summary>
        /// A null list means every page of the document.
        /// </summary>
        private void AdoptColorSpace(BlendingColorSpace blendingSpace, int[] pageNumbers)
        {
            if (pageNumbers != null)
            {
                foreach (int pageNumber in pageNumbers)
                {
                    if (pageNumber < 1 || pageNumber > this.Document.Pages.Count)
                        continue;
                    AdoptColorSpace(blendingSpace, this.Document.Pages[pageNumber]);
                }
            }
            else
            {
                foreach (Page page in this.Document.Pages)
                {
                    AdoptColorSpace(blendingSpace, page);
                }
            }
        }

        private static void AdoptColorSpace(BlendingColorSpace blendingSpace, Page page)
        {
            // Auto is rejected with NotSupportedException. DeviceRGB and DeviceCMYK are the only
            // values that change the page, by building a Group over it with that color space. Any
            // other value leaves the page as it is.
            switch (blendingSpace)
            {
                case BlendingColorSpace.Auto:
                    throw new NotSupportedException();
                case BlendingColorSpace.DeviceRGB:
                {
                    Group group = new Group(page);
                    group.ColorSpace = ColorSpace.DeviceRGB;
                    break;
                }
                case BlendingColorSpace.DeviceCMYK:
                {
                    Group group = new Group(page);
                    group.ColorSpace = ColorSpace.DeviceCMYK;
                    break;
                }
                default:
                    break;
            }
        }

        private void AdjustPageNumberPosition(int position, DraneZo.Stamp stamp)
        {
            // Values outside the PosXX constants 0..7 hit default and leave both alignments as
            // they were. Side positions center vertically.
            switch (position)
            {
                default: return;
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
            }
        }

        /// <summary>
        /// Get/Set stamp ID.
        /// </summary>
        public int StampId
        {
            get { return this.stampId; }
            set { this.stampId = value; }
        }

        /// <summary>
        /// Get/Set Http response headers
        /// </summary>
        public ContentDisposition ContentDisposition
        {
            get { return this.contentDisposition; }
            set { this.contentDisposition = value; }
        }

        /// <summary>
        /// Get/Set Http response
        /// </summary>
        public HttpResponse Response
        {
            get { return this.response; }
            set { this.response = value; }
        }

        /// <summary>
        /// Get/Set Save options
        /// </summary>
        public SaveOptions SaveOptions
        {
            get { return this.saveOptions; }
            set { this.saveOptions = value; }
        }

        /// <summary>
        /// File name used when save to "application/pdf"
        /// </summary>
        public string AttachmentName
        {
            get { return this.attachmentName; }
            set { this.attachmentName = value; }
        }

        #region Fields
        private int stampId = -1;
        private Stream inputStream;
        private Stream outputStream;
        private string inputFile;
        private string outputFile;
        private double pageNumberRotation;
        private NumberingStyle numberingStyle;
        private bool keepSecurity;
        /// <summary>
        /// Used only after ConvertTo sets needConvert, and ConvertTo overwrites it.
        /// </summary>
        private PdfFormat format = PdfFormat.v_1_7;
        private bool optimizeSize;
        private bool needConvert;
        private int pageNumberStart = 1;
        private ContentDisposition contentDisposition;
        /// <summary>
        /// When set, the save inside Close writes here and ignores the output stream and file.
        /// </summary>
        private HttpResponse response;
        private SaveOptions saveOptions = new PdfSaveOptions();
        /// <summary>
        /// Read only on the response path, as the attachment name.
        /// </summary>
        private string attachmentName = "result";
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="inputFile">Name of the input sample to process.</param>
        /// <param name="outputFile">Name of the file to receive result.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, string outputFile)
        {
            // The obsolete constructors go through the properties. The input is bound by BindPdf
            // here, and the destination is only recorded; writing happens on Close.
            this.InputFile = inputFile;
            this.OutputFile = outputFile;
        }

        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="inputStream">Stream to take input sample from.</param>
        /// <param name="outputStream">Stream to put result into.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, Stream outputStream)
        {
            this.InputStream = inputStream;
            this.OutputStream = outputStream;
        }

        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="inputFile">Name of the input sample to process.</param>
        /// <param name="outputFile">Name of the file to receive result.</param>
        /// <param name="keepSecurity">Keep destination encryption settings if any.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, string outputFile, bool keepSecurity)
        {
            this.InputFile = inputFile;
            this.OutputFile = outputFile;
            this.KeepSecurity = keepSecurity;
        }

        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="inputStream">Stream to take input sample from.</param>
        /// <param name="outputStream">Stream to put result into.</param>
        /// <param name="keepSecurity">Keep destination encryption settings if any.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, Stream outputStream, bool keepSecurity)
        {
            this.InputStream = inputStream;
            this.OutputStream = outputStream;
            this.KeepSecurity = keepSecurity;
        }

        /// <summary>
        /// Constructor: Initialized new instance of pdf enhancer facade.
        /// </summary>
        public PdfFileStamp()
        { }
        
        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="document">Define input document.</param>
        public PdfFileStamp(Document document) : base(document)
        {}

        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="document">Define input document.</param>
        /// <param name="outputFile">Name of the file to receive result.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Document document, string outputFile) : base (document)
        {
            this.OutputFile = outputFile;
        }

        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="document">Define input document.</param>
        /// <param name="outputStream">Stream to put result into.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Document document, Stream outputStream) : base (document)
        {
            this.OutputStream = outputStream;
        }

        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="inputStream">Stream to take input sample from.</param>
        /// <param name="response">Response to put result into.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(Stream inputStream, HttpResponse response)
        {
            this.InputStream = inputStream;
            // Stored directly in the field, this becomes the destination that Close writes to.
            this.response = response;
        }

        /// <summary>
        /// Constructor: Initialized new instance of sample enhancer.
        /// </summary>
        /// <param name="inputFile">Name of the input sample to process.</param>
        /// <param name="response">Response to put result into.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileStamp(string inputFile, HttpResponse response)
        {
            this.InputFile = inputFile;
            this.response = response;
        }
        #endregion
    }
}
