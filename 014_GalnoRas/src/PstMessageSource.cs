/*
 * Flattens a PST folder tree into named in-memory streams. Each message is extracted as a MAPI
 * item and saved into a MemoryStream in a format chosen by its runtime type. The stream is then
 * rewound and paired with a name built from the subject. Subfolders are walked after the folder's
 * own messages, so results come depth-first. Entries are produced lazily, one per step of the
 * enumeration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using GalnoRas.Conversion.Exceptions;

internal sealed partial class PstMessageSource : ArchiveHandlerBase<PersonalStorage>, IArchiveReader
{
    /// <summary>
    /// level is incremented and passed down on each recursion, giving the depth of the folder being
    /// read.
    /// </summary>
    internal IEnumerable<ArchiveEntry> PstMessageEnumerator(FolderInfo folder, int level)
    {
        // Folders with no content skip straight to their subfolders.
        if (folder.ContentCount != 0)
        {
            foreach (MessageInfo messageInfo in folder.EnumerateMessages())
            {
                // Each entry gets its own stream, which is handed to the NamedStream and not
                // disposed here.
                MemoryStream stream = new MemoryStream();
                IMapiMessageItem item = ejo().ExtractMessage(messageInfo).ToMapiMessageItem();
                string extension = string.Empty;
                if (item is MapiContact contact)
                {
                    contact.Save(stream, ContactSaveFormat.VCard);
                    extension = ResourceStrings.ggl(1300198108);
                }
                else if (item is MapiNote note)
                {
                    note.Save(stream, NoteSaveFormat.Msg);
                    extension = ResourceStrings.ggl(1300198091);
                }
                else if (item is MapiCalendar calendar)
                {
                    calendar.Save(stream, AppointmentSaveFormat.Msg);
                }
                else if (item is MapiTask task)
                {
                    task.Save(stream, TaskSaveFormat.Msg);
                    extension = ResourceStrings.ggl(1300198138);
                }
                else if (item is MapiMessage message)
                {
                    message.Save(stream, SaveOptions.DefaultMsgUnicode);
                    extension = ResourceStrings.ggl(1300198038);
                }
                else if (item is MapiDistributionList distributionList)
                {
                    distributionList.Save(stream);
                }
                else
                {
                    // An item of any type not matched above ends the enumeration with an exception
                    // that names its subject.
                    throw new GalnoRasConversionException(string.Concat(ResourceStrings.ggl(1300198017), messageInfo.Subject));
                }

                // The stream is rewound so consumers read the saved item from its start.
                stream.Seek(0L, SeekOrigin.Begin);
                string name = messageInfo.Subject;
                string fileExtension = ExtensionHelper.ecx(extension);
                // The suffix is compared ignoring case, so a subject that already ends with it is
                // not given a second one.
                if (!name.EndsWith(fileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    name = string.Concat(name, fileExtension);
                }
                yield return new NamedStream(name, stream);
            }
        }

        if (folder.HasSubFolders)
        {
            level++;
            foreach (FolderInfo subFolder in folder.GetSubFolders())
            {
                // Recursion yields each subfolder's whole subtree before moving to the next
                // sibling folder.
                foreach (ArchiveEntry entry in PstMessageEnumerator(subFolder, level))
                {
                    yield return entry;
                }
            }
        }
    }
}
