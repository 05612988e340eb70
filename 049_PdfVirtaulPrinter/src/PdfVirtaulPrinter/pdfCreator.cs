/*
 * Turns a list of input files into converted output files through a Ghostscript-based job
 * pipeline. The constructor builds the file, path, PDF-processing, Ghostscript and action
 * services, then loads a conversion profile named in an INI file. StarteConveret and
 * StarteConveretAllowingInf copy the inputs into a unique spool job folder, stamp PDF copies when
 * stamping is on, and write a Unicode .inf file that describes the sources. They then pass that
 * file to StarteConveretInf, which builds a Job, applies the INI settings, converts,
 * post-processes, moves the outputs, runs post-conversion actions and cleans up. The profile in
 * m_CurProfile and the INI path in setinifile are shared by these calls, and each entry point
 * writes any error message back to that INI.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using PdfVirtaulPrinter.utilit;
using pdfforge.DataStorage;
using pdfforge.DataStorage.Storage;
using pdfforge.PDFCreator.Conversion.ActionsInterface;
using pdfforge.PDFCreator.Conversion.Actions;
using pdfforge.PDFCreator.Conversion.Actions.Actions;
using pdfforge.PDFCreator.Conversion.ConverterInterface;
using pdfforge.PDFCreator.Conversion.Ghostscript;
using pdfforge.PDFCreator.Conversion.Ghostscript.Conversion;
using pdfforge.PDFCreator.Conversion.Jobs;
using pdfforge.PDFCreator.Conversion.Jobs.Jobs;
using pdfforge.PDFCreator.Conversion.Jobs.JobInfo;
using pdfforge.PDFCreator.Conversion.Processing.ITextProcessing;
using pdfforge.PDFCreator.Conversion.Processing.PdfProcessingInterface;
using pdfforge.PDFCreator.Conversion.Settings;
using pdfforge.PDFCreator.Conversion.Settings.Enums;
using pdfforge.PDFCreator.Core.Workflow;
using pdfforge.PDFCreator.Core.DirectConversion;
using pdfforge.PDFCreator.Core.SettingsManagement;
using pdfforge.PDFCreator.Utilities;
using pdfforge.PDFCreator.Utilities.IO;
using pdfforge.PDFCreator.Utilities.Process;
using SystemInterface;
using SystemInterface.IO;
using SystemWrapper;
using SystemWrapper.IO;

namespace PdfVirtaulPrinter
{
    /// <summary>
    /// Holds one conversion profile at a time. Every conversion entry point reads m_CurProfile, so
    /// SetSetinfo must have run first; the constructor calls it.
    /// </summary>
    class pdfCreator
    {
        /// <summary>
        /// Base folder; the constructor derives the Spool and Temp subfolders from it by plain
        /// string concatenation.
        /// </summary>
        private readonly string _tempPath;

        /// <summary>
        ///     Directory used to create a job folder in
        /// </summary>
        private readonly string _SpoolPath;

        /// <summary>
        /// Temp subfolder of the base path; SetTempFolders creates a random Job_ folder below it
        /// for each job.
        /// </summary>
        private readonly string _tePath;

        private readonly IFile _file;

        private readonly IPath _path;

        private readonly IPathUtil _PathUtil;

        private readonly IDirectory _directory;

        private readonly IPdfProcessor _processor;

        private readonly IDirectConversionHelper _directConversionHelper;

        private readonly IGhostscriptDiscovery _ghostscriptDiscovery;

        private readonly ITokenReplacerFactory _tokenReplacerFactory;

        /// <summary>
        /// Not readonly because it is assigned in RegisterActions rather than directly in the
        /// constructor.
        /// </summary>
        private IActionManager _actionManager;

        private readonly PageNumberCalculator _pageNumberCalculator;

        private readonly LoaderSettings _loadSettings;

        /// <summary>
        /// Built lazily on the first FindPostScriptName call and kept for the object's lifetime; it
        /// maps a TrueType full font name to its PostScript name.
        /// </summary>
        private Dictionary<string, string> _psFontDictionary;

        /// <summary>
        /// INI path that supplies the profile name and job settings, and that receives error
        /// messages under section error, key message.
        /// </summary>
        private string setinifile;

        /// <summary>
        /// Stamp text given to the constructor; when it is non-empty, SetSetinfo turns stamping on
        /// with this text.
        /// </summary>
        private string softamp;
        /// <summary>
        /// Copied unchanged into job.PrintPages for each job; it defaults to 0.
        /// </summary>
        private int printPage;
        /// <summary>
        /// Profile from the loader, changed in place by the stamp settings and by StarteConveret,
        /// so those changes carry over to later calls on the same object.
        /// </summary>
        private ConversionProfile m_CurProfile;

        public pdfCreator(string tempPath, string regPath, string setinifile, string watr = null, int nPage = 0)
        {
            _tempPath = tempPath;
            _SpoolPath = _tempPath + "\\Spool";
            _tePath = _tempPath+ "\\Temp";

            _loadSettings =new  LoaderSettings(regPath);
            _file = new FileWrap();
            _path = new PathWrap();
            _directory = new DirectoryWrap();
            _PathUtil = new PathUtil(_path, _directory);
            _processor = new ITextPdfProcessor(_file);
            _directConversionHelper = new DirectConversionHelper(_processor,new FileWrap());
            var assemblyHelper = new AssemblyHelper(GetType().Assembly);
            _ghostscriptDiscovery = new GhostscriptDiscovery(_file, assemblyHelper);
            _tokenReplacerFactory = new TokenReplacerFactory(new DateTimeProvider(), new EnvironmentWrap(), _path, _PathUtil);
            _pageNumberCalculator = new PageNumberCalculator(_processor);
            RegisterActions();
            // softamp and printPage must be assigned before SetSetinfo, which reads softamp to
            // decide whether to enable stamping.
            softamp=watr;
            printPage = nPage;
            SetSetinfo(setinifile);

        }
        /// <summary>
        /// Registers no pre-conversion actions and two post-conversion actions, script and then
        /// printing; CallPostConversionActions later asks the manager which of them apply to a job.
        /// </summary>
        private void RegisterActions()
        {
            var preConversionActions = new List<IPreConversionAction>();

            var postConversionActions = new List<IPostConversionAction>();

            postConversionActions.Add(new ScriptAction(_path, new ProcessStarter(), _file, _PathUtil));
            postConversionActions.Add(new PrintingAction(new GhostScriptPrinter(_ghostscriptDiscovery)));

            _actionManager = new ActionManager(preConversionActions, postConversionActions);
        }

        public void SetSetinfo(string ini)
        {
            setinifile = ini;
            // Reads key ConversionProfiles from section def, with an empty default, and asks the
            // loader for the profile of that name.
            var url = IniFileHelp.ReadIniData("def", "ConversionProfiles", "", setinifile);
            m_CurProfile = _loadSettings.GetConversionProfile(url);

            if (!string.IsNullOrEmpty(softamp))
            {
                // The profile's stamping is replaced with a copy of a new Stamping, so only the
                // enabled flag and the text are set here; CheckStamp then resolves the font or
                // turns stamping off.
                Stamping stamping = new Stamping();
                m_CurProfile.Stamping = stamping.Copy();
                m_CurProfile.Stamping.Enabled = true;
                m_CurProfile.Stamping.StampText = softamp;
            }
            CheckStamp(m_CurProfile.Stamping);
        }

        public bool StarteConveret(List<string> files, string outfiel)
        {
            try
            {
            // Files the direct-conversion helper does not accept are dropped without notice. If
            // none are accepted, indexing [0] throws, and the catch returns false after logging
            // the message.
            var directConversionFiles = new List<string>();
            foreach (var file in files)
                if (_directConversionHelper.CanConvertDirectly(file))
                    directConversionFiles.Add(file);
            // The job folder is named after the first accepted file only.
            var jobFolder = CreateJobFolderInSpool(directConversionFiles[0]);
            var jobFolderFiles = CopyFilesToJobFolder(jobFolder, directConversionFiles);
                
            if (m_CurProfile.Stamping.Enabled)
            {
                AddWart(jobFolderFiles);
                // Stamping is turned off after the PDF copies are stamped here, so the later
                // conversion does not stamp them again. This also changes m_CurProfile for any
                // later call on this object.
                m_CurProfile.Stamping.Enabled = false;
            }
            var infFile = CreateInfFile(jobFolderFiles, jobFolder);

            return StarteConveretInf(infFile, outfiel);
            }
            catch (Exception e)
            {
                    Console.WriteLine("error: {0}", e.Message);
                    IniFileHelp.WriteIniData("error", "message", e.Message, setinifile);
                    return false;
            }
        }

        public bool IsInf(string file)
        {
            // Case-insensitive suffix test, so "JOB.INF" also counts.
            return file.EndsWith(".inf", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Accepts .inf files alongside directly convertible files. An .inf file is referenced in
        /// place rather than copied, and its first section becomes one source entry.
        /// </summary>
        public bool StarteConveretAllowingInf(List<string> files, string outfiel)
        {
            try
            {
                var directConversionFiles = new List<string>();
                foreach (var file in files)
                    if (_directConversionHelper.CanConvertDirectly(file) || IsInf(file))
                        directConversionFiles.Add(file);
                var jobFolder = CreateJobFolderInSpool(directConversionFiles[0]);
                var jobFolderFiles = CopyFilesToJobFolderAllowingInf(jobFolder, directConversionFiles);

                // Unlike StarteConveret, this path leaves the profile's stamping enabled after
                // stamping the PDF copies.
                if (m_CurProfile.Stamping.Enabled)
                {
                    AddWart(jobFolderFiles);
                }
                var infFile = CreateInfFileAllowingInf(jobFolderFiles, jobFolder);

                return StarteConveretInf(infFile, outfiel);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: {0}{1}", e.Message, e.StackTrace);
                IniFileHelp.WriteIniData("error", "message", e.Message, setinifile);
                return false;
            }
        }
        private List<JobFolderFile> CopyFilesToJobFolderAllowingInf(string jobFolder,
            IList<string> directConversionFiles)
        {
            var jobFolderFiles = new List<JobFolderFile>();

            foreach (var originFile in directConversionFiles)
            {
                if (IsInf(originFile))
                {
                    // Both paths are the caller's own .inf file, so the File.Delete in
                    // CreateSourceFileInfoAllowingInf removes that original file.
                    var infJobFolderFile = new JobFolderFile(originFile, originFile);
                    jobFolderFiles.Add(infJobFolderFile);
                    continue;
                }
                var file = CopyFileToJobFolder(jobFolder, originFile);
                var jobFolderFile = new JobFolderFile(originFile, file);
                jobFolderFiles.Add(jobFolderFile);
            }
            return jobFolderFiles;
        }

        /// <summary>
        /// The .inf name is the first original file name cut to 12 characters plus ".inf". For
        /// example, "QuarterlyReport.pdf" gives "QuarterlyRep.inf", while "a.pdf" keeps its
        /// extension and gives "a.pdf.inf".
        /// </summary>
        private string CreateInfFileAllowingInf(IList<JobFolderFile> jobFolderFiles, string jobFolder)
        {
            var docTitle = PathSafe.GetFileName(jobFolderFiles[0].OriginalFilePath);
            var fileName = docTitle;
            if (docTitle.Length > 12)
                fileName = docTitle.Substring(0, 12);
            var infFile = PathSafe.Combine(jobFolder, fileName + ".inf");

            var jobInfo = new JobInfo();

            foreach (var jobFolderFile in jobFolderFiles)
            {
                var sourceFileInfo = CreateSourceFileInfoAllowingInf(jobFolderFile);
                jobInfo.SourceFiles.Add(sourceFileInfo);
            }

            jobInfo.InfFile = infFile;

            SaveToInfFile(jobInfo);

            return infFile;
        }
        /// <summary>
        /// For an .inf file, reads it as UTF-16, returns the entry from its first section only and
        /// deletes the file before returning. An .inf file with no sections falls through to the
        /// generated entry below.
        /// </summary>
        private SourceFileInfo CreateSourceFileInfoAllowingInf(JobFolderFile jobFolderFile)
        {
            if (this.IsInf(jobFolderFile.FileInJobFolder))
            {
                var data = Data.CreateDataStorage();
                var iniStorage = new IniStorage(jobFolderFile.FileInJobFolder, Encoding.GetEncoding("Unicode"));
                iniStorage.ReadData(data);
                var sourceFileInfoDataWriterReader = new SourceFileInfoDataReader();

                foreach (var section in data.GetSections())
                {
                    var srcFileInfo = sourceFileInfoDataWriterReader.ReadSourceFileInfoFromData(jobFolderFile.FileInJobFolder, data, section);
                     File.Delete(jobFolderFile.FileInJobFolder);
                    return srcFileInfo;
                }
            }
            // Author and machine come from the current Windows session, with backslashes removed
            // from the machine name, and the page count is taken from the copied file. Type PsJob
            // is later copied into JobInfo.JobType by ReadFromInfFile, and Convert uses it to pick
            // the converter.
            return new SourceFileInfo
            {
                Filename = jobFolderFile.FileInJobFolder,
                Author = Environment.UserName,
                ClientComputer = Environment.MachineName.Replace(@"\", ""),
                Copies = 1,
                DocumentTitle = PathSafe.GetFileNameWithoutExtension(jobFolderFile.OriginalFilePath),
                OriginalFilePath = jobFolderFile.OriginalFilePath,
                JobCounter = 0,
                JobId = 0,
                PrinterParameter = "",
                ProfileParameter = "",
                OutputFileParameter = "",
                SessionId = 1,
                TotalPages = _directConversionHelper.GetNumberOfPages(jobFolderFile.FileInJobFolder),
                Type = JobType.PsJob,
                WinStation = Environment.GetEnvironmentVariable("SESSIONNAME")
            };

        }

        /// <summary>
        /// Stamps only the .pdf copies, overwriting each one in place (same input and output path),
        /// using the profile's stamp text, colour, font size and font name.
        /// </summary>
        private void AddWart(IList<JobFolderFile> jobFolderFiles)
        {
                var aw = new PdfWart();
                
                foreach (var jobFile in jobFolderFiles)
                {
                    if (jobFile.FileInJobFolder.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase))
                    {
                        aw.PdfAddWater(jobFile.FileInJobFolder, jobFile.FileInJobFolder, null, m_CurProfile.Stamping.StampText, m_CurProfile.Stamping.Color, m_CurProfile.Stamping.FontSize, m_CurProfile.Stamping.FontName);
                    }
                }

        }

        /// <summary>
        /// Runs the whole job from an existing .inf file. On any exception it logs the error,
        /// writes it to the INI and returns false, so the steps after the failing one, including
        /// CleanUp, do not run.
        /// </summary>
        public bool StarteConveretInf(string infFile, string outfile)
        {
            try
            {
                var job = new Job(ReadFromInfFile(infFile), m_CurProfile, _loadSettings._Settings.ApplicationSettings.Accounts, _loadSettings._Settings.CreatorAppSettings.PrimaryPrinter);

                // Must follow the Job constructor, because it writes into job.Profile and
                // job.JobInfo.Metadata.
                IniSettings(job, setinifile);

                job.NumberOfCopies = 1;
                job.OutputFileTemplate = outfile;

                job.CoverPages = _pageNumberCalculator.GetNumberOfCoverPages(job.Profile.CoverPage);
                job.AttachmentPages = _pageNumberCalculator.GetNumberOfAttachmentPages(job.Profile.AttachmentPage);
                // Total pages are the source pages plus cover and attachment pages. For example, 5
                // source pages, 1 cover page and 2 attachment pages give 8.
                job.NumberOfPages = _pageNumberCalculator.NumberOfPagesFromSourceFiles(job.JobInfo) +
                                    job.CoverPages + job.AttachmentPages;
                job.PrintPages = printPage;

                // Creates the job's temp folders before the processor is initialised and
                // conversion starts.
                SetTempFolders(job);
                _processor.Init(job);

                Console.WriteLine("start convert");
                Convert(job);
                Console.WriteLine("start process");
                Process(job);
                Console.WriteLine("start move out");
                MoveOutputFiles(job);

                // Built after MoveOutputFiles so the token replacer is created from the final
                // output file list.
                job.TokenReplacer = _tokenReplacerFactory.BuildTokenReplacerWithOutputfiles(job);

                CallPostConversionActions(job);

                CleanUp(job);

                // True only if at least one output file was copied to its destination.
                return job.OutputFiles.Any();
            }
            catch (Exception e)
            {
                Console.WriteLine("error: {0}{1}", e.Message, e.StackTrace);
                IniFileHelp.WriteIniData("error", "message", e.Message, setinifile);
                return false;
            }
        }
        /// <summary>
        /// If the INI file does not exist, nothing is applied: no passwords are copied and the
        /// viewer and notification flags keep their profile values. Otherwise the output format is
        /// read as an integer and the metadata is read from section def, with the profile's values
        /// as defaults.
        /// </summary>
        private void IniSettings(Job job, string settingFile)
        {
            if (!File.Exists(settingFile))
                return;
            job.Passwords.PdfOwnerPassword = job.Profile.PdfSettings.Security.OwnerPassword;
            job.Passwords.PdfUserPassword = job.Profile.PdfSettings.Security.UserPassword;
            job.Passwords.PdfSignaturePassword = job.Profile.PdfSettings.Signature.SignaturePassword;

            job.Profile.OpenViewer = false;
            job.Profile.OpenWithPdfArchitect = false;
            job.Profile.ShowAllNotifications = false;
            job.Profile.ShowProgress = false;
            job.Profile.ShowQuickActions = false;

            job.Profile.OutputFormat = (OutputFormat)IniFileHelp.ReadIniData("def", "OutputFormat", (int)job.Profile.OutputFormat, settingFile);
            job.JobInfo.Metadata.Author = IniFileHelp.ReadIniData("def", "Author", job.Profile.AuthorTemplate, settingFile);
            job.JobInfo.Metadata.Keywords = IniFileHelp.ReadIniData("def", "Keywords", job.Profile.KeywordTemplate, settingFile);
            job.JobInfo.Metadata.Subject = IniFileHelp.ReadIniData("def", "Subject", job.Profile.SubjectTemplate, settingFile);
            job.JobInfo.Metadata.Title = IniFileHelp.ReadIniData("def", "Title", job.Profile.TitleTemplate, settingFile);
        }

        /// <summary>
        /// The converter is chosen from the job type, and its progress events are forwarded to the
        /// job.
        /// </summary>
        private void Convert(Job job)
        {
            var converterFactory = new ConverterFactory(new GhostscriptConverterFactory(_ghostscriptDiscovery));
            var converter = converterFactory.GetCorrectConverter(job.JobInfo.JobType);
            converter.OnReportProgress += (x, args) =>
            {
                job.ReportProgress(args.Progress);
            };
            try { 
                converter.DoConversion(job);
            }
            catch (Exception e)
            {
                // Retries only for a findfont typecheck error while stamping a PDF. It turns
                // stamping off, clears the partial outputs, converts again and then stamps only
                // the first temp output with PdfWart. IndexOf > 0 means a message that starts with
                // this text is not matched.
                if (e.Message.IndexOf("Error: typecheck; OffendingCommand: findfont") > 0 &&
                    job.Profile.Stamping.Enabled && job.Profile.OutputFormat==OutputFormat.Pdf)
                {
                    job.Profile.Stamping.Enabled = false;
                    job.TempOutputFiles.Clear();
                    converter.DoConversion(job);

                    var aw = new PdfWart();
                    aw.PdfAddWater(job.TempOutputFiles[0], job.TempOutputFiles[0], null, m_CurProfile.Stamping.StampText, m_CurProfile.Stamping.Color, m_CurProfile.Stamping.FontSize, m_CurProfile.Stamping.FontName);
                }
                else
                {
                    // A bare throw rethrows the error with its original stack trace.
                    throw;
                }
            }
        }

        private void Process(Job job)
        {
            // Skips the PDF processor when the profile needs none of its work.
            if (!_processor.ProcessingRequired(job.Profile))
                return;
            
            _processor.ProcessPdf(job);
        }

        /// <summary>
        /// Its return value is ignored. A non-rooted template leaves job.OutputFiles empty, so
        /// StarteConveretInf returns false. For example, template C:\out\report.pdf and three temp
        /// files give C:\out\report1.pdf to report3.pdf.
        /// </summary>
        private bool MoveOutputFiles(Job job)
        {
            if (!_PathUtil.IsValidRootedPath(job.OutputFileTemplate))
            {
                Console.WriteLine("invalid rooted out path:{0}", job.OutputFileTemplate);
                return false;
            }

            var outputfileBody = DetermineOutfileBody(job.OutputFileTemplate);
            var outputpath = PathSafe.GetDirectoryName(job.OutputFileTemplate);

            _directory.CreateDirectory(outputpath);

            // Temp outputs are sorted by name so the numbering is applied in a fixed order.
            job.TempOutputFiles = job.TempOutputFiles.OrderBy(x => x).ToList();

            foreach (var tempFile in job.TempOutputFiles)
            {
                // The extension comes from each temp file, not from the template, so a format
                // change is reflected in the output names.
                var extension = Path.GetExtension(tempFile);
                var numWithDigits = DetermineNumWithDigits(job, tempFile);

                var outputFile = outputfileBody + numWithDigits + extension;
                // A failed copy is left out of OutputFiles, but its temp file is still deleted.
                if (CopyFile(tempFile, outputFile))
                    job.OutputFiles.Add(outputFile);

                _file.Delete(tempFile);
            }

            job.OutputFiles = job.OutputFiles.OrderBy(x => x).ToList();
            return true;
        }

        private void CallPostConversionActions(Job job)
        {
            var actions = _actionManager.GetApplicablePostConversionActions(job);
            CallActions(job, actions);
        }

        /// <summary>
        /// The first action that fails throws a ProcessingException carrying its first error, which
        /// stops the remaining actions and makes StarteConveretInf return false.
        /// </summary>
        private void CallActions(Job job, IEnumerable<IAction> actions)
        {
            Console.WriteLine("Starting Actions");
            foreach (var action in actions)
            {
                var result = action.ProcessJob(job);

                if (result)
                    Console.WriteLine("Action {0} completed", action.GetType().Name);
                else
                    throw new ProcessingException("An action failed.", result[0], null);
            }
            // Action finished successfully
        }

        private void CleanUp(Job job)
        {
            // Removes the job temp folder, the source files and the .inf file, then deletes the
            // directories recorded by the helper.
            var jobCleanUp = new JobCleanUp(_directory, _file);
            var directoryHelper = new DirectoryHelper(_directory);
            jobCleanUp.DoCleanUp(job.JobTempFolder, job.JobInfo.SourceFiles, job.JobInfo.InfFile);

            directoryHelper.DeleteCreatedDirectories();
        }

        /// <summary>
        ///     Creates the job folder inside the print spool folder
        /// </summary>
        private string CreateJobFolderInSpool(string file)
        {
            var name = PathSafe.GetFileName(file);

            // The folder name is cut to 23 characters, and UniqueDirectory adjusts the path so an
            // existing folder of the same name is not reused.
            if (name.Length > 23)
                name = name.Substring(0,23);


            var jobFolderPath = PathSafe.Combine(_SpoolPath, name);
            jobFolderPath = new UniqueDirectory(jobFolderPath).MakeUniqueDirectory();

            _directory.CreateDirectory(jobFolderPath);
            return jobFolderPath;
        }

        private void SetTempFolders(Job job)
        {
            // The folder name is "Job_" plus a random file name without its extension.
            job.JobTempFolder = Path.Combine(_tePath, "Job_" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
            job.JobTempOutputFolder = Path.Combine(job.JobTempFolder, "tempoutput");
            _directory.CreateDirectory(job.JobTempFolder);
            _directory.CreateDirectory(job.JobTempOutputFolder);

            // The short-path conversion comes after CreateDirectory because a short name exists
            // only for an existing path. JobTempOutputFolder keeps its long form.
            job.JobTempFolder = PathHelper.GetShortPathName(job.JobTempFolder);
        }
        /// <summary>
        ///     Copies the given files into the jobfolder, uses random filenames
        /// </summary>
        private List<JobFolderFile> CopyFilesToJobFolder(string jobFolder, IList<string> directConversionFiles)
        {
            var jobFolderFiles = new List<JobFolderFile>();

            foreach (var originFile in directConversionFiles)
            {
                var file = CopyFileToJobFolder(jobFolder, originFile); 
                var jobFolderFile = new JobFolderFile(originFile, file);
                jobFolderFiles.Add(jobFolderFile);
            }
            return jobFolderFiles;
        }

        /// <summary>
        /// The random name avoids clashes between inputs that share a name. The original extension
        /// is kept because AddWart and IsInf test the copy's extension.
        /// </summary>
        private string CopyFileToJobFolder(string jobFolder, string file)
        {
            // Use random filename to avoid same name inside one job
            string randomName = _path.GetRandomFileName();

            var extension = PathSafe.GetExtension(file);

            string newFilePath = PathSafe.Combine(jobFolder, randomName + extension);
            _file.Copy(file, newFilePath);
            return newFilePath;
        }

        /// <summary>
        /// Uses the same 12-character naming as CreateInfFileAllowingInf, but every input is a
        /// copied file with a generated entry.
        /// </summary>
        private string CreateInfFile(IList<JobFolderFile> jobFolderFiles, string jobFolder)
        {
            var docTitle = PathSafe.GetFileName(jobFolderFiles[0].OriginalFilePath);
            var fileName = docTitle;
            if (docTitle.Length > 12)
                fileName = docTitle.Substring(0,12);
            var infFile = PathSafe.Combine(jobFolder, fileName + ".inf");

            var jobInfo = new JobInfo();

            foreach (var jobFolderFile in jobFolderFiles)
            {
                var sourceFileInfo = CreateSourceFileInfo(jobFolderFile);
                jobInfo.SourceFiles.Add(sourceFileInfo);
            }

            jobInfo.InfFile = infFile;

            SaveToInfFile(jobInfo);
            
            return infFile;
        }

        private SourceFileInfo CreateSourceFileInfo(JobFolderFile jobFolderFile)
        {
            return new SourceFileInfo
            {
                Filename = jobFolderFile.FileInJobFolder,
                Author = Environment.UserName,
                ClientComputer = Environment.MachineName.Replace(@"\", ""),
                Copies = 1,
                DocumentTitle = PathSafe.GetFileNameWithoutExtension(jobFolderFile.OriginalFilePath),
                OriginalFilePath = jobFolderFile.OriginalFilePath,
                JobCounter = 0,
                JobId = 0,
                PrinterParameter = "",
                ProfileParameter = "",
                OutputFileParameter = "",
                SessionId = 1,
                TotalPages = _directConversionHelper.GetNumberOfPages(jobFolderFile.FileInJobFolder),
                Type = JobType.PsJob,
                WinStation = Environment.GetEnvironmentVariable("SESSIONNAME")
            };

        }

        /// <summary>
        /// Writes one section per source, named "0\", "1\" and so on in list order, using the
        /// UTF-16 encoding that ReadFromInfFile also uses. An empty InfFile path throws before
        /// anything is written.
        /// </summary>
        public void SaveToInfFile(JobInfo jobInfo)

        {
            if (string.IsNullOrEmpty(jobInfo.InfFile))
                throw new InvalidOperationException("The inf file must not be empty");

            var data = Data.CreateDataStorage();
            var iniStorage = new IniStorage(jobInfo.InfFile, Encoding.GetEncoding("Unicode"));
            var sourceFileInfoDataWriterReader = new SourceFileInfoDataReader();

            var i = 0;
            foreach (var sourceFileInfo in jobInfo.SourceFiles)
            {
                var writePath = i.ToString(CultureInfo.InvariantCulture) + @"\";
                sourceFileInfoDataWriterReader.WriteSourceFileInfoToData(data, writePath, sourceFileInfo);
                i++;
            }

            iniStorage.WriteData(data);
        }

        /// <summary>
        /// Sources that the reader returns as null are skipped. Job-level fields come from the
        /// first source, and the job name passes through the title replacements from the
        /// application settings. With no sources, the metadata stays blank and JobType keeps its
        /// default.
        /// </summary>
        public JobInfo ReadFromInfFile(string infFile)
        {
            var jobInfo = new JobInfo();
            jobInfo.InfFile = infFile;

            var data = Data.CreateDataStorage();
            var iniStorage = new IniStorage(jobInfo.InfFile, Encoding.GetEncoding("Unicode"));
            iniStorage.ReadData(data);

            var sourceFileInfos = new ObservableCollection<SourceFileInfo>();
            var sourceFileInfoDataWriterReader = new SourceFileInfoDataReader();
            foreach (var section in data.GetSections())
            {
                var sourceFileInfo = sourceFileInfoDataWriterReader.ReadSourceFileInfoFromData(infFile, data, section);
                if (sourceFileInfo != null)
                    sourceFileInfos.Add(sourceFileInfo);
            }

            jobInfo.SourceFiles = sourceFileInfos;
            var metadata = new Metadata();

            if (sourceFileInfos.Count > 0)
            {
                var titleReplacer = new TitleReplacer();
                titleReplacer.AddReplacements(_loadSettings._Settings.ApplicationSettings.TitleReplacement);

                metadata.PrintJobAuthor = sourceFileInfos[0].Author;
                metadata.PrintJobName = titleReplacer.Replace(sourceFileInfos[0].DocumentTitle);

                jobInfo.OriginalFilePath = sourceFileInfos[0].OriginalFilePath;
                jobInfo.PrinterName = sourceFileInfos[0].PrinterName;
                jobInfo.PrinterParameter = sourceFileInfos[0].PrinterParameter;
                jobInfo.ProfileParameter = sourceFileInfos[0].ProfileParameter;
                jobInfo.OutputFileParameter = sourceFileInfos[0].OutputFileParameter;

                jobInfo.JobType = sourceFileInfos[0].Type;
            }

            jobInfo.Metadata = metadata;
            // The print time is the creation time of the .inf file.
            jobInfo.PrintDateTime = File.GetCreationTime(infFile);

            return jobInfo;
        }

        /// <summary>
        /// Removes the extension and keeps the directory; for example, "C:\out\report.pdf" gives
        /// "C:\out\report".
        /// </summary>
        private string DetermineOutfileBody(string outputFilenameTemplate)
        {
            var outPutPath = Path.GetDirectoryName(outputFilenameTemplate) ?? "";
            var outFileName = Path.GetFileNameWithoutExtension(outputFilenameTemplate) ?? "output";

            return Path.Combine(outPutPath, outFileName);
        }

        /// <summary>
        /// Removes JobTempFileName from the temp name so the page or file number is left. A single
        /// output gets no number. Otherwise the number is zero-padded to the digit count of the
        /// file count: with 12 files, floor(log10(12) + 1) = 2, so "3" becomes "03". A leftover
        /// that is not numeric is used as it is.
        /// </summary>
        private string DetermineNumWithDigits(Job job, string tempOutputFile)
        {
            var num = (Path.GetFileNameWithoutExtension(tempOutputFile) ?? "output").Replace(job.JobTempFileName, "");

            if (job.TempOutputFiles.Count == 1)
                num = "";
            else
            {
                int number;
                if (int.TryParse(num, out number))
                {
                    var numDigits = (int)Math.Floor(Math.Log10(job.TempOutputFiles.Count) + 1);
                    num = number.ToString("D" + numDigits);
                }
            }
            return num;
        }

        private bool CopyFile(string tempFile, string outputFile)
        {
            try
            {
                // Overwrites an existing destination; an error is logged and turned into false
                // instead of being thrown.
                File.Copy(tempFile, outputFile, true);

                Console.WriteLine("Copied output file \"{0}\" \r\nto \"{1}\"", tempFile, outputFile);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error while copying to target file.\r\nfrom\"{0}\" \r\nto \"{1}\"\r\n{2}", tempFile, outputFile, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Replaces the font name with its PostScript name. An unknown font falls back to Arial,
        /// and if Arial is also missing, stamping is turned off. The lookup uses TrueType full
        /// names and is case-sensitive, so FontName must match a full name exactly.
        /// </summary>
        private void CheckStamp(Stamping stamp)
        {
            if (!stamp.Enabled)
                return;

            var postScriptName = FindPostScriptName(stamp.FontName);

            if (postScriptName == null)
            {
                postScriptName = FindPostScriptName("Arial");

                if (postScriptName == null)
                {
                    stamp.Enabled = false;
                    return;
                }

                stamp.FontName = "Arial";
            }

            stamp.PostScriptFontName = postScriptName;
        }

        public string FindPostScriptName(string fontFamilyName)
        {
            if (_psFontDictionary == null)
                _psFontDictionary = BuildFontDictionary();

            if (_psFontDictionary.ContainsKey(fontFamilyName))
                return _psFontDictionary[fontFamilyName];

            return null;
        }

        /// <summary>
        /// Reads the machine-wide Fonts registry key and includes only .ttf entries whose files
        /// exist. A missing key gives an empty dictionary, which makes CheckStamp turn stamping
        /// off. Fonts that fail to load are logged and skipped, and a later duplicate full name
        /// overwrites an earlier one.
        /// </summary>
        private Dictionary<string, string> BuildFontDictionary()
        {
            var postScriptNameDictionary = new Dictionary<string, string>();
            var fontsKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", false);

            if (fontsKey == null)
                return postScriptNameDictionary;

            var names = fontsKey.GetValueNames();

            // Relative values are taken in the system's Fonts folder. Registry values that hold an
            // absolute path override it, because Path.Combine returns the second path when it is
            // rooted.
            var windowsFontDir = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);

            foreach (var name in names)
            {
                var path = (string)fontsKey.GetValue(name);

                if (null == path)
                    continue;


                var fontPath = Path.Combine(windowsFontDir, path);

                if (Path.GetExtension(fontPath).Equals(".ttf", StringComparison.InvariantCultureIgnoreCase) && File.Exists(fontPath))
                {
                    var ttfInfo = new TrueTypeFontInfo.TrueType();
                    try
                    {
                        ttfInfo.Load(fontPath);
                        postScriptNameDictionary[ttfInfo.FullFontName] = ttfInfo.PostScriptFontName;
                    }
                    catch
                    {
                        Console.WriteLine("not load:{0}", fontPath);
                    }
                }
            }

            return postScriptNameDictionary;
        }

        /// <summary>
        /// Pairs the caller's path with its path in the job folder; for an .inf file both are the
        /// original path.
        /// </summary>
        private class JobFolderFile
        {
            public JobFolderFile(string originalFilePath, string fileInJobFolder)
            {
                OriginalFilePath = originalFilePath;
                FileInJobFolder = fileInJobFolder;
            }

            public string OriginalFilePath { get; set; }
            public string FileInJobFolder { get; set; }
        }
    }
}
