namespace Galnoras.Core.Application
{
	using System;
	using System.Linq;
	using System.IO;

	using Galnoras.Data;
	using Galnoras.Threading;
	using Galnoras.Auxiliary;
	using Galnoras.Common;
	using Galnoras.Services;

	/// <summary>
	/// Folder management service.
	/// </summary>
	public class FolderManagementService : IFolderManagementService
	{
		private IFolderService _folderService;
		private IAccountManagementService _accountMgmtService;
		private IStoragePreferencesService _preferencesService;

		/// <summary>
		/// Folder management service constructor.
		/// </summary>
		/// <param name="folderSvc">The folder service instance.</param>
		/// <param name="accountMgmtSvc">The account management service instance.</param>
		/// <param name="preferencesSvc">The storage preferences service instance.</param>
		public FolderManagementService(IFolderService folderSvc, IAccountManagementService accountMgmtSvc, IStoragePreferencesService preferencesSvc)
		{
			this._folderService = folderSvc;
			this._accountMgmtService = accountMgmtSvc;
			this._preferencesService = preferencesSvc;
		}

		/// <summary>
		/// Create new server user trash folder (if not exists) based on user configuration.
		/// </summary>
		public Folder CreateUserTrash(long userId)
		{
			Throw.IfNotGreater(userId, 0, "Invalid user id");

			//create placeholder media folder
			this.CreatePlaceholderFolder(userId);

			//create trash folder then
			return CreateUserFolder(userId,
				Path.Combine(Constants.BaseMediaExternalFolder, Constants.FolderForMedia, userId.ToString(), Constants.TrashFolderActualName));
		}

		/// <summary>
		/// Create new user folder (if not exists) based on server configuration.
		/// </summary>
		public Folder CreateUserFolder(long userId, string path, decimal? preferencesId = null)
		{
			Throw.IfNotGreater(userId, 0, "Invalid user id");
			Throw.IfNull(path, "Path is null");

				// Missing parent folders are created too; an existing folder is returned
				// unchanged.
				return CreateFolderForUser(userId, path, preferencesId);
		}

		/// <summary>
		/// Get user folder entity by user folder path.
		/// </summary>
		public Folder GetUserFolder(long userId, string path)
		{
			return FindUserFolder(userId, path);
		}

		/// <summary>
		/// Get folder by identity.
		/// </summary>
		public Folder GetFolder(decimal folderId)
		{
			return this._folderService.GetFolder(folderId);
		}

		/// <summary>
		/// Get folder closest to root or subfolder containing or equal to folder by path.
		/// </summary>
		public Folder GetFolderAncestorOrSelf(long userId, string path)
		{
			Throw.IfNotGreater(userId, 0, "Invalid user id");
			Throw.IfNull(path, "Path is null");

			return FindFolderAncestorOrSelf(userId, path);
		}

		/// <summary>
		/// Get shortcut folder by FULL path
		/// </summary>
		public Folder GetShortcutFolder(long userId, string path)
		{
			Throw.IfNotGreater(userId, 0, "Invalid user id");
			Throw.IfNull(path, "Path is null");

			return this.FindShortcutFolderByFullPath(userId, path);
		}

		/// <summary>
		/// Get root folder.
		/// </summary>
		public Folder GetRootFolder(long userId)
		{
			Throw.IfNotGreater(userId, 0, "Invalid user id");

			// The root folder is the one whose path is empty.
			return GetUserFolder(userId, string.Empty);
		}

		/// <summary>
		/// Get shortcuts list for specific storage type
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="provider"></param>
		/// <returns></returns>
		public Folder[] GetStorageProviderShortcuts(long userId, StorageProvider provider)
		{
			Throw.IfNotGreater(userId, 0, "Invalid user id");

			StoragePreferences preferences = this._preferencesService.GetUserPreferences(userId, provider);
			// A user with no preferences for the provider gets an empty array, not null.
			return preferences == null
				? new Folder[0]
				: this._folderService.GetStorageFolders(userId, preferences.Id);
		}

