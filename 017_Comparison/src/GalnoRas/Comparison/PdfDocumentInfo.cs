/*
 * Wraps a PDF loaded through the DraneZo library so the comparison engine can use it, opening it
 * from a stream, a file path, a comparison document or an existing DraneZo document. Each loading
 * constructor first chains to the parameterless one, which creates an empty placeholder document
 * and empty working lists, then disposes that placeholder and swaps in the loaded document.
 * Library errors raised while opening are logged and turned into comparison exceptions for bad
 * format or password problems. Any other failure becomes a plain exception carrying a localized
 * message. Dispose releases whichever document is held at that point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Facades;
using GalnoRas.Comparison.Common.Exceptions;
using GalnoRas.Comparison.Interfaces;
using GalnoRas.Comparison.Localization;
using GalnoRas.Comparison.Result;
using Page = DraneZo.Page;

namespace GalnoRas.Comparison
{
    internal sealed partial class PdfDocumentInfo : ComparisonDocumentBase, IDocumentInfo
    {
        /// <summary>
        /// This is readonly, yet the loading constructors still reassign it, because C# allows
        /// assignment to readonly fields inside constructors, including those reached through
        /// chaining.
        /// </summary>
        private readonly DraneZo.Document pdfDocument;
        /// <summary>
        /// Both the stream and path constructors set this, but only the stream constructor copies
        /// it into Size.
        /// </summary>
        private readonly double fileLength;
        private List<Page> pages;
        private readonly List<ComparisonItem> items;
        private List<List<ChangeVisitor>> visitorGroups;

        internal PdfDocumentInfo()
        {
            pdfDocument = new DraneZo.Document();
            elements = new List<ComparisonElement>();
            pages = new List<Page>();
            visitorGroups = new List<List<ChangeVisitor>>();
            items = new List<ComparisonItem>();
            FileType = FileType.PDF;
        }

        internal PdfDocumentInfo(Comparison.Document document) : this(document.Stream, document.Password)
        {
        }

        internal PdfDocumentInfo(DraneZo.Document document) : this()
        {
            // The placeholder created by the chained constructor is disposed before being
            // replaced, so it is not left holding resources.
            pdfDocument.Dispose();
            pdfDocument = document;
            // The license flag passed here is true when the library is in either licensed or trial
            // mode.
            RuntimeKeyLoader.ApplyLicense(pdfDocument, License.IsLicensedMode || License.IsTrialMode);
        }

        internal PdfDocumentInfo(Stream stream) : this(stream, null)
        {
        }

        internal PdfDocumentInfo(Stream stream, string password) : this()
        {
            int pageNumber;
            try
            {
                // Reading Length can throw for streams that do not support seeking. The bare throw
                // below rethrows the original exception with its stack intact after logging it.
                fileLength = stream.Length;
                Size = (long) fileLength;
            }
            catch (Exception lengthException)
            {
                ErrorLogger.LogError(lengthException.Message, lengthException);
                throw;
            }

            ErrorLogger.LogInfo("Opening of the pdf document\n");
            try
            {
                // The stream is rewound so the library reads from the start, even if the caller
                // had already read part of it.
                stream.Position = 0;
                pdfDocument.Dispose();
                pdfDocument = password == null ? new DraneZo.Document(stream) : new DraneZo.Document(stream, password);
                // TrimTrialPages runs before PageCount is read, so the count and PagesInfo
                // describe the document as it stands after that call.
                if (License.IsLicensedMode == false && pdfDocument.Pages.Count > 4)
                {
                    TrimTrialPages();
                }
                PageCount = pdfDocument.Pages.Count;
                PagesInfo = new List<PageInfo>();
                var pdfInfo = new PdfFileInfo(pdfDocument);
                RuntimeKeyLoader.ApplyLicense(pdfDocument, License.IsLicensedMode || License.IsTrialMode);
                // Page numbers are 1-based, so a three-page document yields PageInfo entries 1, 2
                // and 3. The int casts truncate sizes, so a width of 595.3 becomes 595.
                for (pageNumber = 1; pageNumber <= PageCount; pageNumber++)
                {
                    PagesInfo.Add(new PageInfo(pageNumber, (int) pdfInfo.GetPageWidth(pageNumber), (int) pdfInfo.GetPageHeight(pageNumber)));
                }
            }
            catch (InvalidPdfFileFormatException formatException)
            {
                ErrorLogger.LogError(formatException.Message, formatException);
                throw new InvalidDocumentException();
            }
            catch (InvalidPasswordException passwordException)
            {
                ErrorLogger.LogError(passwordException.Message, passwordException);
                // A null password means the caller supplied none, which raises
                // PasswordProtectedFileException. A supplied password that the library rejects
                // raises PasswordRequiredException instead.
                if (password == null)
                {
                    throw new PasswordProtectedFileException();
                }

                throw new PasswordRequiredException();
            }
            catch (NullReferenceException nullException)
            {
                // A NullReferenceException thrown during opening is treated the same way as a
                // malformed file.
                ErrorLogger.LogError(nullException.Message, nullException);
                throw new InvalidDocumentException();
            }
            catch (Exception exception)
            {
                // This catch must stay after the specific catches above, otherwise it would
                // swallow them.
                ErrorLogger.LogError(exception.Message, exception);
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // When the thread's culture has no localized messages, en-US is used instead, so
                // the resolver always receives a supported culture.
                if (!SupportedLocales.IsLocaleSupported(culture))
                {
                    ErrorLogger.LogError("current culture is not supported, set default culture");
                    culture = new System.Globalization.CultureInfo("en-US");
                }

                var resolver = new MessageResolver();
                // The original exception is kept as the inner exception, so its details stay
                // available beyond what was logged.
                throw new Exception(resolver.GetMessage("INCORRECT.PASSWORD", culture), exception);
            }

            ErrorLogger.LogInfo("Pdf document was opened\n");
        }

        internal PdfDocumentInfo(string filePath) : this(filePath, null)
        {
        }

        internal PdfDocumentInfo(string filePath, string password) : this()
        {
            try
            {
                // The file is opened only to read its length, and the using block closes it before
                // the library opens the same path. FileShare.Read lets other readers keep the file
                // open at the same time.
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    fileLength = fileStream.Length;
                }
            }
            catch (Exception lengthException)
            {
                ErrorLogger.LogError(lengthException.Message, lengthException);
                throw;
            }

            ErrorLogger.LogInfo("Opening of the pdf document\n");
            try
            {
                pdfDocument.Dispose();
                // The library opens the file by path itself, so the length measured above comes
                // from a separate open of the same file.
                pdfDocument = password == null ? new DraneZo.Document(filePath) : new DraneZo.Document(filePath, password);
                RuntimeKeyLoader.ApplyLicense(pdfDocument, License.IsLicensedMode || License.IsTrialMode);
            }
            catch (InvalidPdfFileFormatException formatException)
            {
                ErrorLogger.LogError(formatException.Message, formatException);
                throw new InvalidDocumentException();
            }
            catch (InvalidPasswordException passwordException)
            {
                ErrorLogger.LogError(passwordException.Message, passwordException);
                if (password == null)
                {
                    throw new PasswordProtectedFileException();
                }

                throw new PasswordRequiredException();
            }
            catch (NullReferenceException nullException)
            {
                ErrorLogger.LogError(nullException.Message, nullException);
                throw new InvalidDocumentException();
            }
            catch (Exception exception)
            {
                ErrorLogger.LogError(exception.Message, exception);
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                if (!SupportedLocales.IsLocaleSupported(culture))
                {
                    ErrorLogger.LogError("current culture is not supported, set default culture");
                    culture = new System.Globalization.CultureInfo("en-US");
                }

                var resolver = new MessageResolver();
                throw new Exception(resolver.GetMessage("INCORRECT.PASSWORD", culture), exception);
            }

            ErrorLogger.LogInfo("Pdf document was opened\n");
        }

        public FileType FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }

        private FileType fileType;

        public int PageCount
        {
            get { return pageCount; }
            set { pageCount = value; }
        }

        private int pageCount;

        public long Size
        {
            get { return size; }
            set { size = value; }
        }

        private long size;

        public List<PageInfo> PagesInfo
        {
            get { return pagesInfo; }
            set { pagesInfo = value; }
        }

        private List<PageInfo> pagesInfo;

        /// <summary>
        /// Only the wrapped PDF document is released here; the lists are left for the garbage
        /// collector.
        /// </summary>
        public override void Dispose()
        {
            pdfDocument.Dispose();
        }

        private List<ComparisonElement> elements;

        /// <summary>
        /// This holds a single mutable int inside a class, so every holder of the same reference
        /// sees updates to Index.
        /// </summary>
        private sealed class PageIndexHolder
        {
            public int Index;
        }

        /// <summary>
        /// Pairs a list of change records with a shared index holder, so both can be passed around
        /// as one object.
        /// </summary>
        private sealed class PageCompareContext
        {
            public List<ChangeRecord2> Changes;
            public PageIndexHolder IndexHolder;
        }
    }
}
