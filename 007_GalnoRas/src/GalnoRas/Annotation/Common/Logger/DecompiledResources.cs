#pragma warning disable 1591

namespace GalnoRas.Annotation.Common.Logger
{
    /// <summary>
    /// Levels rise with severity from Debug 0 to Fatal 4, so a numeric comparison orders them.
    /// </summary>
    public enum LoggerLevel : int
    {
        Debug = 0,
        Info = 1,
        Warn = 2,
        Error = 3,
        Fatal = 4,
    }
}

namespace GalnoRas.Annotation.Domain
{
    /// <summary>
    /// Available access level to annotation for other users.
    /// </summary>
    /// <remarks>This is applied only in case when document had collaborators.</remarks>
    public enum AnnotationAccess : byte
    {
        /// <summary>
        /// The annotation is visible to other users having access to current document version in rights of them.
        /// </summary>
        Public = 0,
        /// <summary>
        /// The annotation is visible only to current user
        /// </summary>
        Private = 1,
    }
    
    /// <summary>
    /// Set of individual reviewer's permissions
    /// </summary>
    [global::System.Flags]
    public enum AnnotationReviewerRights : uint
    {
        /// <summary>
        /// No annotations
        /// </summary>
        None = 0,
        /// <summary>
        /// Can only view annotations made by other users (write permission is not allowed)
        /// </summary>
        CanView = 1,
        /// <summary>
        /// User can amend annotations
        /// </summary>
        CanAnnotate = 2,
        /// <summary>
        /// User can download document
        /// </summary>
        CanDownload = 4,
        /// <summary>
        /// User can export annotations
        /// </summary>
        CanExport = 8,
        /// <summary>
        /// User can delete any annotations
        /// </summary>
        CanDelete = 16,
        /// <summary>
        /// User can redact any annotations
        /// </summary>
        CanRedact = 32,
        /// <summary>
        /// All the rights
        /// </summary>
        All = CanView | CanAnnotate | CanDownload | CanExport | CanDelete | CanRedact,
    }

    /// <summary>
    /// Annotation type, representing shape and functional behavior of annotation.
    /// </summary>
    public enum AnnotationType : byte
    {
        /// <summary>
        /// Default annotation type. Has textbox with comment inside, limited by specified width and height. Indicated by speech bubble icon.
        /// </summary>
        Text = 0,
        /// <summary>
        /// Area type. Can be any shape, has yellow-colored boundaries. Functionally acts as static <see cref="T:GalnoRas.Annotation.Domain.AnnotationType.Text"/> annotation.
        /// </summary>
        Area = 1,
        /// <summary>
        /// Point type. Is at point on document. Has a <see cref="T:GalnoRas.Annotation.Domain.Pin"/> icon at the center.
        /// </summary>
        Point = 2,
        /// <summary>
        /// Text strikeout annotation. Is used for striking out text in documents.
        /// </summary>
        TextStrikeout = 3,
        /// <summary>
        /// Polyline type. Has square with comment text, and can have arbitrary length of straight path with optional vertices.
        /// </summary>
        Polyline = 4,
        /// <summary>
        /// Text Field type. Has square with stroke and background for text, comment input and text input from users is static after applying annotation.
        /// </summary>
        TextField = 5,
        /// <summary>
        /// Watermark annotation.
        /// </summary>
        Watermark = 6,
        /// <summary>
        /// Text replacement annotation. Is used for removing and replacing text in documents.
        /// </summary>
        TextReplacement = 7,
        /// <summary>
        /// Arrow type. Is for drawing arrows of different shapes.
        /// </summary>
        Arrow = 8,
        /// <summary>
        /// Text redaction annotation. Is used for text redaction in documents.
        /// </summary>
        TextRedaction = 9,
        /// <summary>
        /// Image redaction annotation. Is used for resources redaction in documents.
        /// </summary>
        ResourcesRedaction = 10,
        /// <summary>
        /// Text Underline annotation. Is used drawing straight lines under text fragments.
        /// </summary>
        TextUnderline = 11,
        /// <summary>
        /// Distance measurement type. Is used for calculating distance between two points and drawing corresponding line.
        /// </summary>
        Distance = 12
    }

    /// <summary>
    /// Dash style of line pen
    /// </summary>
    public enum DashStyle : byte
    {
        /// <summary>
        /// Solid
        /// </summary>
        Solid = 0,
        /// <summary>
        /// Dash
        /// </summary>
        Dash = 1
    }

