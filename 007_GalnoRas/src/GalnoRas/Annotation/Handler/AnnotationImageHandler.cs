using System.Collections.Generic;
using System.IO;
using GalnoRas.Annotation.Config;
using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Domain.Image;
using GalnoRas.Annotation.Domain.Options;
using GalnoRas.Annotation.Handler.Input;
using GalnoRas.Annotation.Handler.Input.DataObjects;
using GalnoRas.Annotation.Helper;

namespace GalnoRas.Annotation.Handler
{
    /// <summary>
    /// This class is responsible for processing of document pages as image. 
    /// Handler has methods for loading of page image from source document
    /// </summary>
    public class AnnotationImageHandler : AnnotationHandler<PageImage>
    {
        #region ctors region

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationImageHandler"/> class.
        /// This constructor uses default implementations of all data handlers
        /// </summary>
        /// <param name="cfg">The CFG.</param>
        /// <remarks>
        /// the hendler must be configured with a valid connection string specified in the <see cref="AnnotationConfig.ConnectionString"/> property
        /// </remarks>
        public AnnotationImageHandler(AnnotationConfig cfg)
            : base(cfg)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationImageHandler"/> class.
        /// This constructor uses custom <see cref="IInputDataHandler"/> interface implimentation
        /// and default implementations of all other data handlers
        /// </summary>
        /// <param name="cfg">The CFG.</param>
        /// <param name="inputDataHandler">The input data handler.</param>
        /// <remarks>
        /// the hendler must be configured with a valid connection string specified in the <see cref="AnnotationConfig.ConnectionString"/> property
        /// </remarks>
        public AnnotationImageHandler(AnnotationConfig cfg, IInputDataHandler inputDataHandler)
            : base(cfg, inputDataHandler)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationImageHandler" /> class.
        /// </summary>
        /// <param name="cfg">The CFG.</param>
        /// <param name="inputDataHandler">The input data handler.</param>
        /// <param name="fileDataStore">The file data store.</param>
        /// <remarks>
        /// the hendler must be configured with a valid connection string specified in the cfg.ConnectionString property
        /// </remarks>
        public AnnotationImageHandler(AnnotationConfig cfg, IInputDataHandler inputDataHandler, IFileDataStore fileDataStore)
            : base(cfg, inputDataHandler, fileDataStore)
        {
        }

        /// <summary>
        /// Passes every data handler, the input handler and the file store to the base unchanged;
        /// any of them may be custom.
        /// </summary>
        public AnnotationImageHandler(AnnotationConfig cfg, IUserDataHandler userDataHandler,
            IDocumentDataHandler documentDataHandler, IAnnotationDataHandler annotationDataHandler,
            IAnnotationReplyDataHandler replyDataHandler,
            IAnnotationCollaboratorDataHandler collaboratorDataHandler, IInputDataHandler inputDataHandler,
            IFileDataStore fileStore)
            : base(
                cfg, userDataHandler, documentDataHandler, annotationDataHandler, replyDataHandler, collaboratorDataHandler,
                inputDataHandler, fileStore)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationImageHandler"/> class.
        /// This constructor requires custom implementation of all data access interfaces
        /// </summary>
        /// <param name="cfg">The CFG.</param>
        /// <param name="userDataHandler">The user data handler.</param>
        /// <param name="documentDataHandler">The document data handler.</param>
        /// <param name="annotationDataHandler">The annotation data handler.</param>
        /// <param name="replyDataHandler">The reply data handler.</param>
        /// <param name="collaboratorDataHandler">The collaborator data handler.</param>
        public AnnotationImageHandler(
            AnnotationConfig cfg,
            IUserDataHandler userDataHandler,
            IDocumentDataHandler documentDataHandler,
            IAnnotationDataHandler annotationDataHandler,
            IAnnotationReplyDataHandler replyDataHandler,
            IAnnotationCollaboratorDataHandler collaboratorDataHandler)
            : base(cfg, userDataHandler, documentDataHandler, annotationDataHandler, replyDataHandler, collaboratorDataHandler,
            null, null)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the set of image representations for each of the document pages
        /// </summary>
        /// <param name="fileStream">Source document stream.</param>
        /// <param name="options">Specifies optional set of  parameters used during document pages convertation to image.</param>
        /// <returns>List of <see cref="PageImage"/> items</returns>
        public List<PageImage> GetPages(Stream fileStream, ImageOptions options)
        {
            // The call names base explicitly because an unqualified GetPages with these arguments
            // would bind to this method and recurse without end.
            return base.GetPages(fileStream, options);
        }

        /// <summary>
        /// Gets the set of image representations for each of the document pages
        /// </summary>
        /// <param name="guid">The document name.</param>
        /// <param name="options">Specifies optional set of  parameters used during document pages convertation to image.</param>
        /// <returns>List of <see cref="PageImage"/> items</returns>
        public List<PageImage> GetPages(string guid, ImageOptions options)
        {
            // As above, base is required here; without it this overload would call itself.
            return base.GetPages(guid, options);
        }

        /// <summary>
        /// Gets the set of image representations for each of the document pages
        /// </summary>
        /// <param name="guid">The document name.</param>
        /// <returns>List of <see cref="PageImage"/> items</returns>
        public List<PageImage> GetPages(string guid)
        {
            // Uses a fresh ImageOptions, so pages are rendered with its default settings; callers
            // who need other settings use the two-argument overload.
            return GetPages(guid, new ImageOptions());
        }

        #endregion
    }
}
