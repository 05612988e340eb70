/*
 * Coordinates document conversion and inspection for callers. Construction resolves the input,
 * output, cache and temp data handlers from a ConversionConfig, falling back to local
 * implementations. It wraps them in one helper that the conversion and format services share. Each
 * public Convert overload restarts the instance stopwatch, creates a SourceDocument through the
 * format service and funnels into the private Convert. That method records consumption, obtains a
 * converter, routes its start, progress and complete callbacks into the DocumentStatusChanged
 * overloads, and wraps the result with the elapsed time. GetSaveOptions and GetPossibleConversions
 * derive supported targets from the save-option enums, and GetDocumentInfo loads a document only
 * to read its metadata.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using GalnoRas.Conversion.Config;
using GalnoRas.Conversion.Domain;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Handler.Cache;
using GalnoRas.Conversion.Handler.Input;
using GalnoRas.Conversion.Handler.Output;
using GalnoRas.Conversion.License;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Options.Save;
using GalnoRas.Conversion.Resources.Localization;


namespace GalnoRas.Conversion.Handler
{
    public sealed class ConversionHandler
    {

        /// <summary>
        /// Shared by all calls on the instance; it is restarted per call, so elapsed time covers
        /// only the current conversion.
        /// </summary>
        private readonly Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Generated once per instance in "D" format (hyphenated, 36 characters) and stamped on
        /// every start event, so all conversions run by one handler share it.
        /// </summary>
        private readonly string conversionGuid;

        /// <summary>
        /// Optional listeners set through the setters below; while one is null, its notification is
        /// skipped.
        /// </summary>
        private IConversionProgressListener progressListener;
        private IConversionStatusListener statusListener;
        private IConversionHelper conversionHelper;
        private ConversionConfig conversionConfig;
        private IDocumentConversionService documentConversionService;
        private IDocumentFormatService documentFormatService;

        /// <summary>
        /// Backing delegates for the public events; the event accessors update them with lock-free
        /// compare-and-swap loops.
        /// </summary>
        private ConversionStartHandler conversionStart;
        private ConversionProgressHandler conversionProgress;
        private ConversionCompleteHandler conversionComplete;

        /// <summary>
        /// Builds the handler from a config that must not be null. The config is stored first
        /// because the Get*DataHandler helpers read it back through ConversionConfig(). Handlers
        /// are resolved once here, so replacing handlers on the config afterwards does not affect
        /// this instance.
        /// </summary>
        public ConversionHandler(ConversionConfig conversionConfig)
        {
            conversionGuid = Guid.NewGuid().ToString("D");
            ConversionConfig(conversionConfig);
            ConversionHelper(new DefaultConversionHelper(GetInputDataHandler(), GetOutputDataHandler(), GetCacheDataHandler(),
                                                  new Localizer(conversionConfig.LocalesPath), GetTempDataHandler()));
            DocumentConversionService(new DocumentConversionServiceImpl(ConversionHelper()));
            DocumentFormatService(new DocumentFormatServiceImpl(ConversionHelper()));
            FontSettings.SetFontDirectories(conversionConfig.FontDirectories);
        }

        /// <summary>
        /// Lets internal code supply the input, output and cache handlers and both services
        /// directly. Only the temp handler still comes from the config or its default, and the
        /// cache handler is used as given whatever UseCache says.
        /// </summary>
        internal ConversionHandler(ConversionConfig conversionConfig, IInputDataHandler inputDataHandler,
                                   IOutputDataHandler outputDataHandler, ICacheDataHandler cacheDataHandler,
                                   IDocumentConversionService documentConversionService, IDocumentFormatService documentFormatService)
        {
            conversionGuid = Guid.NewGuid().ToString("D");
            ConversionConfig(conversionConfig); 
            ConversionHelper(new DefaultConversionHelper(inputDataHandler, outputDataHandler, cacheDataHandler, new Localizer(conversionConfig.LocalesPath), GetTempDataHandler()));
            DocumentFormatService(documentFormatService);
            DocumentConversionService(documentConversionService);
            FontSettings.SetFontDirectories(conversionConfig.FontDirectories);
        }

        private IConversionHelper ConversionHelper()
        {
            return conversionHelper;
        }

        private void ConversionHelper(IConversionHelper value)
        {
            conversionHelper = value;
        }

        internal ConversionConfig ConversionConfig()
        {
            return conversionConfig;
        }

        internal void ConversionConfig(ConversionConfig value)
        {
            conversionConfig = value;
        }

        internal IDocumentFormatService DocumentFormatService()
        {
            return documentFormatService;
        }

        internal void DocumentFormatService(IDocumentFormatService value)
        {
            documentFormatService = value;
        }

        internal IDocumentConversionService DocumentConversionService()
        {
            return documentConversionService;
        }

        internal void DocumentConversionService(IDocumentConversionService value)
        {
            documentConversionService = value;
        }

        /// <summary>
        /// Common path for every public Convert. It records consumption, asks the conversion
        /// service for a converter that matches the source info and target type, and routes the
        /// converter's callbacks into this instance. The caller restarted the stopwatch, so the
        /// elapsed milliseconds cover both document creation and conversion.
        /// </summary>
        private ConvertedDocument Convert(SourceDocument documentInfo, SaveOptions saveOptions)
        {

            sendInfo(documentInfo);
            IDocumentConverter documentConverter = DocumentConversionService().GetConverter(documentInfo.GetDocumentInfo(), saveOptions.GetConvertFileType());

            // The three delegate types pick the matching DocumentStatusChanged overload, so start,
            // progress and complete callbacks each take their own dispatch path.
            documentConverter.SetConversionStartListener(new ConversionStartHandler(DocumentStatusChanged));
            documentConverter.SetConversionProgressListener(new ConversionProgressHandler(DocumentStatusChanged));
            documentConverter.SetConversionCompleteListener(new ConversionCompleteHandler(DocumentStatusChanged));
            SourceDocument convertedDocumentInfo = documentConverter.Convert(documentInfo, saveOptions);
            
            // Stopped before the result is built, so the reported time excludes wrapping the
            // output.
            stopwatch.Stop();

            return new ConvertedDocument(convertedDocumentInfo, ConversionHelper(), saveOptions, stopwatch.ElapsedMilliseconds);
        }

        public ConvertedDocument Convert(Stream fileStream, string fileName, LoadOptions loadOptions, SaveOptions saveOptions)
        {
            // Restarted before validation and document creation, so the timing covers the whole
            // call.
            stopwatch.Restart();
            ValidateAndGetSaveOptions(fileStream, saveOptions);
            // A null or empty file name selects the stream-only CreateDocument overload.
            SourceDocument documentInfo = string.IsNullOrEmpty(fileName)
                                  ? DocumentFormatService().CreateDocument(fileStream, loadOptions, saveOptions)
                                  : DocumentFormatService().CreateDocument(fileStream, fileName, loadOptions, saveOptions);
            return Convert(documentInfo, saveOptions);
        }

        public ConvertedDocument Convert(Stream fileStream, string fileName, SaveOptions saveOptions)
        {
            // Passes null load options, whereas the stream-only overload below passes a new
            // LoadOptions instance.
            return Convert(fileStream, fileName, null, saveOptions);
        }

        public ConvertedDocument Convert(Stream fileStream, LoadOptions loadOptions, SaveOptions saveOptions)
        {
            return Convert(fileStream, null, loadOptions, saveOptions);
        }

        public ConvertedDocument Convert(Stream fileStream, SaveOptions saveOptions)
        {
            return Convert(fileStream, new LoadOptions(), saveOptions);
        }

        public ConvertedDocument Convert(string guid, LoadOptions loadOptions, SaveOptions saveOptions)
        {
            // Checked before the stopwatch restarts; a null or unknown guid is left to the format
            // service.
            if (saveOptions == null)
            {
                throw new InvalidOperationException("saveOptions cannot be null");
            }

            stopwatch.Restart();
            SourceDocument documentInfo = DocumentFormatService().CreateDocument(guid, loadOptions, saveOptions);
            return Convert(documentInfo, saveOptions);
        }

        public ConvertedDocument Convert(string guid, SaveOptions saveOptions)
        {
            return Convert(guid, null, saveOptions);
        }

        /// <summary>
        /// Throws CorruptOrDamagedFileException for a null or zero-length stream, which is checked
        /// first, then InvalidOperationException for null save options. A null stream with null
        /// options therefore reports the stream error. Reading Length needs a seekable stream,
        /// because Stream.Length throws NotSupportedException otherwise.
        /// </summary>
        private void ValidateAndGetSaveOptions(Stream fileStream, SaveOptions saveOptions)
        {
            if (fileStream == null || fileStream.Length == 0)
            {
                throw new CorruptOrDamagedFileException("Unable to read document: unknown type or damaged");
            }
            if (saveOptions == null)
            {
                throw new InvalidOperationException("saveOptions cannot be null");
            }
        }

        /// <summary>
        /// Receives progress notifications in addition to the ConversionProgress event; each call
        /// replaces the previous listener, and null turns it off.
        /// </summary>
        public void SetConversionProgressListener(IConversionProgressListener progressListener)
        {
            this.progressListener = progressListener;
        }

        /// <summary>
        /// Receives start, progress and complete notifications after the matching event delegates
        /// run; there is a single listener, replaced on each call.
        /// </summary>
        public void SetConversionStatusListener(IConversionStatusListener statusListener)
        {
            this.statusListener = statusListener;
        }

        /// <summary>
        /// Builds a fresh map on each call. It maps the lowercased name of every member of the five
        /// save-option file type enums to a new options object with that ConvertFileType, plus "md"
        /// for markup. For example, a member named Xlsx would become the key "xlsx". Dictionary.Add
        /// throws ArgumentException on a repeated key, so lowercased names must be unique across
        /// all five enums and must not be "md".
        /// </summary>
        private Dictionary<string, SaveOptions> GetAllSaveOptions()
        {
            var possibleConversions = new Dictionary<string, SaveOptions>();

            foreach (SpreadsheetSaveOptions.SpreadsheetFileType fileType in System.Enum.GetValues(typeof(SpreadsheetSaveOptions.SpreadsheetFileType)))
            {
                var spreadsheetSaveOptions = new SpreadsheetSaveOptions();
                spreadsheetSaveOptions.ConvertFileType = fileType;
                possibleConversions.Add(fileType.ToString().ToLower(), spreadsheetSaveOptions);
            }
            foreach (ImageSaveOptions.ImageFileType fileType in System.Enum.GetValues(typeof(ImageSaveOptions.ImageFileType)))
            {
                var imageSaveOptions = new ImageSaveOptions();
                imageSaveOptions.ConvertFileType = fileType;
                possibleConversions.Add(fileType.ToString().ToLower(), imageSaveOptions);
            }
            foreach (PdfSaveOptions.PdfFileType fileType in System.Enum.GetValues(typeof(PdfSaveOptions.PdfFileType)))
            {
                var pdfSaveOptions = new PdfSaveOptions();
                pdfSaveOptions.ConvertFileType = fileType;
                possibleConversions.Add(fileType.ToString().ToLower(), pdfSaveOptions);
            }
            foreach (PresentationSaveOptions.PresentationFileType fileType in System.Enum.GetValues(typeof(PresentationSaveOptions.PresentationFileType)))
            {
                var presentationSaveOptions = new PresentationSaveOptions();
                presentationSaveOptions.ConvertFileType = fileType;
                possibleConversions.Add(fileType.ToString().ToLower(), presentationSaveOptions);
            }
            foreach (WordProcessingSaveOptions.WordProcessingFileType fileType in System.Enum.GetValues(typeof(WordProcessingSaveOptions.WordProcessingFileType)))
            {
                var wordProcessingSaveOptions = new WordProcessingSaveOptions();
                wordProcessingSaveOptions.ConvertFileType = fileType;
                possibleConversions.Add(fileType.ToString().ToLower(), wordProcessingSaveOptions);
            }
            possibleConversions.Add("md", new MarkupSaveOptions());
            return possibleConversions;
        }

        private void DocumentStatusChanged(ConversionStartEventArgs args)
        {
            // Only start events get the instance guid here; progress and complete arguments are
            // passed on as received.
            args.SetConversionGuid(conversionGuid);
            // Event subscribers run before the status listener.
            if (conversionStart != null)
            {
                conversionStart(args);
            }

            if (statusListener != null)
            {
                statusListener.ConversionStatusChanged(args);
            }

           
        }

        private void DocumentStatusChanged(ConversionProgressEventArgs args)
        {
            if (conversionProgress != null)
            {
                conversionProgress(args);
            }

            if (statusListener != null)
            {
                statusListener.ConversionStatusChanged(args);
            }
            // Progress is the only notification also sent to the progress listener, after the
            // status listener.
            if (progressListener != null)
            {
                progressListener.ConversionProgressChanged(args);
            }
        }

        private void DocumentStatusChanged(ConversionCompleteEventArgs args)
        {
            
            if (conversionComplete != null)
            {
                conversionComplete(args);
            }

            if (statusListener != null)
            {
                statusListener.ConversionStatusChanged(args);
            }
        }

        
        /// <summary>
        /// Converts the source size from bytes to megabytes by dividing by 1048576 (2,097,152 bytes
        /// gives 2.0) and adds it to the shared consumption tracker. It is called once per
        /// conversion and once per document-info lookup.
        /// </summary>
        private void sendInfo(SourceDocument documentInfo)
        {
            double sizeMb = documentInfo.GetDocumentInfo().Size / 1048576.0;
            ConsumptionTracker.GetInstance().AddConsumption(sizeMb);
        }

        /// <summary>
        /// Accepts the extension only when its resolved file type falls in one of the eight listed
        /// groups, and otherwise throws FileTypeNotSupportedException. Every accepted source gets
        /// the same full target map, so the result does not depend on which group matched.
        /// </summary>
        public Dictionary<string, SaveOptions> GetSaveOptions(string sourceDocumentExtension)
        {
            var validFileTypes = new List<int>();
            validFileTypes.Add((int)FileTypeGroup.Portable);
            validFileTypes.Add((int)FileTypeGroup.WordProcessing);
            validFileTypes.Add((int)FileTypeGroup.Spreadsheet);
            validFileTypes.Add((int)FileTypeGroup.Presentation);
            validFileTypes.Add((int)FileTypeGroup.Pdf);
            validFileTypes.Add((int)FileTypeGroup.Email);
            validFileTypes.Add((int)FileTypeGroup.Note);
            validFileTypes.Add((int)FileTypeGroup.Image);

            var fileTypeGroupResolver = new FileTypeGroupResolver();
            DocumentFileType sourceFileType = FileTypeResolver.FromExtension(sourceDocumentExtension);
            if (!validFileTypes.Contains((int)fileTypeGroupResolver.GetGroup(sourceFileType)))
            {
                throw new FileTypeNotSupportedException("Conversion of '" + sourceDocumentExtension + "' file is not supported.");
            }

            return GetAllSaveOptions();
        }

        /// <summary>
        /// Checks only that the content's type is detectable, through a StreamWrapper disposed at
        /// the end of the using block. Any detected type returns the same full map as the extension
        /// overload.
        /// </summary>
        public Dictionary<string, SaveOptions> GetSaveOptions(Stream sourceDocument)
        {
            using (var inputStream = new StreamWrapper(sourceDocument))
            {
                if (new FileTypeDetector().Detect(inputStream) == DocumentFileType.Undefined)
                {
                    throw new FileTypeNotSupportedException("File type could not be defined.");
                }
            }
            return GetAllSaveOptions();
        }

        /// <summary>
        /// Pairs every input format from the format service with the full list of target keys. All
        /// values reference one shared array, so changing an entry through one key changes it for
        /// every key. Any exception yields an empty dictionary instead of propagating.
        /// </summary>
        public IDictionary<string, string[]> GetPossibleConversions()
        {
            try
            {
                var possibleConversions = new Dictionary<string, string[]>();

                var supportedInputFormats = DocumentFormatService().GetSupportedFormats();
                Dictionary<string, SaveOptions> fakeSaveOptionsList = GetAllSaveOptions();
                var supportedOutputFormats = new string[fakeSaveOptionsList.Keys.Count];
                fakeSaveOptionsList.Keys.CopyTo(supportedOutputFormats, 0);

                foreach (var input in supportedInputFormats)
                {
                    possibleConversions.Add(input, supportedOutputFormats);
                }
                return possibleConversions;
            }
            catch
            {
                return new Dictionary<string, string[]>();
            }

        }

        /// <summary>
        /// Any failure, including an unsupported extension, is swallowed and returns an empty
        /// array, so callers cannot tell the two apart.
        /// </summary>
        public string[] GetPossibleConversions(string sourceDocumentExtension)
        {
            try
            {
                Dictionary<string, SaveOptions> possibleConversions = GetSaveOptions(sourceDocumentExtension);
                var supportedConversions = new string[possibleConversions.Keys.Count];
                possibleConversions.Keys.CopyTo(supportedConversions, 0);
                return supportedConversions;
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Works like the extension overload but judges from stream content; an undetectable type
        /// or any error gives an empty array.
        /// </summary>
        public string[] GetPossibleConversions(Stream sourceDocument)
        {
            try
            {
                Dictionary<string, SaveOptions> possibleConversions = GetSaveOptions(sourceDocument);
                var supportedConversions = new string[possibleConversions.Keys.Count];
                possibleConversions.Keys.CopyTo(supportedConversions, 0);
                return supportedConversions;
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Add and remove use a compare-and-swap loop: read the current delegate, build the
        /// combined or reduced one, and store it only if the field still holds what was read;
        /// otherwise retry with the newer value. This keeps concurrent subscriptions from
        /// overwriting each other without a lock.
        /// </summary>
        public event ConversionStartHandler ConversionStart
        {
            add
            {
                ConversionStartHandler handler = conversionStart;
                ConversionStartHandler prevHandler;

                do
                {
                    prevHandler = handler;
                    ConversionStartHandler newHandler = (ConversionStartHandler)Delegate.Combine(prevHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref conversionStart, newHandler, prevHandler);
                }
                while (handler != prevHandler);
            }

            remove
            {
                ConversionStartHandler handler = conversionStart;
                ConversionStartHandler prevHandler;

                do
                {
                    prevHandler = handler;
                    ConversionStartHandler newHandler = (ConversionStartHandler)Delegate.Remove(prevHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref conversionStart, newHandler, prevHandler);
                }
                while (handler != prevHandler);
            }
        }

        /// <summary>
        /// Uses the same lock-free update pattern as ConversionStart.
        /// </summary>
        public event ConversionProgressHandler ConversionProgress
        {
            add
            {
                ConversionProgressHandler handler = conversionProgress;
                ConversionProgressHandler prevHandler;

                do
                {
                    prevHandler = handler;
                    ConversionProgressHandler newHandler = (ConversionProgressHandler)Delegate.Combine(prevHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref conversionProgress, newHandler, prevHandler);
                }
                while (handler != prevHandler);
            }

            remove
            {
                ConversionProgressHandler handler = conversionProgress;
                ConversionProgressHandler prevHandler;

                do
                {
                    prevHandler = handler;
                    ConversionProgressHandler newHandler = (ConversionProgressHandler)Delegate.Remove(prevHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref conversionProgress, newHandler, prevHandler);
                }
                while (handler != prevHandler);
            }
        }

        /// <summary>
        /// Uses the same lock-free pattern; these subscribers are notified before the status
        /// listener.
        /// </summary>
        public event ConversionCompleteHandler ConversionComplete
        {
            add
            {
                ConversionCompleteHandler handler = conversionComplete;
                ConversionCompleteHandler prevHandler;

                do
                {
                    prevHandler = handler;
                    ConversionCompleteHandler newHandler = (ConversionCompleteHandler)Delegate.Combine(prevHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref conversionComplete, newHandler, prevHandler);
                }
                while (handler != prevHandler);
            }

            remove
            {
                ConversionCompleteHandler handler = conversionComplete;
                ConversionCompleteHandler prevHandler;

                do
                {
                    prevHandler = handler;
                    ConversionCompleteHandler newHandler = (ConversionCompleteHandler)Delegate.Remove(prevHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref conversionComplete, newHandler, prevHandler);
                }
                while (handler != prevHandler);
            }
        }

        /// <summary>
        /// Evaluated on every read by asking License.IsValid; nothing is cached on the handler.
        /// </summary>
        public bool IsLicensed
        {

            get
            {
                return Conversion.License.License.IsValid();
            }
        }

        /// <summary>
        /// Detects the document type from the stream with no second argument, loads the document
        /// only to read metadata, and records consumption. Documents of the two stream-backed types
        /// are left undisposed, and other detected documents are disposed before returning. A
        /// password-protected document still returns info, flagged as protected.
        /// </summary>
        public DocumentInfo GetDocumentInfo(Stream fileStream, LoadOptions loadOptions)
        {
            SourceDocument document = DocumentFormatService().DetectDocument(fileStream, null);
            DocumentInfo documentInfo = GetDocumentInfo(document, fileStream, loadOptions);
            sendInfo(document);
            if (!(document is StreamSourceDocument) && !(document is ExternalStreamSourceDocument))
            {
                document.Dispose();
            }
            
            return documentInfo;
        }

        

        public DocumentInfo GetDocumentInfo(string guid, LoadOptions loadOptions)
        {
            // The guid doubles as the name, so BaseName and Extension on this description are
            // derived from the guid string itself.
            var fileDescription = new FileDescription { Guid = guid, Name = guid };
            SourceDocument fileDescriptionNew = DocumentFormatService().CreateDocument(fileDescription, null);
            DocumentInfo documentInfo;
            // The stream is closed right after loading, and the finally block disposes the
            // document even if the lookup or the load throws. Consumption is recorded only on
            // success.
            try
            {
                using (Stream stream = ConversionHelper().GetSourceDataHandler().GetFile(guid))
                {
                    documentInfo = GetDocumentInfo(fileDescriptionNew, stream, loadOptions);
                }
                sendInfo(fileDescriptionNew);
            }
            finally
            {
                fileDescriptionNew.Dispose();
            }
            
            return documentInfo;
        }

        public DocumentInfo GetDocumentInfo(Stream fileStream)
        {
            return GetDocumentInfo(fileStream, null);
        }

        /// <summary>
        /// Loads the stream into the source document and returns its info. A
        /// PasswordProtectedException becomes a normal result: the info is read after the failed
        /// load and its protected flag is set. Other exceptions propagate.
        /// </summary>
        private DocumentInfo GetDocumentInfo(SourceDocument documentInfo, Stream stream, LoadOptions loadOptions)
        {
            DocumentInfo documentInfoNew;
            try
            {
                documentInfo.Load(stream, loadOptions);
                documentInfoNew = documentInfo.GetDocumentInfo();

            }
            catch (PasswordProtectedException)
            {
                documentInfoNew = documentInfo.GetDocumentInfo();
                documentInfoNew.SetPasswordProtected(true);
            }
            return documentInfoNew;
        }

        public DocumentInfo GetDocumentInfo(string guid)
        {
            return GetDocumentInfo(guid, null);
        }

        /// <summary>
        /// Falls back to a local input handler rooted at StoragePath when the config supplies none;
        /// it is called only from the public constructor.
        /// </summary>
        private IInputDataHandler GetInputDataHandler()
        {
            if (ConversionConfig().InputDataHandler == null)
            {
                IInputDataHandler handler = new LocalInputDataHandler(ConversionConfig().StoragePath);
                return handler;
            }
            return ConversionConfig().InputDataHandler;
        }

        /// <summary>
        /// Falls back to a local output handler at OutputPath, whose getter fixes the default to
        /// StoragePath plus "output" on first read.
        /// </summary>
        private IOutputDataHandler GetOutputDataHandler()
        {
            if (ConversionConfig().OutputDataHandler == null)
            {
                IOutputDataHandler handler = new LocalOutputDataHandler(ConversionConfig().OutputPath);
                return handler;
            }
            return ConversionConfig().OutputDataHandler;
        }

        /// <summary>
        /// Returns null whenever UseCache is false, even if a cache handler is configured. When
        /// caching is on and no handler is configured, it builds a local one from the storage and
        /// cache paths, the flag and CacheTimeOut.
        /// </summary>
        private ICacheDataHandler GetCacheDataHandler()
        {
            if (ConversionConfig().UseCache)
            {
                if (ConversionConfig().CacheDataHandler == null)
                {
                    ICacheDataHandler handler = new LocalCacheDataHandler(ConversionConfig().StoragePath, ConversionConfig().CachePath,
                                                              ConversionConfig().UseCache, ConversionConfig().CacheTimeOut);
                    return handler;
                }
                return ConversionConfig().CacheDataHandler;
            }
            return null;
        }

        /// <summary>
        /// Used by both constructors; a local temp handler replaces a missing one.
        /// </summary>
        private Temp.ITempDataHandler GetTempDataHandler()
        {
            if (ConversionConfig().TempDataHandler == null)
            {
                Temp.ITempDataHandler handler = new LocalTempDataHandler();
                return handler;
            }
            return ConversionConfig().TempDataHandler;
        }
    }
}
