/*
 * Wraps one message's lock file in the lock store folder and holds it open with a FileStream that
 * lets others only read or delete it, so any other open asking for write access fails while the
 * lock is held. The store calls TryCreateExclusiveLock or TrySetExclusiveLock first. Both load the
 * serialized MessageInfoEx through ReadMessageInfo, and later status updates rewrite the whole
 * file from the in-memory copy. A file whose content cannot be trusted is renamed with an .invalid
 * suffix, and that marker blocks any further locking of the transfer ID.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System;
using System.IO;
using System.Text;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    // represents message lock
    public class LockableMessage : ILockableEntity
    {
        private Message _msg;
        private Logger _logger = Logger.GetLoggerInstance(typeof(LockableMessage));
        private FileStream _lockedFile;
        private string _lockFilePath = string.Empty;
        private string _lockFileInvalidPath = string.Empty;
        private string _transferID = string.Empty;
        /// <summary>
        /// Message info read from or created for the lock file; it is the source of every later
        /// save and status check.
        /// </summary>
        private MessageInfoEx _mi;
        private ILockStore _lockStore;
        private bool _isInvalid;

        /// <summary>
        /// The transfer ID becomes the lock file name inside the store folder. For example, ID AB12
        /// gives &lt;store&gt;/AB12 and the marker &lt;store&gt;/AB12.invalid.
        /// </summary>
        public LockableMessage(Message msg, ILockStore lockStore)
        {
            _msg = msg;
            _transferID = msg.GetCurrentTransferID();
            _lockStore = lockStore;
            _lockFilePath = Path.Combine(_lockStore.GetPath(), this._transferID);
            _lockFileInvalidPath = _lockFilePath + ".invalid";
        }

        /// <summary>
        /// No Message is kept, so CreateDefaultInfo can only produce EmptyMessageInfo for an empty
        /// file.
        /// </summary>
        public LockableMessage(string transferID, ILockStore lockStore)
        {
            _transferID = transferID;
            _lockStore = lockStore;
            _lockFilePath = Path.Combine(_lockStore.GetPath(), transferID);
            _lockFileInvalidPath = _lockFilePath + ".invalid";
        }

        public string GetLockFilePath()
        {
            return _lockFilePath;
        }

        public bool FreeMessage()
        {
            _lockedFile.Close();
            _lockedFile.Dispose();
            _logger.Info("Message lock released : " + _transferID);
            return true;
        }

        /// <summary>
        /// The file is truncated before deletion, so if File.Delete throws, the file left behind
        /// holds no message info. The delete can run while this stream is open because the file was
        /// opened with FileShare.Delete.
        /// </summary>
        public bool DeleteLock()
        {
            _lockedFile.SetLength(0);
            File.Delete(_lockFilePath);
            _lockedFile.Close();
            _lockedFile.Dispose();
            _logger.Info("Message lock deleted : " + _transferID);
            return true;
        }

        //this method may throw exceptions if the lock fails
        public bool TrySetExclusiveLock()
        {
            // invalid file. Leave it here until someone checks it out
            if (File.Exists(_lockFileInvalidPath))
            {
                _logger.Warn("Lock file is in an ivalid status: " + _transferID);
                _isInvalid = true;
                return false;
            }

            _logger.Debug("Opening existing lock file: " + _transferID);
            // The share mode admits readers and deleters but no writers, so another ReadWrite open
            // of this file fails with IOException, which the store reads as the lock being held
            // elsewhere.
            _lockedFile = File.Open(GetLockFilePath(), FileMode.Open, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete); // Delete share mode is for force closing 
            _lockedFile.Flush(true);
            ReadMessageInfo();
            _logger.Info("Lock file existing and opened successfully : " + _transferID);
            // Success needs real message info: an EmptyMessageInfo or an invalid flag set during
            // ReadMessageInfo gives false.
            return !((_mi is EmptyMessageInfo) || this.IsInvalid());
        }

        //this method may throw exceptions if the lock fails
        public bool TryCreateExclusiveLock()
        {
            if (File.Exists(_lockFileInvalidPath))
            {
                _logger.Warn("Lock file is in an invalid status: " + _transferID);
                _isInvalid = true;
                return false;
            }
            _logger.Info("Creating lock file: " + _transferID);
            // FileMode.CreateNew makes this open fail with IOException when the file exists, and
            // the store answers that by opening the existing file instead.
            _lockedFile = File.Open(GetLockFilePath(), FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete); // Delete share mode is for force closing 
            _lockedFile.Flush(true);
            ReadMessageInfo();
            _logger.Info("Lock created successfully : " + _transferID);
            return !((_mi is EmptyMessageInfo) || this.IsInvalid());
        }

        public MessageLockStatus GetLockStatus()
        {
            return (MessageLockStatus)_mi.LockStatus;
        }

        /// <summary>
        /// Relies on the numeric order of MessageLockStatus: true from Delivered onwards, up to but
        /// not including Confirmed.
        /// </summary>
        public bool ShouldTryConfirm()
        {
            MessageLockStatus currentMessageStatus = GetLockStatus();

            return currentMessageStatus >= MessageLockStatus.Delivered
                && currentMessageStatus < MessageLockStatus.Confirmed;
        }

        public void UpdateMessageStatus(MessageLockStatus status)
        {
            _mi.LockStatus = (int)status;
            _mi.LastModified = DateTime.UtcNow.ToUniversalTime().ToString("yyyyMMddHHmmss");

            SaveLockFile();
            _logger.Info("Updated message lock status: " + status.ToString());
        }

        /// <summary>
        /// Rewrites the file from the start: it truncates the file, writes the UTF-8 serialized
        /// MessageInfoEx and flushes to disk with Flush(true). Without an open stream it throws,
        /// and the store's update methods catch that and retry.
        /// </summary>
        private void SaveLockFile()
        {
            if (_lockedFile == null)
            {
                _logger.Warn("There is no file reference. The file will not be updated");
                throw new Exception("Could not update lock file. No file reference.");
            }

            _lockedFile.Position = 0;
            _lockedFile.SetLength(0);
            _lockedFile.Flush(true);

            Serializer serializer = new Serializer();
            string s = serializer.Serialize(_mi, typeof(MessageInfoEx));
            byte[] bytes = Encoding.UTF8.GetBytes(s);

            _lockedFile.Write(bytes, 0, bytes.Length);

            // safely persist content on disk
            _lockedFile.Flush(true);
        }

        public void UpdateMessageStatus(MessageLockStatus status, int destinationId)
        {
            _mi.DestinationId = destinationId;
            UpdateMessageStatus(status);
        }

        /// <summary>
        /// Changes file to invalid state to indicate lack of knowledge of message state
        /// </summary>
        public bool SetInvalid()
        {
            try
            {
                if (File.Exists(_lockFileInvalidPath) == true)
                {
                    return true;
                }

                _logger.Warn("Marking lock file as invalid: " + _transferID);
                _isInvalid = true;
                File.Move(_lockFilePath, _lockFileInvalidPath);
                FreeMessage();
                LogRegistry.GetLoggerInstanceEx().LogWarning(this.GetType(), 
                    "Lock file is in an invalid state. File marked as invalid and requires manual intervention: " + _transferID,
                    EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);

                return true;
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(typeof(LockStoreFactory), 
                    "The lock file is invalid, but could not be marked as invalid. Please check lock file and message with transfer ID: " + _transferID, ex,
                    EventLogID.TCM_AEF_LOCK_STORE_ERROR);
            }

            return false;
        }

        public bool IsInvalid()
        {
            return _isInvalid;
        }

        public MessageInfoEx GetMessageInfo()
        {
            return _mi;
        }

        /// <summary>
        /// An empty file is treated as a fresh lock: a Message-backed entity writes default info
        /// into it, and a transfer-ID-only entity marks it invalid. Any failure in this block,
        /// including one from that save, becomes KfxInvalidEntityStatusException, which the store
        /// answers by marking the file invalid.
        /// </summary>
        private void ReadMessageInfo()
        {
            // a lock file with no content should be treated as empty object
            byte[] bytes = null;
            try
            {
                bytes = new byte[_lockedFile.Length];
                _lockedFile.Read(bytes, 0, (int)_lockedFile.Length);

                if (bytes == null || bytes.Length == 0)
                {
                    CreateDefaultInfo();
                    // if empty lock file has just been created allow saving of lock information
                    // if however creation of lock file is unsuccessful, avoid unnessecary writes (also flag as invalid) 
                    if (!(_mi is EmptyMessageInfo))
                    {
                        this.SaveLockFile();
                    }
                    else
                    {
                        SetInvalid();
                    }

                    return;
                }
            }
            catch (Exception)
            {
                throw new KfxInvalidEntityStatusException("Failed to read lock file inrofmation or invalid status for message found in file: " + _lockedFile.Name);
            }

            try
            {
                string content = Encoding.UTF8.GetString(bytes);
                Serializer serializer = new Serializer();

                _mi = (MessageInfoEx)serializer.Deserialize(content, typeof(MessageInfoEx));
            }
            catch (Exception)
            {
                throw new KfxInvalidEntityStatusException("Failed to read XML or invalid status for message found in file: " + _lockedFile.Name);
            }
            _mi = new MessageInfoEx(_mi);

            // recovery for ghost files in lock store - files that have content that is invalid (datetime format or other forms of corruption)
            if (_mi.IsValidDate() == false)
            {
                // SetInvalid runs before the throw, so the file is already renamed when the
                // store's handler calls SetInvalid again and gets the early return.
                SetInvalid();
                throw new KfxInvalidEntityStatusException("Invalid last modified date time: " + _lockedFile.Name);
            }

        }

        private void CreateDefaultInfo()
        {
            if (_msg == null)
            {
                _mi = new EmptyMessageInfo();
                return;
            }
            // Default info carries this store's owner ID, both transfer IDs, the correlation bytes
            // as Base64 and status 0.
            _mi = new MessageInfoEx(_lockStore.GetOwnerId(), _msg.TransferID, _msg.SourceTransferID, Convert.ToBase64String(_msg.Correlation), 0);
        }

    }
}
