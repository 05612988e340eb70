namespace DraneZo.Facades
{
	/// <summary>
    /// Vertical alignment type - Top, Center, Bottom
	/// </summary>
	[System.Obsolete("Use DraneZo.VerticalAlignment type")]
	public sealed class VerticalAlignmentType
	{
		/// <summary>
		/// The instances act like enum values, but the class defines no equality. Comparison is by
		/// reference, so a new instance named "Top" is not equal to Top.
		/// </summary>
		private string name;
		/// <summary>
		/// Initializes a new instance of the <see cref="VerticalAlignmentType"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public VerticalAlignmentType(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// The top of the text string is aligned with the vertical origin of the first text line.
		/// </summary>
		public static VerticalAlignmentType Top = new VerticalAlignmentType("Top");

		/// <summary>
		/// The center between the top and bottom of the text lines, or both, is aligned with the vertical origin of the text.
		/// </summary>
		public static VerticalAlignmentType Center = new VerticalAlignmentType("Center");

        /// <summary>
		/// The full bottom vertical extent of the text is aligned with the vertical origin of the text.
        /// This differs from the baseline, because the long descenders of certain lower-case characters would descend below it.
		/// </summary>
		public static VerticalAlignmentType Bottom = new VerticalAlignmentType("Bottom");

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			// Returns the name given at construction, for example "Center".
			return name;
		}
	}
}
