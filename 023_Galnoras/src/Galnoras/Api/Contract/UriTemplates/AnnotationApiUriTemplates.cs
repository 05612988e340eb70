using System.Diagnostics.CodeAnalysis;

namespace Galnoras.Api.Contract.UriTemplates
{
    /// <summary>
    /// API endpoint URI templates definitions
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation is not required")]
    public static class AnnotationApiUriTemplates
    {
        /// <summary>
        /// Endpoint address
        /// </summary>
        public const string EndpointAddress = "ant";

        /// <summary>
        /// Lists document annotations
        /// </summary>
        public const string ListAnnotations = "{userId}/files/{fileId}/annotations";

        /// <summary>
        /// Gets list of replies after timestamp
        /// </summary>
        public const string ListReplies = "{userId}/annotations/{annotationId}/replies?after={after}";

        /// <summary>
        /// Get collaborators
        /// </summary>
        public const string GetCollaborators = "{userId}/files/{fileId}/collaborators";

        /// <summary>
        /// Get reviewer contacts
        /// </summary>
        public const string GetReviewerContacts = "{userId}/contacts";

        /// <summary>
        /// Get shared link access rights
        /// </summary>
        public const string GetSharedLinkAccessRights = "{userId}/files/{fileId}/sharedLinkAccessRights";

        /// <summary>
        /// Set collaborators
        /// </summary>
        public const string SetCollaborators = "{userId}/files/{fileId}/version/{version}/collaborators";

        /// <summary>
        /// Edits an annotation reply
        /// </summary>
        public const string EditAnnotationReply = "{userId}/replies/{replyGuid}";

        /// <summary>
        /// Moves the annotation
        /// </summary>
        public const string MoveAnnotation = "{userId}/annotations/{annotationId}/position";

        /// <summary>
        /// Resizes the annotation
        /// </summary>
        public const string ResizeAnnotation = "{userId}/annotations/{annotationId}/size";

        /// <summary>
        /// Sets annotation access level
        /// </summary>
        public const string SetAnnotationAccess = "{userId}/annotations/{annotationId}/annotationAccess";

        /// <summary>
        /// Moves the textual annotation marker
        /// </summary>
        public const string MoveAnnotationMarker = "{userId}/annotations/{annotationId}/markerPosition";

        /// <summary>
        /// Sets default reviewer rights
        /// </summary>
        public const string SetReviewerRights = "{userId}/files/{fileId}/reviewerRights";

        /// <summary>
        /// Set shared link access rights
        /// </summary>
        public const string SetSharedLinkAccessRights = "{userId}/files/{fileId}/sharedLinkAccessRights";

        /// <summary>
        /// Sets session callback url
        /// </summary>
        public const string SetSessionCallbackUrl = "{userId}/files/{fileId}/sessionCallbackUrl";

        /// <summary>
        /// Sets reviewer contacts
        /// </summary>
        public const string SetReviewerContacts = "{userId}/reviewerContacts";

        /// <summary>
        /// Save text field
        /// </summary>
        public const string SaveTextField = "{userId}/annotations/{annotationId}/textFieldInfo";

        /// <summary>
        /// Sets textfield color
        /// </summary>
        public const string SetTextFieldColor = "{userId}/annotations/{annotationId}/textFieldColor";

        /// <summary>
        /// Creates an annotation
        /// </summary>
        public const string CreateAnnotation = "{userId}/files/{fileId}/annotations";

        /// <summary>
        /// Creates an annotation reply
        /// </summary>
        public const string CreateReply = "{userId}/annotations/{annotationId}/replies";

        /// <summary>
        /// Adds document reviewer
        /// </summary>
        public const string AddReviewer = "{userId}/files/{fileId}/collaborators";

        /// <summary>
        /// Deletes an annotation
        /// </summary>
        public const string DeleteAnnotation = "{userId}/annotations/{annotationId}";

        /// <summary>
        /// Deletes document annotations
        /// </summary>
        public const string DeleteDocumentAnnotations = "{userId}/files/{fileId}/annotations";

        /// <summary>
        /// Deletes an annotation reply
        /// </summary>
        public const string DeleteAnnotationReply = "{userId}/replies/{replyGuid}";

        /// <summary>
        /// Deletes document reviewer
        /// </summary>
        public const string DeleteDocumentReviewer = "{userId}/files/{fileId}/collaborators/{reviewerId}";

		/// <summary>
		/// Builds the full annotation route. Several templates here share one path and differ only
		/// by name, for example ListAnnotations, CreateAnnotation and DeleteDocumentAnnotations.
		/// The resulting strings are therefore identical for those names. A null template throws
		/// NullReferenceException when Trim is called.
		/// </summary>
		public static string BuildUriTemplate(string template)
		{
			// This is the same resolved format key used by every other endpoint builder, so a
			// change to it moves all routes together.
			var format = StringResolver.DecodeString(-573984049);
			// The address comes from its own resolved key, and trimming it keeps a stray slash
			// from doubling at the join.
			var endpointAddress = StringResolver.DecodeString(-573984223).Trim('/');
			// Only leading and trailing slashes go. Inner segments and the query part, as in
			// "?after={after}", are kept unchanged.
			var trimmedTemplate = template.Trim('/');

			// Argument 0 is the address and argument 1 is the template. Because the template is
			// passed as an argument, placeholders such as {annotationId} reach the output
			// literally and are not treated as format items.
			return string.Format(format, endpointAddress, trimmedTemplate);
		}
    }
}
