/*
 * Builds the JSON tree data a file browser shows for one folder under a fixed base path.
 * GetFileBrowserList asks GetEntities for a listing; GetEntities rejects paths that fall outside
 * the base folder or are missing on disk, and otherwise maps the storage entities of the viewing
 * service to document and folder records. Those records are turned into tree nodes, folders before
 * files, with the shared fields filled by CreateTreeNode. The result's count is the number of
 * entities listed in the folder.
 */
using Galnoras.Api.Contract;
using Galnoras.Common;
using Galnoras.Engine.Viewing;
using Galnoras.Storage;
using Galnoras.Web.Helpers;
using Galnoras.Web.Helpers.JSON;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileType = Galnoras.Common.FileType;

namespace Galnoras.Web.UI
{
    /// <summary>
    /// Creates the file browser tree list by path.
    /// </summary>
    public class FileBrowserListCreator : IFileBrowserListCreator
    {
        #region Private Fields

        private string _basePath;
        private readonly IHelper _helper;
        private readonly IViewingServiceFactory _viewingServiceFactory;
        private IViewingService _viewingService;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FileBrowserListCreator"/> class.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        public FileBrowserListCreator(string basePath)
        {
            // The viewing service is created once here from the base path with no working
            // directory, and every listing goes through its storage.
            _basePath = basePath;
            _helper = new Helper();
            _viewingServiceFactory = new ViewingServiceFactory();
            _viewingService = _viewingServiceFactory.CreateViewingService(_basePath, null);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the file browser list.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="orderBy">The order by.</param>
        /// <param name="orderAsc">if set to <c>true</c> [order asc].</param>
        /// <param name="filter">The filter.</param>
        /// <param name="fileTypes">The file types.</param>
        /// <param name="extended">if set to <c>true</c> [extended].</param>
        public FileBrowserTreeDataJS GetFileBrowserList(string path, int pageIndex = 0, int pageSize = -1, string orderBy = null, bool orderAsc = true, string filter = null, string fileTypes = null, bool extended = false)
        {
            string directory = path;
            ListEntitiesResult list = this.GetEntities(directory, pageIndex, pageSize, orderBy, orderAsc, filter, fileTypes, extended);
            // A path outside the base folder or absent on disk gives a null result, not an empty
            // tree.
            if (list == null)
            {
                return null;
            }

            FileBrowserTreeDataJS fileBrowserTreeDataJS = new FileBrowserTreeDataJS
            {
                count = list.Count
            };

            List<JsTreeNode> treeList = new List<JsTreeNode>();
            // Folders are added before files, so in the nodes array every folder node comes before
            // every file node.
            treeList.AddRange(list.Folders.Select(ToTreeNode));

            treeList.AddRange(list.Files.Select(ToTreeNode));

            fileBrowserTreeDataJS.nodes = treeList.ToArray();

            Array.ForEach(fileBrowserTreeDataJS.nodes, node =>
                {
                });

            return fileBrowserTreeDataJS;
        }

        #endregion

        #region Private Methods

        private ListEntitiesResult GetEntities(string path, int pageIndex, int pageSize, string orderBy, bool orderAsc, string filter, string fileTypes, bool extended)
        {
            // Path.Combine returns path alone when path is rooted, so an absolute path ignores the
            // base path here and is caught only by the containment check.
            string str = Path.Combine(_basePath, path);

            // check target folder lies within the base folder and exists
            if (!IsWithinBasePath(str) || !Directory.Exists(str))
            {
                return null;
            }

            // The check above runs on the base path joined with path, while this listing passes
            // path as given to the viewing service's storage.
            Galnoras.Storage.FileSystemEntity[] entities = _viewingService.GetStorage().ListEntities(path);

            if (!str.EndsWith(ResourceStrings.GetString(-1961943082)))
            {
                str += ResourceStrings.GetString(-1961943082);
            }

            string relativePath, urlOrPath;
            relativePath  = _helper.MakeRelativePath(_basePath, str);
            urlOrPath = "1";

            // Every record gets NoAccess rights and null sharers, folders get zero file and
            // subfolder counts, and the storage entity's Id fills both Id and Guid; dates are also
            // carried as JavaScript date strings for the client.
            ListEntitiesResult listEntitiesResult = new ListEntitiesResult
            {
                Count = entities.Length,
                Files = entities.Where(a => !a.IsDirectory).Select(file => new FileSystemDocument
                {
                    Id = file.Id,
                    Guid = file.Id,
                    Name = file.Name,
                    DateCreated = file.DateCreated,
                    DateModified = file.DateModified,
                    DateCreatedJS = file.DateCreated.GetJavaScriptDateString(),
                    DateModifiedJS = file.DateModified.GetJavaScriptDateString(),
                    Type = FileSystemEntityType.FILE,
                    Access = FileSystemRights.NoAccess,
                    Sharers = null,
                }).ToArray(),
                Folders = entities.Where(a => a.IsDirectory).Select(folder => new FileSystemFolder
                {
                    Id = folder.Id,
                    Guid = folder.Id,
                    Name = folder.Name,
                    DateCreated = folder.DateCreated,
                    DateModified = folder.DateModified,
                    DateCreatedJS = folder.DateCreated.GetJavaScriptDateString(),
                    DateModifiedJS = folder.DateModified.GetJavaScriptDateString(),
                    Type = FileSystemEntityType.DIRECTORY,
                    Access = FileSystemRights.NoAccess,
                    Sharers = null,
                    FileCount = 0,
                    SubfolderCount = 0,
                }).ToArray()
            };

            return listEntitiesResult;
        }

        /// <summary>
        /// Both paths are made absolute and given a trailing separator before a case-insensitive
        /// prefix test. The separator keeps a sibling such as base/docs2 from matching base/docs,
        /// and adding it to the target lets the base folder itself count as inside. A null or empty
        /// base path is taken as the current directory.
        /// </summary>
        private bool IsWithinBasePath(string fullPath)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(_basePath) ? "." : _basePath);
            string targetPath = Path.GetFullPath(fullPath);

