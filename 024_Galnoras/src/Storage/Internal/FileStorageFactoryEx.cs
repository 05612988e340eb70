/*
 * Picks a file storage backend for a user, folder or document by finding the storage preferences
 * that apply. The most specific preferences win: a document's own, then its folder's, then the
 * owner's primary ones. Documents and folders are resolved through their folder's owner and end in
 * the user-id overload.
 */
using System.IO;
using System.Web;
using Galnoras.Core;
using Galnoras.Data;
using StructureMap;

namespace Galnoras.Storage.Internal
{
    public static class FileStorageFactoryEx
    {
        public static IFileStorage CreateUnwrapped(string root, long userId, StoragePreferences preferences = null, bool cacheable = true)
        {
            var service = ObjectFactory.GetInstance<IStoragePreferencesService>();
            // Preferences passed in are used as given; the service is asked for the user's primary
            // preferences only when none were passed.
            preferences = preferences ?? service.GetUserPrimaryPreferences (userId);
            // With no preferences found, the fallback is local storage keyed by the user id as a
            // string.
            return preferences == null ? new LocalFileStorage(root, userId.ToString()) : (IFileStorage) FileStorageFactory.Create(preferences, root, userId.ToString(), cacheable);
        }

        public static IFileStorage CreateUnwrapped(string root, Document document)
        {
            var folderService = ObjectFactory.GetInstance<IFolderService>();
			// A document with no FolderId looks up folder id 0.
			var folder = folderService.GetFolder(document.FolderId ?? 0m);

            // The document's own preferences take priority over its folder's.
            if (document.StoragePreferencesId != null)
            {
                var service = ObjectFactory.GetInstance<IStoragePreferencesService>();
                return CreateUnwrapped(root, folder.UserId, service.GetPreferences(document.StoragePreferencesId.Value));
            }

            return CreateUnwrapped(root, folder);
        }

        public static IFileStorage CreateUnwrapped(string root, Folder folder)
        {
            if (folder.StoragePreferencesId != null)
            {
                var service = ObjectFactory.GetInstance<IStoragePreferencesService>();
                return CreateUnwrapped(root, folder.UserId, service.GetPreferences(folder.StoragePreferencesId.Value));
            }

            // With no folder preferences, the owner's primary preferences are looked up.
            return CreateUnwrapped(root, folder.UserId);
        }

        /// <summary>
        /// Unlike the CreateUnwrapped overloads, this looks up no preferences and builds
        /// GalnorasFileStorage from the root and user id alone.
        /// </summary>
        public static IFileStorage Create(string root, long userId)
        {
            return new GalnorasFileStorage(root, userId);
        }
    }
}
