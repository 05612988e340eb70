/*
 * Wraps a bound PDF Document so callers can place text, image and page-number stamps as headers,
 * footers or at set positions, then write the result. Each public Add method builds a TextStamp,
 * ImageStamp or PageNumberStamp, sets its alignment, margins or offsets, and passes it to
 * addStampField, which picks the target pages and applies a blending colour space group to them.
 * Rotation, numbering style and starting number are held on the facade and copied onto each
 * page-number stamp when it is built, so they must be set before the Add call. Save and Close run
 * the optional format conversion check and resource optimisation before the document is written.
 */
using System;
using System.IO;
using System.Text;
using DraneZo.Text;
using DraneZo.Annotations;
using DraneZo.Operators;

namespace DraneZo.Facades
{
  public sealed partial class PdfFileStamp : SaveableFacade
  {
    /// <summary>
    /// Position codes read by SetPosition; each selects one vertical and one horizontal alignment
    /// for a page-number stamp.
    /// </summary>
    public const int PosBottomMiddle = 0;
    public const int PosBottomRight = 1;
    public const int PosUpperRight = 2;
    public const int PosSidesRight = 3;
    public const int PosUpperMiddle = 4;
    public const int PosBottomLeft = 5;
    public const int PosSidesLeft = 6;
    public const int PosUpperLeft = 7;

    private Stream inputStreamField;
    private Stream outputStreamField;
    private int startingNumberField = 1;
    private string inputFileField;
    private string outputFileField;
    private double pageNumberRotationField;
    private bool keepSecurityField;
    private bool convertTransparentPagesField;
    /// <summary>
    /// Target format for the conversion check; it is read only after the ConvertTo setter has
    /// raised convertPerformedField.
    /// </summary>
    private PdfFormat convertToValueField = PdfFormat.v_1_7;
    private SaveOptions saveOptions = new PdfSaveOptions();
    private bool convertPerformedField;
    private bool optimizeSizeField;
    private ContentDisposition savingMethodField;

    private string convertErrorMessageField = StringTable2.GetString2(-1500112276);


    /// <summary>
    /// Backing value for StampId; it stays -1 until a caller assigns one.
    /// </summary>
    private int idField = -1;

    private NumberingStyle numStyleField;

    [Obsolete(
       "Use constructor without destination.")]
    public PdfFileStamp(string inputFile, string outputFile)
    {
      InputFile = inputFile;
      OutputFile = outputFile;
    }

    [Obsolete(
       "Use constructor without destination.")]
    public PdfFileStamp(Stream inputStream, Stream outputStream)
    {
      InputStream = inputStream;
      OutputStream = outputStream;
    }

    [Obsolete(
       "Use constructor without destination.")]
    public PdfFileStamp(string inputFile, string outputFile, bool keepSecurity)
    {
      InputFile = inputFile;
      OutputFile = outputFile;
      KeepSecurity = keepSecurity;
    }

    [Obsolete(
       "Use constructor without destination.")]
    public PdfFileStamp(Stream inputStream, Stream outputStream, bool keepSecurity)
    {
      InputStream = inputStream;
      OutputStream = outputStream;
      KeepSecurity = keepSecurity;
    }
    public PdfFileStamp() : base()
    {
    }


    public PdfFileStamp(Document document) : base(document)
    {
    }

    [Obsolete(
       "Use constructor without destination.")]
    public PdfFileStamp(Document document, string outputFile) : base(document)
    {
      OutputFile = outputFile;
    }

    [Obsolete(
       "Use constructor without destination.")]
    public PdfFileStamp(Document document, Stream outputStream) : base(document)
    {
      OutputStream = outputStream;
    }

    public bool OptimizeSize
    {
      get { return optimizeSizeField; }
      set { optimizeSizeField = value; }
    }


    public bool KeepSecurity
    {
      get { return keepSecurityField; }
      set { keepSecurityField = value; }
    }

    [Obsolete(
       "Use BindPdf(inputFile) method for facade initialization.")]
    public string InputFile
    {
      get { return inputFileField; }
      set
      {
        // The document is bound before the fields change, then the page collection is closed on
        // the newly bound Document.
        BindPdf(value, null);
        inputFileField = value;
        inputStreamField = null;
        Document.ClosePageCollection();
      }
    }

