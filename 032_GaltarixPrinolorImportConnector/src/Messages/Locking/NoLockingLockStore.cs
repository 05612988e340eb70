/*
 * Implements ILockStore without locking anything. Lock, free and delete calls report success,
 * status updates do nothing, and the confirm and invalid-file checks report false.
 * LockStoreFactory registers it when locking is disabled or a file share store cannot be created,
 * so callers go on as if every lock were granted.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    class NoLockingLockStore : ILockStore
    {        
        private int _ownerId;

        public NoLockingLockStore(int ownerId)
        {
            _ownerId = ownerId;
        }        

        public bool LockMessage(Message msg)
        {
            return true;
        }

        public Boolean LockMessage(string msg)
        {
            return true;
        }

        public Boolean ShouldTryConfirm(string transferID)
        {
            return false;
        }

        public Boolean FreeMessage(string transferID)
        {
            return true;
        }

        public Boolean DeleteLock(string transferID)
        {
            return true;
        }
     
        public void UpdateMessageStatus(String transferID, MessageLockStatus messageLockStatus)
        {            
        }
        public void UpdateMessageStatus(String transferID, MessageLockStatus messageLockStatus, int destinationId)
        { }
        public MessageInfoEx GetMessageInfo(string transferID)
        {
            // Returns a fresh EmptyMessageInfo on every call instead of looking anything up.
            return new EmptyMessageInfo();
        }
        public Boolean IsLockFileInvalid(string transferID)
        {
            return false;
        }
        public int GetOwnerId()
        {
            return _ownerId;
        }
        public string GetPath()
        {
            // Empty because this store has no backing location.
            return string.Empty;
        }
        public bool IsStoreWritable()
        {
            return true;
        }
    }
}
