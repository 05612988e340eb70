namespace DraneZo.Comparison
{
	/// <summary>
	/// Contains information about text rendering
	/// </summary>
	public class TextStyle
	{
		private Color _color;
		private Color _backgroundColor;
		
		/// <summary>
		/// Gets or sets the color of text.
		/// </summary>
		/// <value>The color of text.</value>
		public Color Color
		{
			get => _color;
			set => _color = value;
		}

		/// <summary>
		/// Gets or sets the background color.
		/// </summary>
		/// <value>The color of background.</value>
		public Color BackgroundColor
		{
			get => _backgroundColor;
			set => _backgroundColor = value;
		}

		/// <summary>
		/// Formats the style colors into a string.
		/// </summary>
		internal string ToStyleString()
		{
			// Color and BackgroundColor fill the format's first and second placeholders, in that
			// order. A null color formats as an empty string.
			return string.Format(MessageLookup.GetString(1581170337), Color, BackgroundColor);
		}
	}
}
