// Stand-in for the capture system's import API (Galtarix.AscentCaptureModule): log in, create a
// batch of a published batch class, add folders, documents, pages and field values, then close,
// reject or delete the batch. The capture server it stands for is a folder: the published batch
// classes come from its PublishedMetadata.xml (see the Galtarix.ACFaxShare stand-in) and a closed
// batch is written to <server>/Batches/<batch id>/batch.xml with copies of its page files.
// Collections are 1-based, as in the real API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Galtarix.ACFaxShare.AscentCaptureData;
using Galtarix.ACFaxShare.ACPublishedMetadata;
using Microsoft.Win32;

namespace Galtarix.AscentCaptureModule
{
    public class NamedCollection<T> : IEnumerable<T> where T : class
    {
        protected readonly List<T> _items = new List<T>();
        private readonly Func<T, string> _name;

        internal NamedCollection(Func<T, string> name) { _name = name; }

        public int Count { get { return _items.Count; } }

        public T this[int index] { get { return _items[index - 1]; } }

        public T this[string name]
        {
            get
            {
                T item = _items.Find(i => string.Equals(_name(i), name, StringComparison.OrdinalIgnoreCase));
                if (item == null) throw new ArgumentException("No item named " + name);
                return item;
            }
        }

        internal void Add(T item) { _items.Add(item); }

        internal bool Remove(T item) { return _items.Remove(item); }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    public class IndexField
    {
        public string Name { get; internal set; }
        public string Value { get; set; }
        public bool Required { get; internal set; }
        public string FieldType { get; internal set; }
    }

