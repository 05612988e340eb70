using System.Diagnostics.CodeAnalysis;

namespace Galnoras.Api.Contract.UriTemplates
{
    /// <summary>
    /// API endpoint URI templates definitions
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation is not required")]
    public static class ApiUriTemplates
    {
        /// <summary>
        /// Endpoint address
        /// </summary>
        public const string EndpointAddress = "async";

        /// <summary>
        /// Produces new job with document conversion tasks for specified file, based on config files for jobs
        /// </summary>
        public const string Convert = "{userId}/files/{fileId}?new_type={targetType}&email_results={emailResults}&new_description={description}&print_script={printScript}&callback={callbackUrl}";

        /// <summary>
        /// Gets job by its id in json format
        /// </summary>
        public const string GetJobJson = "{userId}/jobs/{jobId}";

        /// <summary>
        /// Gets files associated with jobs of specified status
        /// </summary>
        public const string GetJobResources = "{userId}/jobs/resources?statusIds={statusIds}&actions={actions}&excluded_actions={excludedActions}";

        /// <summary>
        /// Gets list of jobs
        /// </summary>
        public const string GetJobs = "{userId}/jobs?page={pageIndex}&count={pageSize}&date={date}&statusIds={statusIds}&actions={actions}&excluded_actions={excludedActions}&jobName={jobName}&order_by={orderBy}&order_asc={orderAsc}";

        /// <summary>
        /// Gets all documents for certain system jobs
        /// </summary>
        public const string GetJobsDocuments = "{userId}/jobs/documents?page={pageIndex}&count={pageSize}&actions={actions}&excluded_actions={excludedActions}&order_by={orderBy}&order_asc={orderAsc}";
        
        /// <summary>
        /// Gets all documents inside a certain job
        /// </summary>
        public const string GetJobDocuments = "{userId}/jobs/{jobId}/documents?format={format}";

        /// <summary>
        /// Gets available for supplied extension possible conversions
        /// </summary>
        public const string GetPossibleConversions = "{userId}/possibleConversions/{fileExt}";

        /// <summary>
        /// Adds file as job parameter
        /// </summary>
        public const string AddJobDocument = "{userId}/jobs/{jobId}/files/{fileId}?check_ownership={checkOwnership}&out_formats={formats}";

        /// <summary>
        /// Adds url as job parameter
        /// </summary>
        public const string AddJobDocumentUrl = "{userId}/jobs/{jobId}/urls?absolute_url={absoluteUrl}&out_formats={formats}";

        /// <summary>
        /// Updates a job with given id
        /// </summary>
        public const string UpdateJob = "{userId}/jobs/{jobId}";

        /// <summary>
        /// Creates a new job
        /// </summary>
        public const string CreateJob = "{userId}/jobs";

        /// <summary>
        /// Deletes document from job
        /// </summary>
        public const string DeleteJobDocument = "{userId}/jobs/{jobGuid}/documents/{documentId}";

        /// <summary>
        /// Deletes job by its id and removes all attached job documents if such exists
        /// </summary>
        public const string DeleteJob = "{userId}/jobs/{jobGuid}";

        /// <summary>
        /// Build the uri template
        /// </summary>
        public static string BuildUriTemplate(string template)
		{
			// Shares its format key with the other endpoint builders, so all of them are joined
			// the same way.
			var format = StringResolver.DecodeString(-573984049);
			// The endpoint address is resolved from a key of its own and stripped of slashes at
			// both ends.
			var endpointAddress = StringResolver.DecodeString(-573984213).Trim('/');
			// Trim('/') touches only the ends, so query strings such as
			// "?new_type={targetType}&email_results={emailResults}" are left intact. Example:
			// "/{userId}/jobs/" becomes "{userId}/jobs", while "{userId}/jobs?page={pageIndex}" is
			// unchanged. A null template throws NullReferenceException.
			var trimmedTemplate = template.Trim('/');

			// The template is a format argument, not part of the format string, so its braces need
			// no escaping and come out unchanged.
			return string.Format(format, endpointAddress, trimmedTemplate);
		}
    }
}
