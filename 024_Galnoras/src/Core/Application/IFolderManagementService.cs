/*
 * Declares folder operations for a user: creating the trash and folders from paths, resolving
 * folders by path, id or root, moving, updating, removing, sharing and unsharing them, and
 * reporting shared state and access level for a path.
 */
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    public interface IFolderManagementService
    {
        Folder CreateUserTrash(long userId);

        Folder CreateUserFolder(long userId, string path, decimal? preferencesId = null);

        Folder GetUserFolder(long userId, string path);

        Folder GetFolderAncestorOrSelf(long userId, string path);

        Folder GetShortcutFolder(long userId, string path);

        Folder GetRootFolder(long userId);

        Folder GetFolder(decimal folderId);

        /// <summary>
        /// Returns shortcut folders for one user and one StorageProvider value.
        /// </summary>
        Folder[] GetStorageProviderShortcuts(long userId, StorageProvider provider);

        bool UpdateFolder(Folder folder);
        
        bool RemoveFolder(Folder folder);

        bool RemoveFolder(decimal id);
    
        bool MoveFolder(long userId, Folder folder, string path);
        
        bool ShareFolder(decimal folderId, string[] sharers);

        bool UnshareFolder(decimal folderId);


        bool IsSharedFolder(long userId, string path);

        AccessLevel GetFolderAccessLevel(long userId, string path);
    }
}
