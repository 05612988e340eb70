/*
 * Carries one imported message through the connector: queue and destination data, index fields in
 * Fields, mapped field dictionaries, input and output XML, and body attachments. Processing code
 * records the outcome through the Set* methods, which set ConfirmStatus and its description.
 * Rejection also writes the text into a brand-named error field. LockMessageId claims a named OS
 * mutex per MessageId so that a second claimant gets false, and UnlockMessageId or the finalizer
 * releases it. ResolveValue turns a prefixed placeholder into a field value, and
 * GetCurrentTransferID derives a shortened, character-safe id from SourceTransferID.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading;
using System.Security.Cryptography;
using System.Text;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System.Xml.Serialization;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;


namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    public class Message
    {
        private static readonly ILogger _logger = LogRegistry.GetLoggerInstance();
        private bool isBatchPrioritySet;//flag to check if BatchPriority has been set or not

        public DestinationConfig destConfig;
        public int QueueId { get; set; }
        public bool isFaultMessage;
        public bool doRejectMessage;
        public bool doVRSFailed;
        public int MsgIndex;
        public string VRSErrorMsg = "";
        public List<Attachment> BodyAttachments = new List<Attachment>();
        public bool RetryConfirm;
        public byte[] Correlation;
        /// <summary>
        /// Default limits and codes. SetDelayed turns a delay into a rejection when retries is 0,
        /// and DelayBreakCode keeps the last break code as an int.
        /// </summary>
        public int MaxConfirmRetries = 5;
        public int DelayBreakCode = 1;
        public int retries = 10;
        public string ViewUrl = string.Empty;
        [XmlIgnore]
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public string changedDestinationName = string.Empty;
        public string QueueName;
        public string MessageId;
        public string InputSourceName = string.Empty;
        public string MessageFileName;
        public string XmlRootElement;
        public string XmlNamespace;

        public string RecipientAddress;
        public string RecipientService;
        public string RecipientList;
        public string RecipientSubject;
        public string OriginatorAddress;

        //Properties we need for online batch creation
        public string BatchName = string.Empty;

        public string firstPageInMessage = string.Empty;

        [XmlIgnore]
        public IDictionary<string, string> MappedIndexFields = new Dictionary<string, string>();
        [XmlIgnore]
        public IDictionary<string, string> MappedBatchFields = new Dictionary<string, string>();
        [XmlIgnore]
        public IDictionary<string, string> MappedFolderFields = new Dictionary<string, string>();
        [XmlIgnore]
        public Dictionary<string, string> MappedExpectedTotalFields = new Dictionary<string, string>();
        public XmlDocument InputXml = new XmlDocument();
        public XmlDocument OutputMappedXml = new XmlDocument();
        public string BatchClassName = string.Empty;
        public string BatchDescription = string.Empty;

        /// <summary>
        /// Stays -1 until SetBatchPriority accepts a value in 1 to 10.
        /// </summary>
        public int BatchPriority = -1;
        public string ConcatenationError = "";
        public string TransferID = string.Empty;
        public string SourceTransferID = string.Empty;
        public bool BatchEnableAutomaticSeparationAndFormID;
        public bool BatchEnableSingleDocBatchProcessing;
        public int DestinationId = -1;
        /// <summary>
        /// Non-null only while this instance holds the per-MessageId mutex created by
        /// LockMessageId.
        /// </summary>
        private Mutex _MsgIdLock;

        /// <summary>
        /// A new message starts as New and will notify the archive unless SetIgnore turns that off.
        /// </summary>
        public Message()
        {
            ConfirmStatus = eMessageStatus.New;
            DoNotifyArchive = true;
        }

        /// <summary>
        /// Releases the MessageId mutex if the message is collected while still locked.
        /// </summary>
        ~Message()
        {
            _logger.LogDebug(this.GetType(), "Destroy Message with MessageId=" + MessageId);
            UnlockMessageId();
        }

        /// <summary>
        /// Values outside 1 to 10 are ignored silently, leaving both BatchPriority and the set flag
        /// unchanged.
        /// </summary>
        public void SetBatchPriority(int batchPriority)
        {
            if (batchPriority > 0 && batchPriority <= 10)
            {
                BatchPriority = batchPriority;
                isBatchPrioritySet = true;
            }
        }

        public bool IsBatchPrioritySet()
        {   
            return isBatchPrioritySet;
        }

        private int receptionErrorLevel;

        public int ReceptionErrorLevel
        {
            get
            {
                return receptionErrorLevel;
            }
            set
            {
                receptionErrorLevel = value;
            }
        }

        private int errorStringId;

        public int ErrorStringId
        {
            get
            {
                return errorStringId;
            }
            set
            {
                errorStringId = value;
            }
        }
        /// <summary>
        /// statuses used by the ImportProcessor to perform its job
        /// </summary>
        public eMessageScriptCode ScriptStatus { get; set; }
        public eMessageStatus ConfirmStatus { get; set; }
        public string ConfirmStatusDescription { get; set; }

        /// <summary>
        /// This is exceptional action to prevent archiving in error cases.
        /// e.g. the case of trying to deal with a 'blobbed' message,
        /// i.e. a msg which is neither xml nor vrs is. Here we want to leave it to
        /// the Receptor to determine a confirmation. 
        /// The concern is the msg must be completely decoupled from the receptor in the
        /// ImportAdapter architecture
        /// </summary>
        public bool DoNotifyArchive { get; set; }

        /// <summary>
        /// Besides the status, stores the message in the brand-named error field of Fields,
        /// overwriting any earlier value.
        /// </summary>
        public void SetRejected(string message)
        {
            this.ConfirmStatus = eMessageStatus.DoReject;
            this.ConfirmStatusDescription = message;
            SetErrorField(message);
        }

        private void SetErrorField(string message)
        {
            string fldname = BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORIMPORTING;
            if (Fields.ContainsKey(fldname))
            {
                Fields[fldname] = message;
            }
            else
            {
                Fields.Add(fldname, message);
            }
        }

        /// <summary>
        /// Delay is only possible while retries is non-zero. At 0 the message is rejected instead,
        /// and breakCode is not stored.
        /// </summary>
        public void SetDelayed(string message, eBreakCodes breakCode)
        {
            
            if (this.retries == 0)
            {
                SetRejected(message);
            }
            else
            {
                this.ConfirmStatus = eMessageStatus.DoDelay;
                this.ConfirmStatusDescription = message;
                DelayBreakCode = (int)breakCode;
            }
        }

        public void SetConfirmed(string message)
        {
            this.ConfirmStatus = eMessageStatus.DoConfirm;
            this.ConfirmStatusDescription = message;
        }
        
        /// <summary>
        /// causes persistent msg to retry without changing the state of the database record
        /// </summary>
        public void SetRetry(string message)
        {
            this.ConfirmStatus = eMessageStatus.DoRetry;
            this.ConfirmStatusDescription = message;
        }

        public void SetNextNode(string message)
        {
            this.ConfirmStatus = eMessageStatus.DoNextNode;
            this.ConfirmStatusDescription = message;
        }

        public void SetIgnore(string message, bool doNotifyArchive)
        {
            this.ConfirmStatus = eMessageStatus.DoIgnore;
            this.ConfirmStatusDescription = message;
            this.DoNotifyArchive = doNotifyArchive;
        }

        /// <summary>
        /// Only DoReject also writes the error field, through SetRejected. Other statuses just set
        /// status and description.
        /// </summary>
        public void SetMessageStatus(eMessageStatus status, string description)
        {
            this.ConfirmStatus = status;
            this.ConfirmStatusDescription = description;
            if (status == eMessageStatus.DoReject)
            {
                SetRejected(description);
            }
        }

        /// <summary>
        /// mappingValue must not be null. With prefix "${", the value " ${Customer} " is trimmed to
        /// "${Customer}", the key "Customer" is looked up, and a missing key or a null value gives
        /// "". Text not of the form prefix…} is returned unchanged.
        /// </summary>
        public string ResolveValue(string mappingValue, string mappingPrefix)
        {
            string resolvedValue = string.Empty;

            // strip off surrounding white space, so that a text with the mapping prefix
            // is still resolved when it has extra space at the beginning and the end
            if (mappingValue.Contains(mappingPrefix) && mappingValue.Contains("}")) 
            {
                mappingValue = mappingValue.Trim();
            }
            
            // return if mapped reference doesn't match the mapping prefix format
            if (!mappingValue.StartsWith(mappingPrefix)
                || !mappingValue.EndsWith("}"))
            {
                return mappingValue;
            }

            // Removes every occurrence of the prefix and all trailing '}' characters, not just the
            // outer ones.
            string key = mappingValue.Replace(mappingPrefix, "").TrimEnd('}');
            if (Fields.ContainsKey(key))
            {
                resolvedValue = Fields[key];
                if (resolvedValue == null)
                {
                    resolvedValue = string.Empty;
                }
            }

            return resolvedValue;
        }                                

        /// <summary>
        /// Returns the MD5 of the UTF-8 bytes as 32 uppercase hex characters without dashes.
        /// </summary>
        public string GetHashCode(string inpStr)
        {
            // This is one implementation of the abstract class MD5.
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(inpStr));
            }

            return BitConverter.ToString(hash).Replace("-", "");
            
        }

        /// <summary>
        /// With no SourceTransferID, TransferID is returned. Otherwise the id is cut at the first
        /// character from the list below, or at 205 if it is longer than 238 characters. The tail
        /// is replaced by "-" plus its 32-character hash, so a shortened result is at most 205+1+32
        /// = 238 characters. For example, "a/b" becomes "a-" plus the hash of "/b".
        /// </summary>
        public string GetCurrentTransferID()
        {
            if (SourceTransferID.Length == 0)
            {
                return TransferID;
            }

            string strCurrID = SourceTransferID;

            // removing illegal letter. Note md5 hash in the end
            int nStorageErrorPos = SourceTransferID.IndexOfAny(new Char[] { '\\', '/', ':', '*', '?', '\"', '<', '>', '|' });

            // not yet shortened path
            // cut off tail and replace tail to prevent long path
            if (nStorageErrorPos == -1 && SourceTransferID.Length > (240 - 2))
                nStorageErrorPos = 240 - 33 - 2;

            if (nStorageErrorPos >= 0)
            {
                // Clamps a late illegal character to 205 so that the result stays within 238
                // characters.
                if (nStorageErrorPos > (240 - 33 - 2))
                    nStorageErrorPos = 240 - 33 - 2;

                strCurrID = SourceTransferID.Substring(0, nStorageErrorPos);
                strCurrID = strCurrID + "-" + GetHashCode(SourceTransferID.Substring(nStorageErrorPos, SourceTransferID.Length - nStorageErrorPos));
            }

            return strCurrID;
        }

        public bool LockMessageId()
        {
            bool bAcq = false;
            // Ownership is not requested. The lock rests on whether this call created the named
            // mutex, so any existing holder of the same name makes bAcq false.
            _MsgIdLock = new Mutex(false, "Galtarix.KCPlugin.ImportsMessage_" + MessageId, out bAcq);
            if (!bAcq)
            {
                // A mutex that was opened rather than created is closed at once, so only the
                // instance that created it keeps the name alive.
                _MsgIdLock.Close();
                _MsgIdLock = null;
            }

            _logger.LogInfo(this.GetType(), string.Format("Lock of MessageId={0} returned {1}", MessageId, bAcq));

            return bAcq;  // we return the status of lock acquisition
        }

        public void UnlockMessageId()
        {
            if (_MsgIdLock != null)
            {
                _logger.LogInfo(this.GetType(), "Unlock MessageId=" + MessageId);
                _MsgIdLock.Close();
                _MsgIdLock = null;
            }
        }

    }
}
