/*
 * Creates and loads documents, images, archives, fonts, finance files and bitmaps through the
 * Aspose libraries and System.Drawing, and licenses most results before returning them. Most
 * methods follow one sequence: rewind a seekable input with ResetStreamPosition, take a lock
 * object that belongs to that method alone, construct or load the object, then call ApplyLicense
 * on the matching licenser from LicenserRegistry with License.HasValidLicense and
 * ProductInfo.Instance(). Some methods license the load options before the constructor reads them,
 * and others license the finished object afterwards. Because each method has its own lock,
 * concurrent calls to one method wait for each other, but calls to different methods, even for the
 * same product, do not. The only state in the class is these static readonly lock objects.
 */
#nullable enable
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Finance.Ofx;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Inline;
using Aspose.Font;
using Aspose.Font.Sources;
using Aspose.Slides;
using Aspose.Svg.ImageVectorization;
using PribeVik;
using Aspose.BarCode.Generation;
using System.Text;
using SdBitmap = System.Drawing.Bitmap;
using SdPixelFormat = System.Drawing.Imaging.PixelFormat;
using Word_Document = ZenbeMex.Document;
using FileTypes = GalnoRas.Conversion.FileTypes;

/// <summary>
/// A thread-aware wrapper around Aspose.[Product] classes.
/// </summary>
internal static class DocumentLoader2
{
    #region Lock for Aspose.cad
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadCad = new object();

    /// <inheritdoc cref="ZenviNor.Image"/>
    public static ZenviNor.Image LoadCad(Stream stream) => LoadCadWithOptions(stream, new ZenviNor.LoadOptions());

