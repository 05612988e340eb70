/*
 * Sends a webhook for a signature event to a partner's callback URL. Notify starts with three
 * retries and the configured support addresses. It then looks up the user's account through
 * services resolved from StructureMap's ObjectFactory. A retry setting on the account overrides
 * the default, and its failure recipients are added. The merged values are handed to a WebHook
 * along with the configured failure-email template.
 */
using System;
using System.Collections.Generic;
using Galnoras.Core;
using Galnoras.Data;
using Galnoras.Utils.WebHook;
using StructureMap;

namespace Galnoras.Signature.Common
{
    public static class SignatureWebhookNotifier
    {
        /// <summary>
        /// Returns null when the user is not found; otherwise it returns whatever the account
        /// service gives for the user's AccountId.
        /// </summary>
        private static Account GetUsersAccount(long userId)
        {
            var userService = ObjectFactory.GetInstance<IUserService>();
            var user = userService.GetUser(userId);
            if (user == null)
            {
                return null;
            }

            var accountService = ObjectFactory.GetInstance<IAccountService>();
            var account = accountService.GetAccount(user.AccountId);

            return account;
        }

        /// <summary>Notifies partner about this event via webhook</summary>
        /// <param name="userId">The user id.</param>
        /// <param name="callbackUrl">Target url for notify service to notify about processed file</param>
        /// <param name="sourceId">Source Identifier</param>
        /// <param name="eventType">Event type</param>
        /// <param name="data">Event data</param>
        public static void Notify(long userId, string callbackUrl, string sourceId, WebHookEventType eventType, object data = null)
        {
            // Without a callback URL nothing is sent and no user or account lookup happens.
            if (string.IsNullOrEmpty(callbackUrl))
            {
                return;
            }

            var numberOfRetries = 3; // number of webhook notification call retries
            string email = SignatureConfiguration.Instance.SupportEmail; // support mail

            var separators = new[] { ';', ',' }; // supported separators for different mails in single string
            var emails = new List<string>(email.Split(separators));

            // get account settings
            var account = GetUsersAccount(userId);
            if (account != null)
            {
                // An account retry setting of 5 replaces the default of 3. With no setting, 3 is
                // kept.
                numberOfRetries = account.WebhookNotificationRetries.HasValue
                           ? account.WebhookNotificationRetries.Value
                           : numberOfRetries;

                if (!string.IsNullOrEmpty(account.WebhookNotificationFailedRecipients))
                {
                    var accountEmails = account.WebhookNotificationFailedRecipients.Split(separators);
                    emails.AddRange(accountEmails);
                }
            }

            // Support "a@x;b@x" plus account "c@x" becomes "a@x, b@x, c@x".
            email = string.Join(", ", emails);
         
            var webhook = new WebHook(callbackUrl, sourceId, eventType, data)
                              {
                                  Retries = numberOfRetries,
                                  GiveUpNotificationEmails = email,
                                  NotificationEmailTemplate =
                                      SignatureConfiguration.Instance.FailedWebhookEmailTemplate
                              };
            webhook.Notify();
        }
    }
}