		/// <summary>
		/// Update folder.
		/// </summary>
		public bool UpdateFolder(Folder folder)
		{
			Throw.IfNull(folder, "Folder is null");

			return this._folderService.UpdateFolder(folder);
		}

		/// <summary>
		/// Remove folder.
		/// </summary>
		public bool RemoveFolder(decimal id)
		{
			Throw.IfNotGreater(id, 0, "Invalid folder id");

			Folder folder = GetFolder(id);

			return RemoveFolder(folder);
		}

		/// <summary>
		/// Remove folder.
		/// </summary>
		public bool RemoveFolder(Folder folder)
		{
			Throw.IfNull(folder, "Folder is null");

			return RemoveFolderRecursively(folder);
		}

		/// <summary>
		/// Move folder to new location.
		/// </summary>
		public bool MoveFolder(long userId, Folder folder, string path)
		{
			Throw.IfNotGreater(userId, 0, "Invalid user id");
			Throw.IfNull(folder, "Folder is null");
			Throw.IfNull(path, "Path is null");

			string parentFolderPath = Path.GetDirectoryName(path);
			// The new parent is created if missing. The moved folder takes the parent's user and
			// storage preferences, so moving into a shared folder hands it to that folder's owner.
			Folder parentFolder = CreateUserFolder(userId, parentFolderPath);

			folder.Name = Path.GetFileName(path);
			folder.Path = Path.Combine(parentFolder.Path, folder.Name);
			folder.ParentId = parentFolder.Id;
			folder.UserId = parentFolder.UserId;
			folder.StoragePreferencesId = parentFolder.StoragePreferencesId;

			return this._folderService.UpdateFolder(folder);
		}

		/// <summary>
		/// Manage folder sharers.
		/// </summary>
		public bool ShareFolder(decimal folderId, string[] sharers)
		{
			Throw.IfNotGreater(folderId, 0, "Invalid folder id");
			Throw.IfNull(sharers, "Folder sharers is null");

			Folder folder = this._folderService.GetFolder(folderId);
			User[] currentSharers = this._folderService.GetFolderSharers(folderId);

			// remove excess
			var sharerEmails = currentSharers.Select(u => u.UserName);
			// Sharers are matched by user name with exact comparison; current sharers missing from
			// the list lose their shared folder.
			var userEmailsExceptSharerEmails = sharerEmails.Except(sharers);

			string folderName = Path.GetFileName(folder.Path);

			foreach (var email in userEmailsExceptSharerEmails)
			{
				User user = currentSharers.First(u => u.UserName == email);
				this._folderService.RemoveSharedFolder(user.Id, folderId);
			}

			// add new

			User owner = this._accountMgmtService.GetUser(folder.UserId);
			var emailsExceptSharerEmails = sharers.Except(sharerEmails);

			// The owner is skipped. Each new sharer gets a Viewer folder under their own root that
			// points at this folder through SharedFolderId.
			foreach (
					string email in emailsExceptSharerEmails.Except(new string[] { owner.UserName }))
			{
				User user = this._accountMgmtService.FindUser(email);
				if (user == null)
				{
					// account
					Account account = this._accountMgmtService.CreateAccount(email, Security.KeyGenerator.Generate(16), Strings.Constants.InternalNotes);
					if (account != null)
					{
						user = this._accountMgmtService.FindUser(email);
					}
				}

				if (user == null)
				{
					continue;
				}

				string path = GetUniqueSharedFolderPath(user.Id, string.Empty, folderName);
				Folder sharedFolder = CreateUserFolder(user.Id, path);
				if (sharedFolder != null)
				{
					sharedFolder.SharedFolderId = folderId;
					sharedFolder.Access = (byte)AccessLevel.Viewer;
					this._folderService.UpdateFolder(sharedFolder);
				}
			}

			// Always true once the loop ends, whatever each update returned.
			return true;
		}

