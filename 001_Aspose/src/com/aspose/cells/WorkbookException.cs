/*
 * Serializable exception derived from ParseException. Its constructors forward the message, inner
 * exception or serialization data to the base unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace com.aspose.cells
{
	[Serializable]
	internal sealed class WorkbookException : ParseException
	{
		public WorkbookException()
		{
		}

		public WorkbookException(string message) : base(message)
		{
		}

		public WorkbookException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// This constructor lets the serialization machinery rebuild the exception.
		/// </summary>
		protected WorkbookException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
