using GalnoRas.Merger.Domain.Common;
using GalnoRas.Merger.Domain.Interfaces;
using GalnoRas.Merger.Exceptions;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents options for the text file splitting
    /// </summary>
    public class TextSplitOptions : ITextSplitOptions
    {
        private FilePathInfo _outputNaming;
        private TextSplitMode _mode;
        private int[] _lineNumbers;
        private CreateSplitStream _createSplitStream;
        private ReleaseSplitStream _releaseSplitStream;

        #region ***** Constructor *****

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSplitOptions" /> class
        /// </summary>
        /// <param name="lineNumbers">The line numbers</param>
        internal TextSplitOptions(int[] lineNumbers)
        {
            SetParameters(TextSplitMode.Lines, lineNumbers);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSplitOptions" /> class
        /// </summary>
        /// <param name="mode">The mode</param>
        /// <param name="lineNumbers">The line numbers</param>
        internal TextSplitOptions(TextSplitMode mode, int[] lineNumbers)
        {
            SetParameters(mode, lineNumbers);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSplitOptions" /> class
        /// </summary>
        /// <param name="filePathFormat">The file path format with directory and extension</param>
        /// <param name="lineNumbers">The line numbers</param>
        public TextSplitOptions(string filePathFormat, int[] lineNumbers)
            : this(lineNumbers)
        {
            SetParameters(TextSplitMode.Lines, lineNumbers, filePathFormat);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSplitOptions" /> class
        /// </summary>
        /// <param name="filePathFormat">The file path format with directory and extension</param>
        /// <param name="mode">The mode</param>
        /// <param name="lineNumbers">The line numbers</param>
        public TextSplitOptions(string filePathFormat, TextSplitMode mode, int[] lineNumbers)
            : this(mode, lineNumbers)
        {
            SetParameters(mode, lineNumbers, filePathFormat);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSplitOptions" /> class
        /// </summary>
        /// <param name="createSplitStream">The callback method to retrieve create output stream</param>
        /// <param name="lineNumbers">The line numbers</param>
        public TextSplitOptions(CreateSplitStream createSplitStream, int[] lineNumbers)
        {
            SetParameters(TextSplitMode.Lines, lineNumbers);
            SetParameters(createSplitStream, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSplitOptions" /> class
        /// </summary>
        /// <param name="createSplitStream">The callback method to retrieve create output stream</param>
        /// <param name="mode">The mode</param>
        /// <param name="lineNumbers">The line numbers</param>
        public TextSplitOptions(CreateSplitStream createSplitStream, TextSplitMode mode, int[] lineNumbers)
        {
            SetParameters(mode, lineNumbers);
            SetParameters(createSplitStream, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSplitOptions" /> class
        /// </summary>
        /// <param name="createSplitStream">The callback method to retrieve create output stream</param>
        /// <param name="releaseSplitStream">The callback method to retrieve release output stream</param>
        /// <param name="lineNumbers">The line numbers</param>
        public TextSplitOptions(CreateSplitStream createSplitStream, ReleaseSplitStream releaseSplitStream, int[] lineNumbers)
        {
            SetParameters(TextSplitMode.Lines, lineNumbers);
            SetParameters(createSplitStream, releaseSplitStream);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSplitOptions" /> class
        /// </summary>
        /// <param name="createSplitStream">The callback method to retrieve create output stream</param>
        /// <param name="releaseSplitStream">The callback method to retrieve release output stream</param>
        /// <param name="mode">The mode</param>
        /// <param name="lineNumbers">The line numbers</param>
        public TextSplitOptions(CreateSplitStream createSplitStream, ReleaseSplitStream releaseSplitStream, TextSplitMode mode, int[] lineNumbers)
        {
            SetParameters(mode, lineNumbers);
            SetParameters(createSplitStream, releaseSplitStream);
        }

        #endregion
        #region ***** Properties *****

        /// <summary>
        /// Gets the output naming
        /// </summary>
        internal FilePathInfo GetOutputNaming()
        {
            return _outputNaming;
        }

        /// <summary>
        /// Sets the output naming
        /// </summary>
        private void SetParameters(FilePathInfo value)
        {
            _outputNaming = value;
        }

        /// <summary>
        /// Gets the mode
        /// </summary>
        public TextSplitMode Mode { get { return _mode; } }

        /// <summary>
        /// Sets the mode
        /// </summary>
        private void SetParameters(TextSplitMode value)
        {
            _mode = value;
        }

        /// <summary>
        /// Gets the line numbers
        /// </summary>
        public int[] LineNumbers { get { return _lineNumbers; } }

        /// <summary>
        /// Sets the line numbers
        /// </summary>
        private void SetParameters(int[] value)
        {
            _lineNumbers = value;
        }

        /// <summary>
        /// Gets the create stream
        /// </summary>
        public CreateSplitStream CreateStream
        {
            get { return _createSplitStream; }
        }

        /// <summary>
        /// Sets the create stream
        /// </summary>
        private void SetParameters(CreateSplitStream createSplitStream)
        {
            _createSplitStream = createSplitStream;
        }

        /// <summary>
        /// Gets the release stream
        /// </summary>
        public ReleaseSplitStream ReleaseStream
        {
            get { return _releaseSplitStream; }
        }

        /// <summary>
        /// Sets the release stream
        /// </summary>
        private void SetParameters(ReleaseSplitStream releaseSplitStream)
        {
            _releaseSplitStream = releaseSplitStream;
        }

        /// <summary>
        /// Sets the parameters
        /// </summary>
        private void SetParameters(TextSplitMode mode, int[] lineNumbers)
        {
            SetParameters(mode);
            SetParameters(lineNumbers);
            SetParameters(new FilePathInfo());
        }

        /// <summary>
        /// Sets the parameters with path
        /// </summary>
        private void SetParameters(TextSplitMode mode, int[] lineNumbers, string filePathFormat)
        {
            SetParameters(mode, lineNumbers);
            this.GetOutputNaming().SetFullPath(filePathFormat);
        }

        /// <summary>
        /// Sets the parameters
        /// </summary>
        private void SetParameters(CreateSplitStream createSplitStream, ReleaseSplitStream releaseSplitStream)
        {
            if (createSplitStream != null)
            {
                SetParameters(createSplitStream);
            }

            if (createSplitStream != null)
            {
                SetParameters(releaseSplitStream);
            }
        }

        #endregion
        #region ***** Public Methods *****

        /// <summary>
        /// Validate the options with any of file types
        /// </summary>
        /// <param name="fileType">The file type</param>
        public void Validate(FileType fileType)
        {
            switch (fileType.Extension)
            {
                case ".txt":
                case ".html":
                case ".csv":
                    break;
                default:
                    throw new FileTypeNotSupportedException(string.Format(Messages.UnknownFileTypeSupported, fileType.Extension));
            }
        }

        /// <summary>
        /// Gets the output path based on the files index
        /// </summary>
        public string GetPathByIndex(int index, string extension)
        {
            return this.GetOutputNaming().FormatPath(index, extension);
        }

        #endregion
    }
}