		/// <summary>
		/// Remove folder sharers.
		/// </summary>
		public bool UnshareFolder(decimal folderId)
		{
			Throw.IfNotGreater(folderId, 0, "Invalid folder id");

			return this._folderService.RemoveSharedFolder(folderId);
		}

		/// <summary>
		/// Determines whether is shared folder by path.
		/// </summary>
		/// <param name="userId">The user id.</param>
		/// <param name="path">The path.</param>
		/// <returns>true/false</returns>
		public bool IsSharedFolder(long userId, string path)
		{
			return this._folderService.IsSharedFolder(userId, path);
		}

		/// <summary>
		/// Get folder access level.
		/// </summary>
		public AccessLevel GetFolderAccessLevel(long userId, string path)
		{
			Folder folder = GetFolderAncestorOrSelf(userId, path);
			return folder != null ? GetFolderAccessLevel(folder) : AccessLevel.None;
		}

		private AccessLevel GetFolderAccessLevel(Folder folder)
		{
			if(folder == null)
			{
				return AccessLevel.None;
			}

			// A null access counts as 0. Inherit walks up the parents; if the top is reached still
			// at Inherit, the result is None.
			AccessLevel access = (AccessLevel)(folder.Access ?? 0);
			if (access == AccessLevel.Inherit)
			{
				Folder parentFolder = folder.ParentId != null
					? GetFolder(folder.ParentId.Value) : null;
				return GetFolderAccessLevel(parentFolder);
			}

			return access;
		}

		private string GetUniqueSharedFolderPath(long userId, string mount, string filename)
		{
			// If the mount folder is missing, the name is returned unchanged without a clash
			// check.
			Folder mountFolder = this._folderService.GetFolder(userId, mount);

			if (mountFolder == null)
			{
				return filename;
			}

			string uniqueFilename = filename;
			int i = 0;

			Folder subfolder;
			// While the name is taken, the next one is built from the format and a counter: first
			// 1, then 2, and so on, always from the original name.
			while ((subfolder = this._folderService.GetSubfolder(userId, mountFolder.Id, uniqueFilename)) != null)
			{
				uniqueFilename = string.Format(
					Formats.SharedFolderNameFormat,
					filename,
					++i);
			}

			return uniqueFilename;
		}

		/// <summary>
		/// Find user folder by user id and path, resolving shared folders.
		/// </summary>
		private Folder FindUserFolder(long userId, string path)
		{
			// A folder that points at a shared folder is replaced by its target, so the result can
			// belong to another user.
			Folder folder = this._folderService.GetFolder(userId, path);
			if (folder != null)
			{
				if (folder.SharedFolderId != null)
				{
					return this._folderService.GetFolder(folder.SharedFolderId.Value);
				}

				return folder;
			}
			else if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			// With no exact match, the parent is resolved first, possibly through a share. The
			// child is then looked up under the owner and path of that parent. Example:
			// "Shared\x", where "Shared" points to another user's "Docs", is looked up as "Docs\x"
			// for that user.
			string parentPath = FolderService.AdjustPath(Path.GetDirectoryName(path));
			Folder parentFolder = FindUserFolder(userId, parentPath);
			if (parentFolder == null)
			{
				return null;
			}

			string name = Path.GetFileName(path);
			string currentPath = FolderService.AdjustPath(Path.Combine(parentFolder.Path, name));

			return this._folderService.GetFolder(parentFolder.UserId, currentPath);
		}

		/// <summary>
		/// Get folder with path closest to root folder.
		/// </summary>
		private Folder FindFolderAncestorOrSelf(long userId, string path)
		{
			Folder folder = null;
			// Walks up one directory at a time and tries the empty root path last. It returns the
			// deepest existing folder on the path, or null if not even the root exists.
			while (path != null && (folder = this._folderService.GetFolder(userId, path)) == null)
			{
				path = string.IsNullOrEmpty(path)
				    ? null
					: FolderService.AdjustPath(Path.GetDirectoryName(path));
			}
			return folder;
		}

