using System;
using SelneNo.FileFormats.Afis;
using ZenbeMex;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Provides information about a document hierarchy element which is being saved.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public sealed class SaveContext
    {
        private string _sourceFileName;
        private FileType _sourceFormat;
        private FileType _targetFormat;
        private int _hierarchyLevel;
        private int _itemIndex;

        /// <summary>
        /// All properties are read-only outside this class, so a stream-provider callback receives
        /// values it cannot change.
        /// </summary>
        internal SaveContext(string sourceFileName, FileType sourceFormat,
                                 FileType targetFormat, int hierarchyLevel, int itemIndex)
        {
            SetSourceFileName(sourceFileName);
            SetSourceFormat(sourceFormat);
            SetTargetFormat(targetFormat);
            SetHierarchyLevel(hierarchyLevel);
            SetItemIndex(itemIndex);
        }

        internal static SaveContext CreateDefault()
        {
            // Each call makes a new Guid-based name, so two default contexts never share a source
            // file name. Formats are Unknown, and the hierarchy level and item index are 0.
            return new SaveContext(Guid.NewGuid().ToString(StringDecoder.Decode(1061120222)), FileType.Unknown, FileType.Unknown, 0, 0);
        }

        /// <summary>
        /// Returns the name of the source file.
        /// </summary>
        public string SourceFileName { get => _sourceFileName; }
        private void SetSourceFileName(string value)
        {
            _sourceFileName = value;
        }

        /// <summary>
        /// Returns the format of the source file.
        /// </summary>
        public FileType SourceFormat { get => _sourceFormat; }
        private void SetSourceFormat(FileType value)
        {
            _sourceFormat = value;
        }

        /// <summary>
        /// Returns the requested target format.
        /// </summary>
        public FileType TargetFormat { get => _targetFormat; }
        private void SetTargetFormat(FileType value)
        {
            _targetFormat = value;
        }

        /// <summary>
        /// Returns the hierarchy level (container/document).
        /// </summary>
        public int HierarchyLevel { get => _hierarchyLevel; }
        private void SetHierarchyLevel(int value)
        {
            _hierarchyLevel = value;
        }

        /// <summary>
        /// Returns the item index.
        /// </summary>
        public int ItemIndex { get => _itemIndex; }
        private void SetItemIndex(int value)
        {
            _itemIndex = value;
        }
    }
}
