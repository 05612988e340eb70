namespace Galnoras.Assembly.Cells
{
    /// <summary>
    /// Represents text cell field.
    /// </summary>
    public sealed class TextField : CellFieldBase, Interfaces.ITextField
    {
        #region Constructor

        /// <summary>
        /// Column and row come from the CellFieldBase parameterless constructor; Value stays null
        /// until set.
        /// </summary>
        public TextField()
        {
        }

        /// <summary>
        /// Value stays null until assigned; only the position is set here.
        /// </summary>
        public TextField(int columnNumber, int rowNumber)
            : base(columnNumber, rowNumber)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets value of text field.
        /// </summary>
        public string Value { get; set; }

        #endregion
    }
}
