using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Web.Services.Description;
using System.Xml.Schema;
using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands;

namespace Galtarix.PRINOLOR.ImportConnector
{
    /// <summary>
    /// Errors the connector itself finds in a message while importing it (returned by the field
    /// handlers as int).
    /// </summary>
    public enum eConnectorError
    {
        HOTFOLDER_FAILED_UPDATE_XML_FIELDS = 1000,
        HOTFOLDER_FAILED_UPDATE_XML_FIELDS_FROM_ONE_FIELD_CONTAINER,
        HOTFOLDER_ATTACHMENT_CANT_BE_FOUND,
        REJECT_CONVERTED_ATTACHMENT,
        NO_VALUES_IN_FOLDER_INDEX_FIELDS,
        BATCH_DOCUMENTS_NO_PAGES,
        MAILBOX_TABLE_DEFINITON_NOT_EXIST,
        MAILBOX_TABLE_FIELD_INVALID_FIELD,
        BATCH_TABLE_COULD_NOT_GET_TABLE_INDEX_FIELDS,
        BARCH_TABLE_COULD_NOT_ADD_TABLE_NEW_ROW,
    }

    /// <summary>
    /// Errors of the Capture import steps, as the commands raise them (their GLOBAL_ERROR_*
    /// codes); the destination processor decides by them whether to stop.
    /// </summary>
    public enum KCIErrorCodes
    {
        kciErrorKfcRuntimeError = GaltarixCaptureCommandBase.GLOBAL_ERROR_CANNOT_CLOSE_BATCH,
        kciErrorKfcCreateBatch = GaltarixCaptureCommandBase.GLOBAL_ERROR_CANNOT_CREATE_BATCH,
        kciErrorKfcCreateDocument = GaltarixCaptureCommandBase.GLOBAL_ERROR_CANNOT_CREATE_DOCUMENT,
        kciErrorKfcInvalidLogin = GaltarixCaptureCommandBase.GLOBAL_ERROR_CANNOT_LOGIN_TO_KC,
        kciErrorKfcInvalidBatchclass = GaltarixCaptureCommandBase.GLOBAL_ERROR_BATCH_CLASS_DOES_NOT_EXIST,
        kciErrorKfcInvalidLicense = GaltarixCaptureCommandBase.GLOBAL_ERROR_OUT_OF_SCAN_LICENSES,
        kciErrorInvalidDoctypeId = GaltarixCaptureCommandBase.GLOBAL_ERROR_DOC_CLASS_DOES_NOT_EXIST,
        kciCaptureErrorConfiguration = GaltarixCaptureCommandBase.GLOBAL_ERROR_FOLDER_CLASS_DOES_NOT_EXIST,
        kciErrorProcessorComponent = 2000,
        kciErrorKfcInvalidWorkflow,
        kciErrorFieldIsMissing,
        kciErrorFieldDependencyIsMissing,
    }

    /// <summary>
    /// Errors of the index field mapping.
    /// </summary>
    public enum CcErrorCode
    {
        CC_INDEXING_FAILED = 3000,
        CC_FIELD_NAME_INVALID,
    }

    /// <summary>
    /// Counts of the messages this process received, per connection, for the web service's
    /// conversion error test.
    /// </summary>
    public class MessageStatistics
    {
        public enum ErrorType
        {
            None,
            DocConversionError,
        }

        private static readonly MessageStatistics _instance = new MessageStatistics();
        private readonly List<Tuple<DateTime, string, ErrorType>> _received = new List<Tuple<DateTime, string, ErrorType>>();

        public static MessageStatistics CreateInstance()
        {
            return _instance;
        }

        internal void AddReceivedMessage(string connectionName, ErrorType error)
        {
            lock (_received)
            {
                _received.Add(Tuple.Create(DateTime.Now, connectionName, error));
            }
        }

        public int GetReceivedMessageCount(int minutes, string connectionName)
        {
            return Count(minutes, connectionName, null);
        }

        public int GetReceivedMessageCountWithError(int minutes, string connectionName, ErrorType error)
        {
            return Count(minutes, connectionName, error);
        }

        private int Count(int minutes, string connectionName, ErrorType? error)
        {
            DateTime from = DateTime.Now.AddMinutes(-minutes);
            lock (_received)
            {
                _received.RemoveAll(r => r.Item1 < DateTime.Now.AddDays(-1));
                return _received.FindAll(r => r.Item1 >= from && r.Item2 == connectionName && (error == null || r.Item3 == error)).Count;
            }
        }
    }

    /// <summary>
    /// Endpoint behaviour that puts the XML schemas into the WSDL document itself instead of
    /// importing them from separate URLs, so simple SOAP clients can read the service description.
    /// </summary>
    public class FlatWsdl : IWsdlExportExtension, IEndpointBehavior
    {
        public void ExportContract(WsdlExporter exporter, WsdlContractConversionContext context)
        {
        }

        public void ExportEndpoint(WsdlExporter exporter, WsdlEndpointConversionContext context)
        {
            XmlSchemaSet schemaSet = exporter.GeneratedXmlSchemas;
            foreach (System.Web.Services.Description.ServiceDescription wsdl in exporter.GeneratedWsdlDocuments)
            {
                List<XmlSchema> imported = new List<XmlSchema>();
                foreach (XmlSchema schema in wsdl.Types.Schemas)
                {
                    foreach (XmlSchemaObject include in schema.Includes)
                    {
                        XmlSchemaImport import = include as XmlSchemaImport;
                        if (import != null)
                        {
                            foreach (XmlSchema s in schemaSet.Schemas(import.Namespace))
                            {
                                if (!imported.Contains(s)) imported.Add(s);
                            }
                        }
                    }
                    schema.Includes.Clear();
                }
                wsdl.Types.Schemas.Clear();
                foreach (XmlSchema s in imported)
                {
                    s.Includes.Clear();
                    wsdl.Types.Schemas.Add(s);
                }
            }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }

    public partial class ImageProcessingUtility
    {
        public enum eImgConvReturnStatus
        {
            IC_STATUS_OK = 0,
        }
    }
}

namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    /// <summary>
    /// Lock file states the lock delete worker acts on (LockStatus of a message lock file), named
    /// after the MessageLockStatus values the lock store writes. AddPagesMsg and
    /// ImportMsgWithErrorPages (message in Capture, not yet confirmed) are none of these, so the
    /// worker leaves them. Nothing here writes ConfirmPending or the confirm retry states
    /// (Confirmed, ConfirmFaultAppRej, ConfirmFault); a confirmed message's lock is OK.
    /// </summary>
    public static class eLockStatus
    {
        public const int Started = (int)Locking.MessageLockStatus.QUEUED_FOR_IMPORT;
        public const int Imported = (int)Locking.MessageLockStatus.StatusInProgress;
        public const int Stored = (int)Locking.MessageLockStatus.Delivered;
        public const int ConfirmPending = 30;
        public const int Confirmed = 50;
        public const int ConfirmFaultAppRej = 60;
        public const int ConfirmFault = 70;
        public const int OK = (int)Locking.MessageLockStatus.Confirmed;
    }
}
