using Aspose.Email.Storage.Olm;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents OLM document information.
    /// </summary>
    public class OlmDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// List of the folder information.
        /// </summary>
        private readonly IList<OlmFolderInfo> _folders;

        /// <summary>
        /// Initializes a new instance of the <see cref="OlmDocumentInfo"/> class.
        /// </summary>
        internal OlmDocumentInfo(OlmStorage olmFile, long size) : base(EmailFileType.Olm, size)
        {
            // Folders are flattened into one list in depth-first order, each parent before its
            // subfolders.
            var folders = new List<OlmFolderInfo>();
            var availableFolders = olmFile.GetFolders();

            foreach (var folder in availableFolders)
            {
                // Top-level folders start with an empty parent path.
                AppendFolderInfo(folder, string.Empty, folders);
            }

            _folders = folders;
        }

        /// <summary>
        /// Gets the list of folders.
        /// </summary>
        public IList<OlmFolderInfo> Folders => _folders;

        /// <summary>
        /// Appends the folder information.
        /// </summary>
        private static void AppendFolderInfo(OlmFolder folder, string parentFolderPath, ICollection<OlmFolderInfo> folders)
        {
            string path;
            // Example: folder "Inbox" under parent "\Mail" gets path "\Mail\Inbox".
            if (!string.IsNullOrEmpty(folder.Name))
            {
                var name = folder.Name;
                path = parentFolderPath + "\\" + name;
                folders.Add(new OlmFolderInfo(path, folder.MessageCount));
            }
            else
            {
                // A nameless folder is not listed itself; its children get paths starting with a
                // double separator, such as "\\Child".
                path = "\\";
            }

            // Recursion depth follows the folder nesting depth.
            if (CollectionChecks.IsNotEmpty(folder.SubFolders))
            {
                foreach (var subFolder in folder.SubFolders)
                {
                    AppendFolderInfo(subFolder, path, folders);
                }
            }
        }
    }
}
