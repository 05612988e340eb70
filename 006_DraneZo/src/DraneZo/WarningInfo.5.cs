namespace DraneZo
{
	/// <summary>Represents the WarningInfo</summary>
	public sealed class WarningInfo
	{
		/// <summary>
		/// Type and message are fixed when the object is built. The message is kept exactly as
		/// passed, null included.
		/// </summary>
		private readonly string _message;

		private readonly WarningType _type;

		/// <summary>
		/// Initializes a new instance of the WarningInfo class.
		/// </summary>
		public WarningInfo(WarningType type, string message)
		{
			_type = type;
			_message = message;
		}

		/// <summary>
		/// Gets value of message. 
		/// </summary>
		public string WarningMessage => _message;

		/// <summary>
		/// Gets value of type. </summary>
		public WarningType WarningTypeProperty => _type;
	}
}
