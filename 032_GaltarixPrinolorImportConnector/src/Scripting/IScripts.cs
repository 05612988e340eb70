using System;
using System.Collections.Generic;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Scripting
{
    /// <summary>
    /// User batch naming script: gives the Capture batch name for the messages of one batch.
    /// </summary>
    public interface IBatchNameFormatter
    {
        string GetBatchName(ReadonlyMessage[] msg);
    }

    /// <summary>
    /// First-generation document script.
    /// </summary>
    public interface IDocumentScript
    {
        void BeforeDocumentImport(IDictionary<string, string> indexFields, IDictionary<string, string> batchFields, List<Attachment> messageBody, List<Attachment> attachments);
    }

    /// <summary>
    /// Document script: may change the mapped fields and the body/attachment lists before the
    /// message and each document are imported, and manage the message files.
    /// </summary>
    public interface IDocumentScript2
    {
        void BeforeMessageImport(IDictionary<string, string> indexFields, IDictionary<string, string> folderFields, IDictionary<string, string> batchFields, List<Attachment> messageBody, List<Attachment> attachments, object extension);
        void BeforeDocumentImport(IDictionary<string, string> indexFields, IDictionary<string, string> folderFields, IDictionary<string, string> batchFields, List<Attachment> messageBody, List<Attachment> attachments, object extension);
        void ManageMessageFiles(ReadonlyMessage message, List<Attachment> messageBody, List<Attachment> attachments, object extension);
    }

    /// <summary>
    /// Re-route script: may change the message's destination, split or reject it.
    /// </summary>
    public interface IReRouteScript
    {
        eMessageScriptCode ReRoute(Message message, Object extension);
    }
}
