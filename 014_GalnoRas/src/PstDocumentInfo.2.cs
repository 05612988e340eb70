/*
 * Walks a personal storage folder tree depth first. Each message item is saved to an in-memory
 * stream in a format chosen by its MAPI type, then yielded under its subject with a matching
 * extension. A folder's own messages come before those of its subfolders. Work happens lazily, one
 * extraction per item as the caller enumerates. An item of an unrecognized type stops the walk
 * with a conversion exception that names its subject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using GalnoRas.Conversion.Exceptions;

internal sealed class PstDocumentInfo : LoadedDocument<PersonalStorage>, IArchiveDocument
{
    private IEnumerable<ArchiveEntry2> EnumerateFolders(FolderInfo folder, int depth)
    {
        // Folders with no content skip straight to their subfolders.
        if (folder.ContentCount != 0)
        {
            foreach (var messageInfo in folder.EnumerateMessages())
            {
                var stream = new MemoryStream();
                var item = GetDocument().ExtractMessage(messageInfo).ToMapiMessageItem();
                // Starts empty. The calendar and distribution-list cases set no extension, so for
                // those items it stays that way.
                var extension = string.Empty;

                // Cases are tested top to bottom, and the first matching type wins.
                switch (item)
                {
                    case MapiContact contact:
                        contact.Save(stream, ContactSaveFormat.VCard);
                        extension = ResourceStrings.GetString(1061120396);
                        break;
                    case MapiNote note:
                        note.Save(stream, NoteSaveFormat.Msg);
                        extension = ResourceStrings.GetString(1061120447);
                        break;
                    case MapiCalendar calendar:
                        calendar.Save(stream, AppointmentSaveFormat.Msg);
                        break;
                    case MapiTask task:
                        task.Save(stream, TaskSaveFormat.Msg);
                        extension = ResourceStrings.GetString(1061120430);
                        break;
                    case MapiMessage message:
                        message.Save(stream, Aspose.Email.SaveOptions.DefaultMsgUnicode);
                        extension = ResourceStrings.GetString(1061121626);
                        break;
                    case MapiDistributionList distributionList:
                        distributionList.Save(stream);
                        break;
                    default:
                        throw new GalnoRasConversionException(string.Concat(ResourceStrings.GetString(1061121649), messageInfo.Subject));
                }

                // Rewinds so the consumer reads the saved item from its start.
                stream.Seek(0L, SeekOrigin.Begin);
                var name = messageInfo.Subject;
                var translatedExtension = TextMappings.TranslateName(extension);
                // The suffix is added only when missing, compared case-insensitively, so a subject
                // that already ends with the translated extension in any letter case is not
                // suffixed twice.
                if (!name.EndsWith(translatedExtension, StringComparison.OrdinalIgnoreCase))
                {
                    name = string.Concat(name, translatedExtension);
                }

                yield return new NamedStream2(name, stream);
            }
        }

        if (!folder.HasSubFolders)
        {
            yield break;
        }

        depth++;
        // All entries of one subfolder, including its nested folders, are yielded before the next
        // sibling is visited.
        foreach (var subFolder in folder.GetSubFolders())
        {
            foreach (var entry in EnumerateFolders(subFolder, depth))
            {
                yield return entry;
            }
        }
    }
}