		/// <summary>
		/// Detect virtual path by absolute path.
		/// </summary>
		/// <returns>Shortcut folder object</returns>
		private Folder FindShortcutFolderByFullPath(long userId, string path)
		{
			Folder folderCandidate = null;
			Folder result = null;
			// Walks up while the folder is missing or tied to storage preferences. It returns what
			// was found one level below where the walk stopped, which is null if that level had no
			// folder.
			while (!string.IsNullOrEmpty(path) &&
				   ((result = this._folderService.GetFolder(userId, path)) == null || result.StoragePreferencesId != null))
			{
				folderCandidate = result;
				path = FolderService.AdjustPath(Path.GetDirectoryName(path));
			}

			return folderCandidate;
		}

		/// <summary>
		/// Creates specified folder for user.
		/// </summary>
		private Folder CreateFolderForUser(long userId, string path, decimal? preferencesId)
		{
			Folder folder = this._folderService.GetFolder(userId, path);
			if (folder != null)
			{
				if (folder.SharedFolderId != null)
				{
					return this._folderService.GetFolder(folder.SharedFolderId.Value);
				}

				return folder;
			}

			// An empty path creates the user's root folder, with no parent and no name.
			if (string.IsNullOrEmpty(path))
			{
				folder = new Folder { Path = path, UserId = userId, StoragePreferencesId = preferencesId };
			}
			else
			{
				string parentPath = FolderService.AdjustPath(Path.GetDirectoryName(path));
				// Parents are created top-down by recursion. If a parent is a shared folder, the
				// child is created under its target and its owner.
				Folder parentFolder = CreateFolderForUser(userId, parentPath, preferencesId);
				if (parentFolder == null)
				{
					return null;
				}

				string name = Path.GetFileName(path);
				string currentPath = FolderService.AdjustPath(Path.Combine(parentFolder.Path, name));
				
				//check not any folder
				folder = this._folderService.GetFolder(parentFolder.UserId, currentPath);
				if (folder != null)
				{
					return folder;
				}

				folder = new Folder
				{
					Path = currentPath,
					Name = name,
					ParentId = parentFolder.Id,
					UserId = parentFolder.UserId,
					CreatedOn = DateTime.Now.ToUniversalTime(),
					StoragePreferencesId = preferencesId ?? parentFolder.StoragePreferencesId
				};
			}
			if (!this._folderService.AddFolder(folder))
			{
				return null;
			}
			return folder;
		}

		private bool RemoveFolderRecursively(Folder folder)
		{
			// Children are removed before their parent. The first failure stops the walk, and
			// folders already removed stay removed.
			Folder[] subfolders = this._folderService.GetSubfolders(folder.Id);
			foreach (Folder child in subfolders)
			{
				if (!RemoveFolderRecursively(child))
				{
					return false;
				}
			}

			return this._folderService.RemoveFolder(folder.Id);
		}

		/// <summary>
		/// Creates the placeholder folder.
		/// </summary>
		/// <param name="userId">The user id.</param>
		/// <returns>folder</returns>
		private Folder CreatePlaceholderFolder(long userId)
		{
			Folder folder = this._folderService.GetFolder(userId, Constants.BaseMediaExternalFolder);
			if (folder != null)
			{
				return folder;
			}

			// This folder gets no ParentId; it is created directly under the user with a fixed
			// name and path.
			folder = new Folder { UserId = userId, CreatedOn = DateTime.Now.ToUniversalTime(), Name = Constants.BaseMediaExternalFolder, Path = Constants.BaseMediaExternalFolder };
			
			if (!this._folderService.AddFolder(folder))
			{
				return null;
			}

			return folder;
		}
	}
}
