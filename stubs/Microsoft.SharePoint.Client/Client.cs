// Stand-in for the SharePoint client object model: objects are filled from the site's REST
// interface (<site>/_api/...) when ExecuteQuery runs; files download over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Net;
using System.Web.Script.Serialization;

namespace Microsoft.SharePoint.Client
{
    public abstract class ClientObject
    {
        internal ClientObject(ClientContext context, string restPath)
        {
            Context = context;
            RestPath = restPath;
        }

        public ClientContext Context { get; }
        internal string RestPath { get; }
        internal Dictionary<string, object> Data { get; set; }

        internal object Field(string name)
        {
            if (Data == null) throw new InvalidOperationException("The property or field has not been initialized. Load it and call ExecuteQuery first.");
            return Data.TryGetValue(name, out var v) ? v : null;
        }
    }

    public class ClientContext : IDisposable
    {
        readonly List<ClientObject> pending = new List<ClientObject>();

        public ClientContext(string webFullUrl)
        {
            Url = webFullUrl.TrimEnd('/');
            Web = new Web(this);
        }

        public string Url { get; }
        public ICredentials Credentials { get; set; }
        public Web Web { get; }

        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
        {
            pending.Add(clientObject);
        }

        /// <summary>Fetches every loaded object from the site.</summary>
        public void ExecuteQuery()
        {
            foreach (var o in pending)
                o.Data = Get(o.RestPath);
            pending.Clear();
        }

        internal Dictionary<string, object> Get(string restPath)
        {
            using (var web = new WebClient { Credentials = Credentials, Encoding = System.Text.Encoding.UTF8 })
            {
                web.Headers[HttpRequestHeader.Accept] = "application/json;odata=nometadata";
                string json = web.DownloadString(Url + "/_api/" + restPath);
                return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json);
            }
        }

        internal Stream Open(string serverRelativeUrl)
        {
            var uri = new Uri(new Uri(Url + "/"), serverRelativeUrl);
            using (var web = new WebClient { Credentials = Credentials })
                return new MemoryStream(web.DownloadData(uri));
        }

        public void Dispose() { }
    }

    public class Web : ClientObject
    {
        internal Web(ClientContext context) : base(context, "web") { Lists = new ListCollection(context); }

        public ListCollection Lists { get; }

        public Folder GetFolderByServerRelativeUrl(string serverRelativeUrl)
            => new Folder(Context, "web/GetFolderByServerRelativeUrl('" + serverRelativeUrl.Replace("'", "''") + "')");
    }

    public class PropertyValues : ClientObject
    {
        internal PropertyValues(ClientContext context, string restPath) : base(context, restPath) { }

        public object this[string name] => Field(name);
    }

    public class Folder : ClientObject
    {
        internal Folder(ClientContext context, string restPath) : base(context, restPath)
        {
            Properties = new PropertyValues(context, restPath + "/Properties");
            ListItemAllFields = new ListItem(context, restPath + "/ListItemAllFields");
        }

        public string ServerRelativeUrl => (string)Field("ServerRelativeUrl");
        public PropertyValues Properties { get; }
        public ListItem ListItemAllFields { get; }
    }

    public class ListItem : ClientObject
    {
        internal ListItem(ClientContext context, string restPath) : base(context, restPath)
        {
            ParentList = new List(context, restPath + "/ParentList");
        }

        public int Id => Convert.ToInt32(Field("Id"));
        public List ParentList { get; }
    }

    public class List : ClientObject
    {
        internal List(ClientContext context, string restPath) : base(context, restPath) { }

        public Guid Id => new Guid(Convert.ToString(Field("Id")));
        public string Title => (string)Field("Title");
    }

    public class ListCollection
    {
        readonly ClientContext context;

        internal ListCollection(ClientContext context) { this.context = context; }

        public List GetById(Guid id) => new List(context, "web/lists(guid'" + id + "')");
    }

    public class FileInformation : IDisposable
    {
        internal FileInformation(Stream stream) { Stream = stream; }

        public Stream Stream { get; }

        public void Dispose() { Stream.Dispose(); }
    }

    public class File
    {
        /// <summary>Downloads a file by its server-relative URL.</summary>
        public static FileInformation OpenBinaryDirect(ClientContext context, string serverRelativeUrl)
            => new FileInformation(context.Open(serverRelativeUrl));
    }
}
