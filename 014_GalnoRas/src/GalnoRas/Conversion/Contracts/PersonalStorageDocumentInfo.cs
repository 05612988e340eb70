/*
 * Summarizes an Aspose.Email personal storage. The constructor copies the root folder's display
 * name, password flag and content count. It then walks the folder tree once, building
 * PersonalStorageFolderInfo and PersonalStorageItemInfo objects. EnumerateFolders recurses
 * depth-first, attaching each folder to its parent, and calls ToPersonalStorageItemInfo for every
 * message in each non-root folder. All of this is read during construction, and the storage object
 * itself is not kept afterwards.
 */
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Contracts
{
    public class PersonalStorageDocumentInfo : DocumentInfo
    {
        private readonly bool _isPasswordProtected;

        private readonly string _rootFolderName;

        private readonly int _contentCount;

        /// <summary>
        /// Holds exactly one entry, the root folder; every other folder is reached through that
        /// entry's SubFolders.
        /// </summary>
        private readonly IList<PersonalStorageFolderInfo> _folders;

        internal PersonalStorageDocumentInfo(Aspose.Email.Storage.Pst.PersonalStorage personalStorage, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            _rootFolderName = personalStorage.RootFolder.DisplayName;
            _isPasswordProtected = personalStorage.Store.IsPasswordProtected;
            _contentCount = personalStorage.RootFolder.ContentCount;
            List<PersonalStorageFolderInfo> folders = new List<PersonalStorageFolderInfo>();
            // The null parent makes the root branch run and add the root to folders; the recursion
            // passes only non-null parents, so nothing else is ever added to this list.
            EnumerateFolders(personalStorage.RootFolder, null, folders);
            _folders = folders;
        }

        public bool IsPasswordProtected
        {
            get
            {
                return _isPasswordProtected;
            }
        }

        public string RootFolderName
        {
            get
            {
                return _rootFolderName;
            }
        }

        public int ContentCount
        {
            get
            {
                return _contentCount;
            }
        }

        public IList<PersonalStorageFolderInfo> Folders
        {
            get
            {
                return _folders;
            }
        }

        /// <summary>
        /// Builds the tree depth-first. With a null parent it creates the top entry and adds it to
        /// parentContentCollection. Otherwise it creates an entry for folder with its messages,
        /// hangs it under parentFolder, and descends from that new entry. Recursion depth equals
        /// the nesting depth of the folders.
        /// </summary>
        private static void EnumerateFolders(Aspose.Email.Storage.Pst.FolderInfo folder, PersonalStorageFolderInfo parentFolder, ICollection<PersonalStorageFolderInfo> parentContentCollection)
        {
            PersonalStorageFolderInfo newFolder = parentFolder;
            if (newFolder == null)
            {
                // The root entry gets an empty item list, so its ItemsCount is 0 even when
                // messages sit directly in the root; the document's ContentCount is read from the
                // library instead. A missing display name becomes "Root".
                newFolder = new PersonalStorageFolderInfo(folder.DisplayName ?? "Root", new List<PersonalStorageItemInfo>());
                parentContentCollection.Add(newFolder);
            }
            else
            {
                // ToList reads and converts every message of this folder now, before any of its
                // subfolders are visited.
                List<PersonalStorageItemInfo> items = (from m in folder.EnumerateMapiMessages()
                                                       select ToPersonalStorageItemInfo(m)).ToList();

                // For non-root folders a missing display name becomes "Unknown".
                PersonalStorageFolderInfo folderInfo = new PersonalStorageFolderInfo(folder.DisplayName ?? "Unknown", items);
                newFolder.AddSubFolder(folderInfo);
                // Subfolders of this folder are passed the new entry as their parent, so they
                // attach under it and not under parentFolder.
                newFolder = folderInfo;
            }

            if (!folder.HasSubFolders)
            {
                return;
            }

            foreach (Aspose.Email.Storage.Pst.FolderInfo subFolder in folder.GetSubFolders())
            {
                EnumerateFolders(subFolder, newFolder, parentContentCollection);
            }
        }

        /// <summary>
        /// Converts one message, reading three optional MAPI properties; a missing property leaves
        /// its default: size 0, an empty title, or a null creation time. Title comes from the
        /// conversation topic, while Subject is read separately from the message.
        /// </summary>
        private static PersonalStorageItemInfo ToPersonalStorageItemInfo(Aspose.Email.Mapi.MapiMessage mapiMessage)
        {
            Aspose.Email.Mapi.MapiProperty mapiMessageSize = mapiMessage.Properties[Aspose.Email.Mapi.KnownPropertyList.MessageSize];
            long size = 0;
            if (mapiMessageSize != null)
            {
                size = mapiMessageSize.GetLong();
            }

            Aspose.Email.Mapi.MapiProperty mapiConversationTopic = mapiMessage.Properties[Aspose.Email.Mapi.KnownPropertyList.ConversationTopic];
            string title = string.Empty;
            if (mapiConversationTopic != null)
            {
                title = mapiConversationTopic.GetString();
            }

            Aspose.Email.Mapi.MapiProperty mapiCreationTime = mapiMessage.Properties[Aspose.Email.Mapi.KnownPropertyList.CreationTime];
            DateTime? creationtime = null;
            if (mapiCreationTime != null)
            {
                // The creation time becomes the item's Sent value.
                creationtime = mapiCreationTime.GetDateTime();
            }

            // Recipients of each kind are joined with ";" in list order. For example, two To
            // recipients with addresses A and B give "A;B", and a message with no Cc recipients
            // gives an empty string.
            string to = string.Join(";", mapiMessage.Recipients.Where(message => message.RecipientType == Aspose.Email.Mapi.MapiRecipientType.MAPI_TO).Select(rec => rec.EmailAddress).ToArray());
            string cc = string.Join(";", mapiMessage.Recipients.Where(message => message.RecipientType == Aspose.Email.Mapi.MapiRecipientType.MAPI_CC).Select(rec => rec.EmailAddress).ToArray());
            string bcc = string.Join(";", mapiMessage.Recipients.Where(message => message.RecipientType == Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC).Select(rec => rec.EmailAddress).ToArray());

            return new PersonalStorageItemInfo(title, mapiMessage.SenderEmailAddress, to, cc, bcc, mapiMessage.Subject, creationtime, size, mapiMessage.Attachments.Count);
        }
    }
}
