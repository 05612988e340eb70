using System.Diagnostics.CodeAnalysis;

namespace Galnoras.Api.Contract.UriTemplates
{
    /// <summary>
    /// API endpoint URI templates definitions
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation is not required")]
    public static class DocumentApiUriTemplates
    {
        /// <summary>
        /// Endpoint address
        /// </summary>
        public const string EndpointAddress = "doc";

        /// <summary>
        /// Gets document access info - contains certain document users, folders and if it can be viewed by unauthorized users.
        /// </summary>
        public const string GetDocumentAccessInfo = "{userId}/files/{fileId}/accessinfo";

        /// <summary>
        /// Sets document access mode.
        /// </summary>
        public const string SetDocumentAccessMode = "{userId}/files/{fileId}/accessinfo?mode={mode}";

        /// <summary>
        /// Gets form field coordinates from the document.
        /// </summary>
        public const string GetFields = "{userId}/files/{fileId}/fields?include_geometry={includeGeometry}";

        /// <summary>
        /// Returns editor fields list
        /// </summary>
        public const string GetEditorFields = "{userId}/files/{fileId}/editor_fields";

        /// <summary>
        /// Gets document allowed conversion formats (for a certain) or conversion formats of a given file extension.
        /// </summary>
        public const string GetFormats = "{userId}/files/{fileId}/formats";

        /// <summary>
        /// Gets file metadata (the data from database).
        /// </summary>
        public const string GetMetadata = "{userId}/files/{fileId}/metadata";

        /// <summary>
        /// Gets an edit lock (the data from database).
        /// </summary>
        public const string GetEditLock = "{userId}/files/{fileId}/editlock";

        /// <summary>
        /// Gets all tags for the file.
        /// </summary>
        public const string GetTags = "{userId}/files/{fileId}/tags";

        /// <summary>
        /// Gets all hyperlinks for the file.
        /// </summary>
        public const string GetHyperlinks = "{userId}/files/{fileId}/hyperlinks";

        /// <summary>
        /// Gets file entity.
        /// </summary>
        public const string GetMetadataByPath = "{userId}/files/{*path}";

        /// <summary>
        /// Gets shared, published or rejected or all (default) documents.
        /// </summary>
        public const string GetShares = "{userId}/shares/{sharesTypes}?page_index={pageIndex}&page_size={pageSize}&order_by={orderBy}&order_asc={orderAsc}";

        /// <summary>
        /// Gets document views.
        /// </summary>
        public const string GetViews = "{userId}/views?page_index={startIndex}&page_size={pageSize}";

        /// <summary>
        /// Gets folder sharers.
        /// </summary>
        public const string GetFolderSharers = "{userId}/folders/{folderId}/sharers";

        /// <summary>
        /// Gets document page image
        /// </summary>
        public const string GetDocumentPageImage = "{userId}/files/{fileId}/pages/{pageNumber}/images/{dimension}?quality={quality}&use_pdf={usePdf}&expires={expiresOn}&v={version}";

        /// <summary>
        /// Returns urls to images for selected range of pages
        /// </summary>
        public const string GetDocumentPagesImageUrls = "{userId}/files/{fileId}/pages/images/{dimension}/urls?first_page={firstPage}&page_count={pageCount}&quality={quality}&use_pdf={usePdf}&token={token}";

        /// <summary>
        /// Gets page as html
        /// </summary>
        public const string GetDocumentPageHtml = "{userId}/files/{fileId}/pages/{pageNumber}/htmlRepresentations?expires={expiresOn}";

        /// <summary>
        /// Returns fixed html or html5 representation for existing file
        /// </summary>
        public const string GetDocumentPageHtmlFixed = "{userId}/files/{fileId}/pages/{pageNumber}/htmlFixed?expires={expiresOn}";

        /// <summary>
        /// Returns urls to html for selected range of pages
        /// </summary>
        public const string GetDocumentPagesHtmlUrls = "{userId}/files/{fileId}/pages/htmlRepresentationUrls?first_page={firstPage}&page_count={pageCount}";

        /// <summary>
        /// Gets specified file content.
        /// </summary>
        public const string GetDocumentContent = "{userId}/files/{fileId}/content/{contentType}";

        /// <summary>
        /// Sets file sharer.
        /// </summary>
        public const string SetSharerStatus = "{userId}/files/{fileId}/sharer";

        /// <summary>
        /// Sets file sharers.
        /// </summary>
        public const string SetSharers = "{userId}/files/{fileId}/sharers";

        /// <summary>
        /// Sets folder sharers.
        /// </summary>
        public const string SetFolderSharers = "{userId}/folders/{folderId}/sharers";

        /// <summary>
        /// Sets tags on file.
        /// </summary>
        public const string SetTags = "{userId}/files/{fileId}/tags";

        /// <summary>
        /// Sets a password on a file.
        /// </summary>
        public const string SetPassword = "{userId}/files/{fileId}/password";

        /// <summary>
        /// Creates thumbnails for a document from its pages.
        /// </summary>
        public const string CreateThumbnails = "{userId}/files/{fileId}/thumbnails?page_number={pageNumber}&page_count={pageCount}&width={width}&quality={quality}&use_pdf={usePdf}&passwordSalt={passwordSalt}";
        
        /// <summary>
        /// Renders document as html.
        /// </summary>
        public const string ViewDocumentAsHtml = "{userId}/files/{fileId}/htmlRepresentations?page_number={pageNumber}&page_count={pageCount}&passwordSalt={passwordSalt}";

        /// <summary>
        /// Removes file sharer.
        /// </summary>
        public const string RemoveSharers = "{userId}/files/{fileId}/sharers";

        /// <summary>
        /// Removes folder sharer.
        /// </summary>
        public const string RemoveFolderSharers = "{userId}/folders/{folderId}/sharers";

        /// <summary>
        /// Removes edit lock from file.
        /// </summary>
        public const string RemoveEditLock = "{userId}/files/{fileId}/editlock";

        /// <summary>
        /// Removes tags from file.
        /// </summary>
        public const string RemoveTags = "{userId}/files/{fileId}/tags";

		/// <summary>
		/// Builds the full document route by joining the resolved address and the trimmed template.
		/// A null template throws NullReferenceException at Trim. The templates here mix path-only
		/// forms, such as "{userId}/files/{fileId}/tags", with forms that carry a query string.
		/// Several names share one path, for example GetTags, SetTags and RemoveTags, so they
		/// produce identical strings.
		/// </summary>
		public static string BuildUriTemplate(string template)
		{
			// This is the same format key used by every endpoint builder, so changing how it joins
			// affects every route, not only this one.
			var format = StringResolver.DecodeString(-573984049);
			// The address key is specific to this endpoint. Trimming it keeps the join from
			// producing a doubled slash when the resolved value carries one at either end.
			var endpointAddress = StringResolver.DecodeString(-573984155).Trim('/');
			// Trimming affects only the ends. The catch-all "{*path}" in GetMetadataByPath stays
			// the last segment, and query parts such as "?mode={mode}" remain. Example:
			// "/{userId}/files/{fileId}/tags/" becomes "{userId}/files/{fileId}/tags".
			var trimmedTemplate = template.Trim('/');

			// The template is passed as argument 1, so string.Format copies its placeholders, such
			// as {fileId} or {pageNumber}, into the result unchanged. They do not need doubled
			// braces.
			return string.Format(format, endpointAddress, trimmedTemplate);
		}
    }
}
