using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.SharePoint.Client;
using RallaVik.DMF.Extensibility;
using RallaVik.DMF.Interop;

namespace RallaVik.DMF.SendAsPdf.FileListCommands
{
    public partial class SendAsPdfCommand
    {
        public partial class PDF
        {
            /// <summary>
            /// Downloads the selected documents from their SharePoint sites into tempPath and
            /// returns the local files. Names are cleaned of characters a file name cannot hold,
            /// and a name that is already taken gets a "-n" suffix. A document that cannot be
            /// downloaded is logged and left out.
            /// </summary>
            private List<string> GetFilesFromSharePoint(IEnumerable<IDMFFileListItem> items, string tempPath, IDMFFileList fileList)
            {
                var localFiles = new List<string>();
                string listWebUrl = fileList.Items?.List?.ParentWebURL;
                foreach (var group in items.GroupBy(i => string.IsNullOrEmpty(i.SitePath) ? listWebUrl : i.SitePath))
                {
                    using (var context = new ClientContext(group.Key))
                    {
                        context.Credentials = CredentialCache.DefaultNetworkCredentials;
                        foreach (var item in group)
                        {
                            try
                            {
                                // FullFilePath is the document's URL; its path is the server-relative URL.
                                string serverRelativeUrl = Uri.UnescapeDataString(new Uri(item.FullFilePath).AbsolutePath);
                                string fileName = RemoveInvalidChars(Path.GetFileName(serverRelativeUrl));
                                string localPath = RenameDuplicateFiles(tempPath.TrimEnd('\\', '/'), fileName, 0);
                                using (var fileInfo = Microsoft.SharePoint.Client.File.OpenBinaryDirect(context, serverRelativeUrl))
                                using (var target = System.IO.File.Create(localPath))
                                {
                                    fileInfo.Stream.CopyTo(target);
                                }
                                localFiles.Add(localPath);
                            }
                            catch (Exception ex)
                            {
                                Logging.LogError(ex);
                            }
                        }
                    }
                }
                return localFiles;
            }
        }
    }
}
