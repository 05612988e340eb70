using System;
using DraneZo.LogicalStructure;

namespace DraneZo
{
    /// <summary>
    /// Represents a 'FileHyperlink' type hyperlink.
    /// </summary>
    public sealed class FileHyperlink : Hyperlink
    {
        /// <summary>
        /// NewWindow keeps its default value until it is assigned.
        /// </summary>
        private ExtendedBoolean _newWindow;
        private String _path;

        /// <summary>
        /// Create a 'FileHyperlink' object with specified path to the file, the file is corresponded a Document/Link object in tags.
        /// </summary>
        /// <param name="path">Specification of the file to be launched.</param>
        public FileHyperlink(string path)
            : base()
        {
            // The path is stored as given. It is neither validated nor required to be non-null.
            _path = path;
        }

        /// <summary>
        /// Get or set transform's NewWindow value. If the value is true, the document denoted by this file specification shall be opened in a new window,
        /// else this file specification shall replace the current document in the same window.
        /// </summary>
        public ExtendedBoolean NewWindow
        {
            get { return _newWindow; }
            set { _newWindow = value; }
        }

        /// <summary>
        /// Get or set a platform-independent path to the file.
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
    }
}
