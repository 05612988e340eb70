// Stand-in for the capture system's published-metadata library (Galtarix.ACFaxShare): the batch,
// document and folder classes, field types and users that the capture administration publishes.
// Here they are read from "PublishedMetadata.xml" in the capture server folder (ServerPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Galtarix.ACFaxShare.AscentCaptureData;

namespace Galtarix.ACFaxShare.ACPublishedMetadata
{
    public interface IPublishedMetadata
    {
        void RefreshData(string serverPath, string userId, bool forceRefresh);
        KGlobal GetKGlobal();
        User[] GetAllUsers();
        bool ValidateUser(string userId, string password);
        BatchClassItem[] GetAllPublishedBatchClasses();
        BatchClassItem[] GetAllPublishedBatchClassesAssignedToUser(string userId);
        BatchClassSetup GetPublishedBatchClassSetupByName(string batchClassName);
    }

    public interface ILoadRetryParams
    {
        void SetRetries(int retries);
        void SetTimeout(int milliSeconds);
    }

    public static class IPublishedMetadataFactory
    {
        public static IPublishedMetadata GetIPublishedMetadataViaXML()
        {
            return new XmlPublishedMetadata();
        }
    }

    /// <summary>
    /// Root of PublishedMetadata.xml.
    /// </summary>
    [XmlRoot("PublishedMetadata")]
    public class PublishedMetadataFile
    {
        public const string FileName = "PublishedMetadata.xml";

        public KGlobal KGlobal = new KGlobal();
        public User[] Users = new User[0];
        public BatchClassSetup[] BatchClassSetups = new BatchClassSetup[0];
    }

    internal class XmlPublishedMetadata : IPublishedMetadata, ILoadRetryParams
    {
        private PublishedMetadataFile _data;
        private string _loadedFrom;
        private DateTime _loadedTime;
        private int _retries = 1;
        private int _timeout;

        public void SetRetries(int retries) { _retries = Math.Max(1, retries); }

        public void SetTimeout(int milliSeconds) { _timeout = milliSeconds; }

        public void RefreshData(string serverPath, string userId, bool forceRefresh)
        {
            string file = Path.Combine(serverPath ?? string.Empty, PublishedMetadataFile.FileName);
            DateTime stamp = File.Exists(file) ? File.GetLastWriteTimeUtc(file) : DateTime.MinValue;
            if (!forceRefresh && _data != null && _loadedFrom == file && _loadedTime == stamp)
            {
                return;
            }
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    using (FileStream stream = File.OpenRead(file))
                    {
                        _data = (PublishedMetadataFile)new XmlSerializer(typeof(PublishedMetadataFile)).Deserialize(stream);
                    }
                    _loadedFrom = file;
                    _loadedTime = stamp;
                    return;
                }
                catch (Exception)
                {
                    if (attempt >= _retries) throw;
                    System.Threading.Thread.Sleep(_timeout);
                }
            }
        }

        private PublishedMetadataFile Data
        {
            get
            {
                if (_data == null) throw new InvalidOperationException("Published metadata not loaded");
                return _data;
            }
        }

        public KGlobal GetKGlobal() { return Data.KGlobal; }

        public User[] GetAllUsers() { return Data.Users; }

        public bool ValidateUser(string userId, string password)
        {
            foreach (User user in Data.Users)
            {
                if (string.Equals(user.UserID, userId, StringComparison.OrdinalIgnoreCase))
                {
                    return (user.Password ?? string.Empty) == (password ?? string.Empty);
                }
            }
            return false;
        }

        public BatchClassItem[] GetAllPublishedBatchClasses()
        {
            List<BatchClassItem> items = new List<BatchClassItem>();
            foreach (BatchClassSetup setup in Data.BatchClassSetups)
            {
                foreach (BatchClass bc in setup.BatchClasses)
                {
                    items.Add(new BatchClassItem { Name = bc.Name, Description = bc.Description });
                }
            }
            return items.ToArray();
        }

        public BatchClassItem[] GetAllPublishedBatchClassesAssignedToUser(string userId)
        {
            List<BatchClassItem> items = new List<BatchClassItem>();
            foreach (BatchClassSetup setup in Data.BatchClassSetups)
            {
                foreach (BatchClass bc in setup.BatchClasses)
                {
                    if (bc.AssignedUsers == null || Array.Exists(bc.AssignedUsers, u => string.Equals(u, userId, StringComparison.OrdinalIgnoreCase)))
                    {
                        items.Add(new BatchClassItem { Name = bc.Name, Description = bc.Description });
                    }
                }
            }
            return items.ToArray();
        }

        public BatchClassSetup GetPublishedBatchClassSetupByName(string batchClassName)
        {
            foreach (BatchClassSetup setup in Data.BatchClassSetups)
            {
                if (setup.BatchClasses.Length > 0 && string.Equals(setup.BatchClasses[0].Name, batchClassName, StringComparison.OrdinalIgnoreCase))
                {
                    return setup;
                }
            }
            throw new ArgumentException("Batch class not published: " + batchClassName);
        }
    }
}

