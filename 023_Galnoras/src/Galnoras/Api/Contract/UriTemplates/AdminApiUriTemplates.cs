using System.Diagnostics.CodeAnalysis;

namespace Galnoras.Api.Contract.UriTemplates
{
    /// <summary>
    /// API endpoint URI templates definitions
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation is not required")]
    public static class AdminApiUriTemplates
    {
        /// <summary>
        /// Endpoint address
        /// </summary>
        public const string EndpointAddress = "admin";

        /// <summary>
        /// Get Users 
        /// </summary>
        public const string GetUsers = "{callerId}/users?page={page}&pageSize={pageSize}&nickName={nickName}&firstName={firstName}&lastName={lastName}&signupDate={signupDate}&sortField={sortField}&sortOrder={sortOrder}";

        /// <summary>
        /// GetUserInfo
        /// </summary>
        public const string GetUserInfo = "{callerId}/users/{id}/userInfo";

        /// <summary>
        /// GetUserInfoSubscription
        /// </summary>
        public const string GetUserInfoSubscription = "{callerId}/users/{userId}/subscriptions/{family}/subscription";
        /// <summary>
        /// UpdateUserSubscriptionPlan
        /// </summary>
        public const string UpdateUserSubscriptionPlan = "{callerId}/users/{userId}/subscriptions/{productId}";

        /// <summary>
        /// Update user status
        /// </summary>
        public const string UpdateUserStatus = "{callerId}/users/{userId}/status/{status}";

        /// <summary>
        /// Reset custom or trial subscription only with possibility to edit basic subscription
        /// </summary>
        public const string ResetSubscription = "{callerId}/users/{userId}/resetSubscription";

        /// <summary>
        /// Get users for manage (with expired support) 
        /// </summary>
        public const string GetUsersForManage = "{callerId}/users/{userId}/getUsersForManage";

        /// <summary>
        /// Takes userId in the path, like the other per-user admin routes.
        /// </summary>
        public const string UpdateUser = "{callerId}/users/{userId}/updateUser";

        /// <summary>
        /// Carries both userId and userGuid as path segments. Both must be bound when the route is
        /// matched.
        /// </summary>
        public const string ClearUserCache = "{callerId}/users/{userId}/clearUserCache/{userGuid}";

        

        /// <summary>
        /// Joins this endpoint's address and a relative template into a full route. A null template
        /// throws NullReferenceException at Trim.
        /// </summary>
        public static string BuildUriTemplate(string template)
		{
			// The format string is resolved at run time from the same key every endpoint builder
			// uses.
			var format = StringResolver.DecodeString(-573984049);
			// Slashes are trimmed from both ends so that none is doubled where the parts are
			// joined.
			var endpointAddress = StringResolver.DecodeString(-573984035).Trim('/');
			// Example: "/{callerId}/users/{id}/userInfo/" becomes
			// "{callerId}/users/{id}/userInfo".
			var trimmedTemplate = template.Trim('/');

			// The template goes in as an argument, so string.Format does not parse its own braces,
			// such as {callerId}.
			return string.Format(format, endpointAddress, trimmedTemplate);
		}
    }
}
