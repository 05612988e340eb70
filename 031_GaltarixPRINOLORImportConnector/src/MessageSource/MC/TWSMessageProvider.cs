/*
 * Polls a configured list of queues in round-robin order and turns the first response found into a
 * Message. It then fills that message's Fields collection from the viewed message's entry, header,
 * routing and extension data. GetNextMessageHeaderLocal keeps a rotating queue index across calls
 * and clears or reports the system error state after each poll. After any poll that does not
 * throw, it runs an address-loading command until that command reports success. AddFields adds the
 * named fields first, then the queue addresses, then a reflection walk over the whole response
 * through AddAllFields, and finally the base class fields. Private helpers format dates by the
 * configured time base, join recipient lists with semicolons and split "service$address" info
 * strings.
 */
using System;
using System.Collections;
using System.Reflection;
using System.ServiceModel;
using System.Text;

using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Messages;

using Galtarix.PRINOLOR.ImportConnector.Startup;
using Galtarix.PRINOLOR.ImportConnector.Startup.Commands;
using Galtarix.PRINOLOR.ImportConnector.Config.tws;

namespace Galtarix.PRINOLOR.ImportConnector.MessageSource.MC
{
    ///<summary>
    ///    Summary description for message provider
    ///    The message provider is responsible of retrieving messages from the TWS queues
    ///</summary>
    internal class TWSMessageProvider : CommonMessageProvider
    {
        #region Fields

        /// <summary>
        /// Index into _config.QueueList of the queue to poll next. It persists between calls, so
        /// polling resumes after the last queue tried. It is wrapped back to 0 once it reaches the
        /// list count: with 3 queues it runs 0, 1, 2 and then 0 again.
        /// </summary>
        private int _nextQueue;
        /// <summary>
        /// Holds the result of LoadAddressesForQueuesCommand.Execute. While it is false, the
        /// command runs again after every poll that does not throw.
        /// </summary>
        private bool _areQueuesLoaded = false;
        private int _noNewMsgCount = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="config"></param>
        public TWSMessageProvider(ConfigInfo configuration, ConnectionConfig config)
            // we must load a specific license provider because the TWS connector can be uninstalled
            : base(configuration, config, new TWSLicenseProvider())
        {
            // The body adds nothing beyond entry and exit logging around the base constructor.
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "TWSMessageProvider");

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "TWSMessageProvider");
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Read the next message from the CYROTO
        /// </summary>
        /// <returns></returns>
        protected override Message GetNextMessageHeaderLocal()
        {
            // Declared outside the loop so the response found survives the break. It can only
            // become non-null on the poll that ends the loop.
            Config.tws.ReceiveMessageResponse messageResponseHeader = null;
            string queueName = string.Empty;
            Message message = null;

            // Makes at most one full pass over the list per call. With queues A, B, C and
            // _nextQueue at 1, polling goes B, C, then A and stops at the first non-null response.
            // An empty list means no poll and a null return.
            for (int i = 0; i < _config.QueueList.Count; i++)
            {
                // The wrap is checked before the index is used, not after the increment. So the
                // index may equal Count between calls, and a list that shrank since the last call
                // also restarts at 0.
                if (_nextQueue >= _config.QueueList.Count)
                {
                    _nextQueue = 0;
                }

                queueName = _config.QueueList[_nextQueue];
                // Advanced before polling, so the next call starts at the following queue even if
                // this poll throws or finds nothing.
                _nextQueue++;

                try
                {
                    // A null result lets the loop go on to the next queue.
                    messageResponseHeader = PollQueue(queueName);

                    // Runs after every poll that does not throw, whether or not it returned a
                    // message.
                    ClearSystemError();

                    //at the first message, the CYROTO will raise the Queues event with the connector queues 
                    if (!_areQueuesLoaded)
                    {
                        IStartupCommand cmdLoadCYROTOQueues = new LoadAddressesForQueuesCommand(_config);
                        // Runs even when the poll returned null. Execute's return value decides
                        // whether the command runs again after later polls.
                        _areQueuesLoaded = cmdLoadCYROTOQueues.Execute();
                    }
                }
                catch (Exception ex)
                {
                    // Reports the error and lets the loop continue with the next queue.
                    // messageResponseHeader is still null here, because the loop only keeps going
                    // while it is null.
                    OnSystemError("Cannot retrieve message headers.", ex);
                }

                if (messageResponseHeader != null)
                {
                    break;
                }
            }

            // Null when every queue was empty or threw; the caller then receives a null message.
            if (messageResponseHeader != null)
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(),
                    "New message arrived in queue ... {0}", queueName);

