/*
 * Runs the optional document script before a message is imported. BodyAttachments is split into
 * the IsBody items and the rest, both lists and the mapped index, folder and batch fields go to
 * BeforeMessageImport with null extra data, and the list is rebuilt from the two lists with the
 * IsBody items first.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
  internal class BeforeMessageImportScriptCommand : CustomScriptCommand
  {
    public BeforeMessageImportScriptCommand(Message message, IDocumentScript2 docScript)
      : base(message, docScript)
    {
    }

    public override bool Execute()
    {
      if (this._docScript != null)
      {
        LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Running custom document script before message import ...");
        try
        {
          List<Attachment> innerResult = this._message.BodyAttachments.FindAll(att => att.IsBody);
          List<Attachment> bodyResult = this._message.BodyAttachments.FindAll(att => !att.IsBody);
          this._docScript.BeforeMessageImport(this._message.MappedIndexFields, this._message.MappedFolderFields, this._message.MappedBatchFields, innerResult, bodyResult, (object) null);
          // The rebuild keeps any items the script added, removed or reordered in either list.
          this._message.BodyAttachments.Clear();
          this._message.BodyAttachments.AddRange(innerResult);
          this._message.BodyAttachments.AddRange(bodyResult);
        }
        catch (ScriptException ex)
        {
          this.OnScriptCustomError(this._message, ex.Message);
          LogRegistry.GetLoggerInstance().LogError(this.GetType(), "A script exception has been thrown from script before message import ... ", ex);
        }
        catch (System.Exception ex)
        {
          this.OnMessageError(this._message, MESSAGE_ERROR_CUSTOM_SCRIPT_FAILED);
          LogRegistry.GetLoggerInstance().LogError(this.GetType(), "An exception occured in custom script before message import ... ", ex);
          return false;
        }
      }
      return base.Execute();
    }
  }
}