    public class IndexFields : NamedCollection<IndexField>
    {
        internal IndexFields(IEnumerable<IndexFieldDefinition> definitions, string table)
            : base(f => f.Name)
        {
            if (definitions == null) return;
            foreach (IndexFieldDefinition d in definitions)
            {
                if (string.Equals(d.TableName ?? string.Empty, table ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                {
                    Add(new IndexField { Name = d.Name, Value = d.DefaultValue ?? string.Empty, Required = d.Required == "1", FieldType = d.FieldTypeName });
                }
            }
        }
    }

    public class BatchField
    {
        public string Name { get; internal set; }
        public string Value { get; set; }
        public bool Required { get; internal set; }
    }

    public class BatchFields : NamedCollection<BatchField>
    {
        internal BatchFields() : base(f => f.Name) { }
        internal new void Add(BatchField f) { base.Add(f); }
    }

    public class ExpectedBatchTotal
    {
        public string Name { get; internal set; }
        public int Value { get; set; }
        public bool Required { get; internal set; }
    }

    public class ExpectedBatchTotals : NamedCollection<ExpectedBatchTotal>
    {
        internal ExpectedBatchTotals() : base(f => f.Name) { }
        internal new void Add(ExpectedBatchTotal f) { base.Add(f); }
    }

    public class TableRow
    {
        public IndexFields IndexFields { get; internal set; }
    }

    public class TableRows : NamedCollection<TableRow>
    {
        internal TableRows() : base(r => null) { }
        internal new void Add(TableRow r) { base.Add(r); }
    }

    public class Table
    {
        private readonly IEnumerable<IndexFieldDefinition> _definitions;

        internal Table(string name, IEnumerable<IndexFieldDefinition> definitions)
        {
            Name = name;
            _definitions = definitions;
            TableRows = new TableRows();
        }

        public string Name { get; private set; }
        public TableRows TableRows { get; private set; }

        /// <summary>
        /// Adds a row after the given one (at the end when it is null) and returns it in row.
        /// </summary>
        public void AddTableRow(ref TableRow row)
        {
            TableRow added = new TableRow { IndexFields = new IndexFields(_definitions, Name) };
            TableRows.Add(added);
            row = added;
        }
    }

    public class Tables : NamedCollection<Table>
    {
        internal Tables() : base(t => t.Name) { }
        internal new void Add(Table t) { base.Add(t); }
    }

    public class FormType
    {
        public string Name { get; internal set; }
    }

    public class FormTypes : NamedCollection<FormType>
    {
        internal FormTypes() : base(f => f.Name) { }
        internal new void Add(FormType f) { base.Add(f); }
    }

    public class Page
    {
        public string Name { get; internal set; }
        public string SourceFile { get; internal set; }
        public string FileName { get { return Name; } }
        public string OriginalFileName { get { return SourceFile; } }
        /// <summary>1-based number of the file in one ImportFile call that this page came from.</summary>
        public int ImportOrderNumber { get; internal set; }
        internal Document Owner { get; set; }
        internal Storage StorageStrings { get; } = new Storage();

        public void set_CustomStorageString(ref string key, ref string value) { StorageStrings[key] = value; }

        /// <summary>
        /// Moves the page into the document; page receives the moved page.
        /// </summary>
        public void MoveToDocument(ref Document document, ref Page page)
        {
            if (Owner != null) Owner.Pages.Remove(this);
            document.Pages.Add(this);
            foreach (KeyValuePair<string, string> s in StorageStrings) document.StorageStrings[s.Key] = s.Value;
            Owner = document;
            page = this;
        }
    }

    public class Pages : NamedCollection<Page>
    {
        internal Pages() : base(p => p.Name) { }
        internal new void Add(Page p) { base.Add(p); }
    }

    /// <summary>
    /// Storage strings (key/value notes) kept with a document or folder.
    /// </summary>
    public class Storage : Dictionary<string, string> { }

    public class Document
    {
        internal Document(DocumentClass documentClass, FormType formType)
        {
            DocumentClass = documentClass;
            FormType = formType;
            IndexFields = new IndexFields(documentClass == null ? null : documentClass.IndexFieldDefinitions, null);
            Tables = new Tables();
            if (documentClass != null && documentClass.TableDefinitions != null)
            {
                foreach (TableDefinition t in documentClass.TableDefinitions)
                {
                    Tables.Add(new Table(t.Name, documentClass.IndexFieldDefinitions));
                }
            }
            Pages = new Pages();
            StorageStrings = new Storage();
        }

        public DocumentClass DocumentClass { get; private set; }
        public FormType FormType { get; set; }
        public IndexFields IndexFields { get; private set; }
        public int IndexFieldCount { get { return IndexFields.Count; } }
        public Tables Tables { get; private set; }
        public Pages Pages { get; private set; }
        public Storage StorageStrings { get; private set; }
        public Folder ParentFolder { get; internal set; }

        public void WriteStorageString(string key, string value) { StorageStrings[key] = value; }
        public void set_CustomStorageString(ref string key, ref string value) { StorageStrings[key] = value; }
    }

    /// <summary>
    /// The document object the import API hands out (the class behind <see cref="_Document"/>).
    /// </summary>
    public interface _Document
    {
        FormType FormType { get; set; }
    }

    public class DocumentClass_2 : Document, _Document
    {
        internal DocumentClass_2(DocumentClass documentClass, FormType formType) : base(documentClass, formType) { }
    }

    public class Documents : NamedCollection<Document>
    {
        internal Documents() : base(d => null) { }
        internal new void Add(Document d) { base.Add(d); }
        internal new bool Remove(Document d) { return base.Remove(d); }
    }

    public class Folder
    {
        internal Folder(FolderClass folderClass)
        {
            FolderClass = folderClass;
            IndexFields = new IndexFields(folderClass == null ? null : folderClass.IndexFieldDefinitions, null);
            Documents = new Documents();
            StorageStrings = new Storage();
        }

        public FolderClass FolderClass { get; private set; }
        public IndexFields IndexFields { get; private set; }
        public int IndexFieldCount { get { return IndexFields.Count; } }
        public Documents Documents { get; private set; }
        public Storage StorageStrings { get; private set; }

        public void WriteStorageString(string key, string value) { StorageStrings[key] = value; }
        public void set_CustomStorageString(ref string key, ref string value) { StorageStrings[key] = value; }
    }

    public class BatchClass
    {
        internal BatchClass(BatchClassSetup setup)
        {
            Setup = setup;
            Name = setup.BatchClasses[0].Name;
        }

        public string Name { get; private set; }
        internal BatchClassSetup Setup { get; private set; }
    }

    public class BatchClasses : NamedCollection<BatchClass>
    {
        internal BatchClasses() : base(b => b.Name) { }
        internal new void Add(BatchClass b) { base.Add(b); }
    }

    public class Batch
    {
        private static int _lastId;
        private readonly List<object> _items = new List<object>();

        internal Batch(BatchClass batchClass, string name, int priority)
        {
            BatchClass = batchClass;
            Name = name;
            Priority = priority;
            ExternalID = System.Threading.Interlocked.Increment(ref _lastId) + Environment.TickCount % 100000 * 1000;
            CreateTime = DateTime.Now;
            BatchFields = new BatchFields();
            ExpectedBatchTotals = new ExpectedBatchTotals();
            FormTypes = new FormTypes();
            Galtarix.ACFaxShare.AscentCaptureData.BatchClass definition = batchClass.Setup.BatchClasses[0];
            foreach (BatchFieldDefinition f in definition.BatchFieldDefinitions ?? new BatchFieldDefinition[0])
            {
                if (f.Name != null && f.Name.StartsWith("Total:", StringComparison.Ordinal))
                {
                    ExpectedBatchTotals.Add(new ExpectedBatchTotal { Name = f.Name.Substring(6), Value = 0, Required = f.Required == "1" });
                }
                else
                {
                    BatchFields.Add(new BatchField { Name = f.Name, Value = f.DefaultValue ?? string.Empty, Required = f.Required == "1" });
                }
            }
            foreach (DocumentClass dc in batchClass.Setup.DocumentClasses ?? new DocumentClass[0])
            {
                foreach (Galtarix.ACFaxShare.AscentCaptureData.FormType ft in dc.FormTypes ?? new Galtarix.ACFaxShare.AscentCaptureData.FormType[0])
                {
                    FormTypes.Add(new FormType { Name = ft.Name });
                }
            }
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public int Priority { get; set; }
        public int ExternalID { get; private set; }
        public DateTime CreateTime { get; private set; }
        public BatchClass BatchClass { get; private set; }
        public BatchFields BatchFields { get; private set; }
        public ExpectedBatchTotals ExpectedBatchTotals { get; private set; }
        public FormTypes FormTypes { get; private set; }
        public bool SingleDocProcessing { get; set; }
        public bool AutomaticSeparationAndFormID { get; set; }

        /// <summary>
        /// Folders and loose documents of the batch, in creation order.
        /// </summary>
        public IList<object> Items { get { return _items; } }

        public Folder CreateFolder(Folder parent, string folderClassName)
        {
            FolderClass fc = Array.Find(BatchClass.Setup.FolderClasses ?? new FolderClass[0], c => string.Equals(c.Name, folderClassName, StringComparison.OrdinalIgnoreCase));
            if (fc == null) throw new ArgumentException("Folder class not in batch class: " + folderClassName);
            Folder folder = new Folder(fc);
            _items.Add(folder);
            return folder;
        }

        public Document CreateDocument(Folder parent, string formTypeName)
        {
            DocumentClass dc = null;
            FormType formType = null;
            foreach (DocumentClass c in BatchClass.Setup.DocumentClasses ?? new DocumentClass[0])
            {
                if (Array.Exists(c.FormTypes ?? new Galtarix.ACFaxShare.AscentCaptureData.FormType[0], f => string.Equals(f.Name, formTypeName, StringComparison.OrdinalIgnoreCase)))
                {
                    dc = c;
                    formType = new FormType { Name = formTypeName };
                    break;
                }
            }
            if (dc == null && !string.IsNullOrEmpty(formTypeName)) throw new ArgumentException("Form type not in batch class: " + formTypeName);
            Document document = new DocumentClass_2(dc, formType);
            if (parent != null)
            {
                document.ParentFolder = parent;
                parent.Documents.Add(document);
            }
            else
            {
                _items.Add(document);
            }
            return document;
        }

        /// <summary>
        /// Adds the file as a page of the document (a loose page when document is null).
        /// </summary>
        public Page ImportFile(string path, Document document)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Import file not found", path);
            Page page = new Page { Name = Path.GetFileName(path), SourceFile = path };
            if (document != null)
            {
                document.Pages.Add(page);
                page.Owner = document;
            }
            else
            {
                Document loose = new Document(null, null);
                loose.Pages.Add(page);
                page.Owner = loose;
                _items.Add(loose);
            }
            return page;
        }

        /// <summary>
        /// Imports one file or several quoted paths ("a.tif""b.pdf") as loose pages; each file's
        /// pages carry its 1-based ImportOrderNumber.
        /// </summary>
        public Pages ImportFile(string paths)
        {
            List<string> files = new List<string>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(paths ?? string.Empty, "\"([^\"]*)\""))
            {
                files.Add(m.Groups[1].Value);
            }
            if (files.Count == 0) files.Add(paths);
            Pages pages = new Pages();
            for (int i = 0; i < files.Count; i++)
            {
                Page page = ImportFile(files[i], null);
                page.ImportOrderNumber = i + 1;
                pages.Add(page);
            }
            return pages;
        }

        public void DeleteDocument(ref Document document) { DeleteDocument(document); }
        public void DeleteFolder(ref Folder folder) { DeleteFolder(folder); }

        public void DeleteDocument(Document document)
        {
            if (document.ParentFolder != null) document.ParentFolder.Documents.Remove(document);
            _items.Remove(document);
        }

        public void DeleteFolder(Folder folder)
        {
            _items.Remove(folder);
        }
    }

