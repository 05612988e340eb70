/*
 * Route templates for the mgmt endpoint, covering profiles, token lookups, roles, storage
 * providers, accounts, embed keys, users and logins. Templates begin with one of three variables:
 * {userId}, {callerId} or {adminId}. The account user routes use {adminId}. BuildUriTemplate trims
 * and formats them with the same numeric key as the other template classes.
 */
namespace Galnoras.Api.Contract.UriTemplates
{
    public class UserManagementUriTemplates
    {
        public const string EndpointAddress = "mgmt";
        #region GET-REQUEST

        public const string GetProfile = "{userId}/profile";



        /// <summary>
        /// Each token lookup passes the token as a query value. Only the literal segment before it
        /// (reset-tokens, verif-tokens or claimed-tokens) tells them apart.
        /// </summary>
        public const string GetProfileByResetToken = "{callerId}/reset-tokens?token={token}";

        public const string GetProfileByVerifToken = "{callerId}/verif-tokens?token={token}";

        public const string GetProfileByClaimedToken = "{callerId}/claimed-tokens?token={token}";


        #region Admin User Calls

        public const string GetUserProfile = "{callerId}/users/{userId}/profile";

        #endregion// Admin User Calls


        public const string GetStorageProviders = "{userId}/storages";
        public const string GetRoles = "{userId}/roles";
        public const string GetUserRoles = "{callerId}/users/{userId}/roles";

        public const string GetAccount = "{userId}/account";
        public const string GetAccountUsers = "{adminId}/account/users";
        /// <summary>
        /// GetNewUserEmbedkey and GetUserEmbedkeyFromGuid each have four segments against three
        /// here, so their text never takes this route's shape.
        /// </summary>
        public const string GetUserEmbedkey = "{userId}/embedkey/{area}";
        
        public const string GetUserEmbedkeyFromGuid = "{callerId}/embedkey/guid/{guid}";



        public const string GetNewUserEmbedkey = "{userId}/embedkey/new/{area}";
        #endregion

        #region POST-REQUEST
        public const string CreateUser = "{callerId}/users";

        public const string CreateLogin = "{callerId}/users/{userId}/logins";
        #endregion

        #region PUT-REQUEST
        /// <summary>
        /// Identical to GetProfile. Other identical pairs are GetAccount and DeleteAccount,
        /// UpdateAccountUser and DeleteAccountUser, and AddStorageProvider and
        /// UpdateStorageProvider.
        /// </summary>
        public const string UpdateProfile = "{userId}/profile";
        public const string Revoke = "{userId}/revoke";
        public const string ChagePassword = "{userId}/profile/password";

        #region Admin User Calls
        public const string UpdateUserProfile = "{callerId}/users/{userId}/profile";
        /// <summary>
        /// ChageUserPassword and ResetPassword are identical strings.
        /// </summary>
        public const string ChageUserPassword = "{callerId}/users/{userId}/password";
        public const string ResetPassword = "{callerId}/users/{userId}/password";
        public const string SetUserRoles = "{callerId}/users/{userId}/roles";


        public const string AddStorageProvider = "{userId}/storages/{provider}";
        public const string UpdateStorageProvider = "{userId}/storages/{provider}";
        public const string UpdateAccountUser = "{adminId}/account/users/{userName}";
        #endregion
        #endregion

        #region DELETE-REQUEST
        public const string DeleteAccount = "{userId}/account";
        public const string DeleteAccountUser = "{adminId}/account/users/{userName}";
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
