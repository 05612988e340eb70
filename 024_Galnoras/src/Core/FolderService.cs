using Galnoras.Auxiliary;
using Galnoras.Data;
using Galnoras.Utils.Extensions.String;
using System;
using System.Text.RegularExpressions;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides low-level access to user folders functionality
    /// </summary>
    public class FolderService : ServiceBase<IFolderRepository>, IFolderService
    {
        /// <summary>
        /// Both the pattern and its replacement are read from resources, so what AdjustPath
        /// rewrites depends on those entries. The regex is compiled once and shared by every
        /// instance.
        /// </summary>
        private static Regex _underscores = new Regex(Resources.Application_FolderService_ReplaceSlashRegExp, RegexOptions.Compiled);

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderService"/> class.
        /// </summary>
        /// <param name="repository">
        /// The repository.
        /// </param>
        public FolderService(IFolderRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Gets the folder.
        /// </summary>
        /// <param name="folderId">
        /// The folder identifier.
        /// </param>
        /// <returns>
        /// The folder <see cref="Folder"/>.
        /// </returns>
        public Folder GetFolder(decimal folderId)
        {
            return _repository.Get(folderId);
        }

        /// <summary>
        /// Gets the folder.
        /// </summary>
        /// <param name="userId">
        /// The user identifier.
        /// </param>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The folder <see cref="Folder"/>.
        /// </returns>
        public Folder GetFolder(long userId, string path)
        {
            // The path is normalised the same way AddFolder and UpdateFolder normalise it before
            // storing, so a lookup compares like with like.
            var adjustedPath = AdjustPath(path);
            return _repository.Get(userId, adjustedPath);
        }

        /// <summary>
        /// Gets the folder.
        /// </summary>
        /// <param name="userId">
        /// The user identifier.
        /// </param>
        /// <param name="folderId">
        /// The folder identifier.
        /// </param>
        /// <param name="name">
        /// The folder name.
        /// </param>
        /// <returns>
        /// The folder <see cref="Folder"/>.
        /// </returns>
        public Folder GetSubfolder(long userId, decimal folderId, string name)
        {
            var parent = _repository.Get(folderId);
            // The combined path is not run through AdjustPath, unlike GetFolder(userId, path). The
            // parts are joined with a forward slash, as stored paths use.
            var path = string.IsNullOrEmpty(parent.Path) ? name : parent.Path + "/" + name;
            return _repository.Get(userId, path);
        }

        /// <summary>
        /// Gets the subfolders.
        /// </summary>
        /// <param name="userId">
        /// The user identifier.
        /// </param>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// Array of <see cref="Folder"/>
        /// </returns>
        public Folder[] GetSubfolders(long userId, string path)
        {
            // The path gets the same normalisation as GetFolder(userId, path) so it matches stored
            // paths.
            string adjustedPath = AdjustPath(path);
            return _repository.GetSubfolders(userId, adjustedPath);
        }

        /// <summary>
        /// Gets the subfolders.
        /// </summary>
        /// <param name="parentId">
        /// The parent id.
        /// </param>
        /// <returns>
        /// Array of <see cref="Folder"/>
        /// </returns>
        public Folder[] GetSubfolders(decimal parentId)
        {
            return _repository.GetSubfolders(parentId);
        }

        /// <summary>
        /// Gets the storage folders.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <param name="storagePreferencesId">
        /// The storage preferences id.
        /// </param>
        /// <returns>
        /// The <see cref="Folder"/>.
        /// </returns>
        public Folder[] GetStorageFolders(long userId, decimal storagePreferencesId)
        {
            return _repository.GetStorageFolders(userId, storagePreferencesId);
        }

        /// <summary>
        /// Gets the folder sharers.
        /// </summary>
        /// <param name="folderId">
        /// The folder id.
        /// </param>
        /// <returns>
        /// Array of <see cref="User"/>
        /// </returns>
        public User[] GetFolderSharers(decimal folderId)
        {
            return _repository.GetSharers(folderId);
        }

        /// <summary>
        /// Adds the specified folder.
        /// </summary>
        /// <param name="folder">
        /// The folder.
        /// </param>
        /// <returns>
        /// true or false
        /// </returns>
        public bool AddFolder(Folder folder)
        {
            folder.Path = AdjustPath(folder.Path);
            // A new folder gets one UTC instant for both timestamps, so ModifiedOn equals
            // CreatedOn until something changes it.
            folder.CreatedOn = folder.ModifiedOn = DateTime.Now.ToUniversalTime();
            return _repository.Add(folder);
        }

        /// <summary>
        /// Updates the specified folder.
        /// </summary>
        /// <param name="folder">
        /// The folder.
        /// </param>
        /// <returns>
        /// true or false
        /// </returns>
        public bool UpdateFolder(Folder folder)
        {
            // The path is normalised again on update, but ModifiedOn is left as it is.
            folder.Path = AdjustPath(folder.Path);

            return _repository.Update(folder);
        }

        /// <summary>
        /// Removes the specified folder.
        /// </summary>
        /// <param name="folderId">
        /// The folder.
        /// </param>
        /// <returns>
        /// true or false
        /// </returns>
        public bool RemoveFolder(decimal folderId)
        {
            var folder = GetFolder(folderId);
            return _repository.Remove(folder);
        }

        public bool RemoveFolder(long userId, string path)
        {
            // GetFolder normalises the path before the lookup, so the raw caller path is fine
            // here.
            var folder = GetFolder(userId, path);
            return _repository.Remove(folder);
        }

        /// <summary>
        /// Removes the shared folder
        /// </summary>
        /// <param name="folderId">ID of the folder to be removed</param>
        public bool RemoveSharedFolder(decimal folderId)
        {
            return _repository.RemoveShared(folderId);
        }

        public bool RemoveSharedFolder(long userId, decimal folderId)
        {
            return _repository.RemoveShared(userId, folderId);
        }

        public bool IsSharedFolder(long userId, string path)
        {
            // The path goes to the repository as given, without AdjustPath, so it must already be
            // in stored form. GetFolderSize below does the same.
            return _repository.IsShared(userId, path);
        }

        public long GetFolderSize(long userId,string path)
        {
            return _repository.GetFolderSize(userId,path);
        }

        /// <summary>
        /// Adjusts paths to look the same
        /// </summary>
        /// <param name="path">The path.</param>
        public static string AdjustPath(string path)
        {
            // Null and empty input both yield an empty string, so callers never get null back.
            if (!String.IsNullOrEmpty(path))
            {
                var pathWithUnderscores = _underscores.Replace(path, Resources.Application_FolderService_ReplaceSlashWith);
                // Trimming runs after the replacement, so slashes at either end are removed even
                // if the replacement leaves them there. For example, if the pattern leaves
                // "/docs/" untouched, the result is "docs". A path made only of slashes becomes
                // empty.
                var trimmedPath = pathWithUnderscores.Trim(new[] { '/' });
                return trimmedPath;
            }

            return string.Empty;
        }
    }
}
