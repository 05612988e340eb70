using System.Diagnostics;
using System.IO;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Logging;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Represents the load context.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class LoadContext
    {
        /// <summary>
        /// Source file name.
        /// </summary>
        private string _sourceFileName;

        /// <summary>
        /// Source file format.
        /// </summary>
        private FileType _sourceFormat;

        /// <summary>
        /// Source stream.
        /// </summary>
        private Stream _sourceStream;

        private int _hierarchyLevel;

        private int _itemIndex;

        internal LoadContext(string sourceFileName, FileType sourceFormat, Stream sourceStream, int hierarchyLevel,
            int itemIndex)
        {
            Set(sourceFileName);
            Set(sourceFormat);
            Set(sourceStream);
            Set(hierarchyLevel);
            SetItemIndex(itemIndex);
        }

        /// <summary>
        /// Gets the name of the source file.
        /// </summary>
        /// <value>
        /// The name of the source file.
        /// </value>
        public string SourceFileName => _sourceFileName;

        private void Set(string sourceFileName)
        {
            _sourceFileName = sourceFileName;
        }

        /// <summary>
        /// Gets the source format.
        /// </summary>
        /// <value>
        /// The source format.
        /// </value>
        public FileType SourceFormat => _sourceFormat;

        private void Set(FileType sourceFormat)
        {
            _sourceFormat = sourceFormat;
        }

        /// <summary>
        /// Gets the source stream.
        /// </summary>
        /// <value>
        /// The source stream.
        /// </value>
        public Stream SourceStream => _sourceStream;

        private void Set(Stream sourceStream)
        {
            _sourceStream = sourceStream;
        }

        /// <summary>
        /// Gets the hierarchy level.
        /// </summary>
        /// <value>
        /// The hierarchy level.
        /// </value>
        public int HierarchyLevel => _hierarchyLevel;

        private void Set(int hierarchyLevel)
        {
            _hierarchyLevel = hierarchyLevel;
        }

        /// <summary>
        /// Gets the 0-based index of the item.
        /// </summary>
        /// <value>
        /// The index of the item.
        /// </value>
        public int ItemIndex => _itemIndex;

        private void SetItemIndex(int itemIndex)
        {
            _itemIndex = itemIndex;
        }
    }
}
