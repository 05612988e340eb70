/*
 * Validates arguments and then hands file and folder operations for users to the injected
 * repository. Add, remove, update and single-item lookups pass the repository's result straight
 * back. The listing method first resolves a folder from a path, then either runs a full-text
 * search on the user's index or asks the repository for that folder's page of entries.
 */
using System.Collections.Generic;
using System.Linq;
using Galnoras.Auxiliary;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Indexing;
using Galnoras.Indexing.Mappings;

namespace Galnoras.Core
{
    public class FileSystemEntityService :  ServiceBase<IFileSystemEntityRepository>,IFileSystemEntityService
    {
        public FileSystemEntityService(IFileSystemEntityRepository repository) : base(repository)
        {
            
        }

        public bool AddFileSystemEntity(FileSystemEntity item)
        {
            Throw.IfNull(item, "fileSystemEntity");
            return _repository.Add(item);
        }		

        public bool RemoveFileSystemEntity(FileSystemEntity item)
        {
            Throw.IfNull(item, "fileSystemEntity");          
            return _repository.Remove(item);
        }		

        public bool UpdateFileSystemEntity(FileSystemEntity item)
        {
            Throw.IfNull(item, "fileSystemEntity");         
            return _repository.Update(item);
        }

        public FileSystemEntity GetFileSystemEntity(decimal id)
        {
            // Any id that is not above 0M, such as 0 or a negative value, is rejected before the
            // repository is queried.
            Throw.IfNotGreater(id, 0M, "id");
            return _repository.Get(id);
        }
        
        public FileSystemEntity GetUserFile(long userId, decimal fileId)
        {
            Throw.IfNotGreater(userId, 0, "userId");
            Throw.IfNotGreater(fileId, 0, "fileId");
            return _repository.GetUserFile(userId, fileId);
        }
		
        /// <summary>
        /// Here folderId may be null and is passed through unchanged, and only the name is checked.
        /// </summary>
        public FileSystemEntity GetUserFile(long userId, decimal? folderId, string name)
        {
            Throw.IfNull(name, "name");
            return _repository.GetUserFile(userId, folderId, name);
        }

        public FileSystemEntity GetUserFolder(long userId, decimal folderId)
        {
            Throw.IfNotGreater(userId, 0, "userId");
            Throw.IfNotGreater(folderId, 0, "folderId");
            return _repository.GetUserFolder(userId, folderId);
        }
        
        public FileSystemEntity GetUserFolder(long userId, string path)
        {
            Throw.IfNotGreater(userId, 0, "userId");
            Throw.IfNull(path, "path");
            // The lookup uses the adjusted form of the path, not the raw string the caller passed
            // in.
            var fixedPath = FolderService.AdjustPath(path);
            return _repository.GetUserFolder(userId, fixedPath);
        }
        public PagedResult<FileSystemEntity> GetFileSystemEntities(long userId, string path, int pageNumber = 0, int pageSize = -1, string orderBy = null,
            bool orderAsc = true, string filter = null, string[] fileTypes = null)
        {
            var folder = GetUserFolder(userId, path);
            if (!string.IsNullOrEmpty(filter))	// search index
            {
                // A new indexing service is built on each call, scoped to this user's index at the
                // factory location.
                var service = new IndexingService(Factory.IndexLocation, userId);
                
                // Only the Id of each match is used, and the page number is passed to the search
                // itself.
                IEnumerable<DocumentIndexMapping > searchedFiles = service.Find(filter, pageNumber);
                return
                    _repository.GetFileSystemEntities(userId, searchedFiles.Select(x => x.Id).ToArray());
            }

            // If the path matched no folder, 0M is passed as the folder id. Filter can only be
            // null or empty at this point.
            return _repository.GetFileSystemEntities(userId, folder != null ? folder.Id : 0M, pageNumber, pageSize, orderBy, orderAsc, filter,
                fileTypes);
        }
    }
}
