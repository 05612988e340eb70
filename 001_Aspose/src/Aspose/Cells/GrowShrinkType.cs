namespace Aspose.Cells {
	/// <summary>
	/// Describes the display type of the data bar when it is resized.
	/// </summary>
	internal enum GrowShrinkType {
		/// <summary>
		/// Inserts and Clears the cell when they are resized.
		/// </summary>
		InsertClear,
		/// <summary>
		/// Inserts and Deletes the cell when they are resized.
		/// </summary>
		InsertDelete,
		/// <summary>
		/// Overwrites and Clears the cell contents when they are resized.
		/// </summary>
		OverwriteClear
	}
}