    /// <summary>
    /// What a closed batch goes on to in the capture workflow.
    /// </summary>
    public enum BatchState
    {
        Ready,
        Rejected,
        QualityControl,
        Deleted,
    }

    /// <summary>
    /// One logged-in import session.
    /// </summary>
    public class Application
    {
        private readonly string _serverPath;
        private readonly IPublishedMetadata _metadata;

        internal Application(string serverPath, IPublishedMetadata metadata, string user)
        {
            _serverPath = serverPath;
            _metadata = metadata;
            UserID = user;
            BatchClasses = new BatchClasses();
            foreach (BatchClassItem item in metadata.GetAllPublishedBatchClasses())
            {
                BatchClasses.Add(new BatchClass(metadata.GetPublishedBatchClassSetupByName(item.Name)));
            }
        }

        public string UserID { get; private set; }
        public BatchClasses BatchClasses { get; private set; }
        public Batch ActiveBatch { get; private set; }

        public Batch CreateBatch(ref BatchClass batchClass, string name, int priority)
        {
            if (ActiveBatch != null) throw new InvalidOperationException("A batch is already open: " + ActiveBatch.Name);
            ActiveBatch = new Batch(batchClass, name, priority);
            return ActiveBatch;
        }

        /// <summary>
        /// Values in braces name capture values, e.g. {Batch Name}, {User ID}, {Station ID}.
        /// </summary>
        public string TranslateAscentCaptureValues(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return value.Replace("{User ID}", UserID ?? string.Empty)
                        .Replace("{Station ID}", Environment.MachineName)
                        .Replace("{Batch Name}", ActiveBatch == null ? string.Empty : ActiveBatch.Name)
                        .Replace("{Batch Class Name}", ActiveBatch == null ? string.Empty : ActiveBatch.BatchClass.Name);
        }

