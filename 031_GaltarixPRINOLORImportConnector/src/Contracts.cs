using System;
using System.Collections.Generic;
using System.Xml;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector
{
    /// <summary>
    /// One step of importing messages into Capture; Execute returns false on failure and
    /// GetLastError then gives the error code.
    /// </summary>
    internal interface IGaltarixCaptureCommand
    {
        bool Execute();
        int GetLastError();
    }

    /// <summary>
    /// One step of the connector's startup; GetResult gives what the step produced.
    /// </summary>
    internal interface IStartupCommand
    {
        bool Execute();
        object GetResult();
    }

    /// <summary>
    /// Messages of one destination waiting for import, per batch class.
    /// </summary>
    internal interface IMessageQueue
    {
        void QueueMessage(Message message);
        List<Message> GetBatchClassMsgQueue(string sBatchClassName);
        List<string> GetBatchClassNameList();
        int GetTimeToExpirationSeconds(string sBatchClassName);
        bool HasExpired(string sBatchClassName);
        List<Message> GetMessages(string sBatchClassName);
        List<Message> GetMessages();
        int GetQueueID();
        int GetMessageCount();
        void Reset();
        void Reset(string sBatchClassName);
    }

    /// <summary>
    /// Scripts a destination processor holds.
    /// </summary>
    public enum scriptType
    {
        RerouteScript,
    }

    /// <summary>
    /// A destination: imports queued messages into Capture.
    /// </summary>
    internal interface IMessageProcessor
    {
        object GetScript(scriptType type);
        IMessageQueue GetQueue();
        DestinationConfig GetConfig();
        bool HasConfigErrors();
        bool HasStopSignal();
        string GetLastError();
        ConnectionConfig GetConnectionConfig();
        Destination.ProcessMessageResult Process(List<Message> messageList);
        bool StartupConfigCheck();
        bool IsConfigurationOk();
    }

    /// <summary>
    /// A message source: hands out message headers, loads their content and confirms them to
    /// the communication server.
    /// </summary>
    internal interface IMessageProvider : IDisposable
    {
        void InitializeProvider();
        void FinalizeProvider();
        Message GetNextMessageHeader();
        void RetreiveMessage(Message message, IMessageProcessor processor);
        void ConfirmMessage(Message message);
        void ConfirmMessages(List<Message> messages);
        void OnConfirmMessageEx(Message message, List<XmlDocument> documents, out List<Message> splitMessages);
        void OnConfirmMessageEx(Message message, List<MsgSubdivision> subdivisions, out List<Message> splitMessages);
        string GetLastSystemError();
        bool IsLicenseOk();
    }
}

namespace Galtarix.PRINOLOR.ImportConnector.Licensing
{
    /// <summary>
    /// Licences of the connector: the whole product and per connection feature licences.
    /// </summary>
    internal interface ILicenseProvider
    {
        bool ReserveLicense();
        bool CommitLicense();
        bool RollbackReservedLicense();
        bool IsLicenseOk();
        bool IsEvalLicense { get; }
        bool ReserveFeatureLicense(string connection, eKICEDFeatures featureID);
        bool IsFeatureLicenseOk(string connection, eKICEDFeatures feature);
        bool CommitFeatureLicenses();
        void RollbackFeatureLicenses();
        void InitLicense(string stationID);
        void ResetFeatureLicenses();
        KICEDLicenseInfo[] GetLicenseInfo();
    }
}

namespace Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup
{
    /// <summary>
    /// Compares a message value with one configured routing value.
    /// </summary>
    internal interface IParamComparer
    {
        bool Match(string compared);
    }

    /// <summary>
    /// Finds the destination processor for a message.
    /// </summary>
    internal interface IDestinationLookup
    {
        IMessageProcessor GetDestination();
    }
}

namespace Galtarix.Prinolor.CalreMex.Service
{
    /// <summary>
    /// Requests and replies between the service master and its worker processes.
    /// </summary>
    public enum eGARDANIXMessage
    {
        RequestStatus,
        RequestStop,
        ResponseStatus,
    }

    /// <summary>
    /// Startup state a worker reports to the master.
    /// </summary>
    public enum eGARDANIXStausMessage
    {
        Starting,
        Started,
        StartupError,
    }
}