            if (!basePath.EndsWith(separator))
            {
                basePath += separator;
            }

            if (!targetPath.EndsWith(separator))
            {
                targetPath += separator;
            }

            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts FileSystemFolder to JsTreeNode
        /// </summary>
        private static JsTreeNode ToTreeNode(FileSystemFolder folder)
        {
            JsTreeNode jsTreeNode = CreateTreeNode(folder);
            // Missing counts become 0 on the node.
            jsTreeNode.fileCount = folder.FileCount.HasValue ? folder.FileCount.GetValueOrDefault() : 0;
            jsTreeNode.folderCount = folder.SubfolderCount.HasValue ? folder.SubfolderCount.GetValueOrDefault() : 0;

            return jsTreeNode;
        }

        /// <summary>
        /// Converts FileSystemDocument to JsTreeNode
        /// </summary>
        private static JsTreeNode ToTreeNode(FileSystemDocument file)
        {
            JsTreeNode jsTreeNode = CreateTreeNode(file);
            jsTreeNode.url = file.Url;
            // A null version becomes 0; thumbnail bytes are sent as Base64, and a null thumbnail
            // or a null list of supported types stays null.
            jsTreeNode.version = file.Version.HasValue ? file.Version.GetValueOrDefault() : 0;
            jsTreeNode.size = file.Size;
            jsTreeNode.docType = file.Type.ToString();
            jsTreeNode.fileType = file.FileType.ToString();
            jsTreeNode.thumbnail = file.Thumbnail != null ? Convert.ToBase64String(file.Thumbnail) : null;
            jsTreeNode.supportedTypes = file.SupportedTypes?.Select(type => type.ToString()).ToArray();

            return jsTreeNode;
        }

        /// <summary>
        /// Fills the fields that folder and file nodes share; the node type is one of two resource
        /// strings chosen by IsDirectory, isShared is derived from the access rights, and ext is
        /// always empty.
        /// </summary>
        private static JsTreeNode CreateTreeNode(Galnoras.Api.Contract.FileSystemEntity entity)
        {
            JsTreeNode jsTreeNode = new JsTreeNode
            {
                id = entity.Id,
                guid = entity.Guid,
                name = entity.Name,
                time = entity.DateCreatedJS,
                modifyTime = entity.DateModifiedJS,
                type = entity.IsDirectory ? ResourceStrings.GetString(-1961911781) : ResourceStrings.GetString(-1961914511),
                sharers = entity.Sharers?.Select(ToUserInfo).ToArray(),
                isShared = entity.Access.IsShared(),
                ext = string.Empty
            };

            return jsTreeNode;
        }

        /// <summary>
        /// The display name is the UserInfo's ToString result and the photo is sent as Base64, or
        /// null when there is none.
        /// </summary>
        private static UserInfoJS ToUserInfo(UserInfo sharer)
        {
            UserInfoJS userInfo = new UserInfoJS
            {
                id = sharer.Id,
                guid = sharer.Guid,
                email = sharer.PrimaryEmail,
                name = sharer.ToString(),
                photo = sharer.Photo != null ? Convert.ToBase64String(sharer.Photo) : null
            };

            return userInfo;
        }

        #endregion
    }
}
