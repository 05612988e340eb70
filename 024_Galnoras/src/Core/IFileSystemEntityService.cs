/*
 * Service contract for FileSystemEntity. Add, remove and update carry ChangesMade and Log, and
 * lookups work by entity id or through the repository's user file and folder lookups. A paged
 * listing is addressed by path rather than by folder id. Every member carries Log.
 */
using Galnoras;

using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IFileSystemEntityService
    {


        [ChangesMade(typeof(FileSystemEntity))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddFileSystemEntity(Galnoras.Data.FileSystemEntity item);

        /// <summary>
        /// Remove alone also carries RemoveCache, on "Entities", a name no other contract in this
        /// set uses.
        /// </summary>
        [ChangesMade(typeof(FileSystemEntity))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        [RemoveCache("Entities", false)]
        bool RemoveFileSystemEntity(Galnoras.Data.FileSystemEntity item);

        [ChangesMade(typeof(FileSystemEntity))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateFileSystemEntity(Galnoras.Data.FileSystemEntity item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.FileSystemEntity GetFileSystemEntity(decimal id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.FileSystemEntity GetUserFile(long userId, decimal fileId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.FileSystemEntity GetUserFile(long userId, decimal? folderId, string name);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.FileSystemEntity GetUserFolder(long userId, decimal folderId);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.FileSystemEntity GetUserFolder(long userId, string path);

        /// <summary>
        /// Only userId and path are required. pageNumber defaults to 0 and pageSize to -1, orderBy,
        /// filter and fileTypes default to null, and orderAsc defaults to true.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        PagedResult<Galnoras.Data.FileSystemEntity> GetFileSystemEntities(long userId, string path, int pageNumber = 0, int pageSize = -1, string orderBy = null, bool orderAsc = true, string filter = null, string[] fileTypes = null);
        
    }
}
