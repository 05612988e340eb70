/*
 * Runs the optional document script before a document import and tells the script which part is
 * being imported. BodyAttachments is split into the IsBody items (innerResult) and the rest
 * (bodyResult); both lists, the mapped index, folder and batch fields, and a CurrentMsgInfo stored
 * under the key "CurrentMsgInfo" are passed to BeforeDocumentImport. The message list is then
 * rebuilt from the two lists, so the script's changes to them are kept and IsBody items come
 * first. The currAttachment and currPageList given to the constructor select whether the script
 * sees an attachment, a page list or the whole message.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
  internal class BeforeDocumentImportScriptCommand : CustomScriptCommand
  {
    private Attachment currAttachment;
    private List<Attachment> currPageList;

    public BeforeDocumentImportScriptCommand(
      Message message,
      IDocumentScript2 docScript,
      Attachment currAtt,
      List<Attachment> currentPageList)
      : base(message, docScript)
    {
      this.currAttachment = currAtt;
      this.currPageList = currentPageList;
    }

    public override bool Execute()
    {
      if (this._docScript != null)
      {
        LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Running custom document script before document import ...");
        try
        {
          List<Attachment> innerResult = this._message.BodyAttachments.FindAll(att => att.IsBody);
          List<Attachment> bodyResult = this._message.BodyAttachments.FindAll(att => !att.IsBody);
          CurrentMsgInfo currentMsgInfo = new CurrentMsgInfo();
          if (this.currAttachment != null)
          {
            int attachmentIndex = -1;
            // The index is the attachment's position within its own sub-list, matched by Id, or -1
            // if it is not there.
            attachmentIndex = !this.currAttachment.IsBody ? bodyResult.FindIndex(att => att.Id == this.currAttachment.Id) : innerResult.FindIndex(att => att.Id == this.currAttachment.Id);
            string importKind = this.currAttachment.IsBody ? "MESSAGE BODY" : "ATTACHMENT";
            currentMsgInfo.currentImport = importKind;
            currentMsgInfo.currentAttachment = attachmentIndex;
          }
          else if (this.currPageList != null && this.currPageList.Count > 0)
          {
            currentMsgInfo.currentAttachment = -1;
            currentMsgInfo.currentImport = "PAGE LIST";
            // Each page is located by Id among the non-body attachments. Example: pages matching
            // the second and fourth non-body attachments give [1, 3], and a page not found adds
            // -1.
            int pageIndex = -1;
            currentMsgInfo.currentPageList = new List<int>();
            for (int index = 0; index < this.currPageList.Count; ++index)
            {
              pageIndex = bodyResult.FindIndex(att => att.Id == this.currPageList[index].Id);
              currentMsgInfo.currentPageList.Add(pageIndex);
              pageIndex = -1;
            }
          }
          else
          {
            currentMsgInfo.currentImport = "MESSAGE";
            currentMsgInfo.currentAttachment = -1;
          }
          Dictionary<string, object> dictionary = new Dictionary<string, object>();
          dictionary.Add("CurrentMsgInfo", currentMsgInfo);
          this._docScript.BeforeDocumentImport(this._message.MappedIndexFields, this._message.MappedFolderFields, this._message.MappedBatchFields, innerResult, bodyResult, dictionary);
          // Rebuilding after the call puts IsBody items before all others, whatever the order was
          // before.
          this._message.BodyAttachments.Clear();
          this._message.BodyAttachments.AddRange(innerResult);
          this._message.BodyAttachments.AddRange(bodyResult);
        }
        catch (ScriptException ex)
        {
          this.OnScriptCustomError(this._message, ex.Message);
          LogRegistry.GetLoggerInstance().LogError(this.GetType(), "A script exception has been thrown from script ManageMessageFiles ... ", ex);
        }
        catch (System.Exception ex)
        {
          this.OnMessageError(this._message, MESSAGE_ERROR_CUSTOM_SCRIPT_FAILED);
          LogRegistry.GetLoggerInstance().LogError(this.GetType(), "An exception occured in custom script before document import ... ", ex);
          return false;
        }
      }
      return base.Execute();
    }
  }
}
