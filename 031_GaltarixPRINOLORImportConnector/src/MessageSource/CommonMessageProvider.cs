using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.albin;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.tws;
using Galtarix.PRINOLOR.ImportConnector.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;
using Message = Galtarix.PRINOLOR.ImportConnector.Messages.Message;

namespace Galtarix.PRINOLOR.ImportConnector.MessageSource.MC
{
    /// <summary>
    /// Receiving of messages from the communication server's message interface (tws): takes the
    /// next message header of a queue, loads the message content and confirms the message when
    /// the destination is done with it. Base of both message sources.
    /// </summary>
    internal class CommonMessageProvider : IMessageProvider
    {
        #region Fields

        protected ConfigInfo _configuration;
        protected ConnectionConfig _config;
        protected ILicenseProvider _licenseProvider;
        protected ILockStore _lockStore;
        protected Logger _logger = Logger.GetLoggerInstance(typeof(CommonMessageProvider));
        protected albinService _albinservice = new albinService();

        private string _lastSystemError = string.Empty;

        #endregion

        #region Constructors

        public CommonMessageProvider(ConfigInfo configuration, ConnectionConfig config, ILicenseProvider licenseProvider)
            : this(configuration, config, licenseProvider, null)
        {
        }

        /// <summary>
        /// lockStore: the message lock store to use; null takes the connection's own store when
        /// locking is on.
        /// </summary>
        public CommonMessageProvider(ConfigInfo configuration, ConnectionConfig config, ILicenseProvider licenseProvider, ILockStore lockStore)
        {
            _configuration = configuration;
            _config = config;
            _licenseProvider = licenseProvider;
            _lockStore = lockStore;
            if (_lockStore == null && configuration != null && configuration.LockStoreEnabled && config != null)
            {
                LockStoreFactory.SetConfig(configuration);
                _lockStore = LockStoreFactory.GetLockStore(config.Id);
            }
        }

        #endregion

        #region IMessageProvider

        public virtual void InitializeProvider()
        {
            _logger.Info(string.Format("Message provider for connection {0} initialized, server {1}", _config.ConnectionName, _config.TwsUrl));
        }

        public virtual void FinalizeProvider()
        {
        }

        public bool IsLicenseOk()
        {
            return _licenseProvider.IsLicenseOk();
        }

        /// <summary>
        /// The next message header, or null when no message waits. With the lock store on, a
        /// message another node has locked is skipped.
        /// </summary>
        public Message GetNextMessageHeader()
        {
            Message message = GetNextMessageHeaderLocal();
            if (message != null && _lockStore != null && !_lockStore.LockMessage(message))
            {
                _logger.Info("Message " + message.TransferID + " is locked by another node, skipped.");
                return null;
            }
            return message;
        }

        /// <summary>
        /// Loads the content of the message from the server: fields and attachments.
        /// </summary>
        public void RetreiveMessage(Message message, IMessageProcessor processor)
        {
            twsService service = CreateService("ViewMessage");
            ViewMessageResponse view = service.ViewMessage(new ViewMessage { TransferID = message.TransferID });
            if (view == null || view.MessageEntry == null)
            {
                throw new InvalidOperationException("The server returned no content for message " + message.TransferID);
            }

            AddFields(message, view);

            if (view.Content != null)
            {
                foreach (ContentType part in view.Content)
                {
                    Attachment attachment = new Attachment(message.QueueId);
                    attachment.OriginalFileName = part.FileName;
                    attachment.FileName = part.FileName;
                    attachment.Extension = Path.GetExtension(part.FileName ?? string.Empty);
                    attachment.ContentType = part.MimeType;
                    attachment.IsBody = part.IsBody;
                    attachment.IsOriginal = !part.IsBody;
                    attachment.Content = part.BinaryContent ?? Encoding.UTF8.GetBytes(part.TextContent ?? string.Empty);
                    attachment.OriginalContentType = part.BinaryContent == null ? Attachment.eContentType.TEXT
                        : (attachment.IsImage ? Attachment.eContentType.BINARY_IMAGE : Attachment.eContentType.BINARY_nonIMAGE);
                    attachment.HierarchicalPosition = message.BodyAttachments.Count.ToString();
                    message.BodyAttachments.Add(attachment);
                }
            }

            if (_lockStore != null)
            {
                _lockStore.UpdateMessageStatus(message.GetCurrentTransferID(), MessageLockStatus.Delivered);
            }
        }

