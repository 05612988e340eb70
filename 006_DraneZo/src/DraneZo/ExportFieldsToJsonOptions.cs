using DraneZo.Forms;

namespace DraneZo
{
    /// <summary>
    /// Specifies the set of options available for exporting form values
    /// and definitions into JSON format.
    /// </summary>
    public class ExportFieldsToJsonOptions : ExportFieldsOptions
    {
        private bool _writeIndented;

        /// <summary>
        /// Gets or sets a value indicating whether JSON output should be indented.
        /// The default is <c>false</c>.
        /// </summary>
        public bool WriteIndented
        {
            get => _writeIndented;
            set => _writeIndented = value;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportFieldsToJsonOptions"/> class.
        /// </summary>
        public ExportFieldsToJsonOptions()
        {
            // Restates the base defaults so the JSON export starts compact, without password
            // values, and covers all fields.
            ExportPasswordValue = false;
            WriteIndented = false;
            FieldSelector = null;
        }
    }
}
