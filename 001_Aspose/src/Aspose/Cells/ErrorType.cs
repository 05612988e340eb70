namespace Aspose.Cells {
	/// <summary>
	/// Represents the error type.
	/// </summary>
    internal enum ErrorType {

        /// <summary>
		/// Represents the #DIV/0! error.
		/// </summary>
        Div = 7,

        /// <summary>
        /// Represents the #N/A error.
        /// </summary>
        NA = 42,

        /// <summary>
		/// Represents the #NAME? error.
		/// </summary>
        Name = 29,

        /// <summary>
        /// Represents the #NULL! error.
        /// </summary>
        Null = 0,

		/// <summary>
        /// Represents the #NUM! error.
		/// </summary>
        Number = 36,

		/// <summary>
        /// Represents the #REF! error.
		/// </summary>
        Ref = 23,

        /// <summary>
        /// Represents the #RECURSIVE! error.
        /// </summary>
        Recursive = 0xfe,

        /// <summary>
        /// Represents the #VALUE! error.
        /// </summary>
        Value = 15,
    }
}
