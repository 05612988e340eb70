using System;
using System.Text;
using System.Threading;

namespace Aspose
{
    namespace Pdf
    {
        /// <summary>
        /// Represents the options used when saving an <see cref="Document" /> as MobiXml format.
        /// </summary>
        /// <example>
        /// The following example demonstrates how to save a <see cref="Document"/> as MobiXml with <see cref="MobiXmlSaveOptions"/>.
        /// <code>
        /// // create new empty document
        /// Document pdfDocument = new Document();
        ///
        /// // add page
        /// Page page = pdfDocument.Pages.Add();
        ///
        /// // insert text paragraph in to the section
        /// page.Paragraphs.Add(new TextFragment("First"));
        ///
        /// // save as MobiXml file
        /// pdfDocument.Save("output.xml", new MobiXmlSaveOptions());
        /// </code>
        /// </example>
        public class MobiXmlSaveOptions : UnifiedSaveOptions
        {
            public MobiXmlSaveOptions()
            {
                // Only the format is set here. Every other option keeps the default from
                // UnifiedSaveOptions.
                SaveFormat = SaveFormat.MobiXml;
            }
        }
    }
}
namespace Aspose
{
    namespace Pdf
    {
        namespace Multithreading
        {
            /// <summary>
            /// Manages cooperative thread interruption using .NET's CancellationTokenSource.
            /// </summary>
            public class InterruptMonitor : IInterruptMonitor, IDisposable
            {
                /// <summary>
                /// ThreadStatic gives each thread its own slot, so a monitor assigned on one thread
                /// is never seen by ThrowIfInterrupted on another thread. Work that moves to a
                /// different thread has to set this value again there. The field initializer must
                /// stay absent, because a ThreadStatic initializer runs only once and does not run
                /// for each thread.
                /// </summary>
                [ThreadStatic]
                private static IInterruptMonitor threadLocalInstance;

                /// <summary>
                /// One source is owned for the whole life of the instance, so once cancelled the
                /// monitor stays cancelled and cannot be reset. Create a new monitor for the next
                /// operation.
                /// </summary>
                private CancellationTokenSource cancellationTokenSource;

                /// <summary>
                /// Initializes a new instance of the <see cref="InterruptMonitor"/> class.
                /// </summary>
                public InterruptMonitor()
                {
                    cancellationTokenSource = new CancellationTokenSource();
                }

                /// <summary>
                /// Gets the <see cref="CancellationToken"/> that can be used
                /// to monitor for interrupt requests.
                /// </summary>
                public CancellationToken CancellationToken => cancellationTokenSource.Token;

                /// <summary>
                /// Gets or sets the thread-local interrupt monitor instance.
                /// </summary>
                public static IInterruptMonitor ThreadLocalInstance
                {
                    get => threadLocalInstance;
                    set => threadLocalInstance = value;
                }

                /// <summary>
                /// Raises an interrupt request.
                /// </summary>
                public virtual void Interrupt()
                {
                    // Cancellation is cooperative and does not stop a running thread. Work ends
                    // only when it next reaches ThrowIfInterrupted on a thread whose slot holds
                    // this monitor, and that check throws OperationCanceledException. Calling this
                    // more than once has no further effect.
                    cancellationTokenSource.Cancel();
                }

                /// <summary>
                /// Checks for cancellation and throws if requested.
                /// </summary>
                internal static void ThrowIfInterrupted()
                {
                    // With no monitor assigned on the current thread, this check does nothing and
                    // the operation cannot be interrupted. The property is read twice, which is
                    // fine only because the field belongs to this thread alone and no other thread
                    // can clear it between the two reads.
                    if (ThreadLocalInstance != null)
                        ThreadLocalInstance.CancellationToken.ThrowIfCancellationRequested();
                }

