/*
 * Represents one file of an imported message, kept as a temporary file on disk at FilePath.
 * Reading Content loads that file into bytes. Writing Content stores the bytes either over the
 * existing file or under a fresh GUID folder, which GetTempFile builds from the static InstanceId
 * and the QueueId. CopyFile and MoveFile place the file elsewhere, and Dispose deletes FilePath
 * and GuidFilePath with retries, logging any failure instead of throwing. IsImage decides from
 * OriginalContentType, ConvertTo and DocConversionError, and SinglePageInfo objects count deleted
 * pages back into this object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Xml.Schema;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    [Serializable()]
    public class Attachment : System.IDisposable
    {
        /// <summary>
        /// Dispose passes these to RetryHelper.Do for every delete: a 5000 ms interval and a limit
        /// of 5.
        /// </summary>
        private const int RETRY_TIME_MILISECONDS = 5000;
        private const int RETRY_MAX_TIMES = 5;
        /// <summary>
        /// Shared by all attachments in the process, so every temp folder built below uses the same
        /// I_&lt;InstanceId&gt; segment.
        /// </summary>
        private static bool isInstanceIdSet = false;
        private static int instanceId = 0;
        public int QueueId;
        public string RepresentationId = string.Empty;


        public static int InstanceId
        {
            get { return Attachment.instanceId; }
            // Only the first assignment takes effect, and later ones are ignored. Until then the
            // getter returns 0, so folders built earlier use I_0.
            set { if (!Attachment.isInstanceIdSet) { Attachment.instanceId = value; } Attachment.isInstanceIdSet = true; }
        }
        public int GetQueueId()
        {
            return QueueId;
        }
        public void SetQueueId(int queueId)
        {
            QueueId = queueId;
        }
        
        [NonSerialized()]
        public XmlDocument rootXml;

        public string FilePath = string.Empty;
        public string GuidFilePath = string.Empty;
        public string Extension;

        public bool DoImport = true;
        public string DocConversionError = string.Empty;
        public string ConvertTo = string.Empty;
        public string ContentType;
        /// <summary>
        /// Excluded from XML serialization, so an XmlSerializer-created copy gets a new GUID from
        /// the field initializer rather than the stored one.
        /// </summary>
        [XmlIgnore]
        public string Id = System.Guid.NewGuid().ToString();
        public string VRSErrorContext = string.Empty;
        private string _longOrBinaryFilename;
        private string _originalFilename;
        private string _fileName;
        private string _originalFileWithPath;
        public string HierarchicalPosition;
        public string CaptureFileName;
        public bool IsBody;
        /// <summary>
        /// Is copy of another attachment for a special treatment.
        /// e.g. original of an Image which is converted into a TIFF.
        /// </summary>
        public bool isOriginalCopy = false;
        public bool IsOriginal = false;
        public bool IsOriginalEml = false;
        public bool IsOriginalMsg = false;
        public bool IsXmlRendering = false;

        public eContentType OriginalContentType = eContentType.UNDEFINED;

        /// <summary>
        /// Each value is a distinct bit, but the shown code compares with ==, so a combined value
        /// would not count as BINARY_IMAGE in IsImage or IsConvertedFromImage.
        /// </summary>
        public enum eContentType
        {
            UNDEFINED = 0,
            TEXT = 0x1,
            BINARY_IMAGE = 0x2,
            BINARY_nonIMAGE = 0x4,
            ROOT_XML = 0x8,
            Pdf2 = 0x10,
            Pdf4 = 0x20
        }

        [XmlIgnore]
        public List<SinglePageInfo> vrsPages = null;

        [NonSerialized()]
        [XmlIgnore]
        public SinglePageInfo pageInfo;

        public DateTime CreationDate;
        public DateTime ModificationDate;
        public string ExtractFrom;
        public bool isConcatenatedFile = false;
        public string Comment = null;
        public String ApplicationId;

        /// <summary>
        /// Retrieve the content associated with this attachment
        /// </summary>
        [XmlIgnore]
        public byte[] Content
        {
            // Returns null when FilePath does not name an existing file, because
            // ConvertFileToByteArray returns null in that case.
            get
            {
                return ConvertFileToByteArray(this.FilePath);
            }
            set
            {
                // Picks the first non-null of FileName, OriginalFileName and LongOrBinaryFileName
                // to name a new temp file. These setters keep only the file-name part of a path.
                FileName = FileName ?? OriginalFileName ?? LongOrBinaryFileName;
                // An existing file is deleted and then rewritten at the same path. Only a missing
                // file gets a new GUID folder location.
                if (File.Exists(this.FilePath))
                {
                    File.Delete(this.FilePath);
                }
                else
                {
                   this.FilePath = GetTempFile(FileName, Extension, QueueId);
                }
                // ConvertByteArrayToFile sets FilePath itself on success. On failure the path is
                // cleared, so Content then returns null and Dispose has nothing to delete.
                if(!ConvertByteArrayToFile(value, this.FilePath))
                   this.FilePath = "";
            }
        }

        /// <summary>
        /// Constructors
        /// </summary>
        public Attachment()
        {
            QueueId = 0;
        }

        public Attachment(int queueid)
        {
            QueueId = queueid;
        }

        public int TiffPageCount { get; set; }
        public void SetTiffPageCount(int pageCount)
        {
            TiffPageCount = pageCount;
        }

        /// <summary>
        /// Creates a copy with a new Id and the current time as CreationDate. FilePath and
        /// GuidFilePath are not copied, so the copy has no content until Content is set. pageInfo
        /// is shared by reference.
        /// </summary>
        public Attachment(Attachment att)
            : this(att.GetQueueId())
        {
            this.Extension = att.Extension;
            this.IsBody = att.IsBody;

            this.OriginalFileWithPath = att.OriginalFileWithPath;
            this.HierarchicalPosition = att.HierarchicalPosition;
            this.LongOrBinaryFileName = att.LongOrBinaryFileName;
            this.OriginalFileName = att.OriginalFileName;
            this.CaptureFileName = att.CaptureFileName;

            this.ContentDisposition = att.ContentDisposition;
            this.ContentType = att.ContentType;
            this.IsOriginal = att.IsOriginal;
            this.DocConversionError = att.DocConversionError;
            this.ConvertTo = att.ConvertTo;
            this.Id = System.Guid.NewGuid().ToString();
            this.pageInfo = att.pageInfo;
            this.CreationDate = System.DateTime.Now;
            this.FileName = att.FileName;
            _deletedBlankPagesCount = att.GetDeletedBlankPagesCount();
            this.ApplicationId = att.ApplicationId;
            this.Comment = att.Comment;
        }

        /// <summary>
        /// Gives &lt;temp path&gt;&lt;product short name&gt;\I_&lt;InstanceId&gt;, the root of all
        /// folders used by this process instance.
        /// </summary>
        public static string GetInstanceFolder()
        {
            return String.Format(@"{0}{1}\I_{2}", Path.GetTempPath(), BrandProviderRegistry.Instance().GetProductShortName(), InstanceId);
        }

        /// <summary>
        /// Same as GetInstanceFolder with the queue id appended, for example ...\I_3\17 for
        /// instance 3 and queue 17.
        /// </summary>
        public static string GetReferencefolder(int queueId)
        {
            return string.Format(@"{0}{1}\I_{2}\{3}", Path.GetTempPath(), BrandProviderRegistry.Instance().GetProductShortName(), InstanceId, queueId);
        }

        /// <summary>
        /// Overwrites an existing destination and creates missing directories. It returns false
        /// when the source file is missing or when any step throws.
        /// </summary>
        public bool CopyFile(string destinationFile)
        {
            bool ret;
            if (File.Exists(FilePath))
            {
                try
                {
                    string targetDir = Path.GetDirectoryName(destinationFile);
                    if (!Directory.Exists(targetDir))
                    {
                        Directory.CreateDirectory(targetDir);
                    }
                    File.Copy(FilePath, destinationFile, true);
                    ret = true;
                }
                catch (Exception)
                {
                    ret = false;
                }
            } 
            else return false;
            return ret;
        }

        /// <summary>
        /// Deletes an existing destination first and then moves the file there. FilePath is left
        /// unchanged, so Content and Dispose afterwards still look at the old path.
        /// </summary>
        public bool MoveFile(string destinationFile)
        {
            bool ret;
            if (File.Exists(FilePath))
            {
                try
                {
                    //if file exists then delete it and proceed
                    if (File.Exists(destinationFile))
                    {
                        File.Delete(destinationFile);
                    }

                    string targetDir = Path.GetDirectoryName(destinationFile);
                    if(!Directory.Exists(targetDir))
                    {
                        Directory.CreateDirectory(targetDir);
                    }
                    File.Move(FilePath, destinationFile);
                    ret = true;
                }
                catch (Exception)
                {
                    ret = false;
                }
            }
            else return false;
            return ret;
        }

        /// <summary>
        /// Returns false for a null name or any I/O exception. FileMode.Create truncates an
        /// existing file. A successful write retargets FilePath to fileName, even when fileName
        /// differs from the current path.
        /// </summary>
        public bool ConvertByteArrayToFile(byte[] content, string fileName)
        {
            if (fileName == null)
                return false;
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        bw.Write(content, 0, content.Length);
                        bw.Close();
                        fs.Close();
                        FilePath = fileName;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            } 
        }

        /// <summary>
        /// Returns null when the file does not exist. Otherwise it reads the whole file, sized from
        /// FileInfo.Length.
        /// </summary>
        public byte[] ConvertFileToByteArray(string fileName)
        {
            byte[] data = null;

            if (File.Exists(fileName))
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        long numBytes = new FileInfo(fileName).Length;
                        data = br.ReadBytes((int)numBytes);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Each call creates a new GUID subfolder under the queue folder and returns a path inside
        /// it. The file itself is not created, and the same name never collides across calls.
        /// </summary>
        public static string GetTempFile(string filename, int queueid)
        {
            string guid = String.Format(@"{0}\{1}", GetReferencefolder(queueid), Guid.NewGuid());
            string fullName = String.Format(@"{0}\{1}", guid, filename);

            if (!Directory.Exists(guid))
            {
                Directory.CreateDirectory(guid);
            }

            return fullName;
        }

        /// <summary>
        /// Appends ext only when filename has no extension. For example, "scan" with "pdf" or
        /// ".pdf" gives "scan.pdf", while "scan.tif" with "pdf" stays "scan.tif".
        /// </summary>
        public static string GetTempFile(string filename, string ext, int queueid)
        {
            if (string.IsNullOrEmpty(Path.GetExtension(filename)) && !string.IsNullOrEmpty(ext))
            {
                if (ext.StartsWith("."))
                {
                    filename = filename + ext;
                }
                else
                {
                    filename = string.Format(@"{0}.{1}", filename, ext);
                }
            }
            return Attachment.GetTempFile(filename, queueid);
        }

        /// <summary>
        /// Only the two files are removed; the GUID folders created by GetTempFile stay. Exceptions
        /// left after the retries are logged and swallowed.
        /// </summary>
        public void Dispose()
        {
            if (File.Exists(this.FilePath))
            {
                try
                {
                    RetryHelper.Do(() => File.Delete(this.FilePath), TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);

                }
                catch (Exception e)
                {
                    LogRegistry.GetLoggerInstance().LogError(this.GetType(), "FAILED to delete temp file : " + this.FilePath, e);
                }
            }
            if (File.Exists(this.GuidFilePath))
            {
                try
                {
                    RetryHelper.Do(() => File.Delete(this.GuidFilePath), TimeSpan.FromMilliseconds(RETRY_TIME_MILISECONDS), RETRY_MAX_TIMES);

                }
                catch (Exception e)
                {
                    LogRegistry.GetLoggerInstance().LogError(this.GetType(), "FAILED to delete temp file : " + this.GuidFilePath, e);
                }
            }
        }

        public string ContentID = string.Empty;
        public string ContentDisposition = string.Empty;

        /// <summary>
        /// Like OriginalFileName and FileName, it stores only Path.GetFileName(value), so
        /// "C:\in\a.pdf" is kept as "a.pdf". OriginalFileWithPath keeps the full path.
        /// </summary>
        public string LongOrBinaryFileName
        {
            get { return _longOrBinaryFilename; }
            set { _longOrBinaryFilename = Path.GetFileName(value); }
        }

        public string OriginalFileName
        {
            get { return _originalFilename; }
            set { _originalFilename = Path.GetFileName(value); }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = Path.GetFileName(value); }
        }

        public string OriginalFileWithPath
        {
            get { return _originalFileWithPath; }
            set { _originalFileWithPath = value; }
        }

        public bool IsConvertedFromImage
        {
            get { return (OriginalContentType == eContentType.BINARY_IMAGE); }
        }

        /// <summary>
        /// A successful conversion overrides the original type. For example, an original
        /// BINARY_IMAGE with ConvertTo "PDF" gives false, while ConvertTo "TIFF" gives true. When
        /// DocConversionError is set, OriginalContentType decides.
        /// </summary>
        public bool IsImage
        {
            get
            {
                var type = this.OriginalContentType;
                if (!string.IsNullOrEmpty(this.ConvertTo) && string.IsNullOrEmpty(DocConversionError))
                {
                    switch (this.ConvertTo) 
                    {
                        case "TIFF": type = eContentType.BINARY_IMAGE; break;
                        default: type = eContentType.BINARY_nonIMAGE; break;
                    }
                }
                return (type == eContentType.BINARY_IMAGE);
            }
        }

        /// <summary>
        /// Incremented by SinglePageInfo.IsDeleted and carried over by the copy constructor.
        /// </summary>
        private int _deletedBlankPagesCount = 0;

        public void IncrementDeletedBlankPagesCount()
        {
            _deletedBlankPagesCount += 1;
        }

        public int GetDeletedBlankPagesCount()
        {
            return _deletedBlankPagesCount;
        }
    }
}
