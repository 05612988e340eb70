/*
 * Walks a PST folder tree recursively and yields the items of folders that match the requested
 * path as MSG streams named by subject. Each item is extracted, converted to its specific MAPI
 * type and saved in that type's MSG format. Entries from subfolders are forwarded lazily through
 * nested enumerators.
 */
using System.Runtime.Versioning;
using Aspose.Email.Storage.Pst;
using System.Collections.Generic;
using GalnoRas.Conversion.Exceptions;
using System.IO;
using Aspose.Email;
using Aspose.Email.Mapi;

/// <summary>
/// Personal storage loader class.
/// </summary>
internal sealed partial class PstHandler : ArchiveWrapper<PersonalStorage>, IEntryEnumerable
{
    /// <summary>
    /// Here depth is the index into path for the current folder. Only the last segment is compared
    /// against a folder name; ancestor names are not checked. For example, with path
    /// {"Root","Inbox"}, any folder named "Inbox" at depth 1 is yielded, whatever its parent's
    /// name.
    /// </summary>
    private IEnumerable<ConvertibleEntry> EnumerateFolder(FolderInfo folder, string[] path, int depth)
    {
        // The ContentCount check skips GetContents for empty folders; the depth check limits
        // yielding to the single target level.
        if (folder.ContentCount > 0 && depth == path.Length - 1 && folder.DisplayName == path[depth])
        {
            using (var enumerator = folder.GetContents(0, folder.ContentCount).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var messageInfo = enumerator.Current;
                    var memoryStream = new MemoryStream();
                    // The type checks run in order contact, note, calendar, task, message,
                    // distribution list; each uses that type's own MSG save call.
                    var msg = this.Source().ExtractMessage(messageInfo).ToMapiMessageItem();
                    var contact = msg as MapiContact;
                    if (contact != null)
                    {
                        contact.Save(memoryStream, ContactSaveFormat.Msg);
                    }
                    else
                    {
                        var note = msg as MapiNote;
                        if (note != null)
                        {
                            note.Save(memoryStream, NoteSaveFormat.Msg);
                        }
                        else
                        {
                            var appointment = msg as MapiCalendar;
                            if (appointment != null)
                            {
                                appointment.Save(memoryStream, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                            }
                            else
                            {
                                var task = msg as MapiTask;
                                if (task != null)
                                {
                                    task.Save(memoryStream, TaskSaveFormat.Msg);
                                }
                                else
                                {
                                    var message = msg as MapiMessage;
                                    if (message != null)
                                    {
                                        // A plain message is saved as Unicode MSG through the
                                        // default options.
                                        message.Save(memoryStream, SaveOptions.DefaultMsgUnicode);
                                    }
                                    else
                                    {
                                        // An item of any other type stops the whole enumeration
                                        // with a conversion exception naming its subject.
                                        var dl = msg as MapiDistributionList;
                                        if (dl != null)
                                        {
                                            dl.Save(memoryStream);
                                        }
                                        else
                                            throw new GalnoRasConversionException("Cant parse MapiItem " + messageInfo.Subject);
                                    }
                                }
                            }
                        }
                    }
                    memoryStream.Seek(0L, SeekOrigin.Begin);
                    // The stream was rewound above so the consumer reads the MSG from its first
                    // byte.
                    yield return new EntryStream(messageInfo.Subject, memoryStream);
                }
            }
        }
        if (folder.HasSubFolders)
        {
            // Depth is incremented once before the loop, so every child is visited at depth + 1.
            // Recursion continues below the target level even though deeper folders can no longer
            // match.
            depth++;
            using (var enumerator3 = folder.GetSubFolders().GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    var subFolder = enumerator3.Current;
                    using (var enumerator2 = this.EnumerateFolder(subFolder, path, depth).GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            var entry = enumerator2.Current;
                            yield return entry;
                        }
                    }
                }
            }
        }
    }
}
