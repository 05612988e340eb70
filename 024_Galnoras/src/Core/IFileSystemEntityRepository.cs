/*
 * Repository contract for FileSystemEntity. It offers lookups of a user's file by id or by folder
 * and name, of a user's folder by id or by path, and paged listings either by folder id with
 * filters or by an array of file ids.
 */
using Galnoras;

using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IFileSystemEntityRepository : IRepository<FileSystemEntity>
    {

        [GenerateKey("FileSystemEntities", "GetUserFile_{0}_{1}", true)]
        Galnoras.Data.FileSystemEntity GetUserFile(long userId, decimal fileId);

        /// <summary>
        /// folderId is a nullable decimal, so null is an accepted folder argument here.
        /// </summary>
        [GenerateKey("FileSystemEntities", "GetUserFile_{0}_{1}_{2}", true)]
        Galnoras.Data.FileSystemEntity GetUserFile(long userId, decimal? folderId, string name);

        [GenerateKey("FileSystemEntities", "GetUserFolder_{0}_{1}", true)]
        Galnoras.Data.FileSystemEntity GetUserFolder(long userId, decimal folderId);

        [GenerateKey("FileSystemEntities", "GetUserFolder_{0}_{1}", true)]
        Galnoras.Data.FileSystemEntity GetUserFolder(long userId, string path);


        /// <summary>
        /// This listing uses the group "FiSyEntities" with no third GenerateKey argument, and its
        /// eight placeholders match its eight parameters. The file-id overload below has no
        /// GenerateKey.
        /// </summary>
        [GenerateKey("FiSyEntities", "GetFileSystemEntities_{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}")]
        PagedResult<Galnoras.Data.FileSystemEntity> GetFileSystemEntities(long userId, decimal folderId, int pageNumber, int pageSize, string orderBy, bool orderAsc, string filter = null, string[] fileTypes = null);

        PagedResult<Galnoras.Data.FileSystemEntity> GetFileSystemEntities(long userId, decimal[] fileIds);
        
    }
}
