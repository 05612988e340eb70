namespace Aspose.Cells.Drawing.Equations
{
	/// <summary>
	/// Represents the vertical position.
	/// </summary>
	public enum PositionType
	{
		/// <summary>
		/// The character is placed on the top.
		/// </summary>
		Top,
		/// <summary>
		/// The character is placed at the bottom.
		/// </summary>
		Bottom
	}
}