                /// <summary>
                /// Disposes the monitor and releases resources.
                /// </summary>
                public void Dispose()
                {
                    // This clears the current thread's slot even when that slot holds a different
                    // monitor, or when this monitor was assigned on another thread. Callers should
                    // dispose the monitor on the same thread that assigned it.
                    ThreadLocalInstance = null;
                    // After disposal, reading CancellationToken or calling Interrupt on this
                    // instance throws ObjectDisposedException from the disposed source. Clearing
                    // the thread slot first keeps ThrowIfInterrupted from reaching the disposed
                    // source through it.
                    cancellationTokenSource.Dispose();
                }
            }
        }
    }
}
namespace Aspose
{
    namespace Pdf
    {
        public class ObjectReferenceCorruptedException : PdfException
        {
            /// <summary>
            /// This holds the value of the hard flag. It is true exactly when Create attached the
            /// inner "not fixable" exception, and false when no inner exception is set.
            /// </summary>
            internal readonly bool hasInnerException;
            /// <summary>
            /// The message includes the object number and generation, for example object 12
            /// generation 0 gives "Reference to object (12 0) is corrupted".
            /// </summary>
            private ObjectReferenceCorruptedException(int objNumber, int objGen, PdfException inner, bool hard) : base(string.Format("Reference to object ({0} {1}) is corrupted", objNumber, objGen), inner)
            {
                hasInnerException = hard;
            }

            /// <summary>
            /// A hard corruption always carries an inner PdfException that marks it as not fixable.
            /// A soft one has no inner exception. The constructor is private so that the flag and
            /// the inner exception always match.
            /// </summary>
            internal static ObjectReferenceCorruptedException Create(int objNumber, int objGen, bool hard)
            {
                if (hard)
                    return new ObjectReferenceCorruptedException(objNumber, objGen, new PdfException("Hard object reference corruption is not fixable"), true);

                return new ObjectReferenceCorruptedException(objNumber, objGen, null, false);
            }
        }
    }
}
namespace Aspose
{
    namespace Pdf
    {
        /// <summary>
        /// Specifies options to make a PDF document searchable with OCR.
        /// </summary>
        /// <example>
        /// The following example demonstrates how to make a pdf document searchable with <see cref="OcrSearchablePdfOptions"/>.
        /// <code>
        /// var document = new Document();
        /// # Adds a page with the image to the document.
        /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
        /// var options = new OcrSearchablePdfOptions;
        /// options.Language = OcrLanguage.English;
        /// options.FlattenImages = true;
        /// document.MakeSearchablePdf(options);
        /// document.Save("output.pdf");
        /// </code>
        /// </example>
        namespace Ocr
        {
            public sealed class OcrSearchablePdfOptions
            {
                /// <summary>
                /// The language of the text to be recognised.
                /// By default English language is set.
                /// </summary>
                /// <example>
                /// The following example demonstrates how to make a pdf document searchable with <see cref="OcrSearchablePdfOptions"/>.
                /// <code>
                /// var document = new Document();
                /// # Adds a page with the image to the document.
                /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
                /// var options = new OcrSearchablePdfOptions;
                /// options.Language = OcrLanguage.English;
                /// options.FlattenImages = true;
                /// document.MakeSearchablePdf(options);
                /// document.Save("output.pdf");
                /// </code>
                /// </example>
                public OcrLanguage Language { get; set; }
                /// <summary>
                /// The value indicated whether images must be flattened after recognition.
                /// It's false by default.
                /// </summary>
                /// <example>
                /// The following example demonstrates how to preserve images before performing OCR.
                /// <code>
                /// var document = new Document();
                /// # Adds a page with the image to the document.
                /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
                /// var options = new OcrSearchablePdfOptions;
                /// options.Language = OcrLanguage.English;
                /// options.FlattenImages = true;
                /// document.MakeSearchablePdf(options);
                /// document.Save("output.pdf");
                /// </code>
                /// </example>
                public bool FlattenImages { get; set; }

                /// <summary>
                /// By default images are not flattened, so the original images are kept after
                /// recognition unless FlattenImages is set to true.
                /// </summary>
                public OcrSearchablePdfOptions()
                {
                    Language = OcrLanguage.English;
                    FlattenImages = false;
                }
            }
            /// <summary>
            /// Retrieves text using OCR from a page or a document. Implements the Visitor pattern.
            /// </summary>
            /// <example>
            /// <code>
            /// var document = new Document();
            /// # Adds a page with the image to the document.
            /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
            /// var absorber = new OcrTextAbsorber(new OcrTextRecognitionOptions());
            /// absorber.Visit(document);
            /// $"The document contains following text: {absorber.Text}."
            /// </code>
            /// </example>
            public sealed partial class OcrTextAbsorber
            {
                private readonly OcrTextRecognitionOptions options;
                private string text;

