/*
 * Route templates for the shared endpoint, covering file downloads, XML and HTML renditions, page
 * images, thumbnails, package paths and a user login lookup. BuildUriTemplate trims slashes from
 * EndpointAddress and the chosen template and passes both to a format string fetched by numeric
 * key.
 */
namespace Galnoras.Api.Contract.UriTemplates
{
	public static class SharedApiUriTemplates
    {
        public const string EndpointAddress = "shared";
        #region Get request
        /// <summary>
        /// /shared/files/{guid}?filename={fileName}&render={render}
        /// </summary>
        public const string Download = "files/{guid}?filename={fileName}&render={render}";
        public const string GetXml = "files/{guid}/xml";
        public const string GetHtml = "files/{guid}/html";
        /// <summary>
        /// Page number and size travel as path segments, while quality and the PDF switch travel as
        /// query values.
        /// </summary>
        public const string GetImage = "files/{guid}/pages/{folio}/{dimension}?quality={quality}&use_pdf={usePdf}";
        /// <summary>
        /// {*path} is a catch-all variable that takes every remaining segment, so a nested package
        /// path binds whole.
        /// </summary>
        public const string GetPackage = "packages/{*path}";
        public const string CreateThumbnails = "files/{guid}/thumbnails?page_number={pageNumber}&page_count={pageCount}&width={width}&quality={quality}&use_pdf={usePdf}";
        #endregion

        #region Signature Get Request

        public const string LoginUser = "users/{userName}/logins";

        #endregion


        /// <summary>
        /// Builder
        /// </summary>
        public static string BuildUriTemplate(string template)
        {
            var urlFormat = StringResolver.DecodeString(-573984049);
            return string.Format(urlFormat, EndpointAddress.Trim('/'), template.Trim('/'));
        }
    }
}
