/*
 * Service contract for Folder. Reads work by id, by user and path, or by parent id and name, and
 * it lists subfolders, storage folders and sharers. Writes cover add, update, removal by id or by
 * path, and removal of sharing, plus checks for sharing and size. Writes carry ChangesMade for
 * Folder and Log, and every Get member carries Log.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IFolderService
    {

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Folder GetFolder(decimal folderId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Folder GetFolder(long userId, string path);

        /// <summary>
        /// GetSubfolder has no repository counterpart of that name; it takes the user id, the
        /// parent folder id and the subfolder name.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Folder GetSubfolder(long userId, decimal folderId, string name);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Folder[] GetSubfolders(long userId, string path);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Folder[] GetSubfolders(decimal folderId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Folder[] GetStorageFolders(long userId, decimal storagePreferencesId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.User[] GetFolderSharers(decimal folderId);

        /// <summary>
        /// Adding and removing by folder id carry CapacityCheck on "file_storage_space"; removal by
        /// user and path does not.
        /// </summary>
        [ChangesMade(typeof(Folder))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        [CapacityCheck("file_storage_space", typeof(Folder))]
        bool AddFolder(Galnoras.Data.Folder folder);

        [ChangesMade(typeof(Folder))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateFolder(Galnoras.Data.Folder folder);

        [ChangesMade(typeof(Folder))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        [CapacityCheck("file_storage_space", typeof(Folder))]
        bool RemoveFolder(decimal folderId);

        [ChangesMade(typeof(Folder))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveFolder(long userId, string path);


        [ChangesMade(typeof(Folder))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveSharedFolder(decimal folderId);

        [ChangesMade(typeof(Folder))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveSharedFolder(long userId, decimal folderId);

        /// <summary>
        /// IsSharedFolder carries only IfUsage, naming the same "file_storage_space". GetFolderSize
        /// has no attribute and returns a long.
        /// </summary>
        [IfUsage("file_storage_space")]
        bool IsSharedFolder(long userId, string path);

        long GetFolderSize(long userId, string path);
    }
}
