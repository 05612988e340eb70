using System;
using SelneNo.FileFormats.Afis;
using ZenbeMex;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Provides information about the page which is being saved.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public sealed class SavePageContext
    {
        private string _sourceFileName;
        private FileType _sourceFormat;
        private int _page;
        private FileType _targetFormat;

        /// <summary>
        /// The parameter names match the field names and shadow them inside this constructor. Only
        /// the setter calls write the fields.
        /// </summary>
        internal SavePageContext(string _sourceFileName, FileType _sourceFormat,
                                 int _page, FileType _targetFormat)
        {
            SetSourceFileName(_sourceFileName);
            SetSourceFormat(_sourceFormat);
            SetPage(_page);
            SetTargetFormat(_targetFormat);
        }
        /// <summary>
        /// This is built once, when the type initializes. Its Guid-based name therefore stays the
        /// same for the whole process, unlike SaveContext.CreateDefault, which makes a new name per
        /// call.
        /// </summary>
        internal static readonly SavePageContext Empty = new SavePageContext(Guid.NewGuid().ToString(StringDecoder.Decode(1061120222)), FileType.Unknown, 0, FileType.Unknown);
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
        /// Returns the page number.
        /// </summary>
        public int Page { get => _page; }
        private void SetPage(int value)
        {
            _page = value;
        }
        /// <summary>
        /// Returns the requested target format.
        /// </summary>
        public FileType TargetFormat { get => _targetFormat; }
        private void SetTargetFormat(FileType value)
        {
            _targetFormat = value;
        }
    }
}
