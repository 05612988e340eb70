/*
 * Repository contract for Folder: a lookup by user and path, subfolders by path or by folder id,
 * storage folders for a preferences id, and sharing and size queries.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IFolderRepository : IRepository<Folder>
    {

        [GenerateKey("Folders", "Get_{0}_{1}", true)]
        Galnoras.Data.Folder Get(long userId, string path);

        Galnoras.Data.Folder[] GetSubfolders(long userId, string path);
        Galnoras.Data.Folder[] GetSubfolders(decimal folderId);

        [GenerateKey("Folders", "GetStorageFolders_{0}_{1}LLL", true)]
        Galnoras.Data.Folder[] GetStorageFolders(long userId, decimal storagePreferencesId);
        
        /// <summary>
        /// These sharing and size members carry no attributes. RemoveShared has one overload taking
        /// only the folder id and one that also takes a user id.
        /// </summary>
        Galnoras.Data.User[] GetSharers(decimal folderId);
        bool RemoveShared(decimal folderId);
        bool RemoveShared(long userId, decimal folderId);
        bool IsShared(long userId, string path);
        long GetFolderSize(long userId, string path);
    }
}