                // queueName still names the queue that gave the response, because the loop broke
                // right after that poll.
                message = WsMessage2Message(messageResponseHeader, queueName);
            }

            return message;
        }

        /// <summary>
        /// Add all TWS extra fields to the message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cyrotoMessage"></param>
        protected override void AddFields(Message message, ViewMessageResponse cyrotoMessage)
        {

            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "AddFields");

            // Connector-level fields come from the configuration and from the message built
            // earlier. The Correlation byte arrays are stored as Base64 text.
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_FIELD_NOTIFTWSURL, _config.TwsUrl);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_FIELD_NOTIFCORRELATION, Convert.ToBase64String(message.Correlation));
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_FIELD_MESSAGE_ID, message.MessageId);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_FIELD_MESSAGE_FILE_NAME, message.MessageFileName);

            // MessageEntry and its General, Reception and Delivery parts are read without null
            // checks, so the response must contain them. Only Originator, Recipient, Routing and
            // ExtensionField are tested for null below.
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_MESSAGE_ID, cyrotoMessage.MessageEntry.General.MessageID);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_OWNER_REFERENCE, cyrotoMessage.MessageEntry.General.OwnerReference);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD1, cyrotoMessage.MessageEntry.General.CustomField1);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD2, cyrotoMessage.MessageEntry.General.CustomField2);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD3, cyrotoMessage.MessageEntry.General.CustomField3);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD4, cyrotoMessage.MessageEntry.General.CustomField4);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_NAME_POSTED, cyrotoMessage.MessageEntry.General.NamePosted);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_FILENAME, cyrotoMessage.MessageEntry.General.FileName);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT, cyrotoMessage.MessageEntry.General.Subject);
            // Numbers, enums and booleans are stored through ToString; for example, 3 pages
            // becomes the text "3".
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_PAGES, cyrotoMessage.MessageEntry.General.Pages.ToString());

            // Both reception times pass through FormatDateAndTime, so they follow the configured
            // time base and capture setting.
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_CREATED, FormatDateAndTime(cyrotoMessage.MessageEntry.Reception.TimeStart));
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_RECEIVED, FormatDateAndTime(cyrotoMessage.MessageEntry.Reception.TimeEnd));

            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_CORRELATION, Convert.ToBase64String(cyrotoMessage.MessageEntry.Correlation));

            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_TYPE, cyrotoMessage.MessageEntry.Delivery.Type);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_PRIORITY, cyrotoMessage.MessageEntry.Delivery.Priority.ToString());
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_COST_CENTER, cyrotoMessage.MessageEntry.Delivery.CostCenter);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_SUSPECT_DUPLICATION, cyrotoMessage.MessageEntry.Delivery.SuspectedDuplication.ToString());
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_ERROR_CODE, cyrotoMessage.MessageEntry.Delivery.ErrorCode);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_NOTE, cyrotoMessage.MessageEntry.Delivery.Note);
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_COST, cyrotoMessage.MessageEntry.Delivery.Cost);

            // Delivery.Extensions is dereferenced directly as well, so it must be present for
            // these flag fields.
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_TERMINATION_FLAGS, cyrotoMessage.MessageEntry.Delivery.Extensions.TerminationFlags.ToString());
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_OPTION_FLAGS, cyrotoMessage.MessageEntry.Delivery.Extensions.OptionFlags.ToString());
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_FAX_RESOLUTION, cyrotoMessage.MessageEntry.Delivery.Extensions.FaxResolution.ToString());

            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_ARCHIVE, cyrotoMessage.MessageEntry.Delivery.Extensions.Archive.ToString());
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_REGISTERED_MESSAGE, cyrotoMessage.MessageEntry.Delivery.Extensions.RegisteredMessage.ToString());
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_SENDING_COPY, cyrotoMessage.MessageEntry.Delivery.Extensions.SendingCopy.ToString());
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_NOTIFICATION, cyrotoMessage.MessageEntry.Delivery.Extensions.DeliveryNotification.ToString());

            // IntendedSendTime uses its own ToString rather than FormatDateAndTime, so it gets no
            // time-base conversion.
            message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_SENDTIME, cyrotoMessage.MessageEntry.Delivery.IntendedSendTime.ToString());
            // The latest delivery time is added only when its Specified flag is set. Otherwise the
            // field is left out rather than holding a default value.
            if (cyrotoMessage.MessageEntry.Delivery.LatestDeliveryTimeSpecified)
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_DELIVERY_LATEST_DELIVERY_TIME, cyrotoMessage.MessageEntry.Delivery.LatestDeliveryTime.ToString());
            }

            // Only the first address is used when the originator has several. When both the
            // address list and Routing are missing, no service or number fields are added at all.
            if ((cyrotoMessage.MessageEntry.Originator != null) && (cyrotoMessage.MessageEntry.Originator.Address != null) && (cyrotoMessage.MessageEntry.Originator.Address.Length > 0))
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_SERVICE, cyrotoMessage.MessageEntry.Originator.Address[0].Service);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_NUMBER, cyrotoMessage.MessageEntry.Originator.Address[0].Number);
            }
            // If no address is specified, use the OriginatorInfo field for originator address
            else if (cyrotoMessage.MessageEntry.Routing != null)
            {
                _logger.Info("Originator entry is null. Parsing originator info field");

                string originatorService, originatorAddress;
                // A null or empty OriginatorInfo still yields two empty strings, so both fields
                // are added in this branch.
                ParseOriginatorOrRecipientInfoField(cyrotoMessage.MessageEntry.Routing.OriginatorInfo, out originatorService, out originatorAddress);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_SERVICE, originatorService);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_NUMBER, originatorAddress);
            }

            // The descriptive originator fields depend only on Originator being non-null,
            // whichever branch above supplied the service and number.
            if (cyrotoMessage.MessageEntry.Originator != null)
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_ADDRESSBOOK, cyrotoMessage.MessageEntry.Originator.AddressBook);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_SHORTNAME, cyrotoMessage.MessageEntry.Originator.ShortName);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_NAME, cyrotoMessage.MessageEntry.Originator.Name);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_TITLE, cyrotoMessage.MessageEntry.Originator.Title);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_COMPANY, cyrotoMessage.MessageEntry.Originator.Company);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_DEPARTMENT, cyrotoMessage.MessageEntry.Originator.Department);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_FREETEXT, cyrotoMessage.MessageEntry.Originator.FreeText);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_CORREL1, cyrotoMessage.MessageEntry.Originator.Correlation1);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_CORREL2, cyrotoMessage.MessageEntry.Originator.Correlation2);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_CORREL3, cyrotoMessage.MessageEntry.Originator.Correlation3);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ORIGINATOR_FIELD_CORREL4, cyrotoMessage.MessageEntry.Originator.Correlation4);

            }
            else
            {
                _logger.Warn("Originator information not found in the message");
            }

            // Uses the same three-way choice as the originator: the first address, else the parsed
            // Routing.OriginalRecipientInfo, else no service or number fields.
            if ((cyrotoMessage.MessageEntry.Recipient != null) && (cyrotoMessage.MessageEntry.Recipient.Address != null) && (cyrotoMessage.MessageEntry.Recipient.Address.Length > 0))
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_SERVICE, cyrotoMessage.MessageEntry.Recipient.Address[0].Service);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_NUMBER, cyrotoMessage.MessageEntry.Recipient.Address[0].Number);
            }
            // If no address is specified, use the OriginalRecipientInfo field
            else if (cyrotoMessage.MessageEntry.Routing != null)
            {
                _logger.Info("Recipient entry is null. Parsing recipient info field.");

                string recipientService, recipientAddress;
                ParseOriginatorOrRecipientInfoField(cyrotoMessage.MessageEntry.Routing.OriginalRecipientInfo, out recipientService, out recipientAddress);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_SERVICE, recipientService);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_NUMBER, recipientAddress);
            }

            // The normalized and localized addresses are added only when Routing exists.
            if (cyrotoMessage.MessageEntry.Routing != null)
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_NORMALIZED_ADDRESS, cyrotoMessage.MessageEntry.Routing.NormalizedAddress);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_LOCALIZED_ADDRESS, cyrotoMessage.MessageEntry.Routing.LocalizedAddress);
            }

            if (cyrotoMessage.MessageEntry.Recipient != null)
            {
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_ADDRESSBOOK, cyrotoMessage.MessageEntry.Recipient.AddressBook);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_SHORTNAME, cyrotoMessage.MessageEntry.Recipient.ShortName);

                
                // The recipient name comes from Routing.RecipientString, not from Recipient.Name.
                // When Routing is absent, the name is added as null.
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_NAME, cyrotoMessage.MessageEntry.Routing != null ? cyrotoMessage.MessageEntry.Routing.RecipientString : null);

                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_TITLE, cyrotoMessage.MessageEntry.Recipient.Title);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_COMPANY, cyrotoMessage.MessageEntry.Recipient.Company);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_DEPARTMENT, cyrotoMessage.MessageEntry.Recipient.Department);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_FREETEXT, cyrotoMessage.MessageEntry.Recipient.FreeText);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_CORREL1, cyrotoMessage.MessageEntry.Recipient.Correlation1);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_CORREL2, cyrotoMessage.MessageEntry.Recipient.Correlation2);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_CORREL3, cyrotoMessage.MessageEntry.Recipient.Correlation3);
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_CORREL4, cyrotoMessage.MessageEntry.Recipient.Correlation4);
            }
            else
            {
                _logger.Warn("Recipient information not found in the message");
            }

            // extensions fields
            if (cyrotoMessage.MessageEntry.ExtensionField != null)
            {
                // Each extension field becomes a message field keyed by its own Name.
                foreach (ExtensionFieldType field in cyrotoMessage.MessageEntry.ExtensionField)
                {
                    message.Fields.Add(field.Name, field.Value);
                }
            }

            // header details
            if (cyrotoMessage.MessageHeader != null)
            {
                // fill the To, cc, bcc fields
                StringBuilder sbTo = new StringBuilder();
                // One names builder and one services builder per recipient type, all filled in a
                // single pass over MessageHeader.Recipient.
                StringBuilder sbCc = new StringBuilder();
                StringBuilder sbBcc = new StringBuilder();

                StringBuilder sbToServices = new StringBuilder();
                StringBuilder sbCcServices = new StringBuilder();
                StringBuilder sbBccServices = new StringBuilder();

                if (cyrotoMessage.MessageHeader.Recipient != null)
                {
                    foreach (RecipientType recipient in cyrotoMessage.MessageHeader.Recipient)
                    {
                        // Any type other than CC or BCC falls into the To builders.
                        StringBuilder sbNames = sbTo;
                        StringBuilder sbNamesServices = sbToServices;

                        if (recipient.Type == RecipientTypeType.CC)
                        {
                            sbNames = sbCc;
                            sbNamesServices = sbCcServices;
                        }
                        if (recipient.Type == RecipientTypeType.BCC)
                        {
                            sbNames = sbBcc;
                            sbNamesServices = sbBccServices;
                        }

                        // Each address adds "service,number" to the services list and the number
                        // alone to the names list. A recipient without addresses adds only its
                        // Name, so the two lists can differ. For example, two To addresses FAX/111
                        // and FAX/222 give names "111;222" and services "FAX,111;FAX,222".
                        if (recipient.Address != null)
                        {
                            foreach (AddressType address in recipient.Address)
                            {
                                //name building for the to, cc, bcc recipients
                                AppendString2Builder(sbNamesServices, address.Service, ",", address.Number, ";");
                                AppendString2Builder(sbNames, address.Number, "", "", ";");
                            }
                        }
                        else
                        {
                            //name building for the to, cc, bcc recipients
                            AppendString2Builder(sbNames, recipient.Name, "", "", ";");
                        }
                    }
                }
                // All six fields are added even when empty, but only when MessageHeader exists.
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_TO_RECIPIENTS, sbTo.ToString());
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_CC_RECIPIENTS, sbCc.ToString());
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_BCC_RECIPIENTS, sbBcc.ToString());

                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_TO_RECIPIENT_SERVICES, sbToServices.ToString());
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_CC_RECIPIENT_SERVICES, sbCcServices.ToString());
                message.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_MESSAGE_BCC_RECIPIENT_SERVICES, sbBccServices.ToString());
            }

            // Every key/value pair in the registry table for this connection and queue becomes a
            // field. Each value is cast to string, so the table must hold strings.
            Hashtable queueAddresses = PRINOLORQueueAdressesRegistry.GetAddressesForQueue(_config.ConnectionName, message.QueueName);
            foreach (string strKey in queueAddresses.Keys)
            {
                message.Fields.Add(strKey, (string)queueAddresses[strKey]);
            }

            // The reflection walk starts with an empty prefix, and nested names are concatenated.
            // For example, the response's MessageEntry, then General, then Pages becomes the key
            // "MessageEntryGeneralPages".
            AddAllFields(message, cyrotoMessage, "");

            // The base class adds its own fields last, after the reflection walk.
            base.AddFields(message, cyrotoMessage);

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "AddFields");
        }

        /// <summary>
        /// Recursively flattens the public properties of o into fields named by the prefix plus the
        /// property name. Properties typed from this assembly are walked further, with an element
        /// index appended for arrays. All other values are stored as text.
        /// </summary>
        private void AddAllFields(Message message, object o, string prefix)
        {
            // An exception ends the walk of this call only; fields already added stay. A nested
            // call has its own catch, so its failure does not stop the parent's walk, and nothing
            // is rethrown to AddFields.
            try
            {
                foreach (PropertyInfo prop in o.GetType().GetProperties())
                {
                    // Skips content bodies, names ending in 1 to 4 (so Correlation1 to 4 and
                    // CustomField1 to 4 as well), Specified flags, image and selected-content
                    // views, and fields AddFields already adds by name, such as MessageID,
                    // FileName and Subject. It also skips every property reached under a prefix
                    // starting with MessageHeaderRecipient, such as "MessageHeaderRecipient0".
                    // Name tests are case-insensitive except the digit suffixes.
                    if ((prop.Name.ToLower() == "textcontent") ||
                        (prop.Name.ToLower() == "binarycontent") ||
                        (prop.Name.EndsWith("1") || prop.Name.EndsWith("2") || prop.Name.EndsWith("3") || (prop.Name.EndsWith("4"))) ||
                        (prop.Name.ToLower().EndsWith("specified")) ||
                        (prop.Name.ToLower().StartsWith("imageview")) ||
                        (prop.Name.ToLower().StartsWith("selectedcontent")) ||
                        (prefix.ToLower().StartsWith("messageheaderrecipient")) ||
                        (prop.Name.ToLower() == "messageentrycorrelation") ||
                        (prop.Name.ToLower() == "correlation") ||
                        (prop.Name.ToLower() == "messageid") ||
                        (prop.Name.ToLower() == "filename") ||
                        (prop.Name.ToLower() == "subject")
                        )
                    {
                        continue; //in Handheld messages we have two messagentry objects. 
                        //In this objects exists two objects Type with the same field names (Type1 & Type2) and 
                        //two objects SelectedcontentType with the same field names (SelectedcontentType1 and SelectedcontentType2)
                        //Because of this reason we skip the fields with Type1 and Type2, and SelectedcontentType1 and SelectedcontentType2
                    }
                    object val = prop.GetValue(o, null);
                    if (val == null)
                    {   //nullable type, value is not set

                        // A null value adds the property's own key with empty text instead of
                        // walking into it. For example, a missing Routing gives the field
                        // "MessageEntryRouting" with the value "".
                        message.Fields.Add(prefix + prop.Name, "");
                        _logger.Info("Mapping Fields ->" + prefix + prop.Name);

                        continue;
                    }
                    // Comparing the declared type's assembly with this one decides whether a value
                    // is walked into or stored as text.
                    if (prop.PropertyType.Assembly == Assembly.GetExecutingAssembly())
                    {
                        if (val.GetType().IsArray)
                        {
                            // Each element is walked with its index appended to the prefix, so
                            // element 0 of a property P under prefix X uses prefix "XP0".
                            object[] arrVal = (object[])val;
                            for (int i = 0; i < arrVal.Length; i++)
                            {
                                AddAllFields(message, arrVal[i], prefix + prop.Name + i.ToString());
                            }
                        }
                        else
                        {
                            AddAllFields(message, val, prefix + prop.Name);
                        }
                    }
                    else
                    {
                        // Values of types from outside this assembly, such as strings, numbers,
                        // enums and DateTime, are stored as their ToString text. DateTime values
                        // here are not formatted by FormatDateAndTime.
                        message.Fields.Add(prefix + prop.Name, val.ToString());
                        _logger.Info("Mapping Fields ->" + prefix + prop.Name);

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot retrieve mapping fields from TWS to the message", ex);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Appends strVal, delimit and strValue, and puts delimiter in front only when the builder
        /// already holds text, so lists never start with a separator. With delimit "," and
        /// delimiter ";", adding FAX/111 then FAX/222 gives "FAX,111;FAX,222". Null strings append
        /// nothing.
        /// </summary>
        private void AppendString2Builder(StringBuilder builder, string strVal, string delimit, string strValue, string delimiter)
        {
            if (builder.Length != 0)
                builder.Append(delimiter);

            builder.Append(strVal);
            builder.Append(delimit);
            builder.Append(strValue);
        }

        /// <summary>
        /// Format a date according to PRINOLOR configuration.
        /// </summary>
        /// <param name="dt">The date to format (UTC or local)</param>
        /// <returns>A user-friendly date and time string</returns>
        private string FormatDateAndTime(DateTime dt)
        {
            DateTime newDt;
            // The result is in UTC when CaptureUseUtcTime is set and in local time otherwise; a
            // conversion happens only when TimeBasePRINOLOR names the other base. The test is
            // exact and case-sensitive, so any value other than "UTC" is treated as local.
            // ToLocalTime and ToUniversalTime also depend on dt.Kind.
            if (_config.TimeBasePRINOLOR == "UTC")
            {
                if (_configuration.CaptureUseUtcTime)
                {
                    newDt = dt;
                }
                else
                {
                    newDt = dt.ToLocalTime();
                }
            }
            else
            {
                if (_configuration.CaptureUseUtcTime)
                {
                    newDt = dt.ToUniversalTime();
                }
                else
                {
                    newDt = dt;
                }
            }

            // Joins the current culture's short date pattern and long time pattern with one space.
            return newDt.ToShortDateString() + " " + newDt.ToLongTimeString();
        }

        /// <summary>
        /// Split the originator or recipient info field into:
        /// service
        /// address
        /// </summary>
        /// <param name="info">The info text, in the form "service$primaryaddress" or "address".</param>
        /// <param name="service">The service name, if specified; otherwise empty.</param>
        /// <param name="address">The primary address (i.e. FAX number).</param>
        private void ParseOriginatorOrRecipientInfoField(string info, out string service, out string address)
        {
            // Both outputs start empty so that each path leaves them defined even when only one of
            // them is set below.
            service = string.Empty;
            address = string.Empty;

            // Only the first two parts are used. "FAX$123" gives service "FAX" and address "123".
            // "123" gives an empty service. "A$B$C" drops "C". A null info gives empty values.
            string[] parts = (info ?? string.Empty).Split('$');
            // Split on a non-null string always returns at least one element, so this branch is
            // always taken, and empty info gives an empty address.
            if ((parts != null) && (parts.Length > 0))
            {
                if (parts.Length > 1)
                {
                    service = parts[0];
                    address = parts[1];
                }
                else
                {
                    address = parts[0];
                }
            }
        }

        #endregion

    }
}
