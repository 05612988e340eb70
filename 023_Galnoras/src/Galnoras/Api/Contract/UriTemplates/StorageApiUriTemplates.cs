/*
 * Route templates for the storage endpoint, covering file and folder listing, upload, move, trash,
 * archive handling and package creation. BuildUriTemplate trims slashes from EndpointAddress and a
 * template and formats both into a string fetched by numeric key. Many routes end in the catch-all
 * {*path}, which takes every remaining segment, so a folder path containing slashes binds to one
 * variable. GetFile and Delete share identical text, as do MoveToTrash and RestoreFromTrash.
 */
namespace Galnoras.Api.Contract.UriTemplates
{
	public static class StorageApiUriTemplates
    {
        public const string EndpointAddress = "storage";
        /// <summary>
        /// /storage/shared/{userEmail}/{*filePath}
        /// </summary>
        public const string GetSharedFile = "shared/{userEmail}/{*filePath}";

        /// <summary>
        /// /{versionId}/storage/{userId}
        /// </summary>
        public const string GetInfo = "{userId}";

        /// <summary>
        /// filePath is an ordinary variable here, not a catch-all, so unlike the {*path} routes it
        /// matches a single segment.
        /// </summary>
        public const string CancelFileUpload = "{userId}/cancelUpload/{fileId}/{filePath}";

        /// <summary>
        /// /storage/{userId}/files/{fileId}
        /// </summary>
        public const string GetFile = "{userId}/files/{fileId}";

        /// <summary>
        /// /storage/{userId}/folders/{*path}?page={pageIndex}&count={pageSize}&order_by={orderBy}&order_asc={orderAsc}&filter={filter}&file_types={fileTypes}&extended={extended}
        /// </summary>
        public const string ListEntities = "{userId}/folders/{*path}?page={pageIndex}&count={pageSize}&order_by={orderBy}&order_asc={orderAsc}&filter={filter}&file_types={fileTypes}&extended={extended}";

        /// <summary>
        /// /{versionId}/storage/{userId}/files/{*path}
        /// </summary>
        public const string MoveFile = "{userId}/files/{*path}";

        /// <summary>
        /// /{versionId}/storage/{userId}/folders/{*path}?override_mode={mode}
        /// </summary>
        public const string MoveFolder = "{userId}/folders/{*path}?override_mode={mode}";

        /// <summary>
        /// /{versionId}/storage/{userId}/trash/{*path}
        /// </summary>
        public const string MoveToTrash = "{userId}/trash/{*path}";

        /// <summary>
        /// archiveType is the last path segment here, while Decompress takes it as a query value.
        /// </summary>
        public const string Compress = "{userId}/files/{fileId}/archive/{archiveType}";
        /// <summary>
        /// Upload and MultipartUpload take the same callbackUrl and overrideMode query values.
        /// MultipartUpload uses the directory segment and has no description.
        /// </summary>
        public const string Upload = "{userId}/folders/{*path}?description={description}&callbackUrl={callbackUrl}&overrideMode={overrideMode}";
        public const string MultipartUpload = "{userId}/directory/{*path}?callbackUrl={callbackUrl}&overrideMode={overrideMode}";
        public const string Decompress = "{userId}/decompress/{*path}?description={description}&archiveType={archiveType}";
        /// <summary>
        /// The source URL is itself a query value, so it needs URL escaping; otherwise its own
        /// &amp; or ? characters would split the query.
        /// </summary>
        public const string UploadWeb = "{userId}/urls?url={url}";
        /// <summary>
        /// Google uploads carry the target folder as {*path} and the external file id under the key
        /// file_id.
        /// </summary>
        public const string UploadGoogle = "{userId}/google/files/{*path}?file_id={fileId}";

        /// <summary>
        /// /{versionId}/storage/{userId}/paths/{*path}
        /// </summary>
        public const string CreateFolder = "{userId}/paths/{*path}";
        /// <summary>
        /// packageName is a single segment, and storeRelativePath travels as a query value.
        /// </summary>
        public const string CreatePackage = "{userId}/packages/{packageName}?storeRelativePath={storeRelativePath}";

        /// <summary>
        /// /{versionId}/storage/{userId}/files/{fileId}
        /// </summary>
        public const string Delete = "{userId}/files/{fileId}";

        /// <summary>
        /// /{versionId}/storage/{userId}/folders/{*path}
        /// </summary>
        public const string DeleteFromFolder = "{userId}/folders/{*path}";

        /// <summary>
        /// /{versionId}/storage/{userId}/trash/{*path}
        /// </summary>
        public const string RestoreFromTrash = "{userId}/trash/{*path}";

        /// <summary>
        /// Builder
        /// </summary>
        public static string BuildUriTemplate(string template)
        {
            // Uses the same numeric key as the other template builders, so only the inserted
            // EndpointAddress differs.
            var urlFormat = StringResolver.DecodeString(-573984049);
            return string.Format(urlFormat, EndpointAddress.Trim('/'), template.Trim('/'));
        }
    }
}
