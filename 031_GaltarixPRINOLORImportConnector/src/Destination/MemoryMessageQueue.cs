using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;

using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Destination
{
    /// <summary>
    /// Message queue which stores incoming messages per batch class until
    /// the configured queue size is reached or the configured time passes.
    ///  
    /// When the queue of a batch class is reset, the reference files
    /// created for the queue are deleted.
    /// </summary>
    class MemoryMessageQueue : IMessageQueue
    {
        #region Temp FilesToBeDeleted
        public static List<String> FilesToBeDeleted = new List<string>();
        #endregion
                
        #region Fields        
        private const int RETRY_TIME_MILISECONDS = 5000;
        private const int RETRY_MAX_TIMES = 5;

        //gets the logger instance in which loggings are being made        
        private readonly ILogger _logger = LogRegistry.GetLoggerInstance();

        /// <summary>
        /// Dictionary of messages queues,
        /// Key is Batch Class name,
        /// Value is queues
        /// </summary>        
        private Dictionary<String, List<Message>> _messageQueue;

        private Dictionary<String, DateTime> _creationTime;
        
        //
        // Fields used for configuration.
        //

        // Maximum queue size.
        private readonly int _maxQueueSize;

        // Maximum time for which messages stay in queue. Zero disables this setting until 55 minutes have passed.
        private readonly int _maxTimeSeconds;

        /// <summary>
        /// Specifies whether queue is enabled or not.
        /// </summary>
        private readonly bool _isEnabled;

        private readonly String _queueName;
        private static int _Id = 0;
        private static readonly Object tempLock = new Object();
        private int _queueId;

        #endregion

        #region Ctors

        /// <summary>
        /// Create memory message queue with maximum size and maximum time in queue
        /// </summary>
        /// <param name="maxQueueSize">
        /// Maximum size of queue.
        /// </param>
        /// <param name="maxTimeSeconds">
        /// Maximum time in seconds for which queue can
        /// accept messages.
        /// </param>
        public MemoryMessageQueue(int maxQueueSize, int maxTimeSeconds, String queueName)
        {
            // Reset runs before the size check so the dictionaries exist even though construction
            // then fails; a size below 1 throws ArgumentException.
            Reset(); // Initialize message queue

            if (maxQueueSize < 1)
            {
                throw new ArgumentException("Max queue size cannot be less than 1");
            }

            _isEnabled = true;
            _maxQueueSize = maxQueueSize;
            _maxTimeSeconds = maxTimeSeconds;
            _queueName = queueName;
            // The static counter is shared by all instances, so the increment is locked to give
            // each queue a distinct ID, starting at 1.
            lock (tempLock)
            {
                // The ID also selects the reference folder that DeleteReferenceFiles removes, so
                // two queues must never share one.
                _queueId = _Id = _Id + 1;
            }
            _logger.LogInfo(GetType(), String.Format("Initializing queue ... ID = {0} size={1}, timeout={2} seconds ...", _queueId, maxQueueSize, maxTimeSeconds));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Queue message for processing
        /// </summary>
        /// <param name="message">
        /// Message which is added to queue
        /// </param>
        /// <remarks>
        /// This method can throw standard queue exceptions
        /// </remarks>
        public void QueueMessage(Message message)
        {
            if (!_isEnabled)
            {
                throw new ArgumentException("The queue is not enabled.");
            }

            String sBatchClassName = message.BatchClassName;

            List<Message> batchclassMessgQueue = GetBatchClassMsgQueue(sBatchClassName);

            // The check is equality, not "greater or equal"; it relies on messages only ever being
            // added here, one at a time.
            if (batchclassMessgQueue.Count == _maxQueueSize)
            {
                throw new ArgumentException("The queue already contains maximum number of messages.");
            }

            // Set timer on first message in queue.
            if (batchclassMessgQueue.Count == 0)
            {
                _creationTime[sBatchClassName] = DateTime.Now;
            }

            // A message whose MessageId is already queued is logged and dropped rather than added
            // twice.
            if(batchclassMessgQueue.Find(item => item.MessageId == message.MessageId) == null)
            {
                _logger.LogInfo(GetType(), String.Format("Queue MessageId={0} for batch class {1}", message.MessageId, sBatchClassName));
                batchclassMessgQueue.Add(message);
            }
            else
            {
                _logger.LogWarning(GetType(), String.Format("WARNING: MessageId={0} is already queued for batch class {1}", message.MessageId, sBatchClassName));
            }
        }


        /// <summary>
        /// Gets the message list for a given batch class
        /// </summary>
        /// <param name="sBatchClassName">
        /// Batch class name
        /// </param>
        /// <returns>
        /// Returns the message list for a given batch class
        /// </returns>        
        public List<Message> GetBatchClassMsgQueue(String sBatchClassName)
        {
            List<Message> messageList; //list to be returned

            //if there is no key by the batch class name in the dictionary, create new message list on the
            //fly and assign for the key and return, else return the assoiated list
            if (!_messageQueue.ContainsKey(sBatchClassName))
            {
                messageList = new List<Message>();
                _messageQueue.Add(sBatchClassName, messageList);
            }
            else
            {
                _messageQueue.TryGetValue(sBatchClassName, out messageList);
            }

            return (messageList);
        }

        /// <summary>
        /// Gets the Batch class name list from the current queue by iterating through the 
        /// messages in the whole queue
        /// </summary>
        /// <returns>Batch class name list</returns>
        public List<String> GetBatchClassNameList()
        {
            List<String> batchClassNameList = new List<String>();

            Dictionary<String, List<Message>>.KeyCollection bcNameKeyColl = _messageQueue.Keys;

            if (bcNameKeyColl != null)
            {
                foreach (String sBatchClassName in bcNameKeyColl)
                {
                    batchClassNameList.Add(sBatchClassName);
                }
            }
            return (batchClassNameList);
        }

        public int GetTimeToExpirationSeconds(String sBatchClassName)
        {
            // Zero is returned when no creation time is recorded or the time has run out; the
            // result never goes negative.
            int queueTime = 0; // Default behavior disables queue expiration.            

            if (_creationTime == null)
                return 0;

            // Get queue time if it is configured.
            DateTime creationTime;

            if (_creationTime.TryGetValue(sBatchClassName, out creationTime))
            {
                TimeSpan elaplesTime = DateTime.Now - creationTime;
                // For example, with a limit of 300 seconds and 120.7 seconds elapsed, the elapsed
                // time truncates to 120 and 180 is returned.
                queueTime = _maxTimeSeconds - (int)elaplesTime.TotalSeconds;
                if (queueTime < 0)
                    queueTime = 0;
            }
            return queueTime;
        }
        /// <summary>
        /// Checks if queue expired.
        /// </summary>
        /// <param name="sBatchClassName"></param>
        /// <returns>True if queue is expired otherwise false.</returns>
        /// <remarks>Method logs all state changes.</remarks>
        public bool HasExpired(String sBatchClassName)
        {
            List<Message> queue = GetBatchClassMsgQueue(sBatchClassName);
            
            _logger.LogInfo(GetType(), String.Format("{0} for batch class {1} queued: {2}/{3}", _queueName,sBatchClassName, queue.Count, _maxQueueSize));

            // Check if size of the queue is enough for new batch.
            if (queue.Count == _maxQueueSize)
            {
                _logger.LogInfo(GetType(), _queueName + " queue expired.");
                return true;
            }

            // When TryGetValue finds no entry it sets creationTime to DateTime.MinValue, not Now,
            // so the elapsed time becomes very large.
            DateTime creationTime = DateTime.Now;
            _creationTime.TryGetValue(sBatchClassName, out creationTime);
            // Check if time size passed.
            TimeSpan elaplesTime = DateTime.Now - creationTime;
            // With a limit of zero, expiry is held off only while less than 55 minutes have
            // passed; after that the next check returns true.
            if (_maxTimeSeconds == 0 && elaplesTime.TotalMinutes < 55)
            {
                _logger.LogInfo(GetType(), String.Format("{0} for batch class {1} queue expiration is disabled ...", _queueName, sBatchClassName));
                return false;
            }

            // A full queue is reported as expired before the time check, so size alone can trigger
            // expiry.
            if (elaplesTime.TotalSeconds >= _maxTimeSeconds)
            {
                _logger.LogInfo(GetType(), String.Format("{0} for batch class {1}queue expired. Timeout: {2}", _queueName, sBatchClassName, (int)elaplesTime.TotalSeconds));
                return true;
            }

            _logger.LogInfo(GetType(), String.Format("{0} for batch class {1} queue expires in: {2} seconds", _queueName, sBatchClassName, GetTimeToExpirationSeconds(sBatchClassName) ));
            return false;
        }

        /// <summary>
        /// Get queued messages ...
        /// </summary>
        /// <returns>Batch class wise messages</returns>
        public List<Message> GetMessages(String sBatchClassName)
        {
            return GetBatchClassMsgQueue(sBatchClassName);
        }

        /// <summary>
        /// Get all messages for all batch classes
        /// </summary>
        /// <returns>All messages for all batch classes</returns>
        public List<Message> GetMessages()
        {
            List<String> bcNameList = GetBatchClassNameList();
            List<Message> bcMessgQueue = new List<Message>();

            foreach (String sBatchClassName in bcNameList)
            {
                bcMessgQueue.AddRange(GetBatchClassMsgQueue(sBatchClassName));
            }

            return (bcMessgQueue);
        }

        public int GetQueueID()
        {
            return _queueId;
        }
        /// <summary>
        /// Gets the number of messages of all the batch classes
        /// </summary>
        /// <returns>Message count</returns>
        public int GetMessageCount()
        {
            int iMessageCount = 0;

            if (_messageQueue == null)
                return 0;

            Dictionary<String, List<Message>>.KeyCollection bcNameKeyColl = _messageQueue.Keys;

            if (bcNameKeyColl != null)
            {
                foreach (String sBatchClassName in bcNameKeyColl)
                {
                    iMessageCount += _messageQueue[sBatchClassName].Count;
                }
            }

            return iMessageCount;
        }

        /// <summary>
        /// Reset queue data structures ...
        /// </summary>
        public void Reset()
        {
            // Initialize message queue
            _messageQueue = new Dictionary<String, List<Message>>();
            _creationTime = new Dictionary<String, DateTime>();

        }

        /// <summary>
        /// Reset queue data structures for a given batch class
        /// </summary>
        /// <param name="sBatchClassName">Batch Class whose datastructure has to be reset</param>
        public void Reset(String sBatchClassName)
        {
            // Reference files are deleted before the entry is removed, because the message list is
            // looked up by this key.
            if (_messageQueue.ContainsKey(sBatchClassName))
            {
                if (GetMessageCount() == GetBatchClassMsgQueue(sBatchClassName).Count)
                {
                    DeleteReferenceFiles(GetBatchClassMsgQueue(sBatchClassName));
                }
                _messageQueue.Remove(sBatchClassName);
            }

            if (_creationTime.ContainsKey(sBatchClassName))
            {
                _creationTime.Remove(sBatchClassName);
            }
        }

        #endregion

        /// <summary>
        /// Deletes the temporary files (reference files) folder of this queue
        /// </summary>
        private void DeleteReferenceFiles(List<Message> ListOfMessgaes)
        {
            _logger.LogInfo(GetType(), "Deleting reference files...");
            try
            {
                // The whole reference folder for this queue ID is removed, not only the files of
                // the given messages.
                String reference_directory = Attachment.GetReferencefolder(_queueId);
                if (Directory.Exists(reference_directory))
                {
                    // The delete is retried up to 5 times, 5000 ms apart; a final failure is
                    // logged and not rethrown.
                    RetryHelper.Do(delegate { Directory.Delete(reference_directory, true); }, TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);
                }
            }
            catch(Exception e)
            {
                _logger.LogError(GetType(), "Unable to delete reference files. " + e.ToString());
            }
        }

    }
}
