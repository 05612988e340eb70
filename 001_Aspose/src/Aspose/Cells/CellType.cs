namespace Aspose.Cells {
	/// <summary>
	/// Represents the types of cell data.
	/// </summary>
	internal enum CellType 
	{
		/// <summary>
		/// This cell contains data of type Boolean.
		/// </summary>
		IsBool,

		/// <summary>
		/// The cell contains a error value.
		/// </summary>
		IsError,

		/// <summary>
		/// The cell contains data of type Long.
		/// </summary>
		IsInt,

		/// <summary>
		/// The cell contains data of type Double.
		/// </summary>
		IsDouble,

		/// <summary>
		/// The cell contains data of type Formula.
		/// </summary>
        IsFormula,

        /// <summary>
        /// Represents the addin or user defined function.
        /// </summary>
        IsAddInFormula,

		/// <summary>
		/// The cell contains data of type string.
		/// </summary>
		IsString,

		/// <summary>
		/// The cell contains no data.
		/// </summary>
		IsNull,

		/// <summary>
		/// The cell contains data of type DateTime.
		/// </summary>
		IsDateTime
    }
}
