using System;

namespace ParserErrors
{
	/// <summary>
	/// Data-free ApplicationException; only its type tells it apart from ParseAbortError and
	/// ParseRecoveryError.
	/// </summary>
	internal class ParseStopError : System.ApplicationException
	{
		public ParseStopError() : base()
		{
		}
	}//ParseStopError
}
