/*
 * Returns one page of the file browser tree as JSON, or as a JSONP call for GET. The endpoint runs
 * only when the helper allows it. Paging, ordering, filter and folder options come from a JSON
 * object in the "q" query value or the request body. The list creator, built over the storage
 * root, produces nodes and a total count, which are wrapped in a FileTreeResult before
 * serialization.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using Galnoras.Web.Helpers;
using Galnoras.Web.Helpers.JSON;

namespace Galnoras.Web.UI.Handlers
{
    public class LoadFileBrowserTreeDataHandler : IHttpHandler
    {
        private readonly IFileBrowserListCreator _fileBrowserListCreator;
        private readonly string _storagePath;
        private readonly IHelper _helper;
        public LoadFileBrowserTreeDataHandler()
        {
            IRootPathFinder rootPathFinder = new RootPathFinder();
            _storagePath = rootPathFinder.GetRootStoragePath();
            // The list creator is bound to the storage root as read when the handler is built.
            // IsReusable is true, so ASP.NET may keep this instance across requests.
            _fileBrowserListCreator = new FileBrowserListCreator(_storagePath);
            _helper = new Helper();
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (!_helper.IsRequestHandlingEnabled("loadFileBrowserTreeData.ashx"))
                return;
            var serializer = new JavaScriptSerializer();

            // Defaults for absent keys: no path, page size 0, current page -1, loadAllPages true
            // and higher-folder files off. An empty JSON object therefore passes all of these
            // defaults.
            string path = null;
            int pageSize = 0;
            int currentPage = -1;
            string orderBy = null;
            bool loadAllPages = true;
            string filter = null;
            string signatureType = null;
            string inputPath = null;
            bool loadHigherFolderFiles = false;

            var isGet = false;
            if (context.Request.HttpMethod == "GET")
            {
                isGet = true;
            }

            string postResult;
            if (!isGet)
                postResult = new StreamReader(context.Request.InputStream).ReadToEnd();
            else
                postResult = context.Request.Params["q"];

            var jsonParams = serializer.Deserialize<Dictionary<string, object>>(postResult);

            if (jsonParams.ContainsKey("path"))
            {
                path = (string)jsonParams["path"];
            }
            // Numbers and booleans are unboxed directly, so pageSize must be an integer and
            // loadAllPages a JSON boolean, not a string.
            if (jsonParams.ContainsKey("pageSize"))
            {
                pageSize = (int)jsonParams["pageSize"];
            }
            if (jsonParams.ContainsKey("currentPage"))
            {
                currentPage = (int)jsonParams["currentPage"];
            }
            if (jsonParams.ContainsKey("orderBy"))
            {
                orderBy = (string)jsonParams["orderBy"];
            }
            if (jsonParams.ContainsKey("loadAllPages"))
            {
                loadAllPages = (bool)jsonParams["loadAllPages"];
            }
            if (jsonParams.ContainsKey("filter"))
            {
                filter = (string)jsonParams["filter"];
            }
            if (jsonParams.ContainsKey("signatureType"))
            {
                signatureType = (string)jsonParams["signatureType"];
            }
            if (jsonParams.ContainsKey("inputPath"))
            {
                inputPath = (string)jsonParams["inputPath"];
            }
            // This key is matched case-sensitively and starts with a capital L, unlike the other
            // keys.
            if (jsonParams.ContainsKey("LoadHigherFolderFiles"))
            {
                loadHigherFolderFiles = (bool)jsonParams["LoadHigherFolderFiles"];
            }

            var fileBrowserTreeData = _fileBrowserListCreator.GetFileBrowserList(path, pageSize,
                currentPage, orderBy, loadAllPages, filter, signatureType, loadHigherFolderFiles);

            context.Response.ContentType = "application/json";
            // Only the nodes and count from the list creator are sent, and FileTreeResult pairs
            // them in that order.
            var treeNodes = new FileTreeResult<JsTreeNode[], int>(
                fileBrowserTreeData.nodes,
                fileBrowserTreeData.count);
            var jsonResult = serializer.Serialize(treeNodes);
            if (isGet)
            {
                var callback = context.Request.Params["callback"];
                // A callback must be empty or a dotted chain of identifiers: "tree.load" passes,
                // while "a-b" gets 400. An empty callback wraps the JSON in bare parentheses.
                if (!string.IsNullOrEmpty(callback) && !Regex.IsMatch(callback, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*$"))
                {
                    context.Response.StatusCode = 400;
                    return;
                }
                context.Response.Write(string.Format("{0}({1})",
                    callback, jsonResult));
            }
            else
            {
                context.Response.Write(jsonResult);
            }
        }
    }
}
