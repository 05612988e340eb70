using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using Galnoras.Auxiliary;
using Galnoras.Common;
using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Represents GalnoRas file information repository. This class provides access to current GalnoRas file information storage.
    /// </summary>
    /// <remarks>
    /// This is GalnoRas file information repository class. This repository holds methods to work with GalnoRas file information storage.
    /// </remarks>
    /// <seealso cref="IFileSystemEntityRepository"/>
    /// <seealso cref="EntitiesRepository{T}"/> 
    public class FileSystemEntityRepository : EntitiesRepository<FileSystemEntity>, IFileSystemEntityRepository
    {
        public FileSystemEntityRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets the file that specified identifier. Returns null if there is no such file in database
        /// </summary>
        /// <param name="userId">Owner user identifier</param>
        /// <param name="fileId">File identifier</param>
        /// <returns>File system enitity</returns>
        public FileSystemEntity GetUserFile(long userId, decimal fileId)
        {
            try
            {
                // Matching is by UserId, not OwnerId, and folders are never returned here.
                return _objectSet.Where(fse => fse.UserId == userId
                    && fse.Id == fileId
                    && !fse.IsFolder).FirstOrDefault();
            }
            catch (DataException ex)
            {
                // Only DataException is wrapped. Other exceptions reach the caller unchanged.
                throw new GalnorasCoreException("Error while getting user files", ex);
            }
        }

        /// <summary>
        /// Gets file by name within folder. Returns null if there is no such file in database
        /// </summary>
        /// <param name="userId">Owner user identifier</param>
        /// <param name="folderId">Folder identifier</param>
        /// <param name="name">File name</param>
        /// <returns>File system entity</returns>
        public FileSystemEntity GetUserFile(long userId, decimal? folderId, string name)
        {
            try
            {
                // A null folderId searches all of the user's folders. If several files share the
                // name, the first match is returned.
                return _objectSet.Where(fse => fse.UserId == userId
                    && (folderId == null || fse.ParentFolderId == folderId)
                    && !fse.IsFolder && fse.Name == name).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error while getting user files", ex);
            }
        }

        /// <summary>
        /// Gets user folder that specified identifier. Returns null if there is no such file in database
        /// </summary>
        /// <param name="userId">Owner user identifier</param>
        /// <param name="folderId">Folder identifier</param>
        /// <returns>File system entity</returns>
        public FileSystemEntity GetUserFolder(long userId, decimal folderId)
        {
            try
            {
                return _objectSet.Where(fse => fse.UserId == userId
                    && fse.Id == folderId
                    && fse.IsFolder).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error while getting user folder", ex);
            }
        }

        /// <summary>
        /// Gets the folder that specified path. Returns null if there is no such folder in database
        /// </summary>
        /// <param name="userId">Owner user identifier</param>
        /// <param name="path">Folder path</param>
        /// <returns>File system entity</returns>
        public FileSystemEntity GetUserFolder(long userId, string path)
        {
            try
            {
                return _objectSet.Where(fse => fse.UserId == userId
                    && fse.IsFolder
                    && fse.Path == path).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error while getting user folder", ex);
            }
        }

        /// <summary>
        /// Gets the file system entities of child folder of specified parent folder. 
        /// If you wish to get child folders set parameter folderId to desired parent folder identifier, 
        /// else set is to null refer to root folders.
        /// </summary>
        /// <param name="userId">Owner user identifier</param>
        /// <param name="folderId">Parent folder identifier</param>
        /// <param name="pageNumber">Start page number</param>
        /// <param name="pageSize">Number of items on one page</param>
        /// <param name="orderBy">Result order</param>
        /// <param name="orderAsc">Whether order ascending or descending</param>
        /// <param name="filter">Filter by file name</param>
        /// <returns>List of file system entity</returns>
        public PagedResult<FileSystemEntity> GetFileSystemEntities(long userId, decimal folderId, int pageNumber, int pageSize, string orderBy, bool orderAsc, string filter = null, string[] fileTypes = null)
        {
            // File types are lowercased before comparing with FileType. Folders ignore the type
            // filter, and an empty type list matches every file.
            try
            {
                //filter arguments
                fileTypes = (fileTypes ?? new string[0]).Select(a => a.ToLower()).ToArray();

                /**
                * First filter personal files
                */
                IQueryable<FileSystemEntity> persFiles = _objectSet.Where(fse => fse.UserId == userId
                        && fse.ParentFolderId == folderId
                        && !string.IsNullOrEmpty(fse.Name)
                        && (filter == null || fse.Name.Contains(filter))
                        && (fse.IsFolder || !fileTypes.Any() || fileTypes.Contains(fse.FileType)));

                /**
                * Than filter shared files
                */
                if (folderId == 0 || _context.Folders.Any(w => w.UserId == userId && w.Id == folderId && w.ParentId == null))
                {
                    // Documents shared with this user: the DocumentUsers row and the entity row
                    // must both carry this user's id, while the owner is someone else and Access
                    // is 1. Only files qualify, and unlike personal items, an empty Name is not
                    // excluded here.
                    var sharedIds = _context.DocumentUsers.Join(_context.FileSystemEntities,
                        du => du.DocumentId,
                        fse => fse.Id,
                        (du, fse) => new { du, fse })
                        .Where(a => a.du.UserId == userId
                            && a.du.UserId == a.fse.UserId
                            && !a.fse.IsFolder
                            && a.fse.OwnerId != userId
                            && a.fse.Access == 1
                            && (filter == null || a.fse.Name.Contains(filter))
                            && (!fileTypes.Any() || fileTypes.Contains(a.fse.FileType)))
                        .Select(a => a.fse);

                    // Union removes rows that appear in both sets, so a shared document that also
                    // matches the personal query is listed once.
                    persFiles = persFiles.Union(sharedIds);
                }

                // The count is taken before paging, so it is the total of all matches, not the
                // size of the returned page.
                var count = persFiles.Count();

                // This ordering must come first because ThenBy needs an existing ordering.
                // Descending on a boolean puts folders before files, so the chosen field only
                // sorts within each group.
                persFiles = persFiles.OrderByDescending("IsFolder");

                /**
                * Order files
                */
                if (!string.IsNullOrEmpty(orderBy))
                {
                    // orderBy is a property name passed as a string. Without it, only the
                    // folders-first order applies.
                    if (orderAsc)
                        persFiles = persFiles.ThenBy(orderBy);
                    else
                        persFiles = persFiles.ThenByDescending(orderBy);
                }
                
                /**
                * Paging data
                * Take only requested page
                */
                if (pageNumber >= 0 && pageSize > 0)
                    persFiles = persFiles.Skip(pageNumber * pageSize).Take(pageSize);

                // Paging is zero-based and skipped entirely when pageNumber is negative or
                // pageSize is not positive. For example, page 2 with size 20 skips 40 items.
                var result = new PagedResult<FileSystemEntity>();

                result.Count = count;
                result.Entities = persFiles.ToArray();

                return result;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error while getting users files", ex);
            }
        }

        /// <summary>
        /// Gets the file system entities by identifiers
        /// </summary>
        /// <param name="userId">Owner user identifier</param>
        /// <param name="fileIds">File identifiers</param>
        /// <returns>List of file system entity</returns>
        public PagedResult<FileSystemEntity> GetFileSystemEntities(long userId, decimal[] fileIds)
        {
            try
            {
                // The ids are joined as a local collection. A duplicated id returns its file
                // twice, and only files owned by the user (OwnerId) are kept.
                var files = _objectSet.Join(
                    fileIds,
                    fse => fse.Id,
                    id => id,
                    (fse, id) => new { fse, id })
                    .Where(x => x.fse.OwnerId == userId &&
                        !x.fse.IsFolder)
                    .Select(x => x.fse);

                var result = new PagedResult<FileSystemEntity>();
                // Count and ToArray each run the query, so they are two separate database calls.
                result.Count = files.Count();
                result.Entities = files.ToArray();
                return result;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("Error while getting users files", ex);
            }
        }
    }
}
