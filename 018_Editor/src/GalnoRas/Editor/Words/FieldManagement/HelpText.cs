namespace GalnoRas.Editor.Words.FieldManagement
{
	/// <summary>
	/// Represents a help or status bar text.
	/// </summary>
	/// <seealso cref="IFormField.StatusText" />
	/// <seealso cref="IFormField.HelpText" />
	public sealed class HelpText
	{
		/// <summary>
		/// The defaults are UseOwn false and Text null. Text is kept even while UseOwn is false.
		/// </summary>
		private bool _useOwn;
		private string _text;

		/// <summary>
		/// Initializes a new instance of the <see cref="HelpText"/> class.
		/// </summary>
		public HelpText() { }

		/// <summary>
		/// Gets or sets a value indicating whether to use own (own or built-in) help text.
		/// </summary>
		/// <value>
		///   <c>true</c> if own help is used; otherwise, <c>false</c>.
		/// </value>
		public bool UseOwn
		{
			get => _useOwn;
			set => _useOwn = value;
		}

		/// <summary>
		/// Gets or sets the help text.
		/// </summary>
		/// <value>
		/// The help text.
		/// </value>
		public string Text
		{
			get => _text;
			set => _text = value;
		}
	}
}