                public OcrTextAbsorber(OcrTextRecognitionOptions options)
                {
                    // The options reference is stored and not copied, so changes made to the
                    // options object later still affect later Visit calls.
                    if (options == null)
                        throw new ArgumentNullException(nameof(options));
                    this.options = options;
                    // Text starts empty so that reading it before any Visit never returns null.
                    text = string.Empty;
                }

                public OcrTextRecognitionOptions Options => options;

                /// <summary>
                /// Return absorbed text.
                /// </summary>
                /// <example>
                /// <code>
                /// var document = new Document();
                /// # Adds a page with the image to the document.
                /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
                /// var absorber = new OcrTextAbsorber(new OcrTextRecognitionOptions());
                /// absorber.Visit(document);
                /// $"The document contains following text: {absorber.Text}."
                /// </code>
                /// </example>
                public string Text => text;

                /// <summary>
                /// Visits document to retrieves all the pages. Sets Text value with the result of OCR.
                /// </summary>
                /// <param name="document">The document to be visited.</param>
                /// <example>
                /// <code>
                /// var document = new Document();
                /// # Adds a page with the image to the document.
                /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
                /// var absorber = new OcrTextAbsorber(new OcrTextRecognitionOptions());
                /// absorber.Visit(document);
                /// $"The document contains following text: {absorber.Text}."
                /// </code>
                /// </example>
                public void Visit(Document document)
                {
                    if (document == null)
                        throw new ArgumentNullException(nameof(document));

                    var stringBuilder = new StringBuilder();
                    bool first = true;
                    // One engine is shared across all pages of the document and is disposed when
                    // the loop ends, even if recognition of a page throws.
                    using (var imageOcrEngine = new ImageOcrEngine(document))
                    {
                        // The separator goes between pages only, never before the first page or
                        // after the last. For example, three pages with the default separator give
                        // "A\nB\nC". A document with no pages leaves Text empty.
                        foreach (Page page in document.Pages)
                        {

                            if (!first)
                                stringBuilder.Append(options.PageSeparator);

                            stringBuilder.Append(RecognizeTextFromPageImages(imageOcrEngine, page));

                            first = false;
                        }
                    }

                    // Text is replaced only after every page has been recognized. If recognition
                    // fails partway through, the text from the previous Visit is kept.
                    text = stringBuilder.ToString();
                }

                /// <summary>
                /// Visits page to retrieves text. Sets Text value with the result of OCR.
                /// </summary>
                /// <param name="page">The page to be visited.</param>
                /// <example>
                /// <code>
                /// var document = new Document();
                /// # Adds a page with the image to the document.
                /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
                /// var absorber = new OcrTextAbsorber(new OcrTextRecognitionOptions());
                /// absorber.Visit(document);
                /// $"The document contains following text: {absorber.Text}."
                /// </code>
                /// </example>
                public void Visit(Page page)
                {
                    if (page == null)
                        throw new ArgumentNullException(nameof(page));

                    using (var imageOcrEngine = new ImageOcrEngine(page.ParentDocument))
                    {
                        // Each call replaces the text from any earlier Visit; results do not add
                        // up across calls. The engine is built from the page's parent document.
                        text = RecognizeTextFromPageImages(imageOcrEngine, page);
                    }
                }
            }
            /// <summary>
            /// Specifies OCR options.
            /// </summary>
            /// <example>
            /// <code>
            /// var document = new Document();
            /// # Adds a page with the image to the document.
            /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
            /// var absorber = new OcrTextAbsorber(new OcrTextRecognitionOptions());
            /// absorber.Visit(document);
            /// $"The document contains following text: {absorber.Text}."
            /// </code>
            /// </example>
            public sealed class OcrTextRecognitionOptions
            {
                private int resolution;
                private string pageSeparator;

