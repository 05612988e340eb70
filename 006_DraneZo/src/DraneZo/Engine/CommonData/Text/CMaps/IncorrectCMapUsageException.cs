namespace DraneZo.Engine.CommonData.Text.CMaps
{
	using System;

	/// <summary>
	/// Represents incorrect CMap usage exception.
	/// </summary>
	public sealed class IncorrectCMapUsageException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IncorrectCMapUsageException"/> class.
		/// </summary>
		public IncorrectCMapUsageException(string message)
			: base(message)
		{
		}
	}
}
