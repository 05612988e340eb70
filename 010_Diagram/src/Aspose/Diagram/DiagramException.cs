using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// The Diagram for .NET - General API Exception.
	/// </summary>
	public class DiagramException : Exception
	{
		/// <summary>
		/// Carries only a message; no inner exception is kept.
		/// </summary>
		public DiagramException(string msg) : base (msg)	
		{
		}
	}
}