    /// <inheritdoc cref="ZenviNor.Image" />
    public static ZenviNor.Image LoadCadWithOptions(Stream input, ZenviNor.LoadOptions? loadOptions)
    {
        // The rewind happens before the lock is taken, so a seekable stream starts at offset 0
        // even if the caller has already read from it.
        ResetStreamPosition(input);
        // Only LoadCad and LoadCadWithOptions use LockLoadCad, because LoadCad delegates here; no
        // other loader waits on this lock.
        lock (LockLoadCad)
        {
            // LoadCad always arrives with a fresh default LoadOptions, while direct callers may
            // pass null, and that value reaches Load unchanged.
            ZenviNor.Image eldeTix = ZenviNor.Image.Load(input, loadOptions);
            // The license is applied to the image Load returns, so licensing comes after the
            // stream has been parsed.
            LicenserRegistry.GetCadLicenser().ApplyLicense(eldeTix, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return eldeTix;
        }
    }
    #endregion

    #region Lock for Dranezo
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreatePdf = new object();

    /// <inheritdoc cref="DraneZo.Document"/>
    public static DraneZo.Document CreatePdf()
    {
        // GetDocumentFactory takes and releases LockCreateDocumentFactory before LockCreatePdf is
        // acquired, so the two locks are never held at once and cannot block each other in reverse
        // order.
        var documentFactory = GetDocumentFactory();
        lock (LockCreatePdf)
        {
            // A new factory is built for every call, so each empty PDF document comes from its own
            // freshly licensed factory.
            return documentFactory.CreateDocument();
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadPdfWithOptions = new object();

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadPdf = new object();

    /// <inheritdoc cref="DraneZo.Document(Stream)"/>
    public static DraneZo.Document LoadPdf(Stream input, string? password)
    {
        // Rewinding comes first, so the factory reads the whole stream even when the caller has
        // already read part of it.
        ResetStreamPosition(input);

        // The factory is fetched outside LockLoadPdf, so building and licensing it is serialized
        // only by LockCreateDocumentFactory.
        var documentFactory = GetDocumentFactory();
        // LoadPdf and LoadPdfWithOptions use different lock objects, so a password load and an
        // options load can run at the same time.
        lock (LockLoadPdf)
        {
            // The password is passed as given; a null password reaches CreateDocument unchanged.
            return documentFactory.CreateDocument(input, password);
        }
    }

    /// <inheritdoc cref="DraneZo.Document(Stream, DraneZo.LoadOptions)"/>
    public static DraneZo.Document LoadPdfWithOptions(Stream input, DraneZo.LoadOptions? loadOptions)
    {
        // The rewind lets the copy made below start from the beginning of a seekable input.
        ResetStreamPosition(input);

        var documentFactory = GetDocumentFactory();
        // The copy into memory happens while the lock is held, so large inputs keep other callers
        // of this method waiting during the copy as well as the load.
        lock (LockLoadPdfWithOptions)
        {
            // The factory receives this in-memory stream rather than the caller's stream, and the
            // using block disposes it once CreateDocument has returned.
            using (MemoryStream memoryStream = StreamUtilities.ToMemoryStream(input))
            {
                // Setting Position to 0 makes reading start at the first byte, whatever position
                // ToMemoryStream left behind.
                memoryStream.Position = 0;
                // A null loadOptions is passed through to the factory as is.
                return documentFactory.CreateDocument(memoryStream, loadOptions);
            }
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateDocumentFactory = new object();

    /// <summary>
    /// Instances the zaldeTorocument factory.
    /// </summary>
    /// <returns></returns>
    private static DraneZo.DocumentFactory GetDocumentFactory()
    {
        // The lock covers only construction and licensing of one factory; nothing is cached, so
        // every caller of this helper pays for a new factory.
        lock (LockCreateDocumentFactory)
        {
            var factory = new DraneZo.DocumentFactory();
            // The factory is licensed before it is returned, which is why CreatePdf and both PDF
            // loaders can use it without licensing again.
            LicenserRegistry.GetPdfLicenser().ApplyLicense(factory, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return factory;
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreatePdfFileEditor = new object();

    /// <inheritdoc cref="DraneZo.Facades.PdfFileEditor"/>
    public static DraneZo.Facades.PdfFileEditor CreatePdfFileEditor()
    {
        // Unlike the PDF loaders, the editor is built directly and not through GetDocumentFactory.
        lock (LockCreatePdfFileEditor)
        {
            var pdfFileEditor = new DraneZo.Facades.PdfFileEditor();
            // The editor is licensed with the same PDF licenser that GetDocumentFactory uses for
            // factories.
            LicenserRegistry.GetPdfLicenser().ApplyLicense(pdfFileEditor, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return pdfFileEditor;
        }
    }
    #endregion

    #region Lock for Aspose.cells
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateSpreadsheet = new object();

    /// <inheritdoc cref="Aspose.Cells.Workbook"/>
    public static Aspose.Cells.Workbook CreateSpreadsheet()
    {
        // The lock covers both the empty workbook constructor and the license call.
        lock (LockCreateSpreadsheet)
        {
            var workbook = new Aspose.Cells.Workbook();
            // For a new workbook the license goes onto the workbook itself, because no load
            // options exist on this path.
            LicenserRegistry.GetCellsLicenser().ApplyLicense(workbook, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return workbook;
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadSpreadsheet = new object();

    /// <inheritdoc cref="Aspose.Cells.Workbook(Stream, Aspose.Cells.LoadOptions)"/>
    public static Aspose.Cells.Workbook LoadSpreadsheet(Stream input, Aspose.Cells.LoadOptions? loadOptions)
    {
        // The stream is rewound before LockLoadSpreadsheet is taken, so waiting callers have
        // already positioned their own streams.
        ResetStreamPosition(input);
        lock (LockLoadSpreadsheet)
        {
            // Here the license is applied to the load options before the workbook constructor
            // reads them; loadOptions is passed as given, including null.
            LicenserRegistry.GetCellsLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // The order matters: the workbook is built from options that have already been
            // licensed.
            return new Aspose.Cells.Workbook(input, loadOptions);
        }
    }
    #endregion

    #region Lock for Aspose.Diagram
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadDiagram = new object();

    /// <inheritdoc cref="Aspose.Diagram.Diagram(Stream, Aspose.Diagram.LoadOptions)"/>
    public static Aspose.Diagram.Diagram LoadDiagram(Stream input, FileTypes.DiagramFileType sourceFileFormat)
    {
        // The format table is rebuilt on every call and maps each of the thirteen project diagram
        // types to the library's LoadFileFormat member of the same name.
        Dictionary<FileTypes.DiagramFileType, Aspose.Diagram.LoadFileFormat> fileFormatAspsose = new Dictionary<FileTypes.DiagramFileType, Aspose.Diagram.LoadFileFormat>();
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vdw, Aspose.Diagram.LoadFileFormat.Vdw);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vdx, Aspose.Diagram.LoadFileFormat.Vdx);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vsd, Aspose.Diagram.LoadFileFormat.Vsd);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vsdm, Aspose.Diagram.LoadFileFormat.Vsdm);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vsdx, Aspose.Diagram.LoadFileFormat.Vsdx);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vss, Aspose.Diagram.LoadFileFormat.Vss);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vssm, Aspose.Diagram.LoadFileFormat.Vssm);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vssx, Aspose.Diagram.LoadFileFormat.Vssx);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vst, Aspose.Diagram.LoadFileFormat.Vst);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vstm, Aspose.Diagram.LoadFileFormat.Vstm);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vstx, Aspose.Diagram.LoadFileFormat.Vstx);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vsx, Aspose.Diagram.LoadFileFormat.Vsx);
        fileFormatAspsose.Add(FileTypes.DiagramFileType.Vtx, Aspose.Diagram.LoadFileFormat.Vtx);

        // Options are built before the lock, so an unmapped sourceFileFormat makes the indexer
        // throw KeyNotFoundException before the stream is touched or the lock is taken.
        var loadOptions = new Aspose.Diagram.LoadOptions
        {
            LoadFormat = fileFormatAspsose[sourceFileFormat],
            CultureInfo = System.Globalization.CultureInfo.CurrentCulture
        };
        // The rewind comes after the options are built, so a lookup failure leaves the caller's
        // stream position unchanged.
        ResetStreamPosition(input);
        lock (LockLoadDiagram)
        {
            // The license is applied to the diagram load options, which already carry LoadFormat
            // and the calling thread's current culture.
            LicenserRegistry.GetDiagramLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // For example, a DiagramFileType.Vsdx input is read with LoadFormat set to
            // LoadFileFormat.Vsdx, so the format is set by the caller and not detected here.
            return new Aspose.Diagram.Diagram(input, loadOptions);
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateDiagram = new object();

    /// <summary>
    /// Create Diagram
    /// </summary>
    /// <returns></returns>
    public static Aspose.Diagram.Diagram CreateDiagram()
    {
        // LockCreateDiagram is separate from LockLoadDiagram, so creating a diagram does not wait
        // for a load in progress.
        lock (LockCreateDiagram)
        {
            var diagram = new Aspose.Diagram.Diagram();
            // A new diagram has no load options, so the license is applied to the diagram object.
            LicenserRegistry.GetDiagramLicenser().ApplyLicense(diagram, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return diagram;
        }
    }
    #endregion

    #region Lock for Selneno
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateImage = new object();

    /// <inheritdoc cref="SelneNo.Image"/>
    public static SelneNo.Image CreateImage(SelneNo.ImageOptionsBase createOptions, int width, int height)
    {
        // The lock covers both Image.Create and the license call for images created with the same
        // method.
        lock (LockCreateImage)
        {
            // createOptions, width and height reach SelneNo.Image.Create unchanged; this method
            // checks none of them.
            SelneNo.Image img = SelneNo.Image.Create(createOptions, width, height);
            // Created and loaded images are licensed with the same imaging licenser.
            LicenserRegistry.GetImagingLicenser().ApplyLicense(img, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return img;

        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadImage = new object();

    /// <inheritdoc cref="SelneNo.Image"/>
    public static SelneNo.Image LoadImage(Stream input)
    {
        // Rewinding here lets Image.Load read from offset 0 on seekable input.
        ResetStreamPosition(input);
        lock (LockLoadImage)
        {
            // No load options are passed, so the format is chosen by whatever Image.Load does with
            // the raw stream.
            SelneNo.Image img = SelneNo.Image.Load(input);
            LicenserRegistry.GetImagingLicenser().ApplyLicense(img, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return img;
        }
    }
    #endregion

    #region Lock for Aspose.Email
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadPersonalStorage = new object();

    /// <inheritdoc cref="Aspose.Email.Storage.Pst.PersonalStorage"/>
    public static Aspose.Email.Storage.Pst.PersonalStorage LoadPersonalStorage(Stream input)
    {
        // Each Aspose.Email method below has its own lock, so PST, MSG, vCard, MBOX, NSF and OLM
        // loads do not wait for each other.
        ResetStreamPosition(input);
        lock (LockLoadPersonalStorage)
        {
            // The storage options are created inside the lock for every call, with Writable set to
            // false.
            var loadOptions = new Aspose.Email.Storage.Pst.PersonalStorageLoadOptions
            {
                Writable = false
            };
            // The license goes onto the options before FromStream reads them.
            LicenserRegistry.GetEmailLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return Aspose.Email.Storage.Pst.PersonalStorage.FromStream(input, loadOptions);
        }

    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadMail = new object();

    /// <inheritdoc cref="Aspose.Email.LoadOptions"/>
    public static Aspose.Email.MailMessage LoadMail(Stream input, Aspose.Email.LoadOptions? loadOptions)
    {
        // The rewind happens before LockLoadMail, outside the serialized section.
        ResetStreamPosition(input);
        lock (LockLoadMail)
        {
            // loadOptions is licensed as given; unlike LoadMbox, a null value is not replaced
            // here.
            LicenserRegistry.GetEmailLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // MailMessage.Load receives the same options object that was just licensed.
            return Aspose.Email.MailMessage.Load(input, loadOptions);
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadVcf = new object();

    /// <inheritdoc cref="Aspose.Email.PersonalInfo.VCard.VCardLoadOptions"/>
    public static List<Aspose.Email.PersonalInfo.VCard.VCardContact> LoadVCardContacts(Stream input, Aspose.Email.PersonalInfo.VCard.VCardLoadOptions? loadOptions)
    {
        // The same email licenser is used here as for messages and storage files.
        ResetStreamPosition(input);
        lock (LockLoadVcf)
        {
            // The vCard options are licensed before LoadAsMultiple reads them, and null is passed
            // through unchanged.
            LicenserRegistry.GetEmailLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // LoadAsMultiple returns a list, so one stream holding several contacts yields one
            // entry for each contact.
            return Aspose.Email.PersonalInfo.VCard.VCardContact.LoadAsMultiple(input, loadOptions);
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadMbox = new object();

    /// <inheritdoc cref="Aspose.Email.Storage.Mbox.MboxrdStorageReader"/>
    public static Aspose.Email.Storage.Mbox.MboxrdStorageReader LoadMbox(Stream input, Aspose.Email.Storage.Mbox.MboxLoadOptions? loadOptions)
    {
        // The reader is built straight from the stream, so a seekable input is rewound first.
        ResetStreamPosition(input);
        lock (LockLoadMbox)
        {
            // A null argument is replaced with default MboxLoadOptions, so ApplyLicense and the
            // reader always receive an options object.
            if (loadOptions == null) loadOptions = new Aspose.Email.Storage.Mbox.MboxLoadOptions();
            // Licensing comes after the null check so that a default options object is licensed
            // too.
            LicenserRegistry.GetEmailLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return new Aspose.Email.Storage.Mbox.MboxrdStorageReader(input, loadOptions);
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadNsf = new object();

    /// <inheritdoc cref="Aspose.Email.Storage.Nsf.NotesStorageFacility"/>
    public static Aspose.Email.Storage.Nsf.NotesStorageFacility LoadNsf(Stream input)
    {
        // This loader takes no options from the caller; each call builds its own default
        // NsfLoadOptions.
        ResetStreamPosition(input);
        lock (LockLoadNsf)
        {
            Aspose.Email.Storage.Nsf.NsfLoadOptions loadOptions = new Aspose.Email.Storage.Nsf.NsfLoadOptions();
            // The new options are licensed before the NotesStorageFacility constructor reads them.
            LicenserRegistry.GetEmailLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return new Aspose.Email.Storage.Nsf.NotesStorageFacility(input, loadOptions);
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadOlm = new object();

    /// <inheritdoc cref="Aspose.Email.Storage.Olm.OlmStorage"/>
    public static Aspose.Email.Storage.Olm.OlmStorage LoadOlm(Stream input)
    {
        // OLM storage is opened without load options, so the license is applied afterwards to the
        // storage object.
        ResetStreamPosition(input);
        lock (LockLoadOlm)
        {
            // FromStream reads from the rewound stream while LockLoadOlm is held.
            Aspose.Email.Storage.Olm.OlmStorage olmStorage = Aspose.Email.Storage.Olm.OlmStorage.FromStream(input);
            // The license is applied after the storage has been opened.
            LicenserRegistry.GetEmailLicenser().ApplyLicense(olmStorage, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return olmStorage;
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadMapiMail = new object();

    /// <inheritdoc cref="Aspose.Email.LoadOptions"/>
    public static Aspose.Email.Mapi.MapiMessage LoadMapiMessage(Stream input, Aspose.Email.LoadOptions? loadOptions)
    {
        // MAPI messages have their own lock, LockLoadMapiMail, separate from LockLoadMail.
        ResetStreamPosition(input);
        lock (LockLoadMapiMail)
        {
            // As in LoadMail, the options are licensed as given, null included, before the message
            // is parsed.
            LicenserRegistry.GetEmailLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return Aspose.Email.Mapi.MapiMessage.Load(input, loadOptions);
        }
    }
    #endregion

    #region Lock for Aspose.html
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadHtml = new object();

    /// <inheritdoc cref="Aspose.Html.HTMLDocument"/>
    public static Aspose.Html.HTMLDocument LoadHtml(Stream input, string documentName, Aspose.Html.Configuration config, AutoResetEvent? waitHandle)
    {
         // The stream is rewound before the lock, then navigated from its start below.
         ResetStreamPosition(input);
        lock (LockLoadHtml)
        {
            // The document is created empty from config; its content arrives only through
            // Navigate.
            Aspose.Html.HTMLDocument document = new Aspose.Html.HTMLDocument(config);
            // The handler is attached before Navigate, so it also sees a Complete state reached
            // while Navigate is still running.
            document.OnReadyStateChange += (e_sender, e) =>
            {
                // Only the Complete ready state signals the caller; other state changes are
                // ignored.
                if (document.ReadyState == Aspose.Html.Rendering.DocumentReadyState.Complete)
                {
                    // A null waitHandle means the caller asked for no signal, and the handler does
                    // nothing.
                    if (null != waitHandle)
                    {
                        // Set releases whoever waits on the handle once the document reports
                        // Complete.
                        waitHandle.Set();
                        // Clearing the captured variable makes later Complete notifications skip
                        // the Set, so the handle is signaled at most once by this document.
                        waitHandle = null;
                    }
                }

            };
            // The document is licensed after the handler is attached and before Navigate loads
            // content into it.
            LicenserRegistry.GetHtmlLicenser().ApplyLicense(document, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // documentName is passed with the stream to Navigate as given.
            document.Navigate(input, documentName);
            // The document is returned once Navigate returns; callers that need a finished load
            // wait on waitHandle.
            return document;
        }
    }
    #endregion

    #region Lock for Aspose.note
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadNote = new object();

    /// <inheritdoc cref="Aspose.Note.Document"/>
    public static Aspose.Note.Document LoadNoteBook(Stream input, Aspose.Note.LoadOptions loadOptions)
    {
        // The rewind happens before LockLoadNote is taken.
        ResetStreamPosition(input);
        lock (LockLoadNote)
        {
            // The notebook options are licensed before the constructor reads them; loadOptions is
            // not checked for null.
            LicenserRegistry.GetNoteLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // The document is built from the licensed options and the rewound stream.
            return new Aspose.Note.Document(input, loadOptions);
        }
    }
    #endregion

    #region Lock for Aspose.slides


    /// <inheritdoc cref="Aspose.Slides.Presentation"/>
    public static Presentation CreatePresentation()
    {
        // This method takes no lock, so concurrent calls create and license presentations in
        // parallel.
        var presentation = new Presentation();
        // A new presentation has no load options, so the license goes onto the presentation
        // object.
        LicenserRegistry.GetSlidesLicenser().ApplyLicense(presentation, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
        return presentation;
    }

    /// <inheritdoc cref="Aspose.Slides.Presentation(Stream, Aspose.Slides.LoadOptions)"/>
    public static Presentation LoadPresentation(Stream input, Aspose.Slides.LoadOptions loadOptions)
    {
        // Loading presentations is also done without a lock, right after rewinding.
        ResetStreamPosition(input);
        // The license is applied to loadOptions before the Presentation constructor reads them.
        LicenserRegistry.GetSlidesLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
        // The presentation is built from the stream and the licensed options.
        return new Presentation(input, loadOptions);
    }
    #endregion

    #region Lock for PribeVik

    /// <inheritdoc cref="PribeVik.Project"/>
    public static Project LoadProject(Stream input)
    {
        // Projects are loaded without a lock; only the stream is rewound first.
        ResetStreamPosition(input);
        // The constructor gets the stream alone, with no load options.
        Project project = new Project(input);
        // Because no options are used, the task licenser licenses the loaded project object.
        LicenserRegistry.GetTaskLicenser().ApplyLicense(project, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
        return project;
    }

    #endregion

    #region Lock for Aspose.words



    /// <inheritdoc cref="Word_Document"/>
    public static Word_Document CreateWordDocument()
    {
        // Creating a word document takes no lock, unlike LoadDocument below.
        Word_Document document = new Word_Document();
        // The new document is licensed directly, since no load options exist on this path.
        LicenserRegistry.GetWordLicenser().ApplyLicense(document, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
        return document;
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadWordprocessingDocument = new object();

    /// <inheritdoc cref="ZenbeMex.Document(Stream, ZenbeMex.Loading.LoadOptions)"/>
    public static Word_Document LoadDocument(Stream input, ZenbeMex.Loading.LoadOptions loadOptions)
    {
        // The rewind happens before LockLoadWordprocessingDocument.
        ResetStreamPosition(input);
        lock (LockLoadWordprocessingDocument)
        {
            // options holds the value of loadOptions; ApplyLicense is given options while the
            // constructor below is given loadOptions.
            ZenbeMex.Loading.LoadOptions options = loadOptions;

            // Licensing happens before the document constructor runs.
            LicenserRegistry.GetWordLicenser().ApplyLicense(options, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());

            // The document is constructed from the rewound stream inside the lock.
            return new Word_Document(input, loadOptions);

        }
    }

    #endregion

    #region Lock for Aspose.Zip

    /// <summary>
    /// Locker for Archive
    /// </summary>
    private static readonly object LockCreateArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Archive"/>
    public static Aspose.Zip.Archive CreateArchive()
    {
        // LockCreateArchive is separate from LockCreateZipArchive, so this method and
        // CreateZipArchive do not wait for each other.
        lock (LockCreateArchive)
        {
            // The typed null selects the constructor overload that takes ArchiveEntrySettings, so
            // the call is not ambiguous.
            var archive = new Aspose.Zip.Archive((Aspose.Zip.Saving.ArchiveEntrySettings)null);
            // Every Aspose.Zip method in this region uses the same zip licenser on the archive it
            // returns.
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Locker for Zip
    /// </summary>
    private static readonly object LockCreateZipArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Archive"/>
    public static Aspose.Zip.Archive CreateDefaultZipArchive()
        => CreateZipArchive(new Aspose.Zip.Saving.ArchiveEntrySettings());

    /// <inheritdoc cref="Aspose.Zip.Archive.Archive(Aspose.Zip.Saving.ArchiveEntrySettings)"/>
    public static Aspose.Zip.Archive CreateZipArchive(Aspose.Zip.Saving.ArchiveEntrySettings options)
    {
        // CreateDefaultZipArchive delegates here, so both share LockCreateZipArchive.
        lock (LockCreateZipArchive)
        {
            // options reaches the constructor unchanged; CreateDefaultZipArchive passes a fresh
            // default ArchiveEntrySettings.
            var archive = new Aspose.Zip.Archive(options);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <inheritdoc cref="Aspose.Zip.Archive"/>
    public static Aspose.Zip.Archive LoadZipArchive(Stream input)
        => LoadZipArchiveWithOptions(input, null);

    /// <summary>
    /// Locker for Zip
    /// </summary>
    private static readonly object LockLoadZipArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Archive(Stream, Aspose.Zip.ArchiveLoadOptions, Aspose.Zip.Saving.ArchiveEntrySettings)"/>
    public static Aspose.Zip.Archive LoadZipArchiveWithOptions(Stream input, Aspose.Zip.ArchiveLoadOptions? options)
    {
        // LoadZipArchive passes null options and ends up here too, so both overloads use the same
        // rewind and lock.
        ResetStreamPosition(input);
        lock (LockLoadZipArchive)
        {
            // A null options argument is replaced with default ArchiveLoadOptions, so the
            // constructor always receives an instance.
            Aspose.Zip.ArchiveLoadOptions options2 = options ?? new Aspose.Zip.ArchiveLoadOptions();
            // The typed null for the entry settings picks the three-parameter constructor that
            // matches the load options.
            var archive = new Aspose.Zip.Archive(input, options2, (Aspose.Zip.Saving.ArchiveEntrySettings)null);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // The archive is licensed after it has been opened over the stream.
            return archive;
        }
    }

    /// <summary>
    /// Lock object for Load7ZipArchive, used by no other method.
    /// </summary>
    private static readonly object LockLoad7ZipArchve = new object();

    /// <inheritdoc cref="Aspose.Zip.SevenZip.SevenZipArchive(Stream, string)" />
    public static Aspose.Zip.SevenZip.SevenZipArchive Load7ZipArchive(Stream input)
    {
        // The rewind lets the 7z archive be opened from the first byte of a seekable stream.
        ResetStreamPosition(input);
        lock (LockLoad7ZipArchve)
        {
            // The string cast selects the constructor overload that takes a Stream and a string,
            // with null as that string.
            var archive = new Aspose.Zip.SevenZip.SevenZipArchive(input, (string)null);
            // The archive is licensed after it has been opened.
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Locker for 7Zip
    /// </summary>
    private static readonly object LockCreate7ZipArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.SevenZip.SevenZipArchive"/>
    public static Aspose.Zip.SevenZip.SevenZipArchive CreateDefault7ZipArchive()
        => Create7ZipArchiveWithSettings(new Aspose.Zip.Saving.SevenZipEntrySettings());

    /// <inheritdoc cref="Aspose.Zip.SevenZip.SevenZipArchive(Aspose.Zip.Saving.SevenZipEntrySettings)"/>
    public static Aspose.Zip.SevenZip.SevenZipArchive Create7ZipArchiveWithSettings(Aspose.Zip.Saving.SevenZipEntrySettings options)
    {
        // CreateDefault7ZipArchive delegates here with default SevenZipEntrySettings, so both
        // share this lock.
        lock (LockCreate7ZipArchive)
        {
            // The settings reach the constructor as given.
            var archive = new Aspose.Zip.SevenZip.SevenZipArchive(options);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Locker for Rar
    /// </summary>
    private static readonly object LockLoadRarArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Rar.RarArchive(Stream)" />
    public static Aspose.Zip.Rar.RarArchive LoadRarArchive(Stream input)
        => LoadRarArchiveWithOptions(input, null);

    /// <inheritdoc cref="Aspose.Zip.Rar.RarArchive(Stream, Aspose.Zip.Rar.RarArchiveLoadOptions)" />
    public static Aspose.Zip.Rar.RarArchive LoadRarArchiveWithOptions(Stream input, Aspose.Zip.Rar.RarArchiveLoadOptions? options)
    {
        // LoadRarArchive delegates here with null options, so both overloads share
        // LockLoadRarArchive.
        ResetStreamPosition(input);
        lock (LockLoadRarArchive)
        {
            // Null options become a default RarArchiveLoadOptions instance before construction.
            Aspose.Zip.Rar.RarArchiveLoadOptions options2 = options ?? new Aspose.Zip.Rar.RarArchiveLoadOptions();
            // The archive is opened over the rewound stream with the options chosen above.
            Aspose.Zip.Rar.RarArchive archive = new Aspose.Zip.Rar.RarArchive(input, options2);
            // Licensing happens after the archive object exists.
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Locker for GZip
    /// </summary>
    private static readonly object LockLoadGZipArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Gzip.GzipArchive(Stream, bool)"/>
    public static Aspose.Zip.Gzip.GzipArchive LoadGzipArchive(Stream input)
    {
        // The gzip loader rewinds before LockLoadGZipArchive is taken.
        ResetStreamPosition(input);
        lock (LockLoadGZipArchive)
        {
            // The archive is opened over the caller's stream with false for the constructor's bool
            // argument.
            var archive = new Aspose.Zip.Gzip.GzipArchive(input, false);
            // The gzip archive is licensed after opening.
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Locker for GZip Create Archive
    /// </summary>
    private static readonly object LockCreateGZipArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Gzip.GzipArchive()"/>
    public static Aspose.Zip.Gzip.GzipArchive CreateGzipArchive()
    {
        // Creating a gzip archive has its own lock, separate from loading one.
        lock (LockCreateGZipArchive)
        {
            var archive = new Aspose.Zip.Gzip.GzipArchive();
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Locker for Tar
    /// </summary>
    private static readonly object LockLoadTarArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Tar.TarArchive(Stream)"/>
    public static Aspose.Zip.Tar.TarArchive LoadTarArchive(Stream input)
    {
        // The tar loader rewinds first, like every stream-based archive loader in this region.
        ResetStreamPosition(input);
        lock (LockLoadTarArchive)
        {
            // The tar archive is opened with the stream alone, without load options.
            var tarArchive = new Aspose.Zip.Tar.TarArchive(input);
            LicenserRegistry.GetZipLicenser().ApplyLicense(tarArchive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return tarArchive;
        }
    }

    /// <summary>
    /// Locker for Lzip Create Archive
    /// </summary>
    private static readonly object LockCreateLzipArchive = new object();
    /// <inheritdoc cref="Aspose.Zip.Lzip.LzipArchive()"/>
    public static Aspose.Zip.Lzip.LzipArchive CreateLzipArchive()
    {
        // Lzip creation and loading use separate locks.
        lock (LockCreateLzipArchive)
        {
            // The typed null selects the constructor overload that takes LzipArchiveSettings.
            var archive = new Aspose.Zip.Lzip.LzipArchive((Aspose.Zip.Lzip.LzipArchiveSettings)null);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Locker for Lzip
    /// </summary>
    private static readonly object LockLoadLzipArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Lzip.LzipArchive(Stream)"/>
    public static Aspose.Zip.Lzip.LzipArchive LoadLzipArchive(Stream input)
    {
        // The rewind precedes LockLoadLzipArchive.
        ResetStreamPosition(input);
        lock (LockLoadLzipArchive)
        {
            // The archive is opened over the stream with no settings or options.
            var archive = new Aspose.Zip.Lzip.LzipArchive(input);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Locker for Tar Archive Create
    /// </summary>
    private static readonly object LockCreateTarArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Tar.TarArchive()"/>
    public static Aspose.Zip.Tar.TarArchive CreateTarArchive()
    {
        // Tar creation is serialized only against other calls to CreateTarArchive.
        lock (LockCreateTarArchive)
        {
            // The parameterless constructor is used, so the new tar archive starts empty.
            Aspose.Zip.Tar.TarArchive tarArchive = new Aspose.Zip.Tar.TarArchive();
            LicenserRegistry.GetZipLicenser().ApplyLicense(tarArchive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return tarArchive;
        }

    }

    /// <summary>
    /// Lock object helper for creating a Bzip2 archive.
    /// </summary>
    private static readonly object LockCreateBzip2Archive = new object();

    /// <inheritdoc cref="Aspose.Zip.Bzip2.Bzip2Archive()"/>
    public static Aspose.Zip.Bzip2.Bzip2Archive CreateBzip2Archive()
    {
        // Bzip2 creation has its own lock, separate from LoadBzip2Archive.
        lock (LockCreateBzip2Archive)
        {
            var archive = new Aspose.Zip.Bzip2.Bzip2Archive();
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a Bzip2 archive.
    /// </summary>
    private static readonly object LockLoadBzip2Archive = new object();

    /// <inheritdoc cref="Aspose.Zip.Bzip2.Bzip2Archive(Stream, Aspose.Zip.Bzip2.Bzip2LoadOptions)"/>
    public static Aspose.Zip.Bzip2.Bzip2Archive LoadBzip2Archive(Stream input)
    {
        // The rewind lets the Bzip2 archive be read from the start of a seekable stream.
        ResetStreamPosition(input);
        lock (LockLoadBzip2Archive)
        {
            // The typed null picks the constructor that takes Bzip2LoadOptions, so no load options
            // are applied.
            var archive = new Aspose.Zip.Bzip2.Bzip2Archive(input, (Aspose.Zip.Bzip2.Bzip2LoadOptions)null);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for creating a Z archive.
    /// </summary>
    private static readonly object LockCreateZArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Z.ZArchive()"/>
    public static Aspose.Zip.Z.ZArchive CreateZArchive()
    {
        // Creating a Z archive is serialized only against other CreateZArchive calls.
        lock (LockCreateZArchive)
        {
            var archive = new Aspose.Zip.Z.ZArchive();
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a Z archive.
    /// </summary>
    private static readonly object LockLoadZArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Z.ZArchive(Stream, Aspose.Zip.Z.ZArchiveLoadOptions)"/>
    public static Aspose.Zip.Z.ZArchive LoadZArchive(Stream input)
    {
        // The Z archive loader rewinds before taking its lock.
        ResetStreamPosition(input);
        lock (LockLoadZArchive)
        {
            // The typed null selects the overload that takes ZArchiveLoadOptions.
            var archive = new Aspose.Zip.Z.ZArchive(input, (Aspose.Zip.Z.ZArchiveLoadOptions)null);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for creating a Zstandard archive.
    /// </summary>
    private static readonly object LockCreateZstArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Zstandard.ZstandardArchive()"/>
    public static Aspose.Zip.Zstandard.ZstandardArchive CreateZstandardArchive()
    {
        // Creating a Zstandard archive uses the parameterless constructor under its own lock.
        lock (LockCreateZstArchive)
        {
            var archive = new Aspose.Zip.Zstandard.ZstandardArchive();
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a Zstandard archive.
    /// </summary>
    private static readonly object LockLoadZstArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Zstandard.ZstandardArchive(Stream, Aspose.Zip.Zstandard.ZstandardLoadOptions)"/>
    public static Aspose.Zip.Zstandard.ZstandardArchive LoadZstandardArchive(Stream input)
    {
        // The rewind precedes LockLoadZstArchive.
        ResetStreamPosition(input);
        lock (LockLoadZstArchive)
        {
            // The typed null selects the overload that takes ZstandardLoadOptions.
            var archive = new Aspose.Zip.Zstandard.ZstandardArchive(input, (Aspose.Zip.Zstandard.ZstandardLoadOptions)null);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for creating a Uue archive.
    /// </summary>
    private static readonly object LockCreateUueArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Uue.UueArchive()"/>
    public static Aspose.Zip.Uue.UueArchive CreateUueArchive()
    {
        // UUE creation has its own lock, separate from UUE loading.
        lock (LockCreateUueArchive)
        {
            var archive = new Aspose.Zip.Uue.UueArchive();
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a Uue archive.
    /// </summary>
    private static readonly object LockLoadUueArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Uue.UueArchive(Stream)"/>
    public static Aspose.Zip.Uue.UueArchive LoadUueArchive(Stream input)
    {
        // The UUE loader rewinds first and then opens the archive with the stream alone.
        ResetStreamPosition(input);
        lock (LockLoadUueArchive)
        {
            var archive = new Aspose.Zip.Uue.UueArchive(input);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for creating a Xz archive.
    /// </summary>
    private static readonly object LockCreateXzArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Xz.XzArchive()"/>
    public static Aspose.Zip.Xz.XzArchive CreateXzArchive()
    {
        // Xz creation is serialized only against other CreateXzArchive calls.
        lock (LockCreateXzArchive)
        {
            // The typed null selects the constructor that takes XzArchiveSettings.
            var archive = new Aspose.Zip.Xz.XzArchive((Aspose.Zip.Xz.Settings.XzArchiveSettings)null);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a Xz archive.
    /// </summary>
    private static readonly object LockLoadXzArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Xz.XzArchive(Stream)"/>
    public static Aspose.Zip.Xz.XzArchive LoadXzArchive(Stream input)
    {
        // The Xz loader rewinds before its lock and passes only the stream.
        ResetStreamPosition(input);
        lock (LockLoadXzArchive)
        {
            var archive = new Aspose.Zip.Xz.XzArchive(input);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for creating a Cpio archive.
    /// </summary>
    private static readonly object LockCreateCpioArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Cpio.CpioArchive()"/>
    public static Aspose.Zip.Cpio.CpioArchive CreateCpioArchive()
    {
        // Cpio creation uses the parameterless constructor under LockCreateCpioArchive.
        lock (LockCreateCpioArchive)
        {
            var archive = new Aspose.Zip.Cpio.CpioArchive();
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a Cpio archive.
    /// </summary>
    private static readonly object LockLoadCpioArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Cpio.CpioArchive(Stream)"/>
    public static Aspose.Zip.Cpio.CpioArchive LoadCpioArchive(Stream input)
    {
        // The Cpio loader rewinds first and then opens the stream without options.
        ResetStreamPosition(input);
        lock (LockLoadCpioArchive)
        {
            var archive = new Aspose.Zip.Cpio.CpioArchive(input);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a Cab archive.
    /// </summary>
    private static readonly object LockLoadCabArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Cab.CabArchive(Stream)"/>
    public static Aspose.Zip.Cab.CabArchive LoadCabArchive(Stream input)
    {
        // Cab archives can only be loaded here; this region has no Cab create method.
        ResetStreamPosition(input);
        lock (LockLoadCabArchive)
        {
            var archive = new Aspose.Zip.Cab.CabArchive(input);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for creating a LZMA archive.
    /// </summary>
    private static readonly object LockCreateLzmaArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.LZMA.LzmaArchive()"/>
    public static Aspose.Zip.LZMA.LzmaArchive CreateLzmaArchive()
    {
        // LZMA creation has its own lock, separate from loading.
        lock (LockCreateLzmaArchive)
        {
            // The typed null selects the constructor that takes LzmaArchiveSettings.
            var archive = new Aspose.Zip.LZMA.LzmaArchive((Aspose.Zip.LZMA.LzmaArchiveSettings)null);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a LZMA archive.
    /// </summary>
    private static readonly object LockLoadLzmaArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.LZMA.LzmaArchive(Stream)"/>
    public static Aspose.Zip.LZMA.LzmaArchive LoadLzmaArchive(Stream input)
    {
        // The LZMA loader rewinds before taking LockLoadLzmaArchive.
        ResetStreamPosition(input);
        lock (LockLoadLzmaArchive)
        {
            var archive = new Aspose.Zip.LZMA.LzmaArchive(input);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a LH archive.
    /// </summary>
    private static readonly object LockLoadLhaArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Lha.LhaArchive(Stream)"/>
    public static Aspose.Zip.Lha.LhaArchive LoadLhaArchive(Stream input)
    {
        // LHA archives, like Cab, can only be loaded here, and the stream is rewound first.
        ResetStreamPosition(input);
        lock (LockLoadLhaArchive)
        {
            var archive = new Aspose.Zip.Lha.LhaArchive(input);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for creating a Iso archive.
    /// </summary>
    private static readonly object LockCreateIsoArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Iso.IsoArchive()"/>
    public static Aspose.Zip.Iso.IsoArchive CreateIsoArchive()
    {
        // ISO creation is serialized only against other CreateIsoArchive calls.
        lock (LockCreateIsoArchive)
        {
            var archive = new Aspose.Zip.Iso.IsoArchive();
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }

    /// <summary>
    /// Lock object helper for loading a Iso archive.
    /// </summary>
    private static readonly object LockLoadIsoArchive = new object();

    /// <inheritdoc cref="Aspose.Zip.Iso.IsoArchive(Stream, Aspose.Zip.Iso.IsoLoadOptions)"/>
    public static Aspose.Zip.Iso.IsoArchive LoadIsoArchive(Stream input)
    {
        // The ISO loader rewinds before its lock.
        ResetStreamPosition(input);
        lock (LockLoadIsoArchive)
        {
            // The typed null selects the overload that takes IsoLoadOptions, so no load options
            // are applied.
            var archive = new Aspose.Zip.Iso.IsoArchive(input, (Aspose.Zip.Iso.IsoLoadOptions)null);
            LicenserRegistry.GetZipLicenser().ApplyLicense(archive, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return archive;
        }
    }


    #endregion

    #region Lock for Aspose.psd

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreatePsd = new object();

    /// <inheritdoc cref="Aspose.PSD.FileFormats.Psd.PsdImage(int, int)"/>
    public static Aspose.PSD.FileFormats.Psd.PsdImage CreatePsd(int arg1, int arg2)
    {
        // arg1 and arg2 reach the PsdImage(int, int) constructor unchanged.
        lock (LockCreatePsd)
        {
            var psdImage = new Aspose.PSD.FileFormats.Psd.PsdImage(arg1, arg2);
            // A new image has no load options, so the PSD licenser licenses the image itself.
            LicenserRegistry.GetPsdLicenser().ApplyLicense(psdImage, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return psdImage;
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadPsd = new object();

    /// <inheritdoc cref="Aspose.PSD.Image"/>
    public static Aspose.PSD.Image LoadPsd(Stream input, Aspose.PSD.LoadOptions? loadOptions)
    {
        // The PSD loader rewinds before taking LockLoadPsd.
        ResetStreamPosition(input);
        lock (LockLoadPsd)
        {
            // A null argument is replaced inside the lock, so Image.Load always receives an
            // options object.
            if (null == loadOptions)
            {
                // The default is PsdLoadOptions, which can be stored in a parameter of type
                // Aspose.PSD.LoadOptions.
                loadOptions = new Aspose.PSD.ImageLoadOptions.PsdLoadOptions();
            }
            // Image.Load reads the rewound stream with the options chosen above.
            Aspose.PSD.Image psdImage = Aspose.PSD.Image.Load(input, loadOptions);
            // Licensing comes after the image has been loaded.
            LicenserRegistry.GetPsdLicenser().ApplyLicense(psdImage, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return psdImage;
        }
    }
    #endregion

    #region Lock for Aspose.Barcode

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateBarcode = new object();

    /// <summary>
    /// Builds a barcode generator for the given symbology under LockCreateBarcode and licenses it
    /// before returning it.
    /// </summary>
    public static BarcodeGenerator CreateBarcode(BaseEncodeType codeTextType)
    {
        lock (LockCreateBarcode)
        {
            // codeTextType reaches the generator constructor unchanged.
            BarcodeGenerator barcodeGeneratorImage = new BarcodeGenerator(codeTextType);
            // The generator object itself is licensed, since there are no load options.
            LicenserRegistry.GetBarCodeLicenser().ApplyLicense(barcodeGeneratorImage, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return barcodeGeneratorImage;
        }
    }
    #endregion

    #region Lock for Aspose.3d

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateScene = new object();

    /// <summary>
    /// Creates an empty 3D scene under LockCreateScene and licenses it with the ThreeD licenser.
    /// </summary>
    public static Aspose.ThreeD.Scene CreateScene()
    {
        lock (LockCreateScene)
        {
            // The parameterless constructor gives a scene with no loaded content.
            Aspose.ThreeD.Scene scene = new Aspose.ThreeD.Scene();
            LicenserRegistry.GetThreeDLicenser().ApplyLicense(scene, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return scene;
        }
    }
    #endregion

    #region Lock for Drawing

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateBitmap = new object();

    /// <summary>
    /// Wraps the System.Drawing Bitmap stream constructor in a lock; no license is applied and the
    /// stream is not rewound, so the caller controls its position.
    /// </summary>
    public static SdBitmap LoadBitmap(Stream stream)
    {
        lock (LockCreateBitmap)
        {
            // The returned bitmap is built from the stream as given.
            return new SdBitmap(stream);
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateBitmapWithSize = new object();

    /// <summary>
    /// Creates a bitmap of the given size under its own lock, separate from the loading and
    /// pixel-format bitmap methods.
    /// </summary>
    public static SdBitmap CreateBitmapWithSize(int width, int height)
    {
        lock (LockCreateBitmapWithSize)
        {
            // width and height reach the Bitmap constructor unchanged; no license applies to
            // System.Drawing objects.
            return new SdBitmap(width, height);
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockCreateBitmapWithSizeAndPixelFormat = new object();

    /// <summary>
    /// Creates a bitmap with a given size and pixel format under a third lock, so the three bitmap
    /// methods do not wait for each other.
    /// </summary>
    public static SdBitmap CreateBitmapWithPixelFormat(int width, int height, SdPixelFormat format)
    {
        lock (LockCreateBitmapWithSizeAndPixelFormat)
        {
            // format passes straight to the System.Drawing constructor.
            return new SdBitmap(width, height, format);
        }
    }
    #endregion

    #region Lock for Aspose.xbrl

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadXbrl = new object();

    /// <summary>
    /// Loads an XBRL document; unlike most loaders this one does not call ResetStreamPosition, so
    /// reading follows the caller's stream position.
    /// </summary>
    public static XbrlDocument LoadXbrl(Stream input)
    {
        lock (LockLoadXbrl)
        {
            // New options are built for every call, and the caller cannot supply any.
            Aspose.Finance.Xbrl.LoadOptions loadOptions = new Aspose.Finance.Xbrl.LoadOptions();
            // The finance licenser licenses the options before the document constructor reads
            // them.
            LicenserRegistry.GetFinanceLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // The document is built from the stream and the licensed options.
            XbrlDocument xbrlDocument = new XbrlDocument(input, loadOptions);
            return xbrlDocument;
        }
    }

    #endregion

    #region Lock for Aspose.finance

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadInlineXbrl = new object();

    /// <summary>
    /// Loads an inline XBRL document from the stream as positioned by the caller, under its own
    /// lock.
    /// </summary>
    public static InlineXbrlDocument LoadInlineXbrl(Stream input)
    {
        lock (LockLoadInlineXbrl)
        {
            // Inline XBRL uses the same Aspose.Finance.Xbrl.LoadOptions type as LoadXbrl.
            Aspose.Finance.Xbrl.LoadOptions loadOptions = new Aspose.Finance.Xbrl.LoadOptions();
            // The options are licensed before the document constructor reads them.
            LicenserRegistry.GetFinanceLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // The inline document is built from the stream and the licensed options.
            InlineXbrlDocument inlineXbrlDocument = new InlineXbrlDocument(input, loadOptions);
            return inlineXbrlDocument;
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadOfxRequest = new object();

    /// <summary>
    /// Loads an OFX request document without rewinding the stream, under LockLoadOfxRequest.
    /// </summary>
    public static OfxRequestDocument LoadOfxRequest(Stream input)
    {
        lock (LockLoadOfxRequest)
        {
            // OFX documents use Aspose.Finance.Ofx.LoadOptions, a different type from the XBRL
            // options above.
            Aspose.Finance.Ofx.LoadOptions loadOptions = new Aspose.Finance.Ofx.LoadOptions();
            // Licensing goes onto the new options before construction.
            LicenserRegistry.GetFinanceLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // The request document is built from the stream and the licensed options.
            OfxRequestDocument ofxRequestDocument = new OfxRequestDocument(input, loadOptions);
            return ofxRequestDocument;
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadOfxResponse = new object();

    /// <summary>
    /// OFX responses follow the same path as requests but use their own lock, so a request load and
    /// a response load can overlap.
    /// </summary>
    public static OfxResponseDocument LoadOfxResponse(Stream input)
    {
        lock (LockLoadOfxResponse)
        {
            // Fresh OFX options are created for each response load.
            Aspose.Finance.Ofx.LoadOptions loadOptions = new Aspose.Finance.Ofx.LoadOptions();
            // The response options are licensed before the constructor reads them.
            LicenserRegistry.GetFinanceLicenser().ApplyLicense(loadOptions, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            OfxResponseDocument ofxResponseDocument = new OfxResponseDocument(input, loadOptions);
            return ofxResponseDocument;
        }
    }
    #endregion

    #region Lock for Aspose.publishing
    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadPub = new object();

    /// <summary>
    /// Loads a publisher document by copying the input into memory and parsing that copy; the
    /// caller's stream is not rewound first.
    /// </summary>
    public static Aspose.Pub.Document LoadPub(Stream input)
    {
        // The lock covers the copy, the parse and the license call.
        lock (LockLoadPub)
        {
            // The parser reads the in-memory copy, and the using block disposes that copy once the
            // document has been licensed and returned.
            using (var seekableStream = StreamUtilities.ToMemoryStream(input))
            {
                // PubFactory picks a parser for the stream, and Parse yields the document in a
                // single step.
                Aspose.Pub.Document document = Aspose.Pub.PubFactory.CreateParser(seekableStream).Parse();
                // The parsed document is licensed with the Pub licenser before it is returned.
                LicenserRegistry.GetPubLicenser().ApplyLicense(document, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
                return document;
            }
        }
    }

    #endregion

    #region Lock for Font

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadFont = new object();

    /// <summary>
    /// Takes the font as a byte array rather than a stream, so no rewind is needed, and maps the
    /// project font type onto the library's FontType.
    /// </summary>
    public static Aspose.Font.Font LoadFont(byte[] inputs, FileTypes.FontFileType fontFileType)
    {
        // The lock covers building the type table, the definition and the factory, and opening the
        // font.
        lock (LockLoadFont)

        {
            // The table is rebuilt on every call and maps seven project font types; Woff, Woff2
            // and Eot all map to FontType.TTF.
            Dictionary<FileTypes.FontFileType, FontType> fontTypeDictionary = new Dictionary<FileTypes.FontFileType, FontType>();
            fontTypeDictionary.Add(FileTypes.FontFileType.Ttf, FontType.TTF);
            fontTypeDictionary.Add(FileTypes.FontFileType.Cff, FontType.CFF);
            fontTypeDictionary.Add(FileTypes.FontFileType.Otf, FontType.OTF);
            fontTypeDictionary.Add(FileTypes.FontFileType.Type1, FontType.Type1);
            fontTypeDictionary.Add(FileTypes.FontFileType.Woff, FontType.TTF);
            fontTypeDictionary.Add(FileTypes.FontFileType.Woff2, FontType.TTF);
            fontTypeDictionary.Add(FileTypes.FontFileType.Eot, FontType.TTF);
            // A type missing from the table falls back to default(FontType) instead of throwing;
            // for example, Woff2 gives FontType.TTF, while an unlisted type gives the enum's
            // default value.
            var fontType = fontTypeDictionary.ContainsKey(fontFileType) ? fontTypeDictionary[fontFileType] : default(FontType);

            // The byte array is wrapped as a stream source, so the factory reads the bytes it was
            // given.
            var fileStreamSource = new ByteContentStreamSource(inputs);
            // The definition pairs the mapped FontType with a file definition keyed by the input
            // type's Extension, so a Woff input keeps its own extension while being typed as TTF.
            var fontDefinition = new FontDefinition(fontType, new FontFileDefinition(fontFileType.Extension, fileStreamSource));
#pragma warning disable CS0618 // Type or member is obsolete
            FontFactory fontFactory = new FontFactory();
#pragma warning restore CS0618 // Type or member is obsolete
            // The factory is licensed before it opens the font.
            LicenserRegistry.GetFontLicenser().ApplyLicense(fontFactory, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            // Open builds the font from the definition assembled above.
            var font = fontFactory.Open(fontDefinition);
            return font;
        }
    }

    #endregion

    #region Lock for SVG

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockLoadSvg = new object();

    /// <inheritdoc cref="Aspose.Svg.SVGDocument" />
    public static Aspose.Svg.SVGDocument LoadSvg(Stream input, Aspose.Svg.Configuration configuration)
    {
        // The SVG loader rewinds before taking its lock.
        ResetStreamPosition(input);
        lock (LockLoadSvg)
        {
            // The document is read with the WebName of UTF-8, which is "utf-8", so the input is
            // decoded as UTF-8 whatever encoding it might declare elsewhere.
            var svgDoc = new Aspose.Svg.SVGDocument(input, Encoding.UTF8.WebName, configuration);
            // The SVG document is licensed after it has been built.
            LicenserRegistry.GetSvgLicenser().ApplyLicense(svgDoc, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return svgDoc;
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockGetSvgRenderer = new object();

    /// <inheritdoc cref="Aspose.Svg.Rendering.SvgRenderer" />
    public static Aspose.Svg.Rendering.SvgRenderer CreateSvgRenderer()
    {
        // Creating a renderer uses its own lock, separate from loading documents.
        lock (LockGetSvgRenderer)
        {
            var svgRenderer = new Aspose.Svg.Rendering.SvgRenderer();
            // The renderer object itself receives the SVG license.
            LicenserRegistry.GetSvgLicenser().ApplyLicense(svgRenderer, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return svgRenderer;
        }
    }

    /// <summary>
    /// Lock object helper
    /// </summary>
    private static readonly object LockGetSvgVectorizer = new object();

    /// <inheritdoc cref="ImageVectorizer" />
    public static Aspose.Svg.ImageVectorization.ImageVectorizer CreateSvgVectorizer()
    {
        // The vectorizer is created under its own lock and licensed with the SVG licenser.
        lock (LockGetSvgVectorizer)
        {
            // The parameterless constructor is used, so vectorization settings are left for the
            // caller.
            var svgVectorizer = new ImageVectorizer();
            LicenserRegistry.GetSvgLicenser().ApplyLicense(svgVectorizer, GalnoRas.Conversion.License.HasValidLicense, ProductInfo.Instance());
            return svgVectorizer;
        }
    }

    #endregion

    /// <summary>
    /// Resets a seekable stream to position 0; a non-seekable stream is left as it is.
    /// </summary>
    /// <param name="input">Stream to reset position of.</param>
    private static void ResetStreamPosition(Stream input)
    {
        // Only seekable streams are rewound; a null input throws NullReferenceException here,
        // before any lock is taken.
        if (input.CanSeek)
        {
            // Seeking to offset 0 from SeekOrigin.Begin puts the next read at the first byte.
            input.Seek(0, SeekOrigin.Begin);
        }
    }
}
