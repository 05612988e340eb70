/*
 * Reads PST messages as in-memory EML streams for container conversion. The root folder's display
 * name is split on backslashes into path segments, and GetFiles walks the folder tree depth-first.
 * A folder yields its messages only when its depth equals the last segment's index and its name
 * matches that segment.
 */
using System;
using System.IO;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using GalnoRas.Conversion.Contracts;

/// <summary>
/// Handler for manipulations with Pst documents
/// </summary>
internal sealed class PstFolderSource : LoadHandler<PersonalStorage>, IDocumentContainerLoadHandler
{
    /// <summary>
    /// Gets all conteiner documents
    /// </summary>
    /// <returns>Returns enumerable files</returns>
    public System.Collections.Generic.IEnumerable<FileContent> GetDocuments()
    {
        var document = GetWrapped();
        return GetFiles(document.RootFolder, document.RootFolder.DisplayName.Split('\\'));
    }

    private System.Collections.Generic.IEnumerable<FileContent> GetFiles(FolderInfo info, string[] split, int idx = 0)
    {
        // For a root named "Inbox", split has one segment, so only the root at idx 0 can match,
        // and its subfolders, visited at idx 1, never yield.
        if (info.ContentCount > 0 && idx == split.Length - 1 && info.DisplayName == split[idx])
        {
            MessageInfoCollection messageInfos = info.GetContents(0, info.ContentCount);
            foreach (MessageInfo message in messageInfos)
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                GetWrapped().SaveMessageToStream(message.EntryIdString, ms);
                ms.Seek(0, SeekOrigin.Begin);
                yield return new MessageContent(message.Subject, ms);
            }
        }

        if (info.HasSubFolders)
        {
            idx++;
            foreach (FolderInfo subInfo in info.GetSubFolders())
            {
                foreach (FileContent fc in GetFiles(subInfo, split, idx))
                    yield return fc;
            }
        }
    }
}