    /// <summary>
    /// Specifies the available document types for annotation
    /// </summary>
    public enum DocumentType : int
    {
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Portable Document Format (PDF)
        /// </summary>
        Pdf = 0,
        /// <summary>
        /// Set of XLS formats
        /// </summary>
        Cells = 1,
        /// <summary>
        /// Set of PPT formats
        /// </summary>
        Slides = 2,
        /// <summary>
        /// Set of DOC formats
        /// </summary>
        Words = 3,
        /// <summary>
        /// Set of graphic formats
        /// </summary>
        Images = 4,
        /// <summary>
        /// Email formats
        /// </summary>
        Email = 5,
        /// <summary>
        /// Hyper Text Markup Language (HTML)
        /// </summary>
        HTML = 6,
        /// <summary>
        /// Diagram formats
        /// </summary>
        Diagram = 7
    }
}

namespace GalnoRas.Annotation.Handler.Input
{
    /// <summary>
    /// Collaborator store. GetDocumentCollaborators selects by the numeric document Id, the value
    /// held in AnnotationCollaborator.DocumentId.
    /// </summary>
    public interface IAnnotationCollaboratorDataHandler : IRepository<global::GalnoRas.Annotation.Handler.Input.DataObjects.AnnotationCollaborator>
    {
        global::GalnoRas.Annotation.Handler.Input.DataObjects.AnnotationCollaborator[] GetDocumentCollaborators(long documentId);
    }
    
    /// <summary>
    /// Annotation store. Adds lookups by string Guid and by document to the Id-based Get.
    /// </summary>
    public interface IAnnotationDataHandler : IRepository<global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation>
    {
        /// <summary>
        /// Looks up by the string Guid, which is distinct from the numeric Id used by Get(long).
        /// </summary>
        global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation GetAnnotation(string guid);
        
        /// <summary>
        /// The page number is nullable, the same as Annotation.PageNumber.
        /// </summary>
        global::GalnoRas.Annotation.Handler.Input.DataObjects.Annotation[] GetDocumentAnnotations(long id, int? pageNumber);
    }
    
    /// <summary>
    /// data store for Annotation Reply
    /// </summary>
    public interface IAnnotationReplyDataHandler : IRepository<global::GalnoRas.Annotation.Handler.Input.DataObjects.AnnotationReply>
    {
        /// <summary>
        /// Gets the annotation reply by guid
        /// </summary>
        /// <param name="guid">The reply guid</param>
        /// <returns>returns annotation reply instance by guid </returns>
        global::GalnoRas.Annotation.Handler.Input.DataObjects.AnnotationReply GetReply(string guid);
        
        /// <summary>
        /// Gets the replies set for the specified annotation
        /// </summary>
        /// <param name="annotationId">The annotation identifier.</param>
        /// <returns>returns annotation replies for the specified annotation</returns>
        global::GalnoRas.Annotation.Handler.Input.DataObjects.AnnotationReply[] GetReplies(long annotationId);
        
        /// <summary>
        /// Deletes the reply and all child replies
        /// </summary>
        /// <param name="replyId">The reply identifier.</param>
        /// <returns>returns true if the reply deleted successful </returns>
        bool DeleteReplyAndChildReplies(long replyId);
    }
    
    /// <summary>
    /// data store for Annotation Document
    /// </summary>
    public interface IDocumentDataHandler : IRepository<global::GalnoRas.Annotation.Handler.Input.DataObjects.Document>
    {
        /// <summary>
        /// Gets the specified document
        /// </summary>
        /// <param name="name">The document name</param>
        /// <returns>returns document instance by document name</returns>
        global::GalnoRas.Annotation.Handler.Input.DataObjects.Document GetDocument(string name);
    }
    
    /// <summary>
    /// Provides interface to read file data
    /// </summary>
    public interface IInputDataHandler
    {
        /// <summary>
        /// Returns stream of document data.
        /// </summary>
        /// <param name="guid">The unique ID of the document.</param>
        /// <exception cref="T:System.IO.FileNotFoundException">The specified file does not exist.</exception>
        global::System.IO.Stream GetFile(string guid);
        
        /// <summary>
        /// Gets the file description.
        /// </summary>
        /// <param name="guid">The unique ID of the document.</param>
        /// <returns>Returns document decribes in <see cref="T:GalnoRas.Annotation.Domain.FileDescription"/> type</returns>
        global::GalnoRas.Annotation.Domain.FileDescription GetFileDescription(string guid);
        
        /// <summary>
        /// Gets the last modification date of the file.
        /// </summary>
        /// <param name="guid">The unique ID of the document.</param>
        /// <returns>Date of last modification of the file</returns>
        global::System.DateTime GetLastModificationDate(string guid);
        