namespace Galtarix.ACFaxShare.AscentCaptureData
{
    public class KGlobal
    {
        public string EnableUserProfiles = "0";
    }

    public class User
    {
        public string UserID;
        public string DomainID = string.Empty;
        public string Password;
        public string Name;
    }

    public class BatchClassItem
    {
        public string Name;
        public string Description;
    }

    /// <summary>
    /// One published batch class with the classes and field types it uses.
    /// </summary>
    public class BatchClassSetup
    {
        public BatchClass[] BatchClasses = new BatchClass[0];
        public DocumentClass[] DocumentClasses = new DocumentClass[0];
        public FolderClass[] FolderClasses = new FolderClass[0];
        public FieldType[] FieldTypes = new FieldType[0];
    }

    public class BatchClass
    {
        public string Name;
        public string Description;
        public string Priority = "5";
        public string SupportsNonImageFiles = "1";
        public string ProcessDocumentsAsIndependentBatches = "0";
        public string[] AssignedUsers;
        public BatchFieldDefinition[] BatchFieldDefinitions = new BatchFieldDefinition[0];
    }

    public class DocumentClass
    {
        public string Name;
        public IndexFieldDefinition[] IndexFieldDefinitions = new IndexFieldDefinition[0];
        public TableDefinition[] TableDefinitions = new TableDefinition[0];
        public FormType[] FormTypes = new FormType[0];
    }

    public class FolderClass
    {
        public string Name;
        public IndexFieldDefinition[] IndexFieldDefinitions = new IndexFieldDefinition[0];
    }

    public class FormType
    {
        public string Name;
    }

    /// <summary>
    /// A table of a document class; its columns are the index fields naming it in TableName.
    /// </summary>
    public class TableDefinition
    {
        public string Name;
    }

    public class IndexFieldDefinition
    {
        public string Name;
        public string TableName;
        public string BatchTotals = "0";
        public string FieldTypeName;
        public string DefaultValue;
        public string Required = "0";
        public string DisplayOrder = "0";
    }

    public class BatchFieldDefinition
    {
        public string Name;
        public string DefaultValMacro;
        public string FieldTypeName;
        public string DefaultValue;
        public string Required = "0";
        public string DisplayOrder = "0";
    }

    public class FieldType
    {
        public string Name;
        public string SqlType = "12";
        public string Width = "254";
    }

    /// <summary>
    /// SQL data types of capture field types (ODBC numbering).
    /// </summary>
    public enum SQLTypeEnum
    {
        Char = 1,
        Numeric = 2,
        Decimal = 3,
        Integer = 4,
        SmallInt = 5,
        Float = 6,
        Real = 7,
        Double = 8,
        Date = 9,
        Time = 10,
        Timestamp = 11,
        VarChar = 12,
    }

    /// <summary>
    /// Orders batch fields by their display order.
    /// </summary>
    public class BatchFieldComparer : IComparer<BatchFieldDefinition>, System.Collections.IComparer
    {
        public int Compare(BatchFieldDefinition x, BatchFieldDefinition y)
        {
            return Order(x.DisplayOrder).CompareTo(Order(y.DisplayOrder));
        }

        public int Compare(object x, object y)
        {
            return Compare((BatchFieldDefinition)x, (BatchFieldDefinition)y);
        }

        internal static int Order(string value)
        {
            int n;
            return int.TryParse(value, out n) ? n : 0;
        }
    }

    /// <summary>
    /// Orders index fields by their display order.
    /// </summary>
    public class IndexFieldComparer : IComparer<IndexFieldDefinition>, System.Collections.IComparer
    {
        public int Compare(IndexFieldDefinition x, IndexFieldDefinition y)
        {
            return BatchFieldComparer.Order(x.DisplayOrder).CompareTo(BatchFieldComparer.Order(y.DisplayOrder));
        }

        public int Compare(object x, object y)
        {
            return Compare((IndexFieldDefinition)x, (IndexFieldDefinition)y);
        }
    }
}
