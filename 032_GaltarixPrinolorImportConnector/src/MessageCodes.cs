namespace Galtarix.PRINOLOR.ImportConnector
{
    /// <summary>
    /// Result a user script returns for a message.
    /// </summary>
    public enum eMessageScriptCode
    {
        MESSAGE_RETREIVED = 0,
        DESTINATION_CHANGED,
        MESSAGE_SPLIT,
        MESSAGE_REFETCH,
        MESSAGE_DELETED,
        REJECT_MESSAGE,
    }

    /// <summary>
    /// Why message processing was broken off.
    /// </summary>
    public enum eBreakCodes
    {
        ProcessingError = 1,
        SystemError,
        KC_DESTINATION_ERROR,
        RecoveryDelay,
        Shutdown,
        eBreakMessageProcessor,
    }

    /// <summary>
    /// State of a message on its way from the server to Capture, and the confirmation that is
    /// sent back to the server.
    /// </summary>
    public enum eMessageStatus
    {
        New = 0,
        MSG_RECEIVED,
        Sent2QC,
        MSG_ERROR,
        eMessageError,
        statXmlImportError,
        RETREIVE_MSG_FAILED,
        AVAILABLE_FOR_OTHER_NODE,
        DoConfirm,
        DoDelay,
        DoIgnore,
        DoNextNode,
        DoReject,
        DoRetry,
        CONFIRMED_DEL,
        CONFIRMED_IGNORE,
        CONFIRM_RETRYQ_OVERFLOW,
        NOT_CONFIRM_RETRYQ_OVERFLOW,
        // The import's success as the message records it (SetConfirmed, SetNextNode).
        CONFIRM_SUCCESS = DoConfirm,
        NOT_CONFIRM_SUCCESS = DoNextNode,
        // The same states as the commands and counters read them (SetConfirmed, SetDelayed,
        // SetRejected, SetRetry, SetIgnore set the Do... values).
        Processed = DoConfirm,
        MESSAGE_PROCESSED = DoConfirm,
        DelayedSent2KC = DoDelay,
        DELAYED = DoDelay,
        MSG_DELAYED = DoDelay,
        Rejected = DoReject,
        REJECTED = DoReject,
        MSG_REJECTED = DoReject,
        Exception = DoReject,
        MSG_RETRY = DoRetry,
        TO_BE_RETRIED = DoRetry,
        DONT_HANDLE_MESSAGE = DoIgnore,
    }
}
