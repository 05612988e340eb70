/*
 * Keeps one exclusively opened lock file per message transfer ID in a shared folder, so that other
 * connections using the same folder cannot take the same message at the same time. The constructor
 * makes sure the folder exists and is writable. LockMessage then creates or reopens a lock file
 * through LockableMessage and records it in an in-memory map, and the status, confirm, info, free
 * and delete calls act only on IDs found in that map. Failures are logged and many are retried
 * through RetryHelper. A failure that persists usually switches the store off for the owner ID
 * through LockStoreFactory.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System;
using System.Collections.Generic;
using System.IO;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    internal class FileShareLockStore : ILockStore
    {
        /// <summary>
        /// Maps each transfer ID to the lock entity whose file stream this store holds open. An
        /// entry exists only after a lock succeeded, and FreeMessage or DeleteLock remove it again.
        /// </summary>
        private IDictionary<string, ILockableEntity> _lockedMessages;
        private Logger _logger = Logger.GetLoggerInstance(typeof(FileShareLockStore));
        private string _lockStorePath = string.Empty;
        /// <summary>
        /// Owner ID passed to LockStoreFactory.SwitchLockStoreOff and written by LockableMessage
        /// into newly created lock files.
        /// </summary>
        private int _ownerId;
        /// <summary>
        /// Interval and attempt count passed to RetryHelper.Do by Retry and RetryUpdates.
        /// </summary>
        private const int RETRY_TIME_MILISECONDS = 10000;
        private const int RETRY_MAX_TIMES = 5;

        /// <summary>
        /// The folder is created before the write test because the test writes a file inside it.
        /// Either failure switches the store off for this owner ID and then throws IOException, so
        /// no partly built store is returned.
        /// </summary>
        public FileShareLockStore(int ownerId, string lockStorePath)
        {
            _ownerId = ownerId;
            _logger.Debug("->FileShareLockStore()");
            _lockStorePath = lockStorePath;

            if (!CheckCreateLockStorePath())
            {
                LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                throw new IOException("Unable to create lock store folder");
            }

            if (!IsStoreWritable())
            {
                LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                throw new IOException("Defined lock store path is not writable for the current user");
            }

            _lockedMessages = new Dictionary<string, ILockableEntity>();

            _logger.Debug("<-FileShareLockStore()");
        }

        /// <summary>
        /// Takes the lock on a lock file that should already exist: TrySetLock opens it without
        /// creating it. The entity built here has no Message, so an empty file yields
        /// EmptyMessageInfo and is marked invalid rather than filled.
        /// </summary>
        public bool LockMessage(string transferID)
        {
            ILockableEntity lockableMessage = null;

            // A transfer ID this store already holds is refused, as the second exclusive open is on Windows.
            if (_lockedMessages.ContainsKey(transferID))
            {
                return false;
            }

            try
            {
                lockableMessage = new LockableMessage(transferID, this);

                bool result = TrySetLock(lockableMessage);
                if (result)
                {
                    // A held transfer ID was refused above, so Add meets no duplicate.
                    _lockedMessages.Add(transferID, lockableMessage);
                }

                return result;
            }
            catch (Exception e)
            {
                // Only exceptions from the LockableMessage constructor or the map reach here,
                // since TrySetLock catches every exception itself.
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Message lock file error: " + transferID, e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                return false;
            }
        }

        /// <summary>
        /// Takes the lock for a message, creating the lock file if it is absent; TryCreateLock
        /// falls back to opening an existing file. Unlike the string overload, a lock store error
        /// here returns true after switching the store off, and in that case no entry is recorded
        /// in the map.
        /// </summary>
        public bool LockMessage(Message msg)
        {
            ILockableEntity lockableMessage = null;
            bool result = false;

            // A message this store already holds is refused, as the second exclusive open is on Windows.
            if (_lockedMessages.ContainsKey(msg.GetCurrentTransferID()))
            {
                return false;
            }

            try
            {
                lockableMessage = new LockableMessage(msg, this);
                result = TryCreateLock(lockableMessage);
            }
            catch (DirectoryNotFoundException)
            {
                // if path no longer exists create it and retry
                if (!CheckCreateLockStorePath())
                {
                    LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                    // With the folder not recoverable the store is switched off and true is
                    // returned, the same outcome as the general catch below.
                    return true;
                }

                // Only one further attempt is made. A DirectoryNotFoundException thrown by it is
                // raised inside this catch block and so propagates to the caller.
                result = TryCreateLock(lockableMessage);
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Message lock file error: " + msg.GetCurrentTransferID(), e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                return true;
            }

            if (result)
            {
                _lockedMessages.Add(msg.GetCurrentTransferID(), lockableMessage);
            }

            return result;
        }

        /// <summary>
        /// True only for a held ID whose recorded status lies in the range tested by
        /// LockableMessage.ShouldTryConfirm. Unknown IDs and read errors give false.
        /// </summary>
        public bool ShouldTryConfirm(string transferID)
        {
            try
            {
                if (_lockedMessages.ContainsKey(transferID))
                {
                    return _lockedMessages[transferID].ShouldTryConfirm();
                }

                return false;
            }
            catch (Exception e)
            {
                _logger.Error("Error checking locking file message confirm status.", e);
                return false;
            }
        }

        /// <summary>
        /// An ID not held counts as already freed and returns true. The map entry is removed only
        /// after the entity closed its stream, so on an exception the entry stays and the retry
        /// below can find it again.
        /// </summary>
        public bool FreeMessage(string transferID)
        {
            try
            {
                bool result = true;
                if (_lockedMessages.ContainsKey(transferID))
                {
                    result = _lockedMessages[transferID].FreeMessage();
                    _lockedMessages.Remove(transferID);
                }

                return result;
            }
            catch (Exception freeex)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Could not free message lock file " + transferID + ". Retrying."
                        , freeex, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // retry lock store operation
                if (!Retry<bool>(() =>
                {
                    return _lockedMessages[transferID].FreeMessage();
                }))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Could not free message lock file with retries. " + transferID + "."
                        , freeex, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    return false;
                }

                // The entry is removed only after a successful retry. When retries fail, the entry
                // is kept and false is returned without switching the store off.
                _lockedMessages.Remove(transferID);
                LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Message lock file free, but with retries. " + transferID + "."
                        , EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                return true;
            }
        }

        /// <summary>
        /// Works like FreeMessage, but the entity truncates and deletes the lock file before
        /// closing it. The entity's return value is not used on the first attempt, so result stays
        /// true there and for unknown IDs; only the retry path uses it.
        /// </summary>
        public bool DeleteLock(string transferID)
        {
            try
            {
                bool result = true;
                if (_lockedMessages.ContainsKey(transferID))
                {
                    _lockedMessages[transferID].DeleteLock();
                    _lockedMessages.Remove(transferID);
                }

                return result;
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Could not delete message lock file " + transferID + ". Retrying."
                        , e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // retry lock store operation
                if (!Retry<bool>(() =>
                {
                    return _lockedMessages[transferID].DeleteLock();
                }))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Could not delete message lock file with retries. " + transferID + "."
                        , e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    return false;
                }

                _lockedMessages.Remove(transferID);
                LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Message lock file deleted, but with retries. " + transferID + "."
                        , EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                return true;
            }
        }

        /// <summary>
        /// Writes a new status into a held lock file, and IDs not held are ignored. On failure the
        /// write is repeated through RetryUpdates, and if that also fails the store is switched off
        /// for this owner ID.
        /// </summary>
        public void UpdateMessageStatus(string transferID, MessageLockStatus messageLockStatus)
        {
            try
            {
                if (_lockedMessages.ContainsKey(transferID))
                {
                    _lockedMessages[transferID].UpdateMessageStatus(messageLockStatus);
                }
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Could not update message lock file. Retrying. " + transferID
                    , e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // retry update action
                if (!RetryUpdates(transferID, messageLockStatus))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Retries could not update message lock file. " + transferID
                        , e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                }
                else
                {
                    LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Message lock file updated successfuly, but with retries. " + transferID
                        , EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                }
            }
        }

        /// <summary>
        /// Same flow as the single-argument overload, also storing the destination ID. It retries
        /// through Retry with a lambda that returns true once the update completes.
        /// </summary>
        public void UpdateMessageStatus(string transferID, MessageLockStatus messageLockStatus, int destinationId)
        {
            try
            {
                if (_lockedMessages.ContainsKey(transferID))
                {
                    _lockedMessages[transferID].UpdateMessageStatus(messageLockStatus, destinationId);
                }
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Could not update message lock file. Retrying. " + transferID
                    , e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // retry update action
                if (!Retry<bool>(() =>
                {
                    _lockedMessages[transferID].UpdateMessageStatus(messageLockStatus, destinationId);
                    return true;
                }))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Retries could not update message lock file. " + transferID
                        , e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                }
                else
                {
                    LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Message lock file updated successfuly, but with retries. " + transferID
                        , EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                }
            }
        }

        /// <summary>
        /// Retries a status update that returns no result. Returns true once RetryHelper.Do
        /// finishes without throwing, and false after logging when it throws.
        /// </summary>
        private bool RetryUpdates(string transferID, MessageLockStatus messageLockStatus)
        {
            try
            {
                RetryHelper.Do(() =>
                {
                    _lockedMessages[transferID].UpdateMessageStatus(messageLockStatus);
                }, TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);

                return true;
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Retry updates failed. " + transferID
                        , e, EventLogID.TCM_AEF_LOCK_STORE_ERROR);
            }

            return false;
        }

        /// <summary>
        /// Returns null for an ID this store does not hold, but an EmptyMessageInfo when reading it
        /// throws, so not-found and failure reach the caller as different results.
        /// </summary>
        public MessageInfoEx GetMessageInfo(string transferID)
        {
            try
            {
                if (_lockedMessages.ContainsKey(transferID))
                {
                    return _lockedMessages[transferID].GetMessageInfo();
                }

                _logger.Info("Can not find message in store  " + transferID);
                return null;
            }
            catch (Exception e)
            {
                _logger.Error("Could not get message information. " + transferID, e);
                return new EmptyMessageInfo();
            }
        }

        public int GetOwnerId()
        {
            return _ownerId;
        }

        public string GetPath()
        {
            return _lockStorePath;
        }

        /// <summary>
        /// Leans towards invalid: an exception while checking reports true, while an unknown ID
        /// reports false.
        /// </summary>
        public bool IsLockFileInvalid(string transferID)
        {
            try
            {
                if (_lockedMessages.ContainsKey(transferID))
                {
                    return _lockedMessages[transferID].IsInvalid();
                }

                return false;
            }
            catch (Exception e)
            {
                _logger.Error("Could not check validity of lock file " + transferID, e);
                return true;
            }
        }

        /// <summary>
        /// Checks if lock store path is writable
        /// </summary>
        /// <returns>True if lock store is accesible and writable</returns>
        public bool IsStoreWritable()
        {
            try
            {
                return TryIfStoreWritable();
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Lock store path not writable. Retrying ... ", e
                      , EventLogID.TCM_AEF_LOCK_STORE_ERROR);

                // The first probe failed. Retry repeats the same test-file probe, and only a run
                // that completes reports the store as writable.
                if (!Retry<bool>(() =>
                {
                    return TryIfStoreWritable();
                }))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Lock store path still not writable after retries.", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    return false;
                }

                LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Lock store is writable, but after retries.", EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                return true;
            }
        }

        /// <summary>
        /// Tests write access by creating a uniquely named .test file with FileMode.CreateNew and
        /// deleting it again. If File.Open throws, the exception passes through the finally block
        /// to IsStoreWritable. Cleanup errors, including calls on the still-null stream in that
        /// case, are swallowed so they cannot replace it.
        /// </summary>
        private bool TryIfStoreWritable()
        {
            FileStream file = null;
            string testfile = Path.Combine(GetPath(), Guid.NewGuid().ToString() + ".test");
            try
            {
                file = File.Open(testfile, FileMode.CreateNew, FileAccess.ReadWrite);
            }
            finally
            {
                try
                {
                    file.Close();
                    file.Dispose();
                    File.Delete(testfile);
                }
                catch (Exception) { }
            }

            return true;
        }

        /// <summary>
        /// Creates the lock folder through Retry when Directory.Exists reports it missing, and
        /// leaves an existing folder untouched.
        /// </summary>
        private bool CheckCreateLockStorePath()
        {
            try
            {
                // only check if path exists
                if (!Directory.Exists(_lockStorePath))
                {
                    Retry<DirectoryInfo>(() =>
                    {
                        return Directory.CreateDirectory(_lockStorePath);
                    });

                }

                return true;
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Create lock store unsuccesful. ", ex
                    , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
            }

            return false;
        }

        /// <summary>
        /// Runs action through RetryHelper.Do with the store's interval and attempt count. A bool
        /// result is returned as it is, so an action ending with false still gives false. Any other
        /// result type counts as success, and an exception out of RetryHelper is logged and becomes
        /// false.
        /// </summary>
        private bool Retry<T>(Func<T> action)
        {
            try
            {
                object result = RetryHelper.Do<T>(() =>
                {
                    return action();
                }, TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);

                if (result is bool)
                {
                    return Convert.ToBoolean(result);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Operation retries unsuccessful: " + action.Method.Name, ex
                    , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
            }

            return false;
        }

        /// <summary>
        /// Opens an existing lock file and sorts failures by type. A missing file or a sharing
        /// violation means another party removed or holds the lock, and yields false without retry.
        /// Bad content marks the file invalid. Access-denied and other errors are retried, and the
        /// store is switched off if the retries fail.
        /// </summary>
        private bool TrySetLock(ILockableEntity lockableMessage)
        {
            try
            {
                return lockableMessage.TrySetExclusiveLock();
            }
            catch (FileNotFoundException)
            {
                // the file was removed from disk during create time, where file open fails with lock flag
                // if file was on a disk it will be found when trying to open it
                _logger.Info("The lock file existed during create time, but it has been removed when open file has been tried.");
                return false;
            }
            catch (IOException)
            {
                // logging io exception would generate a lot of noice
                // the file is locked by somebody else
                _logger.Debug("Lock file is exclusively locked by another connection.");
            }
            catch (KfxInvalidEntityStatusException ex)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Invalid lock file content. ", ex
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // Renames the file to its .invalid name, so later lock calls see the marker and
                // stop. ReadMessageInfo may already have done this, in which case SetInvalid
                // returns early.
                lockableMessage.SetInvalid();
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "The access to the configured lock store path to open the lock file is denied. Retrying. ", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // retry lock store operation
                if (!Retry<bool>(() =>
                {
                    return lockableMessage.TrySetExclusiveLock();
                }))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Unsuccessfuly lock store path access after retries. ", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                    return false;
                }

                LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Successfuly lock store path access, but after retries. "
                    , EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                return true;
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "An error has occured during opening of lock file. Retrying ... ", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // retry lock store operation
                if (!Retry<bool>(() =>
                {
                    return lockableMessage.TrySetExclusiveLock();
                }))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Opening of lock file unsuccessful after retries.", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                    return false;
                }

                LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Lock file opened exclusively successfully, but after retries. "
                    , EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                return true;
            }

            // Reached only from the IOException branch, which does not return itself.
            return false;
        }

        /// <summary>
        /// Creates a new lock file. FileMode.CreateNew raises IOException when the file already
        /// exists, and that case falls back to TrySetLock. Bad content, denied access and other
        /// errors are handled as in TrySetLock.
        /// </summary>
        private bool TryCreateLock(ILockableEntity lockableMessage)
        {
            try
            {
                return lockableMessage.TryCreateExclusiveLock();
            }
            catch (KfxInvalidEntityStatusException ex)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Invalid lock file content. ", ex
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                lockableMessage.SetInvalid();
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "The access to the configured lock store path to create the lock file is denied. Retrying. ", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // retry lock store operation
                if (!Retry<bool>(() =>
                {
                    return lockableMessage.TryCreateExclusiveLock();
                }))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Unsuccessfuly lock store path access after retries. ", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                    return false;
                }

                LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Successfuly lock store path access, but after retries. "
                    , EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                return true;
            }
            catch (DirectoryNotFoundException)
            {
                // This clause must stay ahead of the IOException clause, because
                // DirectoryNotFoundException is an IOException and would otherwise be handled as
                // an existing file. Rethrowing lets LockMessage rebuild the folder.
                throw;
            }
            catch (IOException)
            {
                // if file already exists we try to set lock on it another connection (recovery connection) might have 
                // created exclusive lock and is in process pf filling it with message information
                // if we fail in opening exclusive lock file processing,
                // assume that other process is doing it and move on to next file
                _logger.Info("Lock file exists. Trying to open it exclusively.");
                return TrySetLock(lockableMessage);
            }
            catch (Exception e)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "An error has occured during creation of lock file. Retrying ... ", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                // retry lock store operation
                if (!Retry<bool>(() =>
                {
                    return lockableMessage.TryCreateExclusiveLock();
                }))
                {
                    LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Creation of lock file unsuccessful after retries.", e
                        , EventLogID.TCM_AEF_LOCK_STORE_ERROR);
                    LockStoreFactory.SwitchLockStoreOff(GetOwnerId());
                    return false;
                }
                LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), "Lock file created successfully, but after retries. "
                    , EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                return true;
            }
        }
    }
}