                /// <summary>
                /// The language of the text to be recognised.
                /// Default value is English.
                /// </summary>
                /// <example>
                /// The following example demonstrates setting the specific language for <see cref="OcrTextRecognitionOptions"/>
                /// <code>
                /// var document = new Document();
                /// # Adds a page with the image to the document.
                /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
                /// # The absorber to be used to retrieve the text.
                /// var absorber = new OcrTextAbsorber(new OcrTextRecognitionOptions());
                /// absorber.Visit(document);
                /// $"The document contains following text: {absorber.Text}."
                /// </code>
                /// </example>
                public OcrLanguage Language { get; set; }
                /// <summary>
                /// Resolution used for converting PDF pages to images for OCR.
                /// Default value is 300.
                /// </summary>
                /// <example>
                /// The following example demonstrates the usage of <see cref="OcrTextRecognitionOptions.Resolution"/>
                /// <code>
                /// var document = new Document();
                /// # Adds a page with the image to the document.
                /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
                /// var options = new OcrTextRecognitionOptions();
                /// # The absorber to be used to retrieve the text.
                /// var absorber = new OcrTextAbsorber(options);
                /// absorber.Visit(document);
                /// $"The document contains following text: {absorber.Text}."
                /// </code>
                /// </example>
                public int Resolution
                {
                    get => resolution;
                    set
                    {
                        // Zero and negative values are rejected. Any positive value is accepted
                        // here with no upper limit.
                        if (value <= 0)
                            throw new ArgumentOutOfRangeException(nameof(value), value, "Value should be greater than zero");
                        resolution = value;
                    }
                }
                /// <summary>
                /// Separator between pages.
                /// Default value is new line character.
                /// </summary>
                /// <example>
                /// The following example demonstrates the usage of <see cref="PageSeparator"/> with custom character as separator.
                /// <code>
                /// var document = new Document();
                /// # Adds a page with the image to the document.
                /// AddPageWithImage(document, ImageDirectory + @"t_1.png");
                /// var options = new OcrTextRecognitionOptions();
                /// # Setting separator as custom character.
                /// options.PageSeparator= "*";
                /// # The absorber to be used to retrieve the text.
                /// var absorber = new OcrTextAbsorber(options);
                /// absorber.Visit(document);
                /// $"The document contains following text: {absorber.Text}."
                /// </code>
                /// </example>
                public string PageSeparator
                {
                    get => pageSeparator;
                    set
                    {
                        // Null is rejected because the separator is appended between pages. An
                        // empty string is allowed and joins the pages' text with nothing between
                        // them.
                        if (value == null)
                            throw new ArgumentNullException(nameof(value), "Value can't be null");
                        pageSeparator = value;
                    }
                }

                public OcrTextRecognitionOptions()
                {
                    Language = OcrLanguage.English;
                    // The backing fields are set directly, so these defaults skip the setter
                    // checks; 300 and "\n" satisfy those checks anyway.
                    resolution = 300;
                    pageSeparator = "\n";
                }
            }
        }
    }
}
namespace Aspose
{
    namespace Pdf
    {
        public class OcspSettings
        {
            public OcspSettings(string serverUrl)
            {
                // The URL is stored as given, with no null or format check.
                ServerUrl = serverUrl;
                // The timeout is in milliseconds, so 20000 means 20 seconds. The property setter
                // accepts any int with no range check.
                RequestTimeout = 20000;
            }

            /// <summary>
            /// Gets or sets value of timeout for a request in milliseconds. 20000 by default.
            /// </summary>
            public int RequestTimeout { get; set; }

            /// <summary>
            /// Gets or sets OCSP server URL.
            /// </summary>
            public string ServerUrl { get; set; }
        }
    }
}
namespace Aspose
{
    namespace Pdf
    {
        /// <summary>
        /// Represents the options used when importing PDF <see cref="Document" /> from OFD format.
        /// </summary>
        public class OfdLoadOptions : LoadOptions
        {
            public OfdLoadOptions()
            {
                // Only the format is set here. Every other option keeps the default from
                // LoadOptions.
                LoadFormat = LoadFormat.OFD;
            }
        }
    }
}