        public void TranslateAscentCaptureValues(ref string value) { value = TranslateAscentCaptureValues(value); }

        public void CloseBatch()
        {
            Store(BatchState.Ready, null);
        }

        public void RejectBatch(string note)
        {
            Store(BatchState.Rejected, note);
        }

        public void SendBatchToQC(string note)
        {
            Store(BatchState.QualityControl, note);
        }

        public void DeleteBatch()
        {
            ActiveBatch = null;
        }

        private void Store(BatchState state, string note)
        {
            Batch batch = ActiveBatch;
            if (batch == null) throw new InvalidOperationException("No open batch");
            string folder = Path.Combine(Path.Combine(_serverPath, "Batches"), batch.ExternalID.ToString());
            Directory.CreateDirectory(folder);
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter w = XmlWriter.Create(Path.Combine(folder, "batch.xml"), settings))
            {
                w.WriteStartElement("Batch");
                w.WriteAttributeString("Name", batch.Name ?? string.Empty);
                w.WriteAttributeString("BatchClass", batch.BatchClass.Name);
                w.WriteAttributeString("State", state.ToString());
                w.WriteAttributeString("Priority", batch.Priority.ToString());
                if (!string.IsNullOrEmpty(batch.Description)) w.WriteAttributeString("Description", batch.Description);
                if (!string.IsNullOrEmpty(note)) w.WriteAttributeString("Note", note);
                w.WriteStartElement("BatchFields");
                foreach (BatchField f in batch.BatchFields) WriteField(w, f.Name, f.Value);
                w.WriteEndElement();
                w.WriteStartElement("ExpectedBatchTotals");
                foreach (ExpectedBatchTotal t in batch.ExpectedBatchTotals) WriteField(w, t.Name, t.Value.ToString());
                w.WriteEndElement();
                int page = 0;
                foreach (object item in batch.Items)
                {
                    if (item is Folder)
                    {
                        Folder f = (Folder)item;
                        w.WriteStartElement("Folder");
                        w.WriteAttributeString("FolderClass", f.FolderClass.Name);
                        foreach (IndexField field in f.IndexFields) WriteField(w, field.Name, field.Value);
                        foreach (Document d in f.Documents) WriteDocument(w, d, folder, ref page);
                        w.WriteEndElement();
                    }
                    else if (((Document)item).DocumentClass != null || ((Document)item).Pages.Count > 0)
                    {
                        WriteDocument(w, (Document)item, folder, ref page);
                    }
                }
                w.WriteEndElement();
            }
            ActiveBatch = null;
        }

