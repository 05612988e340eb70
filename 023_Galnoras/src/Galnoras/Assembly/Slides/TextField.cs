using Galnoras.Assembly.Interfaces;


namespace Galnoras.Assembly.Slides
{
	/// <summary>
	/// Represents a basic Presentation field for working with text data.
	/// Occupies a rectangular objects on a slide and is flexibly configurable through its properites.
	/// </summary>
	public sealed class TextField : SlideFieldBase, ITextField
	{
	    /// <summary>
	    /// Null until set.
	    /// </summary>
	    private string _value;
		/// <summary>
		/// Creates a new instance of TextField class.
		/// </summary>
		public TextField()
		{ }

		/// <summary>
		/// Creates a new instance of TextField class with a specified name.
		/// </summary>
		/// <param name="fieldName">Field name.</param>
		public TextField(string fieldName)
		{
			// The name is stored as given, with no null check. SlideNumber stays 0 until it is
			// set, and AddField rejects 0.
			this.Name = fieldName;
		}

		/// <summary>
		/// Text to be set to the new field.
		/// </summary>
		public string Value
        {
            get
            {
                return _value;
            }
			set
            {
				_value = value;
			}
        }
	}
}
