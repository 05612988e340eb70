/*
 * Holds the messages handled in one processing pass and answers questions about them by scanning
 * each message's ConfirmStatus.
 */
using System.Collections.Generic;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination
{
    /// <summary>
    /// Result of processing a set of messages.
    /// </summary>
    class ProcessMessageResult
    {
        public List<Message> ProcessedMessages = new List<Message>();

        /// <summary>
        /// True on the first message with either success status; an empty list gives false.
        /// </summary>
        public bool AtleastOneSucceded()
        {
            foreach (Message msg in ProcessedMessages)
            {
                if (msg.ConfirmStatus == eMessageStatus.CONFIRM_SUCCESS || msg.ConfirmStatus == eMessageStatus.NOT_CONFIRM_SUCCESS)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True if any message is outside both retry-queue overflow states; an empty list gives
        /// false.
        /// </summary>
        public bool AtleastOneNotRejected()
        {
            foreach (Message msg in ProcessedMessages)
            {
                if (msg.ConfirmStatus != eMessageStatus.NOT_CONFIRM_RETRYQ_OVERFLOW && msg.ConfirmStatus != eMessageStatus.CONFIRM_RETRYQ_OVERFLOW)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new list that holds the same Message objects.
        /// </summary>
        public List<Message> GetAllToBeRetried()
        {
            return ProcessedMessages.FindAll(delegate(Message msg) { return msg.ConfirmStatus == eMessageStatus.TO_BE_RETRIED; });
        }
    }
}