        private static void WriteField(XmlWriter w, string name, string value)
        {
            w.WriteStartElement("Field");
            w.WriteAttributeString("Name", name ?? string.Empty);
            w.WriteString(value ?? string.Empty);
            w.WriteEndElement();
        }

        private static void WriteDocument(XmlWriter w, Document d, string folder, ref int page)
        {
            w.WriteStartElement("Document");
            if (d.DocumentClass != null) w.WriteAttributeString("DocumentClass", d.DocumentClass.Name);
            if (d.FormType != null) w.WriteAttributeString("FormType", d.FormType.Name);
            foreach (IndexField field in d.IndexFields) WriteField(w, field.Name, field.Value);
            foreach (Table t in d.Tables)
            {
                w.WriteStartElement("Table");
                w.WriteAttributeString("Name", t.Name);
                foreach (TableRow r in t.TableRows)
                {
                    w.WriteStartElement("Row");
                    foreach (IndexField field in r.IndexFields) WriteField(w, field.Name, field.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            foreach (KeyValuePair<string, string> s in d.StorageStrings)
            {
                w.WriteStartElement("Storage");
                w.WriteAttributeString("Key", s.Key);
                w.WriteString(s.Value ?? string.Empty);
                w.WriteEndElement();
            }
            foreach (Page p in d.Pages)
            {
                page++;
                string target = string.Format("{0:D4}_{1}", page, p.Name);
                File.Copy(p.SourceFile, Path.Combine(folder, target), true);
                w.WriteStartElement("Page");
                w.WriteAttributeString("File", target);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Login to the capture server named in the capture registry key (ServerPath).
    /// </summary>
    public class ImportLogin
    {
        public bool RequiresLogin { get; protected set; }
        public bool SharedUserProfileModel { get; set; }
        public bool EnableSecurityBoost { get; set; }

        protected string ServerPath
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Galtarix Image Products\Ascent Capture\3.0"))
                {
                    return key == null ? null : key.GetValue("ServerPath") as string;
                }
            }
        }

        public Application Login(string userName, string password)
        {
            string server = ServerPath;
            if (string.IsNullOrEmpty(server) || !Directory.Exists(server)) throw new InvalidOperationException("Capture server not reachable: " + server);
            IPublishedMetadata metadata = IPublishedMetadataFactory.GetIPublishedMetadataViaXML();
            metadata.RefreshData(server, userName, true);
            if (RequiresLogin && !metadata.ValidateUser(userName, password)) throw new UnauthorizedAccessException("Invalid capture user or password");
            return new Application(server, metadata, userName);
        }

        public void Logout() { }
    }

    public class ImportLoginClass : ImportLogin
    {
        public ImportLoginClass()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Galtarix Image Products\Ascent Capture\3.0"))
            {
                RequiresLogin = key != null && "1".Equals(key.GetValue("RequiresLogin") as string);
            }
        }
    }
}
