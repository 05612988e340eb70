using System.Text;
using GalnoRas.Editor.Formats;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Provides options which alter how a document is saved to text.
    /// </summary>
    public sealed class TextSaveOptions : ISaveOptions
    {
        private Encoding encoding = null;
        private bool addBidiMarks;
        private bool preserveTableLayout;

        /// <summary>
        ///     Initializes a new instance of the <see cref="TextSaveOptions" /> class.
        /// </summary>
        public TextSaveOptions()
        {
        }

        /// <summary>
        /// Gets or sets the encoding to use.
        /// </summary>
        /// <value>
        /// The encoding.
        /// </value>
        public Encoding Encoding { get => this.encoding; set => this.encoding = value; }

        /// <summary>
        /// Determines if the result text file should contain bidi marks.
        /// </summary>
        public bool AddBidiMarks
        {
            get => this.addBidiMarks;
            set => this.addBidiMarks = value;
        }

        /// <summary>
        /// Determines if the result text file should use compact representation
        /// for tables inserted in the document.
        /// Default value <see langword="false"/>
        /// </summary>
        public bool PreserveTableLayout
        {
            get => this.preserveTableLayout;
            set => this.preserveTableLayout = value;
        }
    }
}
