/*
 * Describes a stored source file by guid, name, size and last-modified value. It derives the base
 * name and a normalized extension from the name through a file name helper.
 */
namespace GalnoRas.Conversion.Domain
{
    public class FileDescription
    {
        private string guid;
        private string name;
        private long size;
        private long lastModified;
        private string extension;
        private readonly IFileNameHelper fileNameHelper = new FileNameHelper();

        public string Guid
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public long Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        public long LastModified
        {
            get
            {
                return lastModified;
            }
            set
            {
                lastModified = value;
            }
        }

        public string BaseName
        {
            get
            {
                return fileNameHelper.GetFileNameWithoutExtension(Name);
            }
        }

        public string Extension
        {
            get
            {
                // The helper's extension is lowercased and stripped of leading dots, so a helper
                // result of ".DOCX" gives "docx".
                return fileNameHelper.GetExtension(Name).ToLower().TrimStart(new[] { '.' });
            }
        }

        /// <summary>
        /// Reads a separate stored value that Extension ignores; it changes only through
        /// SetExtension and is never derived from Name.
        /// </summary>
        internal string GetExtension()
        {
            return extension;
        }

        internal void SetExtension(string value)
        {
            extension = value;
        }

        
    }
}
