/*
 * Describes one page of an attachment: blank and deleted state, a quality-check-later flag, its
 * context and error strings, its id and its file path. Deleting a page is reported to the owning
 * Attachment, whose count the copy constructor carries into copies.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    public class SinglePageInfo
    {
        private Attachment _parent;

        /// <summary>
        /// parent must not be null before IsDeleted is set to true, since the setter calls into it.
        /// </summary>
        public SinglePageInfo(Attachment parent)
        {
            _parent = parent;
        }

        private bool isBlankPage = false;
        private bool isDeleted = false;
        private bool isVRSQCLater = false;
        private string vrsContext = string.Empty;
        /// <summary>
        /// Pages start with id "0" and empty path and context strings until the caller assigns
        /// them.
        /// </summary>
        private string id = "0";
        private string filePath = string.Empty;
        private string vrsErrorContext = string.Empty;

        public bool IsDeleted
        {
            get
            {
                return isDeleted;
            }
            // Each assignment of true adds one to the parent's count, including repeated ones.
            // Setting false never decrements it.
            set
            {
                isDeleted = value;
                if (isDeleted)
                {
                    _parent.IncrementDeletedBlankPagesCount();
                }
            }
        }

        public bool IsBlankPage 
        {
            get
            {
                return this.isBlankPage;
            }
            set
            {
                this.isBlankPage = value;
            }
        }

        public bool IsVRSQCLater
        {
            get
            {
                return isVRSQCLater;
            }
            set
            {
                isVRSQCLater = value;
            }
        }

        public string VrsContext
        {
            get
            {
                return vrsContext;
            }
            set
            {
                vrsContext = value;
            }
        }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
            }
        }

        public string VrsErrorContext
        {
            get
            {
                return vrsErrorContext;
            }
            set
            {
                vrsErrorContext = value;
            }
        }
    }
}
