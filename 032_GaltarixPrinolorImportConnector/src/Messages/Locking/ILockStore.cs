using System;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    /// <summary>
    /// Store of message locks of one connection (owner): a message is locked while this node
    /// imports it, and its lock status records how far the import got.
    /// </summary>
    public interface ILockStore
    {
        bool LockMessage(Message msg);
        bool LockMessage(string transferID);
        bool ShouldTryConfirm(string transferID);
        bool FreeMessage(string transferID);
        bool DeleteLock(string transferID);
        void UpdateMessageStatus(string transferID, MessageLockStatus messageLockStatus);
        void UpdateMessageStatus(string transferID, MessageLockStatus messageLockStatus, int destinationId);
        MessageInfoEx GetMessageInfo(string transferID);
        bool IsLockFileInvalid(string transferID);
        int GetOwnerId();
        string GetPath();
        bool IsStoreWritable();
    }

    /// <summary>
    /// One lockable message in a lock store.
    /// </summary>
    public interface ILockableEntity
    {
        string GetLockFilePath();
        bool FreeMessage();
        bool DeleteLock();
        bool TrySetExclusiveLock();
        bool TryCreateExclusiveLock();
        MessageLockStatus GetLockStatus();
        bool ShouldTryConfirm();
        void UpdateMessageStatus(MessageLockStatus status);
        void UpdateMessageStatus(MessageLockStatus status, int destinationId);
        bool SetInvalid();
        bool IsInvalid();
        MessageInfoEx GetMessageInfo();
    }

    /// <summary>
    /// Progress of a locked message. The order matters: from Delivered up to (not including)
    /// Confirmed the message is in Capture but not yet confirmed on the server.
    /// </summary>
    public enum MessageLockStatus
    {
        QUEUED_FOR_IMPORT = 0,
        StatusInProgress = 1,
        Delivered = 2,
        AddPagesMsg = 3,
        ImportMsgWithErrorPages = 4,
        Confirmed = 5,
    }
}
