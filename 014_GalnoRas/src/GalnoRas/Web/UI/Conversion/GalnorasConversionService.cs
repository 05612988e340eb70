/*
 * Runs conversion jobs and keeps a bounded history of them. Each Convert or BeginConvert overload
 * builds a new ImageConversion from the shared services, the webhook flag and the callback URL. It
 * initializes the job with file paths, a stream or a set of file sources, then starts it with
 * AddNewJob as the handler that adds it to the history. Convert blocks on WaitComplete and returns
 * the result. BeginConvert returns a job id that callers later pass to GetConvertedFileName,
 * ConversionJobResult or AbortJob. Relative paths are resolved against the root folder that
 * GalnorasConversion reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galnoras.Common;
using Galnoras.Common.Licensing;
using Galnoras.Utils.Licensing;
using Galnoras.Utils.WebHook;
using Galnoras.Web.UI.Conversion.Merging;
using Galnoras.Web.UI.Conversion.Resizing;
using Galnoras.Web.UI.Conversion.Services;
using Newtonsoft.Json;
using StructureMap;
using Galnoras.Utils;
using Galnoras.Web.UI.Conversion.Loading;
using Galnoras.Web.UI.Conversion.Saving;

namespace Galnoras.Web.UI.Conversion
{
    public class GalnorasConversionService : IGalnorasConversionService
    {
        /// <summary>
        /// Input path already resolved by SetInputFile; read by the Convert and BeginConvert
        /// overloads that take no paths.
        /// </summary>
        private string _inputFile;
        /// <summary>
        /// Output path already resolved by SetOutputFile, which may have created its directory.
        /// </summary>
        private string _outputFile;
        /// <summary>
        /// Handed to every new ImageConversion together with the webhook flag; set through
        /// CallbackUrl or SetCallbackUrl.
        /// </summary>
        private string _callbackUrl;
        /// <summary>
        /// Maximum number of jobs kept in history; EnsureData rejects values below 2.
        /// </summary>
        private int _jobsHistoryLength;
        /// <summary>
        /// Jobs keyed by job id. Eviction removes the job added earliest, tracked in _jobOrder.
        /// </summary>
        private SortedDictionary<string, ImageConversion> _imageConversions;
        /// <summary>
        /// Job ids in the order AddNewJob received them, so the head is the next to evict; it must
        /// hold the same ids as _imageConversions, or eviction removes the wrong job or fails.
        /// </summary>
        private readonly Queue<string> _jobOrder = new Queue<string>();

        private IGeneralConfiguration _generalConfiguration;
        private IDocumentService _documentService;
        private IFileSystemService _fileSystemService;
        private IHtmlTemplateService _htmlTemplateService;
        private IWebService _webService;
        private IHtmlService _htmlService;
        private IIOService _iOService;

        public IMergeService Merger { get; private set; }

        public IResizeService Resizer { get; private set; }

        /// <summary>
        /// Resolves services from the StructureMap container, except WebService, which it builds
        /// directly from the HTML and file system services. The merge and resize services receive
        /// this object before EnsureData sets its fields, so their constructors must not call back
        /// into it. A jobsHistoryLength below 2 throws only after they are built.
        /// </summary>
        public GalnorasConversionService(int jobsHistoryLength)
        {
            var documentService = ObjectFactory.GetInstance<IDocumentService>();
            var fileSystemService = ObjectFactory.GetInstance<IFileSystemService>();
            var htmlTemplateService = ObjectFactory.GetInstance<IHtmlTemplateService>();
            var generalConfiguration = ObjectFactory.GetInstance<IGeneralConfiguration>();
            var htmlService = ObjectFactory.GetInstance<IHtmlService>();
            var webService = new WebService(htmlService, fileSystemService);
            var ioService = ObjectFactory.GetInstance<IIOService>();

            //merger
            var mergeTemplateService = new MergeTemplateService(generalConfiguration, jobsHistoryLength, this,
                documentService, fileSystemService, htmlTemplateService, webService, ioService);

            //resizer
            var resizer = new ResizeTemplateService(generalConfiguration, jobsHistoryLength, this,
                documentService, fileSystemService, htmlTemplateService, webService, ioService);

            EnsureData(jobsHistoryLength, documentService, fileSystemService, htmlTemplateService, generalConfiguration,
                mergeTemplateService, resizer, webService, htmlService, ioService);
        }

        /// <summary>
        /// Takes every dependency from the caller instead of the container and applies the same
        /// validation through EnsureData.
        /// </summary>
        internal GalnorasConversionService(int jobsHistoryLength, IDocumentService documentService,
            IFileSystemService fileSystemService, IHtmlTemplateService htmlTemplateService,
            IGeneralConfiguration generalConfiguration, IMergeService merger, IResizeService resizer,
            IWebService webService, IHtmlService htmlService, IIOService iOService)
        {
            EnsureData(jobsHistoryLength, documentService, fileSystemService, htmlTemplateService, generalConfiguration,
                merger, resizer, webService, htmlService, iOService);
        }
        
        /// <summary>
        /// Returns an empty string for an unknown id, including an id already evicted from the
        /// history.
        /// </summary>
        public string GetConvertedFileName(string jobId)
        {
            if (!_imageConversions.ContainsKey(jobId))
            {
                return string.Empty;
            }

            return _imageConversions[jobId].GetConvertedFileName();
        }

        /// <summary>
        /// Needs SetInputFile and SetOutputFile to have been called first; paths that are already
        /// absolute and exist come back unchanged from preprocessing.
        /// </summary>
        public ConversionJobResult Convert(FileType outputFileType, SaveOptions saveOptions = null, LoadOptions loadOptions = null)
        {
            var inputFile = _preprocessFile(_inputFile);
            var outputFile = _preprocessOutputFile(_outputFile);
            var imageConversion = new ImageConversion(_documentService, _fileSystemService, 
                _htmlTemplateService, _webService, _iOService, ShouldWebHookBeSent(), _callbackUrl);
                    
            imageConversion.Initialize(inputFile, outputFile, outputFileType, saveOptions, loadOptions);
            imageConversion.Start(new NewJobHandler(AddNewJob));
            // Blocks until the job completes; the job stays in history for later lookups until it
            // is evicted.
            return imageConversion.WaitComplete();
        }

        /// <summary>
        /// Either path may be absolute or relative to the root folder; an input found in neither
        /// place raises IOException before any job is created.
        /// </summary>
        public ConversionJobResult Convert(string inputFile, string outputFile, FileType outputFileType, SaveOptions saveOptions = null, LoadOptions loadOptions = null)
        {
            var imageConversion = new ImageConversion(_documentService, _fileSystemService,
                _htmlTemplateService, _webService, _iOService, ShouldWebHookBeSent(), _callbackUrl);

            var fullInputPath = _preprocessFile(inputFile);
            var fullOutputPath = _preprocessOutputFile(outputFile);

            imageConversion.Initialize(fullInputPath, fullOutputPath, outputFileType, saveOptions, loadOptions);
            imageConversion.Start(new NewJobHandler(AddNewJob));
            return imageConversion.WaitComplete();
        }

        /// <summary>
        /// The stream is not path-resolved, so the caller must state its file type.
        /// </summary>
        public ConversionJobResult Convert(Stream inputStream, FileType inputStreamFileType,
            FileType outputFileType, SaveOptions saveOptions = null, LoadOptions loadOptions = null)
        {
            var imageConversion = new ImageConversion(_documentService, _fileSystemService,
                _htmlTemplateService, _webService, _iOService, ShouldWebHookBeSent(), _callbackUrl);

            imageConversion.Initialize(inputStream, inputStreamFileType, outputFileType, saveOptions, loadOptions);
            imageConversion.Start(new NewJobHandler(AddNewJob));
            return imageConversion.WaitComplete();
        }

        /// <summary>
        /// Converts a batch of sources, such as the ones ScanFolder returns, into outputFolder; the
        /// folder is passed on without resolving it against the root.
        /// </summary>
        public ConversionJobResult Convert(ConversionFileSource[] fileSources, string outputFolder)
        {
            var imageConversion = new ImageConversion(_documentService, _fileSystemService,
                _htmlTemplateService, _webService, _iOService, ShouldWebHookBeSent(), _callbackUrl);

            imageConversion.Initialize(fileSources, outputFolder);
            imageConversion.Start(new NewJobHandler(AddNewJob));
            return imageConversion.WaitComplete();
        }
        
        /// <summary>
        /// Unlike the matching Convert overload, passes the stored paths to the job without running
        /// them through preprocessing again.
        /// </summary>
        public string BeginConvert(FileType outputFileType, int timeout = 0, SaveOptions saveOptions = null, LoadOptions loadOptions = null)
        {
            var imageConversion = new ImageConversion(_documentService, _fileSystemService,
                _htmlTemplateService, _webService, _iOService, ShouldWebHookBeSent(), _callbackUrl);

            imageConversion.Initialize(_inputFile, _outputFile, outputFileType, saveOptions, loadOptions);
            imageConversion.Start(new NewJobHandler(AddNewJob));
            // The returned id is the key for AbortJob, ConversionJobResult and
            // GetConvertedFileName.
            var jobId = imageConversion.AwaitCompleteAsync(timeout);
            return jobId;
        }

        public string BeginConvert(string inputFile, string outputFile, FileType outputFileType, int timeout = 0, SaveOptions saveOptions = null, LoadOptions loadOptions = null)
        {
            var imageConversion = new ImageConversion(_documentService, _fileSystemService,
                _htmlTemplateService, _webService, _iOService, ShouldWebHookBeSent(), _callbackUrl);

            imageConversion.Initialize(_preprocessFile(inputFile), _preprocessOutputFile(outputFile), outputFileType, saveOptions, loadOptions);
            imageConversion.Start(new NewJobHandler(AddNewJob));
            var jobId = imageConversion.AwaitCompleteAsync(timeout);
            return jobId;
        }

        public string BeginConvert(Stream inputStream, FileType inputStreamFileType, FileType outputFileType, 
            int timeout = 0, SaveOptions saveOptions = null, LoadOptions loadOptions = null)
        {
            var imageConversion = new ImageConversion(_documentService, _fileSystemService,
                _htmlTemplateService, _webService, _iOService, ShouldWebHookBeSent(), _callbackUrl);

            imageConversion.Initialize(inputStream, inputStreamFileType, outputFileType
                , saveOptions, loadOptions);
            imageConversion.Start(new NewJobHandler(AddNewJob));
            var jobId = imageConversion.AwaitCompleteAsync(timeout);
            return jobId;
        }

        public string BeginConvert(ConversionFileSource[] fileSources, string outputFolder, int timeout = 0)
        {
            var imageConversion = new ImageConversion(_documentService, _fileSystemService,
                _htmlTemplateService, _webService, _iOService, ShouldWebHookBeSent(), _callbackUrl);

            imageConversion.Initialize(fileSources, outputFolder);
            imageConversion.Start(new NewJobHandler(AddNewJob));
            return imageConversion.AwaitCompleteAsync(timeout);
        }

        /// <summary>
        /// The key check runs first, so an unknown or evicted id returns false instead of throwing
        /// KeyNotFoundException.
        /// </summary>
        public bool AbortJob(string jobId)
        {
            return _imageConversions.ContainsKey(jobId) && _imageConversions[jobId].Abort();
        }

        /// <summary>
        /// Returns null for an unknown or evicted id.
        /// </summary>
        public ConversionJobResult ConversionJobResult(string jobId)
        {
            if (!_imageConversions.ContainsKey(jobId))
            {
                return null;
            }

            return _imageConversions[jobId].GetResult();
        }
        
        #region privates

        private void EnsureData(int jobsHistoryLength, IDocumentService documentService,
            IFileSystemService fileSystemService,
            IHtmlTemplateService htmlTemplateService, IGeneralConfiguration generalConfiguration,
            IMergeService merger, IResizeService resizer,
            IWebService webService, IHtmlService htmlService, IIOService iOService)
        {
            // The check comes before any field is set; for example, 1 throws and 2 is accepted.
            if (jobsHistoryLength < 2)
            {
                throw new Exception("jobsHistoryLength must be greater or equal 2!");
            }

            _jobsHistoryLength = jobsHistoryLength;
            _imageConversions = new SortedDictionary<string, ImageConversion>();
            _generalConfiguration = generalConfiguration;
            _documentService = documentService;
            _fileSystemService = fileSystemService;
            _htmlTemplateService = htmlTemplateService;
            _webService = webService;
            _htmlService = htmlService;
            _iOService = iOService;
            EnsureMerger(merger);
            EnsureResizer(resizer);
        }


        private static string GetRootPath()
        {
            return GalnorasConversion.GetRootPath();
        }

        /// <summary>
        /// Only a null root counts as missing; an empty string passes this check.
        /// </summary>
        private static void EnsureRootFolderExist()
        {
            if (GetRootPath() == null)
            {
                throw new Exception("RootFolder is empty");
            }
        }

        /// <summary>
        /// Evicts only when the count equals the limit exactly, which holds because AddNewJob is
        /// the only code that adds entries. For example, with a limit of 3 and jobs A, B and C
        /// held, adding D removes and disposes A, then leaves B, C and D.
        /// </summary>
        internal void EnsureHistoryLength()
        {
            if (_imageConversions.Count != _jobsHistoryLength) return;

            var oldestKey = _jobOrder.Dequeue();
            var oldestJob = _imageConversions[oldestKey];
            // The job is removed from the map before it is disposed, so a lookup never finds a
            // disposed job.
            _imageConversions.Remove(oldestKey);
            oldestJob.Dispose();
        }

        /// <summary>
        /// Eviction runs before the insert so the count never exceeds the limit. A duplicate id
        /// makes Add throw ArgumentException after a job may already have been evicted, and that id
        /// is never queued.
        /// </summary>
        internal void AddNewJob(string jobId, ImageConversion job)
        {
            EnsureHistoryLength();
            _imageConversions.Add(jobId, job);
            _jobOrder.Enqueue(jobId);
        }

        /// <summary>
        /// Read each time a job is created, so a configuration change affects only later jobs.
        /// </summary>
        private bool ShouldWebHookBeSent()
        {
            return _generalConfiguration.IsCallbackEnabled(GalnorasConversion.GetProductName());
        }

        /// <summary>
        /// Accepts the path as given if the document service finds it; otherwise it combines it
        /// with the root. For example, in/a.docx not found directly becomes root\in\a.docx.
        /// Path.Combine returns an already rooted second argument unchanged. It throws IOException
        /// when neither location exists.
        /// </summary>
        internal string _preprocessFile(string filePath)
        {
            if (_documentService.FileExists(filePath))
            {
                return filePath;
            }
            EnsureRootFolderExist();

            var fullPath = Path.Combine(GetRootPath(), filePath);

            if (!_documentService.FileExists(fullPath))
            {
                throw new IOException(string.Format("File {0} does not exist in root folder or in input folder", filePath));
            }

            return fullPath;
        }

        internal string _preprocessOutputFile(string fileName)
        {
            var directory = Path.GetDirectoryName(fileName);
            // Keeps the path as given only when its directory exists and the file can be written;
            // otherwise it treats the path as relative to the root.
            if (directory != null && _documentService.DirectoryExists(directory) && _documentService.CanWriteFile(fileName))
            {
                return fileName;
            }
            EnsureRootFolderExist();

            var filePath = Path.Combine(GetRootPath(), fileName);
            var directoryName = Path.GetDirectoryName(filePath);

            if (directoryName != null && !_documentService.DirectoryExists(directoryName))
            {
                // Missing folders under the root are created here, so for example out/b.pdf yields
                // root\out\b.pdf with root\out created.
                Directory.CreateDirectory(directoryName);
            }

            return filePath;
        }

        #endregion

        /// <summary>
        /// Returns files types for extension string
        /// </summary>
        /// <param name="extension">A string containing extension of file.</param>
        /// <returns>Array of file types the file can be converted to.</returns>
        public FileType[] GetAvailableFileTypes(string extension)
        {
            // Maps the extension to a FileType, then to the types that one converts to.
            var trg = TypesMapper.GetFileType(extension);
            return TypesMapper.GetFileTypes(trg);
        }

        [Obsolete("Use the property CallbackUrl")]
        public void SetCallbackUrl(string callbackUrl)
        {
            _callbackUrl = callbackUrl;
        }

        /// <summary>
        /// Gets or sets the URL of the service to which information about changes in the state of the conversion job is sent.
        /// </summary>
        /// <value>
        /// URL of the service to which information about changes in the state of the conversion job is sent.
        /// </value>
        public string CallbackUrl
        {
            get { return _callbackUrl; }
            set {  _callbackUrl = value; }
        }

        /// <summary>
        /// Set input file path for conversion. Sets path to the input file. File most be located in root directory. 
        /// Returns an array containing subtypes of FileType that the file can be converted to.
        /// </summary>
        /// <param name="inputFilePath">File most be located in root directory.</param>
        /// <returns>An array of subtypes of FileType that the file can be converted to .</returns>
        public FileType[] SetInputFile(string inputFilePath)
        {
            // The extension comes from the argument as given, which matches the extension of the
            // resolved path.
            _inputFile = _preprocessFile(inputFilePath);
            return GetAvailableFileTypes(Path.GetExtension(inputFilePath));
        }

        /// <summary>
        /// Set path and file name of output file. Path can be absolute or relative to root folder.
        /// </summary>
        /// <param name="outputFilePath">path output file.Can be absolute or relative to root folder</param>
        public void SetOutputFile(string outputFilePath)
        {
            _outputFile = _preprocessOutputFile(outputFilePath);
        }

        /// <summary>
        /// A null or empty search pattern becomes "*". A file rejected by the ConversionFileSource
        /// constructor is dropped when skipErros is true. Otherwise the scan stops at the first
        /// such file with a new exception whose message carries the original one. Other exceptions
        /// propagate.
        /// </summary>
        public ConversionFileSource[] ScanFolder(string folderName, string searchPattern, SearchOption searchOption,
            FileType prefferedOutputFormat, bool skipErros = true)
        {
            var files = Directory.GetFiles(folderName, string.IsNullOrEmpty(searchPattern) ? "*" : searchPattern, searchOption);
            
            var result = new System.Collections.Generic.List<ConversionFileSource>();
            foreach (var file in files)
            {
                try
                {
                    // The relative name is the path with the folderName prefix and separator removed.
                    // Example: folder in and file in/sub/a.doc give sub/a.doc.
                    result.Add(new ConversionFileSource(folderName, file.Substring(folderName.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), prefferedOutputFormat, null, null));
                }
                catch (ConversionFileSource.InvalidFileSourse ex)
                {
                    if (!skipErros)
                    {
                        // The new exception carries only the original message, not the original
                        // exception as inner exception.
                        throw new ConversionFileSource.InvalidFileSourse("File was skipped due " + ex.Message);
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Parses a webhook payload. Progress defaults to -1 and ConvertedFileName to empty. A
        /// JobProgress event fills Progress from the nested JSON in SerializedData, and a
        /// JobCompleted event fills ConvertedFileName from it. Any failure returns null, including
        /// invalid JSON or a payload of null, whose result throws on the first assignment.
        /// </summary>
        public CallbackData GetCallbackData(string data)
        {
            try
            {
                var callbackData = JsonConvert.DeserializeObject<CallbackData>(data);
                callbackData.Progress = -1;
                callbackData.ConvertedFileName = String.Empty;

                // EventType is compared with the enum member's name as a string.
                if (callbackData.EventType == WebHookEventType.JobProgress.ToString())
                {
                    var progressData = JsonConvert.DeserializeObject<NotificationData>(callbackData.SerializedData);
                    callbackData.Progress = progressData.Progress;
                }

                if (callbackData.EventType == WebHookEventType.JobCompleted.ToString())
                {
                    var completedData = JsonConvert.DeserializeObject<NotificationData>(callbackData.SerializedData);
                    callbackData.ConvertedFileName = completedData.ConvertedFileName;
                }

                return callbackData;
            }
            catch
            {
                return null;
            }
        }

        private void EnsureMerger(IMergeService mergeService)
        {
            Merger = mergeService;
        }

        private void EnsureResizer(IResizeService resizer)
        {
            Resizer = resizer;
        }
    }
}
