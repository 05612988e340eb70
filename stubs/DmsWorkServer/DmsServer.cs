// Stand-in for the document-management server's REST API (/api/v1) that 005_PeldeLin's client calls:
// session/network-login, databases, workspaces/search, workspaces/{id}/children,
// folders/{id}/subfolders, documents/search (scope, paging), documents/{id}/download and the
// multipart upload to folders/{id}/documents. It listens on 127.0.0.1 only and keeps its documents
// in a folder tree: <root>/users.json holds the users; each folder under <root> is a database, each
// folder under a database a workspace (workspace.json may give its client "custom1" and matter
// "custom2"), folders below are the workspace's folders and files in them its documents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace DmsWorkServer
{
    public class DmsUser
    {
        public string user_id { get; set; }
        public string password { get; set; }
        public string full_name { get; set; }
        public string email { get; set; }
    }

    public class DmsServer : IDisposable
    {
        private const int SessionSeconds = 1800;
        private readonly string msRoot;
        private readonly List<DmsUser> moUsers;
        private readonly Dictionary<string, DmsUser> moSessions = new Dictionary<string, DmsUser>();
        private readonly Dictionary<string, string> moIdToPath = new Dictionary<string, string>();
        private readonly Dictionary<string, string> moPathToId = new Dictionary<string, string>(StringComparer.Ordinal);
        private readonly Dictionary<string, int> moNextNumber = new Dictionary<string, int>();
        private readonly JavaScriptSerializer moJson = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        private readonly object moLock = new object();
        private HttpListener moListener;

        public DmsServer(string sRoot)
        {
            msRoot = Path.GetFullPath(sRoot);
            moUsers = moJson.Deserialize<List<DmsUser>>(File.ReadAllText(Path.Combine(msRoot, "users.json")));
        }

        /// <summary>The server address the client logs in to (cIM2Login.Login's argument).</summary>
        public string ServerUrl { get; private set; }

        public void Start(int nPort)
        {
            ServerUrl = "http://127.0.0.1:" + nPort;
            moListener = new HttpListener();
            moListener.Prefixes.Add(ServerUrl + "/");
            moListener.Start();
            new Thread(Serve) { IsBackground = true, Name = "DmsWorkServer" }.Start();
        }

        public void Dispose()
        {
            try { moListener?.Stop(); } catch (Exception) { }
            try { moListener?.Close(); } catch (Exception) { }
        }

        private void Serve()
        {
            while (moListener.IsListening)
            {
                HttpListenerContext oContext;
                try { oContext = moListener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(oContext); }
                catch (Exception ex) { ReplyError(oContext, 500, ex.Message); }
            }
        }

        private void Handle(HttpListenerContext oContext)
        {
            HttpListenerRequest oRequest = oContext.Request;
            string sPath = oRequest.Url.AbsolutePath;
            if (!sPath.StartsWith("/api/v1/"))
            {
                ReplyError(oContext, 404, "not found");
                return;
            }
            string[] aParts = sPath.Substring("/api/v1/".Length).Split('/').Select(Uri.UnescapeDataString).ToArray();
            var oQuery = HttpUtility.ParseQueryString(oRequest.Url.Query);

            if (oRequest.HttpMethod == "PUT" && aParts.Length == 2 && aParts[0] == "session" && aParts[1] == "network-login")
            {
                Login(oContext);
                return;
            }

            DmsUser oUser;
            lock (moLock)
                moSessions.TryGetValue(oRequest.Headers["X-Auth-Token"] ?? string.Empty, out oUser);
            if (oUser == null)
            {
                ReplyError(oContext, 401, "not logged in");
                return;
            }

            if (oRequest.HttpMethod == "GET" && aParts.Length == 1 && aParts[0] == "databases")
                ReplyJson(oContext, 200, new { data = Directory.GetDirectories(msRoot).OrderBy(d => d).Select(d => new { id = Path.GetFileName(d), name = Path.GetFileName(d) }).ToList() });
            else if (oRequest.HttpMethod == "GET" && aParts.Length == 2 && aParts[0] == "workspaces" && aParts[1] == "search")
                SearchWorkspaces(oContext, oQuery);
            else if (oRequest.HttpMethod == "GET" && aParts.Length == 3 && aParts[0] == "workspaces" && aParts[2] == "children")
                ListFolders(oContext, aParts[1], oQuery);
            else if (oRequest.HttpMethod == "GET" && aParts.Length == 3 && aParts[0] == "folders" && aParts[2] == "subfolders")
                ListFolders(oContext, aParts[1], oQuery);
            else if (oRequest.HttpMethod == "GET" && aParts.Length == 2 && aParts[0] == "documents" && aParts[1] == "search")
                SearchDocuments(oContext, oQuery);
            else if (oRequest.HttpMethod == "GET" && aParts.Length == 3 && aParts[0] == "documents" && aParts[2] == "download")
                Download(oContext, aParts[1]);
            else if (oRequest.HttpMethod == "POST" && aParts.Length == 3 && aParts[0] == "folders" && aParts[2] == "documents")
                Upload(oContext, aParts[1], oUser);
            else
                ReplyError(oContext, 404, "not found");
        }

        private void Login(HttpListenerContext oContext)
        {
            var oBody = moJson.Deserialize<Dictionary<string, object>>(ReadText(oContext.Request));
            string sUser = Convert.ToString(oBody.ContainsKey("user_id") ? oBody["user_id"] : null);
            string sPassword = Convert.ToString(oBody.ContainsKey("password") ? oBody["password"] : null);
            DmsUser oUser = moUsers.FirstOrDefault(u => string.Equals(u.user_id, sUser, StringComparison.OrdinalIgnoreCase) && u.password == sPassword);
            if (oUser == null)
            {
                ReplyError(oContext, 401, "invalid user name or password");
                return;
            }
            byte[] aToken = new byte[24];
            using (var oRandom = RandomNumberGenerator.Create())
                oRandom.GetBytes(aToken);
            string sToken = Convert.ToBase64String(aToken);
            lock (moLock)
                moSessions[sToken] = oUser;
            var oReply = new Dictionary<string, object>
            {
                { "X-Auth-Token", sToken },
                { "max_age", SessionSeconds },
                { "persona", "user" },
                { "user", new { email = oUser.email, full_name = oUser.full_name, user_id = oUser.user_id } }
            };
            ReplyJson(oContext, 200, oReply);
        }

        private void SearchWorkspaces(HttpListenerContext oContext, System.Collections.Specialized.NameValueCollection oQuery)
        {
            string sAnywhere = oQuery["anywhere"], sClient = oQuery["custom1"], sMatter = oQuery["custom2"];
            var oFound = new List<Dictionary<string, object>>();
            foreach (string sDatabase in Directory.GetDirectories(msRoot).OrderBy(d => d))
            {
                foreach (string sWorkspace in Directory.GetDirectories(sDatabase).OrderBy(d => d))
                {
                    Dictionary<string, object> oItem = Workspace(sWorkspace);
                    string sName = (string)oItem["name"], s1 = (string)oItem["custom1"], s2 = (string)oItem["custom2"];
                    if (!string.IsNullOrEmpty(sClient) && !string.Equals(s1, sClient, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (!string.IsNullOrEmpty(sMatter) && !string.Equals(s2, sMatter, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (!string.IsNullOrEmpty(sAnywhere) && !new[] { sName, s1, s2 }.Any(s => s != null && s.IndexOf(sAnywhere, StringComparison.OrdinalIgnoreCase) > -1))
                        continue;
                    oFound.Add(oItem);
                }
            }
            ReplyPage(oContext, oFound, oQuery);
        }

        private void ListFolders(HttpListenerContext oContext, string sId, System.Collections.Specialized.NameValueCollection oQuery)
        {
            string sPath = PathOf(sId);
            if (sPath == null || !Directory.Exists(sPath))
            {
                ReplyError(oContext, 404, "no such container");
                return;
            }
            var oFolders = Directory.GetDirectories(sPath).OrderBy(d => d).Select(Folder).ToList();
            ReplyPage(oContext, oFolders, oQuery);
        }

        private void SearchDocuments(HttpListenerContext oContext, System.Collections.Specialized.NameValueCollection oQuery)
        {
            string sScope = oQuery["scope"];
            IEnumerable<string> oFiles;
            if (string.IsNullOrEmpty(sScope))
                oFiles = Directory.GetDirectories(msRoot).SelectMany(d => Directory.GetDirectories(d)).SelectMany(w => Directory.GetFiles(w, "*", SearchOption.AllDirectories));
            else
            {
                string sPath = PathOf(sScope);
                if (sPath == null || !Directory.Exists(sPath))
                {
                    ReplyError(oContext, 404, "no such scope");
                    return;
                }
                // A workspace scope covers its whole tree, a folder scope the folder's own documents.
                bool bWorkspace = Path.GetDirectoryName(Path.GetDirectoryName(sPath)) == msRoot;
                oFiles = Directory.GetFiles(sPath, "*", bWorkspace ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            }
            var oDocuments = oFiles.Where(f => Path.GetFileName(f) != "workspace.json").OrderBy(f => f).Select(Document).ToList();
            ReplyPage(oContext, oDocuments, oQuery);
        }

        private void Download(HttpListenerContext oContext, string sId)
        {
            string sPath = PathOf(sId);
            if (sPath == null || !File.Exists(sPath))
            {
                ReplyError(oContext, 404, "no such document");
                return;
            }
            byte[] aBytes = File.ReadAllBytes(sPath);
            oContext.Response.ContentType = "application/octet-stream";
            oContext.Response.StatusCode = 200;
            oContext.Response.ContentLength64 = aBytes.Length;
            oContext.Response.OutputStream.Write(aBytes, 0, aBytes.Length);
            oContext.Response.OutputStream.Close();
        }

        private void Upload(HttpListenerContext oContext, string sFolderId, DmsUser oUser)
        {
            string sFolder = PathOf(sFolderId);
            if (sFolder == null || !Directory.Exists(sFolder))
            {
                ReplyError(oContext, 404, "no such folder");
                return;
            }
            string sType = oContext.Request.ContentType ?? string.Empty;
            int nAt = sType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (!sType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) || nAt < 0)
            {
                ReplyError(oContext, 400, "multipart/form-data with a boundary expected");
                return;
            }
            byte[] aBody;
            using (var oBuffer = new MemoryStream())
            {
                oContext.Request.InputStream.CopyTo(oBuffer);
                aBody = oBuffer.ToArray();
            }
            List<MultipartSection> oSections = MultipartSection.Parse(aBody, sType.Substring(nAt + "boundary=".Length).Trim('"'));
            MultipartSection oProfile = oSections.FirstOrDefault(s => s.Name == "profile");
            MultipartSection oFile = oSections.FirstOrDefault(s => s.FileName != null);
            if (oProfile == null || oFile == null)
            {
                ReplyError(oContext, 400, "the upload needs a profile part and a file part");
                return;
            }
            var oProfileJson = moJson.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(oProfile.Body));
            if (!oProfileJson.ContainsKey("doc_profile"))
            {
                ReplyError(oContext, 400, "the profile has no doc_profile");
                return;
            }
            string sTarget = Path.Combine(sFolder, Path.GetFileName(oFile.FileName));
            for (int n = 2; File.Exists(sTarget); n++)
                sTarget = Path.Combine(sFolder, Path.GetFileNameWithoutExtension(oFile.FileName) + " (" + n + ")" + Path.GetExtension(oFile.FileName));
            File.WriteAllBytes(sTarget, oFile.Body);
            Dictionary<string, object> oDocument = Document(sTarget);
            oDocument["author"] = oUser.user_id;
            oDocument["last_user"] = oUser.user_id;
            ReplyJson(oContext, 201, new { data = oDocument });
        }

        private Dictionary<string, object> Workspace(string sPath)
        {
            string sInfo = Path.Combine(sPath, "workspace.json");
            var oInfo = File.Exists(sInfo) ? moJson.Deserialize<Dictionary<string, object>>(File.ReadAllText(sInfo)) : new Dictionary<string, object>();
            var oDir = new DirectoryInfo(sPath);
            return new Dictionary<string, object>
            {
                { "id", IdOf(sPath) },
                { "name", oInfo.ContainsKey("name") ? oInfo["name"] : oDir.Name },
                { "custom1", oInfo.ContainsKey("custom1") ? oInfo["custom1"] : null },
                { "custom2", oInfo.ContainsKey("custom2") ? oInfo["custom2"] : null },
                { "database", oDir.Parent.Name },
                { "edit_date", oDir.LastWriteTime },
                { "create_date", oDir.CreationTime },
                { "has_subfolders", oDir.GetDirectories().Length > 0 },
                { "wstype", "workspace" }
            };
        }

        private Dictionary<string, object> Folder(string sPath)
        {
            var oDir = new DirectoryInfo(sPath);
            string sWorkspace = sPath;
            while (Path.GetDirectoryName(Path.GetDirectoryName(sWorkspace)) != msRoot)
                sWorkspace = Path.GetDirectoryName(sWorkspace);
            return new Dictionary<string, object>
            {
                { "id", IdOf(sPath) },
                { "name", oDir.Name },
                { "edit_date", oDir.LastWriteTime },
                { "database", DatabaseOf(sPath) },
                { "has_subfolders", oDir.GetDirectories().Length > 0 },
                { "parent_id", IdOf(oDir.Parent.FullName) },
                { "workspace_id", IdOf(sWorkspace) },
                { "workspace_name", Path.GetFileName(sWorkspace) },
                { "folder_type", "regular" },
                { "wstype", "folder" }
            };
        }

        private Dictionary<string, object> Document(string sPath)
        {
            var oFile = new FileInfo(sPath);
            string sId = IdOf(sPath);
            return new Dictionary<string, object>
            {
                { "id", sId },
                { "name", Path.GetFileNameWithoutExtension(sPath) },
                { "extension", oFile.Extension.TrimStart('.') },
                { "document_number", int.Parse(sId.Substring(sId.IndexOf('!') + 1)) },
                { "version", 1 },
                { "size", (int)oFile.Length },
                { "database", DatabaseOf(sPath) },
                { "edit_date", oFile.LastWriteTime },
                { "create_date", oFile.CreationTime },
                { "file_edit_date", oFile.LastWriteTime },
                { "file_create_date", oFile.CreationTime },
                { "content_type", MimeMapping.GetMimeMapping(sPath) },
                { "wstype", "document" }
            };
        }

        private string DatabaseOf(string sPath)
        {
            string sRelative = sPath.Substring(msRoot.Length).TrimStart(Path.DirectorySeparatorChar);
            return sRelative.Split(Path.DirectorySeparatorChar)[0];
        }

        /// <summary>Ids are "database!number", numbered per database in the order items are first seen.</summary>
        private string IdOf(string sPath)
        {
            lock (moLock)
            {
                string sId;
                if (moPathToId.TryGetValue(sPath, out sId))
                    return sId;
                string sDatabase = DatabaseOf(sPath);
                int nNext;
                moNextNumber.TryGetValue(sDatabase, out nNext);
                nNext++;
                moNextNumber[sDatabase] = nNext;
                sId = sDatabase + "!" + nNext;
                moPathToId[sPath] = sId;
                moIdToPath[sId] = sPath;
                return sId;
            }
        }

        private string PathOf(string sId)
        {
            lock (moLock)
            {
                string sPath;
                return moIdToPath.TryGetValue(sId, out sPath) ? sPath : null;
            }
        }

        private void ReplyPage(HttpListenerContext oContext, List<Dictionary<string, object>> oItems, System.Collections.Specialized.NameValueCollection oQuery)
        {
            int nOffset, nLimit;
            if (!int.TryParse(oQuery["offset"], out nOffset) || nOffset < 0) nOffset = 0;
            if (!int.TryParse(oQuery["limit"], out nLimit) || nLimit < 0) nLimit = 500;
            var oReply = new Dictionary<string, object> { { "data", oItems.Skip(nOffset).Take(nLimit).ToList() } };
            if (string.Equals(oQuery["total"], "true", StringComparison.OrdinalIgnoreCase))
                oReply["total_count"] = oItems.Count;
            ReplyJson(oContext, 200, oReply);
        }

        private static string ReadText(HttpListenerRequest oRequest)
        {
            using (var oReader = new StreamReader(oRequest.InputStream, Encoding.UTF8))
                return oReader.ReadToEnd();
        }

        private void ReplyJson(HttpListenerContext oContext, int nStatus, object oValue)
        {
            byte[] aBytes = Encoding.UTF8.GetBytes(moJson.Serialize(oValue));
            oContext.Response.ContentType = "application/json";
            oContext.Response.StatusCode = nStatus;
            oContext.Response.ContentLength64 = aBytes.Length;
            oContext.Response.OutputStream.Write(aBytes, 0, aBytes.Length);
            oContext.Response.OutputStream.Close();
        }

        private void ReplyError(HttpListenerContext oContext, int nStatus, string sMessage)
        {
            try { ReplyJson(oContext, nStatus, new { error = new { code = nStatus, message = sMessage } }); }
            catch (Exception) { }
        }
    }

    /// <summary>One part of a multipart/form-data body (RFC 7578): its headers' name and file name, and its bytes.</summary>
    internal class MultipartSection
    {
        public string Name;
        public string FileName;
        public byte[] Body;

        public static List<MultipartSection> Parse(byte[] aBody, string sBoundary)
        {
            var oSections = new List<MultipartSection>();
            byte[] aDelimiter = Encoding.ASCII.GetBytes("--" + sBoundary);
            int nAt = IndexOf(aBody, aDelimiter, 0);
            while (nAt >= 0)
            {
                int nStart = nAt + aDelimiter.Length;
                if (nStart + 1 < aBody.Length && aBody[nStart] == '-' && aBody[nStart + 1] == '-')
                    break;
                int nHeadersEnd = IndexOf(aBody, Encoding.ASCII.GetBytes("\r\n\r\n"), nStart);
                if (nHeadersEnd < 0)
                    break;
                int nNext = IndexOf(aBody, Encoding.ASCII.GetBytes("\r\n--" + sBoundary), nHeadersEnd);
                if (nNext < 0)
                    break;
                var oSection = new MultipartSection();
                string sHeaders = Encoding.UTF8.GetString(aBody, nStart, nHeadersEnd - nStart);
                foreach (string sLine in sHeaders.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!sLine.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase))
                        continue;
                    foreach (string sItem in sLine.Split(';'))
                    {
                        string[] aPair = sItem.Trim().Split(new[] { '=' }, 2);
                        if (aPair.Length != 2) continue;
                        if (aPair[0] == "name") oSection.Name = aPair[1].Trim('"');
                        else if (aPair[0] == "filename") oSection.FileName = aPair[1].Trim('"');
                    }
                }
                int nBodyStart = nHeadersEnd + 4;
                oSection.Body = new byte[nNext - nBodyStart];
                Array.Copy(aBody, nBodyStart, oSection.Body, 0, oSection.Body.Length);
                oSections.Add(oSection);
                nAt = nNext + 2;
            }
            return oSections;
        }

        private static int IndexOf(byte[] aIn, byte[] aFind, int nFrom)
        {
            for (int i = nFrom; i <= aIn.Length - aFind.Length; i++)
            {
                int j = 0;
                while (j < aFind.Length && aIn[i + j] == aFind[j]) j++;
                if (j == aFind.Length) return i;
            }
            return -1;
        }
    }
}
