using System.Diagnostics.CodeAnalysis;

namespace Galnoras.Api.Contract.UriTemplates
{
	/// <summary>
	/// API endpoint URI templates definitions
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation is not required")]
	public static class ComparisonApiUriTemplates
	{
		/// <summary>
		/// Endpoint address
		/// </summary>
		public const string EndpointAddress = "comparison";

		/// <summary>
		/// Initiate comparison process
		/// </summary>
		public const string Compare = "{userId}/compare?source={sourceFileId}&target={targetFileId}&callback={callbackUrl}";

		/// <summary>
		/// Gets changes based on result file public guid
		/// </summary>
		public const string GetChangesPublic = "{resultFileId}/changes";

		/// <summary>
		/// Gets document details (font changes, page size changes)
		/// </summary>
		public const string GetDocumentDetails = "{userId}/document?guid={guid}";

		/// <summary>
		/// Downloads result file based on its id
		/// </summary>
		public const string DownloadResult = "{resultFileId}/download?format={format}";

		/// <summary>
		/// Updates changes
		/// </summary>
		public const string UpdateChangesPublic = "{resultFileId}/changes";

		/// <summary>
		/// Builds the regular comparison route from the shared format key.
		/// </summary>
		public static string BuildUriTemplate(string template)
		{
			// This is the same format key that the other endpoint builders use.
			var format = StringResolver.DecodeString(-573984049);
			// Both builders in this class resolve the same endpoint address key.
			var endpointAddress = StringResolver.DecodeString(-573984193).Trim('/');
			var trimmedTemplate = template.Trim('/');

			return string.Format(format, endpointAddress, trimmedTemplate);
		}

		/// <summary>
		/// The same steps as BuildUriTemplate, except that the format string comes from a different
		/// key.
		/// </summary>
		public static string BuildPublicUriTemplate(string template)
		{
			// Only this key differs from BuildUriTemplate. The address and the trimming are the
			// same.
			var format = StringResolver.DecodeString(-573984248);
			var endpointAddress = StringResolver.DecodeString(-573984193).Trim('/');
			var trimmedTemplate = template.Trim('/');

			return string.Format(format, endpointAddress, trimmedTemplate);
		}
	}
}