        /// <summary>
        /// Gets the files and directories in a specified path.
        /// </summary>
        /// <param name="fileTreeOptions">file tree options object</param>
        /// <returns>Returns a list of abstract <see cref="T:GalnoRas.Annotation.Domain.FileDescription"/> documents and file directories related to the root folder.</returns>
        global::System.Collections.Generic.List<global::GalnoRas.Annotation.Domain.FileDescription> LoadFileTree(global::GalnoRas.Annotation.Domain.Options.FileTreeOptions fileTreeOptions);
    }
    
    /// <summary>
    /// Provides access to the data store. (DO NOT move or rename this interface) 
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    public interface IRepository<TEntity> where TEntity : class
    {
        /// <summary>
        /// Commits the changes.
        /// </summary>
        void Commit();
        
        /// <summary>
        /// Refreshes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Refresh(TEntity entity);
        
        /// <summary>
        /// Adds the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>returns true if entity added successful</returns>
        bool Add(TEntity entity);
        
        /// <summary>
        /// Removes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>returns true if entity deleted successful</returns>
        bool Remove(TEntity entity);
        
        /// <summary>
        /// Updates the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>returns true if update operation was successful</returns>
        bool Update(TEntity entity);
        
        /// <summary>
        /// Adds the specified entities.
        /// </summary>
        /// <param name="entities">The set of entities.</param>
        /// <returns>returns true if entities added successful</returns>
        bool Add(global::System.Collections.Generic.IEnumerable<TEntity> entities);
        
        /// <summary>
        /// Removes the specified entities.
        /// </summary>
        /// <param name="entities">The set of entities.</param>
        /// <returns>returns true if entities deleted successful</returns>
        bool Remove(global::System.Collections.Generic.IEnumerable<TEntity> entities);
        
        /// <summary>
        /// Updates the specified entities.
        /// </summary>
        /// <param name="entities">The set of entities.</param>
        /// <returns>returns true if update operation was successful</returns>
        bool Update(global::System.Collections.Generic.IEnumerable<TEntity> entities);
        
        /// <summary>
        /// Searches defined entity
        /// </summary>
        /// <param name="id">The entity identifier.</param>
        /// <returns>returns requested entity</returns>
        TEntity Get(long id);
    }
    
    /// <summary>
    /// User store. Adds lookups by the Email and Guid strings stored on User.
    /// </summary>
    public interface IUserDataHandler : IRepository<global::GalnoRas.Annotation.Handler.Input.DataObjects.User>
    {
        /// <summary>
        /// Matches User.Email, the same value that User.ToString falls back to when no name is set.
        /// </summary>
        global::GalnoRas.Annotation.Handler.Input.DataObjects.User GetUserByEmail(string email);
        
        global::GalnoRas.Annotation.Handler.Input.DataObjects.User GetUserByGuid(string guid);
    }
}

namespace GalnoRas.Annotation.Handler.Input.DataObjects
{
    /// <summary>
    /// Represents db entity object
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// Gets or sets the entity identifier.
        /// </summary>
        long Id { get; set; }
    }
}

namespace GalnoRas.Annotation.Helper
{
    /// <summary>
    /// Provides interface to operate storing of raw files data in external container
    /// </summary>
    public interface IFileDataStore
    {
        /// <summary>
        /// Gets the file data from a cache.
        /// </summary>
        /// <param name="fileDescription">The file description.</param>
        /// <returns>returns file data loaded from the cache</returns>
        global::GalnoRas.Annotation.Domain.FileData GetFileData(global::GalnoRas.Annotation.Domain.FileDescription fileDescription);
        
        /// <summary>
        /// Saves the file data to a cache.
        /// </summary>
        /// <param name="fileDescription">The file description.</param>
        /// <param name="fileData">The file data to save in cache.</param>
        void SaveFileData(global::GalnoRas.Annotation.Domain.FileDescription fileDescription, global::GalnoRas.Annotation.Domain.FileData fileData);
        
        /// <summary>
        /// Save the temp pdf obtained from the viewer.
        /// </summary>
        /// <param name="stream">The file data in the format of stream</param>
        /// <param name="namePdf">The file name.</param>
        void SaveTempPDF(global::System.IO.Stream stream, string namePdf);
        
        /// <summary>
        /// Gets the temp pdf from the store.
        /// </summary>
        /// <param name="namePdf">The file name.</param>
        /// <returns>returns array of bytes from the stored temp pdf</returns>
        global::System.IO.Stream GetTempPDF(string namePdf);
    }
}