        /// <summary>
        /// Sends the final state of the message to the server. A message set to retry keeps its
        /// state on the server and is not confirmed.
        /// </summary>
        public void ConfirmMessage(Message message)
        {
            string status = GetServerStatus(message.ConfirmStatus);
            if (status == null)
            {
                _logger.Info("Message " + message.TransferID + " is retried, not confirmed.");
                return;
            }

            try
            {
                twsService service = CreateService("Confirm");
                service.Confirm(new Confirm
                {
                    TransferID = message.TransferID,
                    Correlation = message.Correlation,
                    Status = status,
                    Description = message.ConfirmStatusDescription
                });
                message.RetryConfirm = false;
                ClearSystemError();
                if (_lockStore != null)
                {
                    _lockStore.UpdateMessageStatus(message.GetCurrentTransferID(), MessageLockStatus.Confirmed);
                    _lockStore.FreeMessage(message.GetCurrentTransferID());
                }
                _logger.Info(string.Format("Message {0} confirmed as {1}", message.TransferID, status));
            }
            catch (Exception ex)
            {
                message.RetryConfirm = true;
                OnSystemError("Cannot confirm message " + message.TransferID, ex, EventLogID.TCM_AEF_CANNOT_CONFIRM_MESSAGE);
            }
        }

        public void ConfirmMessages(List<Message> messages)
        {
            if (messages == null)
            {
                return;
            }
            foreach (Message message in messages)
            {
                ConfirmMessage(message);
            }
        }

        /// <summary>
        /// Splits the message into one sub-message per XML document a re-route script made; each
        /// keeps the header of the original and carries the document as its input XML.
        /// </summary>
        public void OnConfirmMessageEx(Message message, List<XmlDocument> documents, out List<Message> splitMessages)
        {
            splitMessages = new List<Message>();
            if (documents == null)
            {
                return;
            }
            for (int i = 0; i < documents.Count; i++)
            {
                Message sub = CopyHeader(message, i);
                sub.InputXml = documents[i];
                if (documents[i].DocumentElement != null)
                {
                    sub.XmlRootElement = documents[i].DocumentElement.LocalName;
                    sub.XmlNamespace = documents[i].DocumentElement.NamespaceURI;
                }
                splitMessages.Add(sub);
            }
        }

        /// <summary>
        /// Splits the message into one sub-message per subdivision: routed to the subdivision's
        /// address, with its meta information as fields.
        /// </summary>
        public void OnConfirmMessageEx(Message message, List<MsgSubdivision> subdivisions, out List<Message> splitMessages)
        {
            splitMessages = new List<Message>();
            if (subdivisions == null)
            {
                return;
            }
            for (int i = 0; i < subdivisions.Count; i++)
            {
                Message sub = CopyHeader(message, i);
                if (!string.IsNullOrEmpty(subdivisions[i].Address))
                {
                    sub.RecipientAddress = subdivisions[i].Address;
                }
                if (subdivisions[i].MetaInfo != null)
                {
                    foreach (KeyValuePair<string, string> info in subdivisions[i].MetaInfo)
                    {
                        sub.Fields[info.Key] = info.Value;
                    }
                }
                splitMessages.Add(sub);
            }
        }

        public string GetLastSystemError()
        {
            return _lastSystemError;
        }

