/*
 * Queries and removes Folder rows scoped by owner id, path and shared-folder link, on top of a
 * generic entity repository that supplies the context and object set. Each method wraps its query
 * and rethrows DataException as GalnorasCoreException with a message, so callers handle one
 * exception type. Path-based lookups first resolve a folder by exact path, then work by its
 * numeric id. A shared folder here is a row whose SharedFolderId points at another folder.
 */
using System;
using System.Data;
using System.Linq;

using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
	public class FolderRepository : EntitiesRepository<Folder>, IFolderRepository
	{
		#region Constructor

		public FolderRepository(ISazaldeTorb context)
			: base(context)
		{
		}

		#endregion

		#region Public

		public Folder Get(long userId, string path)
		{
			try
			{
				// Null when this user has no folder with exactly this path; the match is literal,
				// with no trailing-slash handling.
				return _context.Folders.Where(_ => _.UserId == userId && _.Path == path).FirstOrDefault();
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't select folder from db.", ex);
			}
		}

		public Folder[] GetSubfolders(long userId, string path)
		{
			try
			{
				var parentFolder = Get(userId, path);
				// An unknown path gives an empty array rather than null or an exception.
				return parentFolder != null ? GetSubfolders(parentFolder.Id) : new Folder[0];
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't get subfolders.", ex);
			}
		}

		public Folder[] GetSubfolders(decimal folderId)
		{
			try
			{
				// Only direct children match, not deeper descendants.
				return _objectSet.Where(o => o.ParentId == folderId).ToArray();
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't get subfolders.", ex);
			}
		}

		public Folder[] GetStorageFolders(long userId, decimal storagePreferencesId)
		{
			try
			{
				return _objectSet.Where(o => o.UserId == userId && o.StoragePreferencesId == storagePreferencesId).ToArray();
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't get folders.", ex);
			}
		}

		public User[] GetSharers(decimal folderId)
		{
			try
			{
				// Each folder linking to folderId contributes its owner, so a user with two such
				// links appears twice.
				return _context.Folders.Join(_context.Users, (f) => f.UserId, (u) => u.Id, (f, u) => new { f, u }).Where(s => s.f.SharedFolderId == folderId).Select(m => m.u).ToArray();
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't remove shared folder.", ex);
			}
		}

		public bool RemoveShared(decimal folderId)
		{
			try
			{
				return Remove(_objectSet.Where(f => f.SharedFolderId == folderId));
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't remove shared folder.", ex);
			}
		}

		public bool RemoveShared(long userId, decimal folderId)
		{
			try
			{
				var sourceFolder = _objectSet.Where(f => f.UserId == userId && f.SharedFolderId == folderId).FirstOrDefault();
				// A user with no linked folder counts as success and gets true; otherwise the
				// result is whatever Remove reports.
				return sourceFolder == null || Remove(sourceFolder);
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't remove shared folder.", ex);
			}
		}

		public bool IsShared(long userId, string path)
		{
			try
			{				
				return _objectSet.Any(f => f.UserId == userId && f.SharedFolderId != null && f.Path == path);
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't check that folder is shared folder.", ex);
			}
		}

		public long GetFolderSize(long userId, string path)
		{
			try
			{
                // The trailing slash keeps siblings out: for "/a", "/a/b" matches but "/ab" does
                // not.
                string folderPath = string.Format("{0}/", path);
				// The long? cast makes Sum yield null when no documents match, and the ?? turns
				// that into 0.
				return _context.Folders.Join(_context.Documents, f => (decimal?)f.Id, d => d.FolderId, (folder, file) => new { folder, file })
                    .Where(_ => _.folder.UserId == userId
                        && (_.folder.Path == path || _.folder.Path.StartsWith(folderPath)))
                    .Select(_ => _.file)
                    .Sum(_ => (long?)_.Size) ?? 0;
			}
			catch (DataException ex)
			{
				throw new GalnorasCoreException("Can't get folder size.", ex);
			}
		}

		#endregion
	}
}
