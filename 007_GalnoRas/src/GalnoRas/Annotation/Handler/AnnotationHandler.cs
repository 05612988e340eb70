/*
 * Serves as the generic base for annotation services over page type T: it stores documents,
 * annotations, replies and collaborators through pluggable data handlers, and it moves annotations
 * into and out of document streams. Most public operations come in two forms. The form that takes
 * a user and a document first calls CheckReviewerPermissions, which resolves the document owner
 * and collaborators through GetCollaborators and compares access-right flags; it then delegates to
 * the unchecked form. Stream operations detect the format with FormatDetector and pick a renderer
 * in GetAnnotationExporter. Email and HTML inputs are first converted to the Words type. The
 * mutable cultureInfo field selects the language of every error text and is also handed to each
 * renderer.
 */
namespace GalnoRas.Annotation.Handler
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    using Common.Logger;
    using Config;
    using Domain;
    using Domain.Containers;
    using Domain.Options;
    using Domain.Results;
    using Exception;
    using Handler.Input;
    using Helper;
    using DataObjects = Input.DataObjects;

    /// <summary>
    /// Annotation handler
    /// </summary>
    public abstract class AnnotationHandler<T> where T : Domain.Page
    {
        #region Fields

        /// <summary>
        /// The seven stores are assigned once, in the widest constructor, and never replaced. The
        /// public getters return these same instances, so callers and this class work on shared
        /// state.
        /// </summary>
        private readonly IUserDataHandler _userDataHandler;
        private readonly IDocumentDataHandler _documentDataHandler;
        private readonly IAnnotationDataHandler _annotationDataHandler;
        private readonly IAnnotationReplyDataHandler _replyDataHandler;
        private readonly IAnnotationCollaboratorDataHandler _collaboratorDataHandler;
        private readonly IInputDataHandler _inputDataHandler;
        /// <summary>
        /// Holds extracted file data and temporary PDF streams keyed by file. GetDocumentInfo reads
        /// and writes the extracted data, and GetPdfFile reads and writes the temporary PDFs.
        /// </summary>
        private readonly IFileDataStore fileDataStore;
        private readonly AnnotationConfig _config;
        /// <summary>
        /// Used to format every localized exception message and passed to each renderer built in
        /// GetAnnotationExporter. It starts as en-US and changes only through SetCulture, so a
        /// culture switch affects all later calls on this instance.
        /// </summary>
        private CultureInfo cultureInfo = new CultureInfo("en-US");
        /// <summary>
        /// Resolves message keys such as "GUID.CANNOT.BE.NULL" into text for cultureInfo; it is
        /// always created internally and cannot be injected.
        /// </summary>
        private readonly IStringFormatter _localization;
        /// <summary>
        /// Stream transformer applied before page rendering, stream-based document info extraction
        /// and the GetPdfFile fallback; it is created internally and cannot be injected.
        /// </summary>
        private readonly IStreamTransformer handlerType;

        #endregion

        /// <summary>
        /// Each shorter constructor forwards to the widest one and passes null for every part it
        /// omits, so those parts receive their file-based defaults.
        /// </summary>
        protected AnnotationHandler(AnnotationConfig cfg)
            : this(cfg, null)
        {
        }

        protected AnnotationHandler(AnnotationConfig cfg, IInputDataHandler inputDataHandler)
            : this(cfg, inputDataHandler, null)
        {
        }

        protected AnnotationHandler(AnnotationConfig cfg, IInputDataHandler inputDataHandler, IFileDataStore fileDataStore)
            : this(cfg, null, null, null, null, null, inputDataHandler, fileDataStore)
        {
        }

        protected AnnotationHandler(AnnotationConfig cfg, IUserDataHandler userDataHandler, IDocumentDataHandler documentDataHandler,
            IAnnotationDataHandler annotationDataHandler, IAnnotationReplyDataHandler replyDataHandler, IAnnotationCollaboratorDataHandler collaboratorDataHandler)
            : this(cfg, userDataHandler, documentDataHandler, annotationDataHandler, replyDataHandler, collaboratorDataHandler, null, null)
        {

        }

        /// <summary>
        /// Each null argument is replaced by a default rooted at cfg.StoragePath, or at
        /// cfg.TempPath for the file data store. Because ?? evaluates its right side only when the
        /// left is null, cfg is dereferenced only when at least one default is needed.
        /// </summary>
        protected AnnotationHandler(AnnotationConfig cfg, IUserDataHandler userDataHandler, IDocumentDataHandler documentDataHandler,
            IAnnotationDataHandler annotationDataHandler, IAnnotationReplyDataHandler replyDataHandler, IAnnotationCollaboratorDataHandler collaboratorDataHandler, 
            IInputDataHandler inputDataHandler, IFileDataStore fileStore)
        {
            _config = cfg;
            //setting up default values
            _userDataHandler = userDataHandler ?? new UserStore(_config.StoragePath);
            _documentDataHandler = documentDataHandler ?? new DocumentRepository(_config.StoragePath);
            _annotationDataHandler = annotationDataHandler ?? new AnnotationFileRepository(_config.StoragePath);
            _replyDataHandler = replyDataHandler ?? new AnnotationReplyDataHandler(_config.StoragePath);
            _collaboratorDataHandler = collaboratorDataHandler ?? new AnnotationCollaboratorDataHandler(_config.StoragePath);
            _inputDataHandler = inputDataHandler ?? new FileSystemInputHandler(_config.StoragePath);
            fileDataStore = fileStore ?? new FileDataStore(_config.TempPath);
            _localization = new LocalizedResources();
            handlerType = new DjvuImageConverter();
        }

        /// <summary>
        /// Gets input data handler
        /// </summary>
        /// <returns>Returns input data repository</returns>
        public IInputDataHandler GetInputDataHandler()
        {
            // Returns the instance used internally, so changes made through it are visible to this
            // handler as well.
            return _inputDataHandler;
        }

        /// <summary>
        /// Gets user data handler
        /// </summary>
        /// <returns>Returns user data repository</returns>
        public IUserDataHandler GetUserDataHandler()
        {
            return _userDataHandler;
        }

        /// <summary>
        /// Gets document data handler
        /// </summary>
        /// <returns>Returns document data repository</returns>
        public IDocumentDataHandler GetDocumentDataHandler()
        {
            return _documentDataHandler;
        }

        /// <summary>
        /// Gets annotation data handler
        /// </summary>
        /// <returns>Returns annotation data repository</returns>
        public IAnnotationDataHandler GetAnnotationDataHandler()
        {
            return _annotationDataHandler;
        }

        /// <summary>
        /// Gets annotation reply data handler
        /// </summary>
        /// <returns>Returns reply data repository</returns>
        public IAnnotationReplyDataHandler GetAnnotationReplyDataHandler()
        {
            return _replyDataHandler;
        }

        /// <summary>
        /// Gets collaborators data handler
        /// </summary>
        /// <returns>Returns collaborators data repository</returns>
        public IAnnotationCollaboratorDataHandler GetAnnotationCollaboratorsDataHandler()
        {
            return _collaboratorDataHandler;
        }

        /// <summary>
        /// Gets file data store handler
        /// </summary>
        /// <returns>Returns file data store handler</returns>
        public IFileDataStore GetFileDataStore()
        {
            return fileDataStore;
        }

        protected List<T> GetPages(string guid, ConverterOptions options)
        {
            // The stream comes from GetPdfFile, which may already have converted and cached it, so
            // unlike the Stream overload it is not passed through handlerType again here.
            Stream fs = GetPdfFile(guid).Stream;
            return GetPagesFromStream(fs, options);
        }

        protected List<T> GetPages(Stream fileStream, ConverterOptions options)
        {
            // Runs the caller's stream through handlerType first, so raw input of any accepted
            // kind reaches the renderer in converted form.
            var temp = handlerType.Transform(fileStream);
            return GetPagesFromStream(temp, options);
        }        

        private List<T> GetPagesFromStream(Stream fs, ConverterOptions options)
        {
            // Only ImageOptions produces pages; any other ConverterOptions subtype, or null, falls
            // through and returns null.
            if (options is ImageOptions)
            {
                var imgHandler = new PageRenderer();
                // The as-cast yields null instead of throwing when the renderer's list is not
                // exactly List<T> for this subclass's page type.
                return imgHandler.GetPages(fs, options as ImageOptions) as List<T>;
            }

            return default(List<T>);
        }

        /// <summary>
        /// Returns document information container.
        /// </summary>
        /// <param name="guid">Document GUID</param>
        /// <returns>Returns document information container.</returns>
        public DocumentInfoContainer GetDocumentInfo(string guid)
        {
            return GetDocumentInfo(guid, null);
        }

        /// <summary>
        /// Returns document information container.
        /// </summary>
        /// <param name="guid">Document GUID</param>
        /// <param name="password">Document password</param>
        /// <returns>Returns document information container.</returns>
        public DocumentInfoContainer GetDocumentInfo(string guid, string password)
        {
            // The guid doubles as a file name and must carry an extension: "report.pdf" passes
            // with ".pdf", while "report" yields an empty extension and is rejected before any
            // storage access.
            if (string.IsNullOrEmpty(System.IO.Path.GetExtension(guid)))
            {
                throw new FileTypeNotSupportedException(_localization.FormatText("FILE.MUST.HAVE.EXTENSION", cultureInfo));
            }

            // The description supplies the name, size, dates and types copied into the container
            // below, as well as the extension that decides caching.
            var fileDescription = _inputDataHandler.GetFileDescription(guid);

            FileData fileData = fileDataStore.GetFileData(fileDescription);

            // Cached data is reused only for PDFs, and the comparison is upper-cased, so ".pdf"
            // and ".Pdf" both count. A ".docx" file is therefore extracted again and saved over
            // its cache entry on every call, even when a cached entry exists.
            if (fileData == null || !fileDescription.Extension.ToUpper().Equals(".PDF"))
            {
                // Extraction always reads the stream from GetPdfFile, so non-PDF inputs go through
                // the temporary PDF path, and a password is needed only when that PDF is
                // protected.
                Stream imageStream = GetPdfFile(guid).Stream;
                PdfAnnotationExtractor2 handler = new PdfAnnotationExtractor2();
                fileData = handler.ExtractFileData(imageStream, password);
                fileDataStore.SaveFileData(fileDescription, fileData);
            }
            
            DocumentInfoContainer container = new DocumentInfoContainer();
            container.Guid = fileDescription.Guid;
            container.Name = fileDescription.Name;
            container.Extension = fileDescription.Extension;
            container.Size = fileDescription.Size;
            container.LastModificationDate = fileDescription.LastModificationDate;
            container.DocumentType = fileDescription.DocumentType;
            container.FileType = fileDescription.FileType;

            // DateCreated is the only container field taken from the extracted data rather than
            // the file description; SetFileData then attaches the full extracted data.
            container.DateCreated = fileData.DateCreated;
            container.SetFileData(fileData);
            return container;
        }

        /// <summary>
        /// Returns document information container.
        /// </summary>
        /// <param name="input">Input document stream</param>
        /// <param name="password">Document password</param>
        /// <returns>Returns document information container.</returns>
        public DocumentInfoContainer GetDocumentInfo(Stream input, string password)
        {
            // This stream form does no caching and fills no description fields: the input is
            // transformed, extracted and wrapped, and Guid, Name and the other fields stay at
            // their defaults.
            var inputDoc = handlerType.Transform(input);

            PdfAnnotationExtractor2 handler = new PdfAnnotationExtractor2();
            var fileData = handler.ExtractFileData(inputDoc, password);
            DocumentInfoContainer container = new DocumentInfoContainer();
            container.SetFileData(fileData);
            return container;
        }

        /// <summary>
        /// Returns document information container.
        /// </summary>
        /// <param name="input">Input document stream</param>
        /// <returns>Returns document information container.</returns>
        public DocumentInfoContainer GetDocumentInfo(Stream input)
        {
            return GetDocumentInfo(input, "");
        }

        /// <summary>
        /// Returns file tree
        /// </summary>
        /// <returns>Returns file tree</returns>
        public FileTreeContainer LoadFileTree()
        {
            return LoadFileTree(new FileTreeOptions(null));
        }

        /// <summary>
        /// Returns file tree
        /// </summary>
        /// <returns>Returns file tree</returns>
        public FileTreeContainer LoadFileTree(FileTreeOptions fileTreeOptions)
        {
            // A null or empty path is overwritten on the caller's own options object, so the same
            // instance keeps the storage path after the call.
            if (string.IsNullOrEmpty(fileTreeOptions.Path))
            {
                fileTreeOptions.Path = _config.StoragePath;
            }
            FileTreeContainer fileTreeContainer = new FileTreeContainer();
            // Listing the tree is delegated entirely to the input handler; this method only wraps
            // the result.
            fileTreeContainer.FileTree = _inputDataHandler.LoadFileTree(fileTreeOptions);
            return fileTreeContainer;
        }

        /// <summary>
        /// Gets file stream
        /// </summary>
        /// <param name="guid">File GUID</param>
        /// <returns>Returns file as stream</returns>
        public FileContainer GetFile(string guid)
        {
            // Rejects a null or empty guid before any storage access, with a message in the
            // current culture.
            if (string.IsNullOrEmpty(guid))
            {
                throw new GuidNotSpecifiedException(_localization.FormatText("GUID.CANNOT.BE.NULL", cultureInfo));
            }

            FileContainer fileContainer = new FileContainer();
            // The stream is returned exactly as the input handler provides it, with no conversion,
            // unlike GetPdfFile.
            fileContainer.Stream = _inputDataHandler.GetFile(guid);
            return fileContainer;
        }

        /// <summary>
        /// Gets input file stream having guid as a name
        /// </summary>
        /// <param name="guid">Input file GUID</param>
        /// <returns>Returns file container</returns>
        public FileContainer GetPdfFile(string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                throw new GuidNotSpecifiedException(_localization.FormatText("GUID.CANNOT.BE.NULL", cultureInfo));
            }

            FileContainer fileContainer = new FileContainer();
            try
            {
                // Routes by extension, compared upper-cased: PDF files are read directly from
                // input storage, and everything else is looked up as a temporary PDF in the file
                // data store.
                if (!System.IO.Path.GetExtension(guid).ToUpper().Equals(".PDF"))
                {
                    fileContainer.Stream = fileDataStore.GetTempPDF(guid);
                }
                else
                {
                    fileContainer.Stream = _inputDataHandler.GetFile(guid);
                }
            }
            catch (AnnotatorException)
            {
                // If either read throws AnnotatorException, the original input is converted with
                // handlerType and stored with SaveTempPDF under the same guid. The converted
                // stream is both saved and returned. Other exception types are not caught and
                // propagate unchanged.
                fileContainer.Stream = handlerType.Transform(_inputDataHandler.GetFile(guid));
                fileDataStore.SaveTempPDF(fileContainer.Stream, guid);
                return fileContainer;
            }
            return fileContainer;
        }

        /// <summary>
        /// Convert input file to pdf
        /// </summary>
        /// <param name="inputDoc">Input file stream </param>
        /// <param name="guid">Input file guid</param>
        /// <returns>Returns pdf file container</returns>
        public FileContainer GetPdfFile(Stream inputDoc, string guid)
        {
            // Only converts the stream; guid is not used, and nothing is read from or written to
            // the temporary store.
            FileContainer fileContainer = new FileContainer();
            fileContainer.Stream = handlerType.Transform(inputDoc);
            return fileContainer;
        }

        /// <summary>
        /// Create Document From File
        /// </summary>
        /// <param name="documentName">Name Of Document In DB</param>
        /// <param name="docType">Document Type</param>
        /// <param name="userId">Document Owner Id</param>
        /// <returns>Returns Created Document Id</returns>
        public long CreateDocument(string documentName, DocumentType docType, long userId)
        {
            // The document gets a fresh random Guid and a UTC creation time; Id is not set here
            // and is read back after Add.
            DataObjects.Document doc = new DataObjects.Document()
            {
                OwnerId = userId,
                Name = documentName,
                Guid = Guid.NewGuid().ToString(),
                CreatedOn = DateTime.Now.ToUniversalTime(),
                DocumentType = docType,
            };

            // Names must be unique: if a document with the same name already exists, a
            // StorageException is thrown whose message is formatted with that name, and nothing is
            // added.
            if (_documentDataHandler.GetDocument(documentName) != null)
            {
                throw new StorageException(string.Format(_localization.FormatText("THE.DOCUMENT.WITH.NAME.EXIST", cultureInfo), documentName));
            }

            if (!_documentDataHandler.Add(doc))
            {
                AnnotationLogger.Error("Unable to add an document data to the database.");
                throw new StorageException(_localization.FormatText("UNABLE.TO.ADD.DOCUMENT.TO.DB", cultureInfo));
            }
            // Add reports only success, so the new Id is found by looking the document up again by
            // its name, which the uniqueness check above makes unambiguous.
            var addedDocument = _documentDataHandler.GetDocument(documentName);
            return addedDocument.Id;
        }

        public long CreateDocument(string documentName)
        {
            // Defaults to the Pdf document type, and through the next overload to owner id 1.
            return CreateDocument(documentName, DocumentType.Pdf);
        }

        public long CreateDocument(string documentName, DocumentType docType)
        {
            // Owner id 1L is fixed for this overload, so that user later passes every permission
            // check on the document as owner.
            return CreateDocument(documentName, docType, 1L);
        }

        /// <summary>
        /// Remove document by name
        /// </summary>
        public bool RemoveDocument(string documentName)
        {
            // Looks the document up by name and passes the result straight to Remove, returning
            // Remove's success flag.
            return _documentDataHandler.Remove(_documentDataHandler.GetDocument(documentName));
        }
        #region Documents methods

        /// <summary>
        /// Sets the document access rights.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="rights">The rights.</param>
        public void SetDocumentAccessRights(long documentId, AnnotationReviewerRights rights)
        {
            // An unknown id is ignored silently; the rights are stored on the document as their
            // integer flag value.
            var document = _documentDataHandler.Get(documentId);
            if (document != null)
            {
                document.SharedLinkAccessRights = (int)rights;
                _documentDataHandler.Update(document);
            }

        }

        #endregion
        #region Annotation methods

        /// <summary>
        /// Remove all document annotations and their replies from the database
        /// </summary>
        public void DeleteAnnotations(long documentId, long userId)
        {
            // The permission check throws before anything is deleted, so a user without CanDelete
            // leaves all data intact.
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanDelete);
            DeleteAnnotations(documentId);
        }

        /// <summary>
        /// Remove all document annotations and their replies from the database
        /// </summary>
        public void DeleteAnnotations(long documentId)
        {
            // Replies of each annotation are deleted first, one annotation at a time; the
            // annotations themselves are then removed in a single batch call.
            DataObjects.Annotation[] annotations = _annotationDataHandler.GetDocumentAnnotations(documentId);
            foreach (DataObjects.Annotation annotation in annotations)
            {
                DeleteAnnotationReplies(annotation.Id);
            }
            _annotationDataHandler.Remove(annotations);
        }

        /// <summary>
        /// Get an annotation by GUID
        /// </summary>
        /// <param name="guid">GUID of a required annotation</param>
        public GetAnnotationResult GetAnnotation(string guid, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return GetAnnotation(guid);
        }

        /// <summary>
        /// Get an annotation by GUID
        /// </summary>
        /// <param name="guid">GUID of a required annotation</param>
        public GetAnnotationResult GetAnnotation(string guid)
        {
            // The result header maps a null Access or Type to 0, while the nested AnnotationInfo
            // below keeps a null Access as null.
            var annotation = _annotationDataHandler.GetAnnotation(guid);
            var result = new GetAnnotationResult
            {
                Access = (AnnotationAccess)(annotation.Access.HasValue ? annotation.Access : (byte)0),
                Id = annotation.Id,
                Guid = annotation.Guid,
                Type = (AnnotationType)(annotation.Type.HasValue ? annotation.Type : (byte)0)
            };
            DataObjects.AnnotationReply[] replies = _replyDataHandler.GetReplies(annotation.Id);
            // A null UserId means an annotation without a creator, and every creator field below
            // then stays null.
            DataObjects.User user = annotation.UserId != null ? _userDataHandler.Get((long)annotation.UserId) : null;
            string userGuid = user != null ? user.Guid : null;

            // The position stays null unless both left and top are stored. GetAnnotationInfoArray
            // instead substitutes (0, 0), so the single and list views differ for such
            // annotations.
            Point? position = null;
            if (annotation.AnnotationLeft != null && annotation.AnnotationTop != null)
                position = new Point((double)annotation.AnnotationLeft, (double)annotation.AnnotationTop);

            // The box is built from the marker corner, with a missing width or height becoming 0;
            // for example a stored left 10, top 20, width null and height 5 gives the rectangle
            // (10, 20, 0, 5). A missing CreatedOn is replaced by the current UTC time.
            result.Annotation = new AnnotationInfo
            {
                Guid = annotation.Guid,
                DocumentGuid = annotation.DocumentId,
                CreatorGuid = userGuid,
                CreatorName = user != null ? user.ToString() : null,
                CreatorEmail = user != null ? user.Email : null,
                Box = new Rectangle((float)annotation.MarkerLeft, (float)annotation.MarkerTop, annotation.Width != null ? (float)annotation.Width : 0,
                    annotation.Height != null ? (float)annotation.Height : 0),
                PageNumber = annotation.PageNumber,
                AnnotationPosition = position,
                Type = (AnnotationType)(annotation.Type != null ? annotation.Type : 0),
                Access = annotation.Access != null ? (AnnotationAccess?)annotation.Access : null,
                Replies = GetReplyInfoArray(replies),
                CreatedOn = DateTime.SpecifyKind((annotation.CreatedOn != null ? annotation.CreatedOn : DateTime.UtcNow).Value, DateTimeKind.Utc),
                SvgPath = annotation.SvgPath,
                FieldText = annotation.FieldText,
                FontFamily = annotation.FontFamily,
                FontSize = annotation.FontSize,
                FontColor = annotation.FontColor,
                PenColor = annotation.PenColor,
                PenWidth = annotation.PenWidth,
                PenStyle = annotation.PenStyle,
                BackgroundColor = annotation.BackgroundColor
            };
            return result;
        }

        /// <summary>
        /// Create a new annotation
        /// </summary>
        /// <param name="annotationInfo">New annotation info</param>
        /// <param name="documentId">ID of a required document</param>
        /// <param name="userId">Reviewer ID</param>
        public CreateAnnotationResult CreateAnnotation(AnnotationInfo annotationInfo, long documentId, long userId)
        {
            // CanAnnotate is always required. TextRedaction and ResourcesRedaction annotations
            // also need CanRedact, so a reviewer with CanAnnotate but not CanRedact can add notes
            // but not redactions.
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);

            if ((annotationInfo.Type == AnnotationType.TextRedaction) || (annotationInfo.Type == AnnotationType.ResourcesRedaction))
            {
                CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanRedact);
            }

            // If no creator is given, the acting user's guid is used, so the stored annotation is
            // attributed to userId.
            if (annotationInfo.CreatorGuid == null)
            {
                annotationInfo.CreatorGuid = _userDataHandler.Get(userId).Guid;
            }
            // DocumentGuid carries the numeric document id here; the caller's value is
            // overwritten.
            annotationInfo.DocumentGuid = documentId;

            return CreateAnnotation(annotationInfo);
        }

        /// <summary>
        /// Create a new annotation
        /// </summary>
        /// <param name="annotationInfo">New annotation info</param>
        public CreateAnnotationResult CreateAnnotation(AnnotationInfo annotationInfo)
        {
            var result = new CreateAnnotationResult();
            // The creator guid is resolved back to a numeric user id. A null Access is stored as
            // 0, and the stored CreatedOn is taken from the local clock converted to UTC.
            DataObjects.Annotation annotation = new DataObjects.Annotation
            {
                DocumentId = annotationInfo.DocumentGuid,
                UserId = annotationInfo.CreatorGuid != null ? _userDataHandler.GetUserByGuid(annotationInfo.CreatorGuid).Id
                    : (long?)null,
                Guid = Guid.NewGuid().ToString(),
                MarkerLeft = annotationInfo.Box.X,
                MarkerTop = annotationInfo.Box.Y,
                Width = annotationInfo.Box.Width,
                Height = annotationInfo.Box.Height,
                Type = (byte)annotationInfo.Type,
                Access = (byte?)(annotationInfo.Access.HasValue ? annotationInfo.Access : 0),
                CreatedOn = DateTime.Now.ToUniversalTime(),
                SvgPath = annotationInfo.SvgPath,
                PageNumber = annotationInfo.PageNumber,
                PenColor = annotationInfo.PenColor,
                PenWidth = annotationInfo.PenWidth,
                PenStyle = annotationInfo.PenStyle,
                BackgroundColor = annotationInfo.BackgroundColor,
                FieldText = annotationInfo.FieldText,
                FontSize = annotationInfo.FontSize,
                FontColor = annotationInfo.FontColor,
                FontFamily = annotationInfo.FontFamily
            };

            // The annotation anchor is copied only when present; otherwise AnnotationLeft and
            // AnnotationTop stay unset, and readers treat the position as missing.
            if (annotationInfo.AnnotationPosition.HasValue)
            {
                annotation.AnnotationLeft = annotationInfo.AnnotationPosition.Value.X;
                annotation.AnnotationTop = annotationInfo.AnnotationPosition.Value.Y;
            }

            // If the store refuses the annotation, the method throws before any reply is written.
            if (!_annotationDataHandler.Add(annotation))
            {
                AnnotationLogger.Warn("Unable to add the annotation to the database.");
                throw new StorageException(_localization.FormatText("UNABLE.TO.ADD.ANNOTATION.TO.DB", cultureInfo));
            }

            // Only the first supplied reply is stored. Without a creator, the unchecked overload
            // is used with that reply's parent guid. With a creator, the overload that checks
            // CanAnnotate for the creator is used, and it passes no parent.
            if (annotationInfo.Replies != null && annotationInfo.Replies.Length > 0)
            {
                if (annotation.UserId == null)
                    result.ReplyGuid =
                        CreateAnnotationReply(annotation.Id, annotationInfo.Replies[0].Message, annotationInfo.Replies[0].ParentReplyGuid).ReplyGuid;
                else
                    result.ReplyGuid = CreateAnnotationReply(annotation.Id, annotationInfo.Replies[0].Message, annotation.DocumentId, (long)annotation.UserId).ReplyGuid;
            }
            // Id is read from the annotation object after Add, so it reflects whatever the store
            // assigned during the add.
            result.Id = annotation.Id;
            result.Guid = annotation.Guid;
            // A null Access is reported as 0. CreationTime is taken again at return time, so it
            // can differ slightly from the stored CreatedOn.
            result.Access = annotationInfo.Access != null ? (AnnotationAccess)annotationInfo.Access : 0;
            result.Type = annotationInfo.Type;
            result.CreationTime = DateTime.UtcNow;
            return result;
        }

        /// <summary>
        /// Get list of annotations
        /// </summary>
        /// <param name="documentId">ID of a required document</param>
        /// <param name="pageNumber">Page number. Specify this property to get annotations related to certain page</param>
        public ListAnnotationsResult GetAnnotations(long documentId, int? pageNumber, long? userId)
        {
            // The document is loaded first because its Guid is returned with the list.
            var doc = _documentDataHandler.Get(documentId);
            // Permissions are checked only when a user is given; GetAnnotations(documentId) and
            // the page overload skip both the check and the visibility filter.
            if (userId != null)
            {
                CheckReviewerPermissions(userId.Value, documentId, AnnotationReviewerRights.CanView);
            }

            List<DataObjects.Annotation> resultAnnotations = new List<DataObjects.Annotation>();
            // A page number narrows the query to that page; null returns annotations from every
            // page.
            DataObjects.Annotation[] annotations = pageNumber != null ? _annotationDataHandler.GetDocumentAnnotations(documentId, pageNumber)
                : _annotationDataHandler.GetDocumentAnnotations(documentId);
            foreach (var annotation in annotations)
            {
                // An annotation is skipped only when all three hold: its Access is not exactly 0
                // (null counts as not 0), a user is given, and that user is not its creator. For
                // example, user 7 sees an Access-0 annotation by user 3, but not an Access-1
                // annotation by user 3.
                if (!(annotation.Access == 0 && annotation.Access != null) && userId != null && !(annotation.UserId == userId))
                    continue;
                resultAnnotations.Add(annotation);
            }

            // ServerTime is the current UTC time at the moment the response is built.
            var result = new ListAnnotationsResult
            {
                Annotations = GetAnnotationInfoArray(resultAnnotations),
                ServerTime = DateTime.UtcNow,
                DocumentGuid = doc.Guid
            };


            return result;
        }

        /// <summary>
        /// Get list of annotations
        /// </summary>
        /// <param name="documentId">ID of a required document</param>
        public ListAnnotationsResult GetAnnotations(long documentId)
        {
            return GetAnnotations(documentId, null, null);
        }

        /// <summary>
        /// Get list of annotations
        /// </summary>
        /// <param name="documentId">ID of a required document</param>
        /// <param name="pageNumber">Page number. Specify this parameter to get annotations of certain page</param>
        public ListAnnotationsResult GetAnnotations(long documentId, int pageNumber)
        {
            // The page number is boxed into int?, so the page-filtered query is always used.
            return GetAnnotations(documentId, pageNumber, null);
        }

        /// <summary>
        /// Remove an annotation from the database
        /// </summary>
        public DeleteAnnotationResult DeleteAnnotation(long annotationId, long documentId, long userId)
        {
            // Deleting needs CanDelete, and the annotation is loaded only after that check passes.
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanDelete);
            var annotation = _annotationDataHandler.Get(annotationId);
            // Stored type codes 9 and 10 also require CanRedact before deletion.
            if (annotation.Type == 9 || annotation.Type == 10)
            {
                CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanRedact);
            }
            return DeleteAnnotation(annotationId, annotation);
        }

        /// <summary>
        /// Remove an annotation from the database
        /// </summary>
        public DeleteAnnotationResult DeleteAnnotation(long annotationId)
        {
            return DeleteAnnotation(annotationId, _annotationDataHandler.Get(annotationId));
        }

        /// <summary>
        /// Replies are removed before the annotation itself. If removing the annotation then fails,
        /// a StorageException is thrown, but the replies are already deleted.
        /// </summary>
        private DeleteAnnotationResult DeleteAnnotation(long annotationId, DataObjects.Annotation annotation)
        {
            // remove all annotation replies from the database first
            DeleteAnnotationReplies(annotationId);
            if (!_annotationDataHandler.Remove(annotation))
            {
                AnnotationLogger.Warn("Unable to remove the annotation from the database.");
                throw new StorageException(_localization.FormatText("UNABLE.TO.REMOVE.ANNOTATION.FROM.DB", cultureInfo));
            }

            // The result echoes Id and Guid from the annotation object loaded before removal.
            var result = new DeleteAnnotationResult
            {
                Id = annotation.Id,
                Guid = annotation.Guid
            };
            return result;
        }

        /// <summary>
        /// Resize an annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        /// <param name="size">New annotation size</param>
        public ResizeAnnotationResult ResizeAnnotation(long annotationId, AnnotationSizeInfo size, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return ResizeAnnotation(annotationId, size);
        }

        /// <summary>
        /// Resize an annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        /// <param name="size">New annotation size</param>
        public ResizeAnnotationResult ResizeAnnotation(long annotationId, AnnotationSizeInfo size)
        {
            // An unknown id is ignored, and the returned result carries no data either way. Only
            // width and height change; the marker corner stays where it was.
            var annotation = _annotationDataHandler.Get(annotationId);
            if (annotation != null)
            {
                annotation.Width = size.Width;
                annotation.Height = size.Height;
                _annotationDataHandler.Update(annotation);
            }

            return new ResizeAnnotationResult();
        }

        /// <summary>
        /// Move annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        /// <param name="position">New annotation position</param>
        /// <param name="pageNumber">Page number</param>
        public MoveAnnotationResult MoveAnnotationMarker(long annotationId, Point position, int? pageNumber, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return MoveAnnotationMarker(annotationId, position, pageNumber);
        }

        /// <summary>
        /// Move annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        /// <param name="position">New annotation position</param>
        /// <param name="pageNumber">Page number</param>
        public MoveAnnotationResult MoveAnnotationMarker(long annotationId, Point position, int? pageNumber)
        {
            // AnnotationGuid is set only when the annotation exists, so callers can tell a miss by
            // a null guid.
            var result = new MoveAnnotationResult();
            var annotation = _annotationDataHandler.Get(annotationId);
            if (annotation != null)
            {
                // Invariant culture keeps "." as the decimal separator when parsing and writing
                // SVG numbers, whatever the thread culture is.
                CultureInfo ci = CultureInfo.InvariantCulture;

                string svgPath = annotation.SvgPath;
                if (!string.IsNullOrEmpty(annotation.SvgPath))
                {
                    // Calculate the delta of the shifts
                    double deltaX = position.X - annotation.MarkerLeft;
                    // The path is shifted by the same amount the marker moves. For a marker at
                    // (10, 20) moved to (15, 25), both deltas are 5.
                    double deltaY = position.Y - annotation.MarkerTop;

                    // Get all the coordinates that are located between 'M' or 'L' and a comma
                    Regex regex = new Regex(@"(M|L)(\d+\.?\d*),(\d+\.?\d*)");
                    foreach (Match match in regex.Matches(annotation.SvgPath))
                    {
                        // Next shift the coordinates according to SVG path
                        double x = double.Parse(match.Groups[2].Value, ci);
                        double y = double.Parse(match.Groups[3].Value, ci);
                        // Each match is replaced by its text in the working copy, while matches
                        // are still read from the stored path, so every replacement works on the
                        // original coordinates.
                        svgPath = svgPath.Replace(match.Value, string.Format("{0}{1},{2}", match.Groups[1], (x + deltaX).ToString(ci),
                            (y + deltaY).ToString(ci)));
                    }
                }

                // The new position, page number and shifted path are written together in one
                // Update; a null page number is stored as given.
                annotation.MarkerLeft = position.X;
                annotation.MarkerTop = position.Y;
                annotation.PageNumber = pageNumber;
                annotation.SvgPath = svgPath;
                _annotationDataHandler.Update(annotation);
                result.AnnotationGuid = annotation.Guid;
            }
            return result;
        }
        #region Annotation TextField methods

        /// <summary>
        /// Editing text fields requires CanAnnotate, like the other edit operations.
        /// </summary>
        public SaveAnnotationTextResult SaveTextField(long annotationId, TextFieldInfo textFieldInfo, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return SaveTextField(annotationId, textFieldInfo);
        }

        public SaveAnnotationTextResult SaveTextField(long annotationId, TextFieldInfo textFieldInfo)
        {
            var annotation = _annotationDataHandler.Get(annotationId);
            if (annotation != null)
            {
                // Only text, font family and font size change; font color and background are set
                // through their own methods below.
                annotation.FieldText = textFieldInfo.FieldText;
                annotation.FontFamily = textFieldInfo.FontFamily;
                annotation.FontSize = textFieldInfo.FontSize;
                _annotationDataHandler.Update(annotation);
            }

            return new SaveAnnotationTextResult();
        }

        public SaveAnnotationTextResult SetTextFieldColor(long annotationId, int fontColor, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return SetTextFieldColor(annotationId, fontColor);
        }

        public SaveAnnotationTextResult SetTextFieldColor(long annotationId, int fontColor)
        {
            var annotation = _annotationDataHandler.Get(annotationId);
            if (annotation != null)
            {
                // The color is stored as the given int with no range check; an unknown id is
                // ignored silently.
                annotation.FontColor = fontColor;
                _annotationDataHandler.Update(annotation);
            }

            return new SaveAnnotationTextResult();
        }

        public SaveAnnotationTextResult SetAnnotationBackgroundColor(long annotationId, int color, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return SetAnnotationBackgroundColor(annotationId, color);
        }

        public SaveAnnotationTextResult SetAnnotationBackgroundColor(long annotationId, int color)
        {
            var annotation = _annotationDataHandler.Get(annotationId);
            if (annotation != null)
            {
                // Same pattern as SetTextFieldColor, but for the background color field.
                annotation.BackgroundColor = color;
                _annotationDataHandler.Update(annotation);
            }

            return new SaveAnnotationTextResult();
        }
        #endregion

        #region Annotation Reply Methods

        /// <summary>
        /// Add a reply message to an annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        /// <param name="parentReplyGuid">GUID of the annotation reply this one is targeted to</param>
        /// <param name="message">Reply message</param>
        public AddReplyResult CreateAnnotationReply(long annotationId, string message, string parentReplyGuid, long documentId, long userId)
        {
            // After the CanAnnotate check, the acting user is recorded as the reply's author.
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return CreateAnnotationReply(annotationId, message, parentReplyGuid, userId);
        }


        /// <summary>
        /// Add a reply message to an annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        /// <param name="message">Reply message</param>
        public AddReplyResult CreateAnnotationReply(long annotationId, string message)
        {
            // Creates a top-level reply with no author and no permission check.
            return CreateAnnotationReply(annotationId, message, null, null);
        }

        public AddReplyResult CreateAnnotationReply(long annotationId, string message, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            // This checked form always creates a top-level reply; there is no parameter for a
            // parent.
            return CreateAnnotationReply(annotationId, message, null, userId);
        }

        /// <summary>
        /// Add a reply message to an annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        /// <param name="parentReplyGuid">GUID of the annotation reply this one is targeted to</param>
        /// <param name="message">Reply message</param>
        public AddReplyResult CreateAnnotationReply(long annotationId, string message, string parentReplyGuid)
        {
            // Creates a reply with no author, targeted at the given parent when parentReplyGuid is
            // not null.
            return CreateAnnotationReply(annotationId, message, parentReplyGuid, null);
        }

        /// <summary>
        /// All reply creation ends here. The annotation is loaded only to put its Guid into the
        /// result, and the stored timestamp is UTC.
        /// </summary>
        private AddReplyResult CreateAnnotationReply(long annotationId, string message, string parentReplyGuid, long? UserId)
        {
            var annotation = _annotationDataHandler.Get(annotationId);

            // A parent guid is resolved to its numeric id, and a top-level reply stores
            // ParentReplyId 0.
            var reply = new DataObjects.AnnotationReply
            {
                AnnotationId = annotationId,
                UserId = UserId,
                Guid = System.Guid.NewGuid().ToString(),
                Message = message,
                RepliedOn = DateTime.UtcNow,
                ParentReplyId = parentReplyGuid != null ? _replyDataHandler.GetReply(parentReplyGuid).Id : 0
            };

            try
            {
                // A false result from Add becomes a StorageException. An
                // ArgumentOutOfRangeException from the store is logged as a length overrun and
                // rethrown as an AnnotatorException with the localized reply-length message.
                if (!_replyDataHandler.Add(reply))
                {
                    AnnotationLogger.Warn("Unable to add the annotation reply to the database.");
                    throw new StorageException(_localization.FormatText("UNABLE.TO.ADD.REPLY.TO.DB", cultureInfo));
                }
            }
            catch (ArgumentOutOfRangeException e)
            {
                AnnotationLogger.Error("Annotation reply length exceeded a maximum allowed size of 512 characters.", e);
                throw new AnnotatorException(_localization.FormatText("MAX.REPLY.LENGTH.WARN", cultureInfo));
            }

            // ReplyDateTime is the same UTC value that was stored, so clients can compare it with
            // later listings.
            var result = new AddReplyResult
            {
                ReplyDateTime = reply.RepliedOn,
                ReplyGuid = reply.Guid,
                AnnotationGuid = annotation.Guid
            };
            return result;
        }

        /// <summary>
        /// Editing a reply requires CanAnnotate; authorship of the reply is not checked.
        /// </summary>
        public EditReplyResult EditAnnotationReply(string replyGuid, string message, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return EditAnnotationReply(replyGuid, message);
        }

        /// <summary>
        /// Edit annotation reply
        /// </summary>
        /// <param name="replyGuid">Reply GUID</param>
        /// <param name="message">New reply message</param>
        public EditReplyResult EditAnnotationReply(string replyGuid, string message)
        {
            // An unknown guid is ignored silently. Only the message changes; author, time and
            // parent are kept.
            var reply = _replyDataHandler.GetReply(replyGuid);
            if (reply != null)
            {
                reply.Message = message;

                try
                {
                    // The store's ArgumentOutOfRangeException is translated the same way as in
                    // reply creation, so both paths give the same localized error.
                    _replyDataHandler.Update(reply);
                }
                catch (ArgumentOutOfRangeException e)
                {
                    AnnotationLogger.Error("Annotation reply length exceeded a maximum allowed size of 512 characters.", e);
                    throw new AnnotatorException(_localization.FormatText("MAX.REPLY.LENGTH.WARN", cultureInfo));
                }
            }

            return new EditReplyResult();
        }

        /// <summary>
        /// Remove replies of an annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        public void DeleteAnnotationReplies(long annotationId, long documentId, long userId)
        {
            // Deleting all replies of one annotation needs only CanAnnotate, not CanDelete.
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            DeleteAnnotationReplies(annotationId);
        }

        /// <summary>
        /// Remove replies of an annotation
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        public void DeleteAnnotationReplies(long annotationId)
        {
            // get all annotation replies
            var replies = _replyDataHandler.GetReplies(annotationId);
            // iterate over annotation replies removing each of them
            foreach (DataObjects.AnnotationReply reply in replies)
            {
                // Each reply is removed through the single-reply path, which also removes its
                // child replies and throws StorageException on failure.
                DeleteAnnotationReply(reply.Guid);
            }
        }

        public DeleteReplyResult DeleteAnnotationReply(string replyGuid, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanAnnotate);
            return DeleteAnnotationReply(replyGuid);
        }

        /// <summary>
        /// Delete an annotation reply
        /// </summary>
        /// <param name="replyGuid">Reply GUID</param>
        public DeleteReplyResult DeleteAnnotationReply(string replyGuid)
        {
            // An unknown guid is an error here, unlike in EditAnnotationReply, which ignores it.
            var reply = _replyDataHandler.GetReply(replyGuid);
            if (reply == null)
            {
                AnnotationLogger.Warn("Annotation reply is not found.");
                throw new StorageException(_localization.FormatText("REPLY.NOT.FOUND", cultureInfo));
            }

            // The store removes the reply together with its child replies in one call.
            if (!_replyDataHandler.DeleteReplyAndChildReplies(reply.Id))
            {
                AnnotationLogger.Warn("Unable to remove annotation reply from the database.");
                throw new StorageException(_localization.FormatText("UNABLE.TO.REMOVE.REPLY.FROM.DB", cultureInfo));
            }

            // After the deletion, the remaining replies of the parent annotation are loaded again
            // and returned, so the client can redraw the thread.
            var annotation = _annotationDataHandler.Get(reply.AnnotationId);
            var replies = _replyDataHandler.GetReplies(annotation.Id);

            var result = new DeleteReplyResult
            {
                ReplyGuid = reply.Guid,
                Guid = annotation.Guid,
                Replies = GetReplyInfoArray(replies),
                ServerTime = DateTime.UtcNow
            };
            return result;
        }

        public ListRepliesResult ListAnnotationReplies(long annotationId, long documentId, long userId)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanView);
            return ListAnnotationReplies(annotationId);
        }

        /// <summary>
        /// Get a list of annotation replies
        /// </summary>
        /// <param name="annotationId">Annotation ID</param>
        public ListRepliesResult ListAnnotationReplies(long annotationId)
        {
            // The annotation must exist, because its Id and Guid are read directly.
            var annotation = _annotationDataHandler.Get(annotationId);
            var replies = _replyDataHandler.GetReplies(annotation.Id);

            var result = new ListRepliesResult
            {
                AnnotationGuid = annotation.Guid,
                Replies = GetReplyInfoArray(replies)
            };
            return result;
        }
        #endregion
        #endregion

        #region Collaborator methods
        /// <summary>
        /// Get collaborators of a document
        /// </summary>
        /// <param name="documentId">Document ID</param>
        public GetCollaboratorsResult GetCollaborators(long documentId)
        {

            // The document must exist, because its Guid and shared-link rights are read directly;
            // null shared-link rights stay null in the result.
            var document = _documentDataHandler.Get(documentId);
            var result = new GetCollaboratorsResult()
            {
                DocumentGuid = document.Guid,
                SharedLinkAccessRights = document.SharedLinkAccessRights != null ? (uint?)document.SharedLinkAccessRights : null
            };

            // The raw collaborator rows are converted as they are; unlike AddCollaborator, rows
            // for the owner are not filtered out here.
            var collaborators = _collaboratorDataHandler.GetDocumentCollaborators(documentId);

            result.Collaborators = GetReviewInfoArray(collaborators);
            // An owner id of 0 means no owner is reported. When there is one, the owner is always
            // reported with all rights, whatever its collaborator row says.
            if (document.OwnerId != 0)
            {
                result.Owner = GetReviewInfo(document.OwnerId);
                result.Owner.AccessRights = AnnotationReviewerRights.All;
            }
            return result;
        }
        /// <summary>
        /// Adds a reviewer to the document or, if one with the same email already collaborates,
        /// updates that user's first and last name. Either way it returns the document's reviewers
        /// without the owner.
        /// </summary>
        public SetCollaboratorsResult AddCollaborator(long documentId, ReviewerInfo reviewerInfo)
        {
            DataObjects.Document doc = _documentDataHandler.Get(documentId);
            var collaborators = _collaboratorDataHandler.GetDocumentCollaborators(documentId);
            bool isExists = false;
            List<DataObjects.User> reviewers = new List<DataObjects.User>();
            // Existence is decided by exact, case-sensitive email equality against the users
            // behind the current collaborator rows.
            foreach (var collaborator in collaborators)
            {
                var user = _userDataHandler.Get(collaborator.UserId);
                if (user.Email == reviewerInfo.PrimaryEmail)
                    isExists = true;
                reviewers.Add(user);
            }
            if (reviewerInfo != null && !isExists)
            {
                // A new reviewer gets a user record if needed and a collaborator row, and
                // collaborators is replaced by the freshly loaded list.
                collaborators = AddReviewer(documentId, reviewerInfo);
            }
            else if (reviewerInfo != null)
            {
                // For an existing reviewer, only the names are updated; access rights and color
                // are left as they are.
                var user = _userDataHandler.GetUserByEmail(reviewerInfo.PrimaryEmail);
                if (user != null)
                {
                    user.FirstName = reviewerInfo.FirstName;
                    user.LastName = reviewerInfo.LastName;
                    _userDataHandler.Update(user);
                }
            }
            List<DataObjects.AnnotationCollaborator> reviewerInfos = new List<DataObjects.AnnotationCollaborator>();
            // Rows belonging to the owner are left out, because GetResult reports the owner
            // separately with all rights.
            foreach (var r in collaborators)
            {
                if (r.UserId != doc.OwnerId)
                    reviewerInfos.Add(r);
            }
            return GetResult(doc, reviewerInfos);
        }

        public SetCollaboratorsResult UpdateCollaborator(long documentId, ReviewerInfo reviewerInfo)
        {
            // The email must belong to a known user, or a StorageException is thrown before the
            // document is read.
            var user = _userDataHandler.GetUserByEmail(reviewerInfo.PrimaryEmail);
            if (user == null)
            {
                AnnotationLogger.Warn("The user is not found.");
                throw new StorageException(_localization.FormatText("USER.NOT.FOUND", cultureInfo));
            }
            DataObjects.Document doc = _documentDataHandler.Get(documentId);
            DataObjects.AnnotationCollaborator[] collaborators = _collaboratorDataHandler.GetDocumentCollaborators(documentId);
            DataObjects.AnnotationCollaborator annotationCollaborator = null;
            // Every row is scanned without stopping, so if the user has several rows for this
            // document, the last one is updated.
            foreach (var collaborator in collaborators)
            {
                if (collaborator.UserId == user.Id)
                {
                    annotationCollaborator = collaborator;
                }
            }

            if (annotationCollaborator != null)
            {
                // Null rights from the caller become AnnotationReviewerRights.All, just as when a
                // reviewer is first added.
                annotationCollaborator.AccessRights 
                    = (int?)(reviewerInfo.AccessRights != null ? reviewerInfo.AccessRights : AnnotationReviewerRights.All);
                // The color is copied as given, so a null color clears any stored color.
                annotationCollaborator.Color = (int?)reviewerInfo.Color;

                _collaboratorDataHandler.Update(annotationCollaborator);
            }
            List<DataObjects.AnnotationCollaborator> reviewerInfos = new List<DataObjects.AnnotationCollaborator>();
            foreach (var r in collaborators)
            {
                if (r.UserId != doc.OwnerId)
                    reviewerInfos.Add(r);
            }
            var result = new SetCollaboratorsResult();
            result.DocumentGuid = doc.Guid;
            result.Collaborators = GetReviewInfoArray(reviewerInfos);
            // Builds the same owner-and-reviewers shape as GetResult, but with Guid and
            // collaborators set before the owner.
            if (doc.OwnerId != 0)
            {
                result.Owner = GetReviewInfo(doc.OwnerId);
                result.Owner.AccessRights = AnnotationReviewerRights.All;
            }
            return result;
        }
        public SetCollaboratorsResult DeleteCollaborator(long documentId, string email)
        {
            // An unknown email is not an error here; nothing is removed, and the current list is
            // returned.
            var user = _userDataHandler.GetUserByEmail(email);
            DataObjects.Document doc = _documentDataHandler.Get(documentId);
            var collaborators = _collaboratorDataHandler.GetDocumentCollaborators(documentId);
            if (user != null)
            {
                DataObjects.AnnotationCollaborator annotationCollaborator = null;
                foreach (var collaborator in collaborators)
                {
                    if (collaborator.UserId == user.Id)
                    {
                        annotationCollaborator = collaborator;
                    }
                }
                // After a removal the list is reloaded, so the removed reviewer does not appear in
                // the result.
                if (annotationCollaborator != null)
                {
                    _collaboratorDataHandler.Remove(annotationCollaborator);
                    collaborators = _collaboratorDataHandler.GetDocumentCollaborators(documentId);
                }

            }
            List<DataObjects.AnnotationCollaborator> reviewerInfos = new List<DataObjects.AnnotationCollaborator>();
            foreach (var r in collaborators)
            {
                if (r.UserId != doc.OwnerId)
                    reviewerInfos.Add(r);
            }
            var result = new SetCollaboratorsResult();
            result.DocumentGuid = doc.Guid;
            result.Collaborators = GetReviewInfoArray(reviewerInfos);
            if (doc.OwnerId != 0)
            {
                result.Owner = GetReviewInfo(doc.OwnerId);
                result.Owner.AccessRights = AnnotationReviewerRights.All;
            }
            return result;
        }



        /// <summary>
        /// Return the information about collaborator by the user guid
        /// </summary>
        public ReviewerInfo GetCollaboratorMetadata(string userGuid)
        {
            // Returns null when no user has that guid, because GetReviewInfo maps a missing user
            // to null.
            var user = _userDataHandler.GetUserByGuid(userGuid);
            return AnnotationHandler<T>.GetReviewInfo(user);
        }

        /// <summary>
        /// Returns collaborator metadata
        /// </summary>
        /// <param name="documentId">Document ID</param>
        /// <param name="userName">User name</param>
        public ReviewerInfo GetDocumentCollaborator(long documentId, string userName)
        {
            // The name is matched against user emails, so it must be the reviewer's email address.
            var user = _userDataHandler.GetUserByEmail(userName);
            if (user == null)
            {
                AnnotationLogger.Warn("The user is not found.");
                throw new StorageException(_localization.FormatText("USER.NOT.FOUND", cultureInfo));
            }
            DataObjects.AnnotationCollaborator[] collaborators = _collaboratorDataHandler.GetDocumentCollaborators(documentId);
            DataObjects.AnnotationCollaborator collaborator = null;
            foreach (var annotationCollaborator in collaborators)
            {
                if (annotationCollaborator.UserId == user.Id)
                {
                    collaborator = annotationCollaborator;
                }
            }

            // A known user who has no collaborator row on this document is rejected with the "no
            // such reviewer" error.
            if (collaborator == null)
            {
                AnnotationLogger.Warn("There is no such reviewer.");
                throw new AnnotatorException(_localization.FormatText("THERE.IS.NO.SUCH.REVIEWER", cultureInfo));
            }

            // Access rights and color are not filled in, because this path builds the info from
            // the user record alone.
            return GetReviewInfo(collaborator.UserId);
        }

        /// <summary>
        ///  Checking whether a user has permissions to perform AnnotationReviewerRights
        /// </summary>
        /// <param name="documentId">Document ID</param>
        /// <param name="userId">User ID</param>
        /// <param name="rights">Access rights</param>
        public void CheckReviewerPermissions(long userId, long documentId, AnnotationReviewerRights rights)
        {
            // The document owner passes every check at once. Everyone else must appear among the
            // collaborators, and when several entries share the id, the last one found decides.
            var collaborators = GetCollaborators(documentId);
            if (collaborators.Owner != null)
            {
                if (userId == collaborators.Owner.Id)
                    return;
            }
            ReviewerInfo collaborator = null;
            if (collaborators.Collaborators != null && collaborators.Collaborators.Length > 0)
            {
                foreach (var reviewer in collaborators.Collaborators)
                {
                    // Entries can be null when a collaborator row points to a missing user, so
                    // they are skipped.
                    if (reviewer != null && reviewer.Id == userId)
                        collaborator = reviewer;
                }
            }
            // A user who is neither owner nor collaborator reaches here as null and is rejected
            // with the "no such reviewer" error.
            CheckReviewerPermissions(collaborator, rights);

        }

        public void CheckReviewerPermissions(ReviewerInfo reviewer, AnnotationReviewerRights rights)
        {
            if (reviewer == null)
            {
                throw new AnnotatorException(_localization.FormatText("THERE.IS.NO.SUCH.REVIEWER", cultureInfo));
            }
            // Null rights count as All. The requested flags must all be present: a reviewer
            // holding CanView and CanAnnotate who asks for CanAnnotate gets CanAnnotate back and
            // passes, while one asking for CanDelete gets no flags back and is refused.
            AnnotationReviewerRights? result = (reviewer.AccessRights != null ? reviewer.AccessRights : AnnotationReviewerRights.All) & rights;
            if (result != rights)
                throw new AnnotatorException(_localization.FormatText("REVIEWER.DOESNT.HAVE.PERMISSIONS", cultureInfo));

        }


        #endregion Collaborator methods

        #region Additional methods

        /// <summary>
        /// Sets the culture.
        /// Use this method to switch the application locale.
        /// </summary>
        /// <param name="culture">The culture.</param>
        public void SetCulture(CultureInfo culture)
        {
            // The error text is formatted in the culture that is still active, because the field
            // changes only after the check passes.
            if (!CultureSupport.IsCultureSupported(culture))
            {
                throw new AnnotatorException(_localization.FormatText("LOCALE.IS.NOT.SUPPORTED", cultureInfo));
            }
            cultureInfo = culture;
        }

        /// <summary>
        /// Sets the culture.
        /// Use this method to switch the application locale.
        /// </summary>
        /// <param name="culture">The culture.</param>
        public void SetCulture(string culture)
        {
            // Checks the culture name with the name-based test and builds the CultureInfo only
            // once the name is accepted.
            if (!CultureSupport.IsSupported(culture))
            {
                throw new AnnotatorException(_localization.FormatText("LOCALE.IS.NOT.SUPPORTED", cultureInfo));
            }
            cultureInfo = new CultureInfo(culture);
        }

        public Stream ExportAnnotationsToDocument(long documentId, Stream inputDoc, long userId, string password)
        {
            // Export requires CanExport. The password decides which overload runs, but both end in
            // the same core method.
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanExport);
            if (password != null)
            {
                return ExportAnnotationsToDocument(documentId, inputDoc, password);
            }
            return ExportAnnotationsToDocument(documentId, inputDoc);
        }

        public Stream ExportAnnotationsToDocument(long documentId, Stream inputDoc, long userId)
        {
            return ExportAnnotationsToDocument(documentId, inputDoc, userId, null);
        }

        public Stream ExportAnnotationsToDocument(Stream inputDocument, List<AnnotationInfo> annotations)
        {
            return ExportAnnotationsToDocument(inputDocument, annotations, null);
        }

        public Stream ExportAnnotationsToDocument(Stream inputDocument, List<AnnotationInfo> annotations, string password)
        {
            // The format is detected from the stream itself and mapped to a document type, so the
            // caller need not give one.
            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDocument);
            DocumentFormat fileType = detector.Open(reader, password);
            DocumentType documentType = AnnotationShapeUtils.ToDocumentType(fileType);
            if (password != null)
            {
                return ExportAnnotationsToDocument(inputDocument, annotations, documentType, password);
            }
            return ExportAnnotationsToDocument(inputDocument, annotations, documentType);
        }

        public Stream ExportAnnotationsToDocument(long documentId, Stream inputDoc)
        {
            return ExportAnnotationsToDocument(documentId, inputDoc, (string)null);
        }

        public Stream ExportAnnotationsToDocument(long documentId, Stream inputDoc, string password)
        {
            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDoc);
            // Detection uses the password, which lets protected documents be identified before the
            // type-specific export runs.
            DocumentFormat fileType = detector.Open(reader, password);
            DocumentType documentType = AnnotationShapeUtils.ToDocumentType(fileType);
            if (password != null)
            {
                return ExportAnnotationsToDocument(documentId, inputDoc, documentType, password);
            }
            return ExportAnnotationsToDocument(documentId, inputDoc, documentType);
        }

        public Stream ExportAnnotationsToDocument(long documentId, Stream inputDoc, DocumentType type, long userId)
        {
            return ExportAnnotationsToDocument(documentId, inputDoc, type, userId, null);
        }

        public Stream ExportAnnotationsToDocument(long documentId, Stream inputDoc, DocumentType type, long userId, string password)
        {
            CheckReviewerPermissions(userId, documentId, AnnotationReviewerRights.CanExport);
            if (password != null)
            {
                return ExportAnnotationsToDocument(documentId, inputDoc, type, password);
            }
            return ExportAnnotationsToDocument(documentId, inputDoc, type);
        }

        public Stream ExportAnnotationsToDocument(long documentId, Stream inputDoc, DocumentType type)
        {
            return ExportAnnotationsToDocument(documentId, inputDoc, type, (string)null);
        }

        public Stream ExportAnnotationsToDocument(long documentId, Stream inputDoc, DocumentType type, string password)
        {
            // Exports every annotation of the document without any visibility filtering, because
            // no user is passed to GetAnnotations.
            var result = GetAnnotations(documentId);

            if (password != null)
            {
                return ExportAnnotationsToDocument(inputDoc, new List<AnnotationInfo>(result.Annotations), type, password);
            }
            return ExportAnnotationsToDocument(inputDoc, new List<AnnotationInfo>(result.Annotations), type);
        }

        public Stream ExportAnnotationsToDocument(Stream inputDocument, List<AnnotationInfo> annotations, DocumentType documentType)
        {
            return ExportAnnotationsToDocument(inputDocument, annotations, documentType, null);
        }

        public Stream ExportAnnotationsToDocument(Stream inputDocument, List<AnnotationInfo> annotations, DocumentType documentType, string password)
        {
            // Without an active license the caller's list is trimmed in place. Annotations on page
            // 2 or later are removed first; if more than three remain, the range from index 2 is
            // removed, which keeps the first two and the last one.
            if (!License.IsLicenseActive()) // limit structures
            {
                List<AnnotationInfo> removeList = new List<AnnotationInfo>();
                removeList.AddRange(annotations);
                foreach (AnnotationInfo ann in removeList)
                {
                    if (ann.PageNumber != null && (int)ann.PageNumber >= 2)
                        annotations.RemoveAt(annotations.IndexOf(ann));
                }
                // For example, with five remaining annotations, RemoveRange(2, 2) removes indices
                // 2 and 3 and leaves the annotations that were at 0, 1 and 4.
                if (annotations.Count > 3)
                    annotations.RemoveRange(2, annotations.Count - 3);
            }
            if (!License.IsLicenseActive())
            {
                AnnotationLogger.Info("Product isn't licensed.");
            }
            var converted = false;

            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDocument);
            DocumentFormat fileType = detector.Open(reader, password);
            Stream stream;
            DocumentType documentTypeEx;
            // Email and HTML inputs are converted to a Words document, annotated with the Words
            // renderer and converted back afterwards.
            if (EnableDocumentConvertion(fileType))
            {
                stream = DocumentConverter.ConvertByFormat(inputDocument, fileType);
                documentTypeEx = DocumentType.Words;
                reader = new StreamReaderWrapper(stream);
                // The format is detected again on the converted stream, so the options below
                // describe the converted document.
                fileType = detector.Open(reader, password);
                converted = true;
            }
            else
            {
                stream = inputDocument;
                documentTypeEx = documentType;
            }

            IAnnotationRenderer exporter = GetAnnotationExporter(documentTypeEx);

            // The password and detected format travel to the renderer through these options.
            SourceInfo options = new SourceInfo();
            options.SetName(password);
            options.SetOwner(fileType);

            double countPages;
            // With a license, the input size is reported in mebibytes: a stream of 3,145,728 bytes
            // is reported as 3.0. Unlicensed calls report nothing.
            if (License.HasLicense())
            {
                countPages = stream.Length / 1048576.0;
                Metered.GetInstance().SetProcessedDocumentSize(countPages);
            }


            // The renderer receives a copy of the list, so the list the caller passed is not
            // changed further after trimming.
            Stream resultStream = exporter.AddAnnotations(stream, new List<AnnotationInfo>(annotations), options);
            // Converted inputs are turned back from the Words form, so the caller gets output in
            // the input's kind.
            if (converted)
                resultStream = DocumentConverter.ConvertCurrent(resultStream);

            // The output size is reported as well, in the same mebibyte unit as the input.
            if (resultStream != null && License.HasLicense())
            {
                var size = resultStream.Length / 1048576.0;
                Metered.GetInstance().SetProcessedDocumentSize(size);
            }

            return resultStream;
        }

        /// <summary>
        /// Only the Eml, Msg, Emlx, Html and Html5 formats are routed through the Words conversion;
        /// every other format is processed directly.
        /// </summary>
        private bool EnableDocumentConvertion(DocumentFormat fileType)
        {
            if (fileType == DocumentFormat.Eml || fileType == DocumentFormat.Msg || fileType == DocumentFormat.Emlx
                || fileType == DocumentFormat.Html || fileType == DocumentFormat.Html5)
            {
                return true;
            }
            return false;
        }

        public void ImportAnnotations(long documentId, Stream inputDocument, long userId)
        {
            ImportAnnotations(documentId, inputDocument, userId, null);
        }

        /// <summary>
        /// The detected type selects the storing overload, which reads the annotations and creates
        /// them in the database for userId.
        /// </summary>
        public void ImportAnnotations(long documentId, Stream inputDocument, long userId, string password)
        {
            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDocument);
            DocumentFormat fileType = detector.Open(reader, password);
            DocumentType documentType = AnnotationShapeUtils.ToDocumentType(fileType);
            if (password == null)
            {
                ImportAnnotations(documentId, inputDocument, documentType, userId);
            }
            else
            {
                ImportAnnotations(documentId, inputDocument, documentType, userId, password);
            }
        }

        public AnnotationInfo[] ImportAnnotations(Stream inputDocument, long userId, string password)
        {
            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDocument);
            DocumentFormat fileType = detector.Open(reader, password);
            // The format is detected from the stream, so callers need no document type; userId
            // plays no part in reading.
            DocumentType documentType = AnnotationShapeUtils.ToDocumentType(fileType);
            if (password != null)
            {
                return ImportAnnotations(inputDocument, documentType, password);
            }
            return ImportAnnotations(inputDocument, documentType);
        }

        public AnnotationInfo[] ImportAnnotations(Stream inputDocument, long userId)
        {
            return ImportAnnotations(inputDocument, userId, null);
        }

        public AnnotationInfo[] ImportAnnotations(Stream inputDocument)
        {
            return ImportAnnotations(inputDocument, (string)null);
        }

        public AnnotationInfo[] ImportAnnotations(Stream inputDocument, string password)
        {
            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDocument);
            DocumentFormat fileType = detector.Open(reader, password);
            DocumentType documentType = AnnotationShapeUtils.ToDocumentType(fileType);
            if (password != null)
            {
                return ImportAnnotations(inputDocument, documentType, password);
            }
            return ImportAnnotations(inputDocument, documentType);
        }

        public AnnotationInfo[] ImportAnnotations(Stream inputDoc, DocumentType type, long userId)
        {
            return ImportAnnotations(inputDoc, type, userId, null);
        }

        public AnnotationInfo[] ImportAnnotations(Stream inputDoc, DocumentType type, long userId, string password)
        {
            if (password != null)
            {
                // userId is not used when only reading annotations; the password alone picks the
                // overload.
                return ImportAnnotations(inputDoc, type, password);
            }
            return ImportAnnotations(inputDoc, type);
        }

        public AnnotationInfo[] ImportAnnotations(Stream inputDoc, DocumentType documentType)
        {
            return ImportAnnotations(inputDoc, documentType, (string)null);
        }

        /// <summary>
        /// All reading ends here. Email and HTML inputs are converted to Words before reading, and
        /// nothing is converted back, because only annotation data is returned.
        /// </summary>
        public AnnotationInfo[] ImportAnnotations(Stream inputDoc, DocumentType documentType, string password)
        {

            Stream stream;

            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDoc);
            DocumentFormat fileType = detector.Open(reader, password);

            DocumentType documentTypeEx;
            if (EnableDocumentConvertion(fileType))
            {
                stream = DocumentConverter.ConvertByFormat(inputDoc, fileType);
                documentTypeEx = DocumentType.Words;
            }
            else
            {
                stream = inputDoc;
                documentTypeEx = documentType;
            }

            IAnnotationRenderer exporter = GetAnnotationExporter(documentTypeEx);

            double countPages;
            // Licensed calls report the size of the stream being read, in mebibytes.
            if (License.HasLicense())
            {
                countPages = stream.Length / 1048576.0;
                Metered.GetInstance().SetProcessedDocumentSize(countPages);
            }
            // The renderer's password-free load method is used when no password is given.
            AnnotationInfo[] annotations = (password == null) ?
                           exporter.LoadAnnotations(stream) :
                           exporter.LoadAnnotations(stream, password);
            return annotations;
        }

        public void ImportAnnotations(long documentId, Stream inputDoc, DocumentType type, long userId)
        {
            ImportAnnotations(documentId, inputDoc, type, userId, null);
        }


        public void ImportAnnotations(long documentId, Stream inputDoc, DocumentType documentType, long userId, string password)
        {

            // Annotations are read first and then stored, so a read failure leaves the database
            // unchanged.
            AnnotationInfo[] annotations = ImportAnnotations(inputDoc, documentType, password);
            ImportAnnotations(documentId, userId, annotations);
        }

        public Stream RemoveAnnotationStream(Stream inputDocument, long userId)
        {
            return RemoveAnnotationStream(inputDocument, userId, null);
        }

        public Stream RemoveAnnotationStream(Stream inputDocument, long userId, string password)
        {
            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDocument);
            DocumentFormat fileType = detector.Open(reader, password);
            DocumentType documentType = AnnotationShapeUtils.ToDocumentType(fileType);
            // The format is detected from the stream; userId does not change how annotations are
            // removed.
            if (password != null)
            {
                return RemoveAnnotationStream(inputDocument, documentType, password);
            }
            return RemoveAnnotationStream(inputDocument, documentType);
        }

        public Stream RemoveAnnotationStream(Stream inputDocument)
        {
            return RemoveAnnotationStream(inputDocument, (string)null);
        }

        public Stream RemoveAnnotationStream(Stream inputDocument, string password)
        {
            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDocument);
            DocumentFormat fileType = detector.Open(reader, password);
            DocumentType documentType = AnnotationShapeUtils.ToDocumentType(fileType);
            if (password != null)
            {
                return RemoveAnnotationStream(inputDocument, documentType, password);
            }
            return RemoveAnnotationStream(inputDocument, documentType);
        }

        public Stream RemoveAnnotationStream(Stream inputDocument, DocumentType docType, long userId)
        {
            return RemoveAnnotationStream(inputDocument, docType, userId, null);
        }

        public Stream RemoveAnnotationStream(Stream inputDocument, DocumentType docType, long userId, string password)
        {
            if (password != null)
            {
                return RemoveAnnotationStream(inputDocument, docType, password);
            }
            return RemoveAnnotationStream(inputDocument, docType);
        }

        public Stream RemoveAnnotationStream(Stream inputDocument, DocumentType docType)
        {
            return RemoveAnnotationStream(inputDocument, docType, (string)null);
        }

        /// <summary>
        /// Removal follows the same convert, process and convert-back pattern as export, but
        /// without license trimming or metering.
        /// </summary>
        public Stream RemoveAnnotationStream(Stream inputDocument, DocumentType docType, string password)
        {
            Stream stream;
            DocumentType documentTypeEx;
            var converted = false;

            IFileOpener detector = new FormatDetector();
            StreamReaderWrapper reader = new StreamReaderWrapper(inputDocument);
            DocumentFormat fileType = detector.Open(reader, password);
            
            if (EnableDocumentConvertion(fileType))
            {
                stream = DocumentConverter.ConvertByFormat(inputDocument, fileType);
                documentTypeEx = DocumentType.Words;
                converted = true;
            }
            else
            {
                stream = inputDocument;
                documentTypeEx = docType;
            }

            // A renderer is chosen for the effective type, and its password form is used only when
            // a password is given.
            Stream resultStream = (password == null) ?
                GetAnnotationExporter(documentTypeEx).RemoveAnnotations(stream)
                :
                GetAnnotationExporter(documentTypeEx).RemoveAnnotations(stream, password);

            // Converted email or HTML inputs are turned back, so the output is in the same kind as
            // the input.
            if (converted)
                resultStream = DocumentConverter.ConvertCurrent(resultStream);

            return resultStream;
        }

        #endregion Additional methods

        #region Convert methods



        /// <summary>
        /// A null array stores nothing. Each annotation is bound to documentId and created without
        /// a permission check, although its replies are checked.
        /// </summary>
        private void ImportAnnotations(long documentId, long userId, AnnotationInfo[] annotations)
        {
            // add the annotations to the database
            if (annotations != null)
            {
                foreach (AnnotationInfo annotationInfo in annotations)
                {
                    annotationInfo.DocumentGuid = documentId;
                    // CreateAnnotation also stores the first supplied reply itself, before the
                    // loop below adds the replies.
                    CreateAnnotationResult result = CreateAnnotation(annotationInfo); // add the annotation to the database
                    // Text fields have their text, font family and font size written again through
                    // SaveTextField, keyed by the new Id.
                    if (annotationInfo.Type == AnnotationType.TextField)
                    {
                        TextFieldInfo info = new TextFieldInfo();
                        info.FieldText = annotationInfo.FieldText;
                        info.FontFamily = annotationInfo.FontFamily;
                        info.FontSize = annotationInfo.FontSize;
                        SaveTextField(result.Id, info);
                    }
                    // add the annotation replies to the database
                    if (annotationInfo.Replies != null)
                    {
                        // Each reply goes through the checked overload, so userId needs
                        // CanAnnotate. If a check fails, annotations created earlier in the loop
                        // stay stored.
                        foreach (AnnotationReplyInfo replyInfo in annotationInfo.Replies)
                        {
                            // create the reply to the annotation
                            CreateAnnotationReply(result.Id, replyInfo.Message, documentId, userId);
                        }
                    }
                } // for each annotation
            }
        }

        /// <summary>
        /// The array is sized from Count and filled in enumeration order. Each annotation costs a
        /// reply query and possibly a user query.
        /// </summary>
        private AnnotationInfo[] GetAnnotationInfoArray(ICollection<DataObjects.Annotation> annotations)
        {
            AnnotationInfo[] result = new AnnotationInfo[annotations.Count];
            int index = 0;
            foreach (DataObjects.Annotation annotation in annotations)
            {
                DataObjects.AnnotationReply[] replies = _replyDataHandler.GetReplies(annotation.Id);
                DataObjects.User user = annotation.UserId != null ? _userDataHandler.Get((long)annotation.UserId) : null;

                string userGuid = null;
                if (user != null)
                    userGuid = user.Guid;

                Point? position = null;
                if (annotation.AnnotationLeft != null && annotation.AnnotationTop != null)
                    position = new Point((double)annotation.AnnotationLeft, (double)annotation.AnnotationTop);

                // Unlike GetAnnotation, a missing anchor becomes (0, 0) here, so list results
                // always carry a position.
                result[index] = new AnnotationInfo()
                {
                    Guid = annotation.Guid,
                    DocumentGuid = annotation.DocumentId,
                    CreatorGuid = userGuid,
                    CreatorName = user != null ? user.ToString() : null,
                    CreatorEmail = user != null ? user.Email : null,
                    Box = new Rectangle((float)annotation.MarkerLeft, (float)annotation.MarkerTop, annotation.Width != null ? (float)annotation.Width : 0,
                        annotation.Height != null ? (float)annotation.Height : 0),
                    PageNumber = annotation.PageNumber,
                    AnnotationPosition = position != null ? position : new Point(0, 0),
                    Type = (AnnotationType)(annotation.Type != null ? annotation.Type : 0),
                    Access = annotation.Access != null ? (AnnotationAccess?)annotation.Access : null,
                    Replies = GetReplyInfoArray(replies),
                    CreatedOn = DateTime.SpecifyKind((annotation.CreatedOn != null ? annotation.CreatedOn : DateTime.UtcNow).Value, DateTimeKind.Utc),
                    SvgPath = annotation.SvgPath,
                    FieldText = annotation.FieldText,
                    FontFamily = annotation.FontFamily,
                    FontSize = annotation.FontSize,
                    FontColor = annotation.FontColor,
                    PenColor = annotation.PenColor,
                    PenWidth = annotation.PenWidth,
                    PenStyle = annotation.PenStyle,
                    BackgroundColor = annotation.BackgroundColor
                };
                index++;
            }
            return result;
        }

        /// <summary>
        /// Builds the output in store order and reports every timestamp as UTC. Each reply with an
        /// author costs one user lookup.
        /// </summary>
        private AnnotationReplyInfo[] GetReplyInfoArray(ICollection<DataObjects.AnnotationReply> replies)
        {
            AnnotationReplyInfo[] replyInfos = new AnnotationReplyInfo[replies.Count];
            int replyIndex = 0;
            DataObjects.User user;
            foreach (DataObjects.AnnotationReply reply in replies)
            {
                user = reply.UserId != null ? _userDataHandler.Get((long)reply.UserId) : null;
                string userGuid = null;
                string userName = null;
                string email = null;
                if (user != null)
                {
                    userGuid = user.Guid;
                    userName = user.ToString();
                    email = user.Email;
                }

                replyInfos[replyIndex] = new AnnotationReplyInfo()
                {
                    Guid = reply.Guid,
                    Message = reply.Message,
                    RepliedOn = DateTime.SpecifyKind(reply.RepliedOn, DateTimeKind.Utc),
                    UserGuid = userGuid,
                    UserName = userName,
                    UserEmail = email
                };

                // The parent is looked up whenever the id is non-null, including the 0 stored for
                // top-level replies; the parent guid is set only when that lookup returns a reply.
                if (reply.ParentReplyId != null)
                {
                    var parentReply = _replyDataHandler.Get((long)reply.ParentReplyId);
                    if (parentReply != null)
                        replyInfos[replyIndex].ParentReplyGuid = parentReply.Guid;
                }
                // A reply shows an avatar only when its author exists and has a non-null photo.
                replyInfos[replyIndex].IsAvatarExist = user != null ? (user.Photo != null) : false;
                replyIndex++;
            }
            return replyInfos;
        }

        /// <summary>
        /// Any collaborator whose user no longer exists leaves a null entry at its index, because
        /// the array keeps one slot per row.
        /// </summary>
        private ReviewerInfo[] GetReviewInfoArray(ICollection<DataObjects.AnnotationCollaborator> annotationCollaborators)
        {
            ReviewerInfo reviewerInfo;
            ReviewerInfo[] infos = new ReviewerInfo[annotationCollaborators.Count];
            int index = 0;
            foreach (var collaborator in annotationCollaborators)
            {
                reviewerInfo = GetReviewInfo(collaborator.UserId);
                if (reviewerInfo != null)
                {
                    reviewerInfo.AccessRights = (AnnotationReviewerRights?)collaborator.AccessRights;
                    reviewerInfo.Color = (uint?)collaborator.Color;
                }
                infos[index] = reviewerInfo;
                index++;
            }
            return infos;
        }

        /// <summary>
        /// Same conversion for List arguments; C# picks this overload for lists and the ICollection
        /// one for arrays.
        /// </summary>
        private ReviewerInfo[] GetReviewInfoArray(List<DataObjects.AnnotationCollaborator> annotationCollaborators)
        {
            ReviewerInfo reviewerInfo;
            ReviewerInfo[] infos = new ReviewerInfo[annotationCollaborators.Count];
            int index = 0;
            foreach (var collaborator in annotationCollaborators)
            {
                reviewerInfo = GetReviewInfo(collaborator.UserId);
                if (reviewerInfo != null)
                {
                    reviewerInfo.AccessRights = (AnnotationReviewerRights?)collaborator.AccessRights;
                    reviewerInfo.Color = (uint?)collaborator.Color;
                }
                infos[index] = reviewerInfo;
                index++;
            }
            return infos;
        }

        /// <summary>
        /// A null id gives null without a store call; otherwise the user is loaded and converted.
        /// </summary>
        private ReviewerInfo GetReviewInfo(long? id)
        {
            DataObjects.User userTemp = id != null
                ? _userDataHandler.Get((long)id) : null;
            return GetReviewInfo(userTemp);
        }

        /// <summary>
        /// Copies identity, name, email and photo only; access rights and color are left for the
        /// callers to fill in.
        /// </summary>
        private static ReviewerInfo GetReviewInfo(DataObjects.User annotationUserTemp)
        {
            if (annotationUserTemp == null)
            {
                return null;
            }
            return new ReviewerInfo
                       {
                           Id = annotationUserTemp.Id,
                           Guid = annotationUserTemp.Guid,
                           PrimaryEmail = annotationUserTemp.Email,
                           FirstName = annotationUserTemp.FirstName,
                           LastName = annotationUserTemp.LastName,
                           Avatar = annotationUserTemp.Photo
                       };
        }

        /// <summary>
        /// A new renderer is built on each call with the current cultureInfo. Any other document
        /// type is logged and rejected with FileTypeNotSupportedException.
        /// </summary>
        private IAnnotationRenderer GetAnnotationExporter(DocumentType documentType)
        {
            switch (documentType)
            {
                case DocumentType.Pdf:
                    return new PdfAnnotationProcessor(cultureInfo);
                case DocumentType.Cells:
                    return new CellsAnnotationExporter(cultureInfo);
                case DocumentType.Slides:
                    return new PresentationAnnotator(cultureInfo);    
                case DocumentType.Words:
                    return new AnnotationDocxExporter(cultureInfo);
                case DocumentType.Images:
                    return new ImageAnnotator(cultureInfo);
                case DocumentType.Diagram:
                    return new VisioAnnotationExporter(cultureInfo);
                default:
                    AnnotationLogger.Warn("Unsupported format.");
                    throw new FileTypeNotSupportedException(_localization.FormatText("UNSUPPORTED.FORMAT", cultureInfo));
            }
        }

        #region Reviewers methods
        /// <summary>
        /// The owner, when the document has one, is always reported with all rights; the
        /// collaborators are converted as given.
        /// </summary>
        private SetCollaboratorsResult GetResult(DataObjects.Document document, List<DataObjects.AnnotationCollaborator> collaborators)
        {
            var result = new SetCollaboratorsResult();
            if (document.OwnerId != 0)
            {
                result.Owner = GetReviewInfo(document.OwnerId);
                result.Owner.AccessRights = AnnotationReviewerRights.All;
            }
            result.DocumentGuid = document.Guid;
            result.Collaborators = GetReviewInfoArray(collaborators);
            return result;
        }

        /// <summary>
        /// Reuses the user that matches the reviewer's email, or builds a new user from the
        /// reviewer's email, names and avatar with a fresh Guid.
        /// </summary>
        private DataObjects.AnnotationCollaborator[] AddReviewer(long documentId, ReviewerInfo annotationReviewerInfo)
        {
            var user = _userDataHandler.GetUserByEmail(annotationReviewerInfo.PrimaryEmail);
            if (user == null)
            {
                user = new DataObjects.User();
                user.Email = annotationReviewerInfo.PrimaryEmail;
                user.Guid = System.Guid.NewGuid().ToString();
                user.Photo = annotationReviewerInfo.Avatar;
                user.FirstName = annotationReviewerInfo.FirstName;
                user.LastName = annotationReviewerInfo.LastName;
            }
            // Only a user whose Id is not positive is added, so an existing user is never stored
            // twice.
            if (user.Id <= 0)
            {
                _userDataHandler.Add(user);
            }
            // The collaborator row takes user.Id as read after Add, and null rights become All.
            // Color is not set here.
            var collaborator = new DataObjects.AnnotationCollaborator
            {
                AccessRights = (int?)(annotationReviewerInfo.AccessRights != null ? annotationReviewerInfo.AccessRights : AnnotationReviewerRights.All),
                DocumentId = documentId,
                UserId = user.Id
            };
            _collaboratorDataHandler.Add(collaborator);
            // The document's full collaborator list is loaded again, so the caller's copy includes
            // the new row.
            return _collaboratorDataHandler.GetDocumentCollaborators(documentId);
        }
        #endregion //Reviewers methods
        #endregion //Convert methods
    }
}