        public void Dispose()
        {
            _albinservice.Dispose();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Reads the next message header; each source decides which queues to poll.
        /// </summary>
        protected virtual Message GetNextMessageHeaderLocal()
        {
            ReceiveMessageResponse response = PollQueue(string.Empty);
            return response == null ? null : WsMessage2Message(response, string.Empty);
        }

        /// <summary>
        /// Takes the next message of the queue from the server; null when the queue is empty.
        /// </summary>
        protected ReceiveMessageResponse PollQueue(string queueName)
        {
            twsService service = CreateService("ReceiveMessage");
            ReceiveMessageResponse response = service.ReceiveMessage(new ReceiveMessage { Queue = queueName });
            if (response == null || response.MessageEntry == null)
            {
                return null;
            }
            return response;
        }

        /// <summary>
        /// Builds the connector's message from a message header of the server: identity and the
        /// routing values the destination lookup compares.
        /// </summary>
        protected Message WsMessage2Message(ReceiveMessageResponse response, string queueName)
        {
            MessageEntryType entry = response.MessageEntry;
            Message message = new Message();
            message.QueueName = queueName;
            message.Correlation = entry.Correlation;
            if (entry.General != null)
            {
                message.MessageId = entry.General.MessageID;
                message.RecipientSubject = entry.General.Subject;
                if (entry.General.Extensions != null)
                {
                    message.TransferID = entry.General.Extensions.TransferID;
                    message.SourceTransferID = entry.General.Extensions.TransferSourceID;
                }
            }
            message.MessageFileName = string.IsNullOrEmpty(response.MessageFileName) && entry.General != null ? entry.General.FileName : response.MessageFileName;
            if (entry.Routing != null)
            {
                message.RecipientAddress = string.IsNullOrEmpty(entry.Routing.NormalizedAddress) ? entry.Routing.RecipientString : entry.Routing.NormalizedAddress;
                message.RecipientService = entry.Routing.RecipientService;
                message.RecipientList = entry.Routing.OriginalRecipientList;
                message.OriginatorAddress = string.IsNullOrEmpty(entry.Routing.NormalizedOriginator) ? entry.Routing.OriginatorString : entry.Routing.NormalizedOriginator;
                if (entry.Routing.Extensions != null && !string.IsNullOrEmpty(entry.Routing.Extensions.ImportFolder))
                {
                    message.InputSourceName = entry.Routing.Extensions.ImportFolder;
                }
            }
            XmlElement root = GetRootXml(entry);
            if (root != null)
            {
                message.XmlRootElement = root.LocalName;
                message.XmlNamespace = root.NamespaceURI;
            }

            MessageStatistics.CreateInstance().AddReceivedMessage(_config.ConnectionName, MessageStatistics.ErrorType.None);
            return message;
        }

        /// <summary>
        /// Fields every source adds after its own: the connection and the message's own XML data,
        /// which the XML mapping reads as the input XML.
        /// </summary>
        protected virtual void AddFields(Message message, ViewMessageResponse cyrotoMessage)
        {
            message.Fields[BrandProviderFieldConnection] = _config.ConnectionName;
            XmlElement root = GetRootXml(cyrotoMessage.MessageEntry);
            if (root != null)
            {
                XmlDocument input = new XmlDocument();
                input.AppendChild(input.ImportNode(root, true));
                message.InputXml = input;
            }
        }

        protected void OnSystemError(string text, Exception ex)
        {
            OnSystemError(text, ex, EventLogID.TCM_AEF_KC_PLUGIN_EXCEPTION);
        }

        /// <summary>
        /// Records a failure of the server communication; the monitor reads it through
        /// GetLastSystemError and waits for recovery.
        /// </summary>
        protected void OnSystemError(string text, Exception ex, int eventId)
        {
            _lastSystemError = text + " " + (ex == null ? string.Empty : ex.Message);
            LogRegistry.GetLoggerInstanceEx().LogError(GetType(), text, ex, eventId);
        }

        protected void ClearSystemError()
        {
            _lastSystemError = string.Empty;
        }

        /// <summary>
        /// Writes the object as XML to the debug log.
        /// </summary>
        protected void Dump2Debug(object o, Type type)
        {
            if (!_logger.IsDebugEnabled || o == null)
            {
                return;
            }
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(type).Serialize(writer, o);
                _logger.Debug(writer.ToString());
            }
        }

        #endregion

        #region Private methods

        private const string BrandProviderFieldConnection = "ConnectionName";

        private twsService CreateService(string function)
        {
            twsService service = new twsService();
            service.Url = _config.TwsUrl;
            service.credentials = Licensing.GetLicenseElement(function, _config.GetServerUser(), _config.GetServerPassword());
            return service;
        }

        private static XmlElement GetRootXml(MessageEntryType entry)
        {
            if (entry != null && entry.RootXml != null && entry.RootXml.Any != null && entry.RootXml.Any.Length > 0)
            {
                return entry.RootXml.Any[0];
            }
            return null;
        }

        /// <summary>
        /// Server state for the message's confirm status; null for a retry (no confirm).
        /// </summary>
        private static string GetServerStatus(eMessageStatus status)
        {
            switch (status)
            {
                case eMessageStatus.DoRetry:
                    return null;
                case eMessageStatus.DoDelay:
                    return "DELAYED";
                case eMessageStatus.DoReject:
                    return "REJECTED";
                case eMessageStatus.DoNextNode:
                case eMessageStatus.AVAILABLE_FOR_OTHER_NODE:
                    return "NEXTNODE";
                case eMessageStatus.DoIgnore:
                    return "IGNORED";
                default:
                    return "PROCESSED";
            }
        }

        private Message CopyHeader(Message message, int index)
        {
            Message sub = new Message();
            sub.QueueName = message.QueueName;
            sub.Correlation = message.Correlation;
            sub.MessageId = message.MessageId + "_" + index;
            sub.TransferID = message.TransferID + "_" + index;
            sub.SourceTransferID = message.TransferID;
            sub.MessageFileName = message.MessageFileName;
            sub.RecipientAddress = message.RecipientAddress;
            sub.RecipientService = message.RecipientService;
            sub.RecipientList = message.RecipientList;
            sub.RecipientSubject = message.RecipientSubject;
            sub.OriginatorAddress = message.OriginatorAddress;
            sub.InputSourceName = message.InputSourceName;
            sub.XmlRootElement = message.XmlRootElement;
            sub.XmlNamespace = message.XmlNamespace;
            foreach (KeyValuePair<string, string> field in message.Fields)
            {
                sub.Fields[field.Key] = field.Value;
            }
            return sub;
        }

        #endregion
    }
}
