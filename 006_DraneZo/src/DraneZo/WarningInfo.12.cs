namespace DraneZo
{
	/// <summary>
	/// Represents warning information about document
	/// </summary>
	public sealed class WarningInfo
	{
		private readonly string _message;

		private readonly WarningType _type;

		/// <summary>
		/// Neither value is checked; a null message is kept as given.
		/// </summary>
		public WarningInfo(WarningType type, string message)
		{
			_type = type;
			_message = message;
		}

		/// <summary>
		/// Warning message
		/// </summary>
		public string WarningMessage => _message;

		/// <summary>
		/// Warning type
		/// </summary>
		public WarningType WarningTypeProperty => _type;
	}
}
