/*
 * Wraps another IConfigValidationProvider, passing destination checks and connection tests
 * straight through and adding queue checks to connection validation. IsValidConnection runs the
 * inner checks first, then requires at least one queue. It then loads the user list from the
 * server and matches every queue name against it, ignoring case. Unmatched names are kept in a
 * field that GetErrorDesc formats into its message, so the description must be read after
 * validation on the same instance. GetErrorDesc lets the inner validator answer first and handles
 * only codes it leaves empty.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto;
using Galtarix.PRINOLOR.ImportConnector.Config.tws_fax;
using Galtarix.Common.DORVOLINLog;
using System;
using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation
{
    internal class PrinolorSourceValidator : IConfigValidationProvider
    {
        private IConfigValidationProvider _commonValidator;
        private Logger _logger = Logger.GetLoggerInstance(typeof(PrinolorSourceValidator));
        /// <summary>
        /// Comma-separated queue names that matched no user, set by IsValidConnection for the
        /// InvalidPrinolorUsersInDefinedQueues message.
        /// </summary>
        private string _invalidQueueUsers;

        public PrinolorSourceValidator(IConfigValidationProvider commonValidator)
        {
            _commonValidator = commonValidator;
        }

        public eConnectionConfigValidationResult IsValidConnection(ConnectionConfig config)
        {
            eConnectionConfigValidationResult result = _commonValidator.IsValidConnection(config);
            if (result != eConnectionConfigValidationResult.OK)
            {
                return result;
            }

            // QueueList must not be null. An empty list fails here, before any server call.
            if (config.QueueList.Count == 0)
            {
                return eConnectionConfigValidationResult.NoPrinolorQueueDefined;
            }

            // Reset just before the user check, so a list left from an earlier run cannot appear
            // in the message for this run's queue result.
            _invalidQueueUsers = String.Empty;
            UserListUser[] userList = new UserListUser[0];
            try
            {
                userList = tcsiHelper.LoadPrinolorUsers(config.TwsUrl, config.GetServerUser(), config.GetServerPassword());
            }
            catch (Exception)
            {
                return eConnectionConfigValidationResult.CannotVerifyQueues;
            }
            List<string> invalidUsers;

            if (!AreValidQueues(userList, config.QueueList, out invalidUsers))
            {
                if (invalidUsers.Count > 0)
                {
                    // For example, queues A and B with no matching users store "A,B".
                    _invalidQueueUsers = String.Join(",", invalidUsers.ToArray());
                }
                return eConnectionConfigValidationResult.InvalidPrinolorUsersInDefinedQueues;
            }
            return eConnectionConfigValidationResult.OK;
        }

        public eConnectionConfigValidationResult TestConnection(string url, string user, GaltarixSecureString password)
        {
            return _commonValidator.TestConnection(url, user, password);
        }

        public string GetErrorDesc(eConnectionConfigValidationResult result)
        {
            string errorDescription = _commonValidator.GetErrorDesc(result);
            // An empty text means the inner validator does not describe this code. A connection
            // warning whose test message is empty also falls through here and ends up empty.
            if (String.IsNullOrEmpty(errorDescription))
            {
                switch (result)
                {
                    case eConnectionConfigValidationResult.NoPrinolorQueueDefined: errorDescription = Config.Properties.Resources.MessageDefineQueue; break;
                    case eConnectionConfigValidationResult.InvalidPrinolorUsersInDefinedQueues: errorDescription = String.Format(Config.Properties.Resources.MessageInvalidUsersInQueue, _invalidQueueUsers); break;
                    case eConnectionConfigValidationResult.CannotVerifyQueues: errorDescription = Config.Properties.Resources.MessageCannotVerifyQueues;  break;
                    default: errorDescription = String.Empty; break;
                }
            }

            return errorDescription;
        }

        public eDestinationConfigValidationResult IsValidDestination(DestinationConfig config)
        {
            return _commonValidator.IsValidDestination(config);
        }

        public string GetErrorDesc(eDestinationConfigValidationResult result)
        {
            return _commonValidator.GetErrorDesc(result);
        }

        /// <summary>
        /// checks if all configured queue users are defined
        /// </summary>
        private bool AreValidQueues(UserListUser[] userList, List<string> configuredQueues, out List<string> invalidUsers)
        {
            invalidUsers = new List<string>();
            foreach (string queueUser in configuredQueues)
            {
                if (!IsPrinolorUserDefined(userList, queueUser))
                {
                    invalidUsers.Add(queueUser);
                }
            }
            if (invalidUsers.Count > 0)
            {
                return false;
            }

            return true;
        }

        private bool IsPrinolorUserDefined(UserListUser[] userList, string userId)
        {
            // A null user list makes every configured queue invalid.
            if (userList == null)
            {
                return false;
            }
            foreach (UserListUser usr in userList)
            {
                // With ignoreCase set to true, IDs match regardless of case under the current
                // culture.
                if (string.Compare(usr.UserId, userId, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