    [Obsolete(
       "Use BindPdf(inputStream) method for facade initialization.")]
    public Stream InputStream
    {
      get { return inputStreamField; }
      set
      {
        // Clearing the file path makes the stream the only recorded input.
        inputFileField = null;
        inputStreamField = value;
        BindPdf(value, null);
        Document.ClosePageCollection();
      }
    }

    [Obsolete(
       "Use Save(outputFile) method for getting facade results.")]
    public string OutputFile
    {
      get { return outputFileField; }
      set
      {
        // Output file and output stream exclude each other: setting one clears the other, and
        // Close gives the stream priority.
        outputStreamField = null;
        outputFileField = value;
      }
    }

    [Obsolete(
       "Use Save(outputStream) method for getting facade results.")]
    public Stream OutputStream
    {
      get { return outputStreamField; }
      set
      {
        outputStreamField = value;
        outputFileField = null;
      }
    }

    public float PageNumberRotation
    {
      // Stored as double so it can be assigned straight to a stamp's RotateAngle; the getter
      // narrows it back to float.
      get { return (float)pageNumberRotationField; }
      set { pageNumberRotationField = value; }
    }

    public PdfFormat ConvertTo
    {
      // Write-only: setting any value turns on the conversion check that Save and Close run, even
      // if the value equals the 1.7 default.
      set
      {
        convertPerformedField = true;
        convertToValueField = value;
      }
    }

    public float PageHeight
    {
      get
      {
        // Returns 842 when no document is bound or it has no pages; otherwise the height of page
        // 1, since Pages is indexed from 1.
        float defaultPageHeight = 842.0f;

        if (Document != null)
          if (Document.Pages.Count > 0)
            defaultPageHeight = (float)Document.Pages[1].Rect.Height;

        return defaultPageHeight;
      }
    }
    public float PageWidth
    {
      get
      {
        // Returns 595 when no document is bound or it has no pages; otherwise the width of page 1.
        float defaultPageWidth = 595.0f;

        if (Document != null)
          if (Document.Pages.Count > 0)
            defaultPageWidth = (float)Document.Pages[1].Rect.Width;

        return defaultPageWidth;
      }
    }

    public int StartingNumber
    {
      get { return startingNumberField; }
      set { startingNumberField = value; }
    }

    public override void Close()
    {
      // Processing runs first; the finally block still closes the base and clears all four input
      // and output fields if processing throws.
      try
      {
        performFileProcessingField();
      }
      finally
      {
        base.Close();
        inputFileField = null;
        outputFileField = null;
        inputStreamField = null;
        outputStreamField = null;
      }
    }

    private void performFileProcessingField()
    {
      AssertDocument();
      // Protection is ignored before conversion and saving so an encrypted input can be written.
      Document.IgnoreProtection();

      Stream pdfConvertStream;

      // Only the success flag from Convert is used; the converted bytes in the memory stream are
      // disposed, and the Document itself is what gets saved below.
      if (convertPerformedField)
      {
        pdfConvertStream = new MemoryStream();
        try
        {
          if (!Document.Convert(pdfConvertStream, convertToValueField, ConvertErrorAction.None))
          {
            throw new ArgumentException(StringTable2.GetString2(-1500112575));
          }
        }
        finally { pdfConvertStream.Dispose(); }
      }

      Document document = Document;

      if (OptimizeSize)
        document.OptimizeResources();

      // OutputStream wins over OutputFile; with neither set, nothing is written.
      if (OutputStream != null)
        document.Save(OutputStream);
      else
      {
        if (OutputFile != null)
          document.Save(OutputFile);
      }
    }

    /// <summary>
    /// Shared step for both Save overloads: the conversion check, when requested, runs before
    /// resource optimisation, and a failed conversion throws ArgumentException before anything is
    /// written.
    /// </summary>
    private void checkAndConvert()
    {
      if (convertPerformedField)
      {
        Stream pdfConvertStream = new MemoryStream();
        try
        {
          if (!Document.Convert(pdfConvertStream, convertToValueField, ConvertErrorAction.None))
          {
            throw new ArgumentException(StringTable2.GetString2(-1500112575));
          }
        }
        finally { pdfConvertStream.Dispose(); }
      }

      if (OptimizeSize)
        Document.OptimizeResources();
    }

    public override void Save(string destFile)
    {
      AssertDocument();
      checkAndConvert();

      base.Save(destFile);
    }

    public override void Save(Stream destStream)
    {
      AssertDocument();
      checkAndConvert();

      base.Save(destStream);
    }

    public void AddStamp(Stamp stamp)
    {
      AssertDocument();

      addStampField(stamp);
    }

    public NumberingStyle NumberingStyle
    {
      get { return numStyleField; }
      set { numStyleField = value; }
    }

    /// <summary>
    /// Of the page-number overloads here, this one alone copies NumberingStyle onto the stamp; all
    /// of them take PageNumberRotation as it stands at call time.
    /// </summary>
    public void AddPageNumber(string formatString)
    {
      AssertDocument();
      PageNumberStamp stamp = new PageNumberStamp(formatString);
      stamp.RotateAngle = pageNumberRotationField;
      stamp.NumberingStyle = this.NumberingStyle;
      stamp.HorizontalAlignment = HorizontalAlignment.Center;
      stamp.VerticalAlignment = VerticalAlignment.Bottom;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddPageNumber(FormattedText formattedText)
    {
      AssertDocument();
      PageNumberStamp stamp = new PageNumberStamp(formattedText);
      stamp.RotateAngle = pageNumberRotationField;
      stamp.HorizontalAlignment = HorizontalAlignment.Center;
      stamp.VerticalAlignment = VerticalAlignment.Bottom;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddPageNumber(string formatString, int position,
      float leftMargin, float rightMargin, float topMargin, float bottomMargin)
    {
      AssertDocument();
      PageNumberStamp stamp = new PageNumberStamp(formatString);
      stamp.RotateAngle = pageNumberRotationField;
      SetPosition(position, stamp);
      stamp.LeftMargin = leftMargin;
      stamp.RightMargin = rightMargin;
      stamp.TopMargin = topMargin;
      stamp.BottomMargin = bottomMargin;

      addStampField((DraneZo.Stamp)stamp);
    }

    /// <summary>
    /// Alignment None makes the stamp use the XIndent and YIndent values instead of centring or
    /// margins.
    /// </summary>
    public void AddPageNumber(string formatString, float x, float y)
    {
      PageNumberStamp stamp = new PageNumberStamp(formatString);
      stamp.XIndent = x;
      stamp.YIndent = y;
      stamp.RotateAngle = pageNumberRotationField;
      stamp.HorizontalAlignment = HorizontalAlignment.None;
      stamp.VerticalAlignment = VerticalAlignment.None;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddPageNumber(FormattedText formattedText, int position,
      float leftMargin, float rightMargin, float topMargin, float bottomMargin)
    {
      PageNumberStamp stamp = new PageNumberStamp(formattedText);
      SetPosition(position, stamp);
      stamp.RotateAngle = pageNumberRotationField;
      stamp.LeftMargin = leftMargin;
      stamp.RightMargin = rightMargin;
      stamp.TopMargin = topMargin;
      stamp.BottomMargin = bottomMargin;

      addStampField((DraneZo.Stamp)stamp);
    }
    public void AddPageNumber(FormattedText formattedText, float x, float y)
    {
      PageNumberStamp stamp = new PageNumberStamp(formattedText);
      stamp.HorizontalAlignment = HorizontalAlignment.None;
      stamp.VerticalAlignment = VerticalAlignment.None;
      stamp.RotateAngle = pageNumberRotationField;

      stamp.XIndent = x;
      stamp.YIndent = y;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddHeader(FormattedText formattedText, float topMargin)
    {
      AssertDocument();
      DraneZo.Stamp stamp = new TextStamp(formattedText);
      stamp.TopMargin = topMargin;
      stamp.HorizontalAlignment = HorizontalAlignment.Center;
      stamp.VerticalAlignment = VerticalAlignment.Top;

      addStampField(stamp);
    }

    public void AddHeader(FormattedText formattedText, float topMargin,
      float leftMargin, float rightMargin)
    {
      TextStamp stamp = new TextStamp(formattedText);
      stamp.LeftMargin = leftMargin;
      stamp.RightMargin = rightMargin;
      stamp.TopMargin = topMargin;
      stamp.VerticalAlignment = VerticalAlignment.Top;
      stamp.HorizontalAlignment = HorizontalAlignment.Center;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddHeader(string imageFile, float topMargin)
    {
      // The file is opened read-only and closed as soon as the stream overload returns.
      using (Stream fs = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
        AddHeader(fs, topMargin);
    }

    public void AddHeader(string imageFile, float topMargin,
      float leftMargin, float rightMargin)
    {
      using (Stream fs = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
        AddHeader(fs, topMargin, leftMargin, rightMargin);
    }

    public void AddHeader(Stream imageStream, float topMargin)
    {
      AssertDocument();
      ImageStamp stamp = new ImageStamp(imageStream);
      stamp.TopMargin = topMargin;
      stamp.VerticalAlignment = VerticalAlignment.Top;
      stamp.HorizontalAlignment = HorizontalAlignment.Center;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddHeader(Stream inputStream, float topMargin, float leftMargin,
      float rightMargin)
    {
      AssertDocument();
      ImageStamp stamp = new ImageStamp(inputStream);
      stamp.HorizontalAlignment = HorizontalAlignment.Center;
      stamp.VerticalAlignment = VerticalAlignment.Top;
      stamp.LeftMargin = leftMargin;
      stamp.TopMargin = topMargin;
      stamp.RightMargin = rightMargin;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddFooter(FormattedText formattedText, float bottomMargin)
    {
      AssertDocument();
      TextStamp stamp = new TextStamp(formattedText);
      stamp.HorizontalAlignment = HorizontalAlignment.Center;
      stamp.VerticalAlignment = VerticalAlignment.Bottom;

      stamp.BottomMargin = bottomMargin;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddFooter(FormattedText formattedText, float bottomMargin,
      float leftMargin, float rightMargin)
    {
      AssertDocument();
      TextStamp stamp = new TextStamp(formattedText);
      stamp.HorizontalAlignment = HorizontalAlignment.Center;
      stamp.VerticalAlignment = VerticalAlignment.Bottom;
      stamp.LeftMargin = leftMargin;
      stamp.RightMargin = rightMargin;
      stamp.BottomMargin = bottomMargin;

      addStampField((DraneZo.Stamp)stamp);
    }

    /// <summary>
    /// The document is checked before the image file is opened, so an unbound facade fails without
    /// touching the file.
    /// </summary>
    public void AddFooter(string imageFile, float bottomMargin)
    {
      AssertDocument();
      using (FileStream fs = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
        AddFooter(fs, bottomMargin);
    }

    public void AddFooter(string imageFile, float bottomMargin,
      float leftMargin, float rightMargin)
    {
      AssertDocument();
      using (Stream fs = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
        AddFooter(fs, bottomMargin, leftMargin, rightMargin);
    }

    public void AddFooter(Stream imageStream, float bottomMargin)
    {
      AssertDocument();
      ImageStamp stamp = new ImageStamp(imageStream);
      stamp.BottomMargin = bottomMargin;
      stamp.VerticalAlignment = VerticalAlignment.Bottom;
      stamp.HorizontalAlignment = HorizontalAlignment.Center;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddFooter(Stream imageStream, float bottomMargin, float leftMargin,
      float rightMargin)
    {
      AssertDocument();
      ImageStamp stamp = new ImageStamp(imageStream);
      stamp.HorizontalAlignment = HorizontalAlignment.Center;
      stamp.VerticalAlignment = VerticalAlignment.Bottom;
      stamp.BottomMargin = bottomMargin;
      stamp.LeftMargin = leftMargin;
      stamp.RightMargin = rightMargin;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddPageNumber(string formatString, int position)
    {
      AssertDocument();
      PageNumberStamp stamp = new PageNumberStamp(formatString);
      // Codes outside 0 to 7 leave the stamp's default alignment unchanged.
      SetPosition(position, stamp);
      stamp.RotateAngle = pageNumberRotationField;

      addStampField((DraneZo.Stamp)stamp);
    }

    public void AddPageNumber(FormattedText formattedText, int position)
    {
      AssertDocument();
      PageNumberStamp stamp = new PageNumberStamp(formattedText);
      SetPosition(position, stamp);
      stamp.RotateAngle = pageNumberRotationField;

      addStampField((DraneZo.Stamp)stamp);
    }


    /// <summary>
    /// Copies the facade's StartingNumber onto page-number stamps, so changing StartingNumber later
    /// does not affect stamps already added.
    /// </summary>
    private void addStampField(DraneZo.Stamp stamp)
    {
      PageNumberStamp pageNumberStamp = stamp as PageNumberStamp;
      if (pageNumberStamp != null)
        pageNumberStamp.StartingNumber = startingNumberField;
      addStampField(stamp, 0);
    }

    internal void addStampField(Stamp stamp)
    {

      int[] pagesField;

      // The stamp actually placed on pages is the one CreateStamp returns; the caller's stamp is
      // only read for its page list, page number and blending space.
      DraneZo.Stamp transformedStampField = stamp.CreateStamp();

      // With an explicit page list, each entry in 1..Pages.Count is stamped and others are
      // skipped; a nonzero PageNumber narrows this to that one page. Example: Pages {1, 5, 9}, six
      // pages, PageNumber 0 stamps pages 1 and 5; PageNumber 5 stamps only page 5. A repeated
      // entry calls AddStamp on that page again.
      if (stamp.Pages != null)
      {
        foreach (int i in stamp.Pages)
        if ((Document.Pages.Count >= i) && (i > 0))
        {
          if (stamp.PageNumber == 0 || i == stamp.PageNumber)
                        {
            this.Document.Pages[i].AddStamp(transformedStampField);
          }
        }
      }
      else
      {
        // Without a page list, the stamp and its PageNumber go to the two-argument overload.
        addStampField(transformedStampField, stamp.PageNumber);
      }

      // Pages for the blending group: the explicit list if any, else the single PageNumber, else
      // null. Example: no list and PageNumber 3 gives {3}; no list and PageNumber 0 gives null,
      // which means every page.
      pagesField = stamp.Pages;
      if (pagesField == null && stamp.PageNumber != 0)
        pagesField = new int[] {(stamp.PageNumber)};

      addBlendingSpaceField(stamp.BlendingSpace, pagesField);
    }

    private void addBlendingSpaceField(BlendingColorSpace colorspace, int[] pages)
    {
      // Listed pages outside 1..Pages.Count are skipped, matching the check used when stamping.
      if (pages != null)
      {
        foreach (int i in pages)
        {
          if ((Document.Pages.Count >= i) && (i > 0))
            addBlendingSpaceFieldHelper(colorspace, Document.Pages[i]);
        }
      }
      else
      {
        foreach (Page page in Document.Pages)
        {
          addBlendingSpaceFieldHelper(colorspace, page);
        }
      }
    }

    private static void addBlendingSpaceFieldHelper(BlendingColorSpace colorspace, Page page)
    {
      // The Group is built for the page with the chosen colour space and not kept in a variable.
      // Auto throws NotSupportedException, and any value not listed leaves the page unchanged.
      switch (colorspace)
      {
        case BlendingColorSpace.DeviceRGB:
          new Group(page) { ColorSpace = ColorSpace.DeviceRGB };
          break;
        case BlendingColorSpace.DeviceCMYK:
          new Group(page) { ColorSpace = ColorSpace.DeviceCMYK };
          break;
        case BlendingColorSpace.Auto:
          throw new NotSupportedException(StringTable2.GetString2(-1499994953));
      }
    }

    private void SetPosition(int alignment, DraneZo.Stamp stamp)
    {
      // Example: PosSidesRight (3) gives Center vertically and Right horizontally; PosUpperLeft
      // (7) gives Top and Left.
      switch (alignment)
      {
        case 0:
          stamp.VerticalAlignment = VerticalAlignment.Bottom;
          stamp.HorizontalAlignment = HorizontalAlignment.Center;
          break;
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
      }
    }

            /// <summary>
            /// Plain get and set over idField, which starts at -1.
            /// </summary>
            public int StampId
            {
                get
                {
                    return idField;
                }
                set
                {
                    this.idField = value;
                }
            }
        }
}
