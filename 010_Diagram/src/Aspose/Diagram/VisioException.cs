/*
 * An exception type deriving from ReaderException3 that only forwards the four usual exception
 * constructors to its base, including the serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace Aspose.Diagram
{
	internal sealed class VisioException : ReaderException3
	{
		public VisioException()
		{
		}

		public VisioException(string message)
			: base(message)
		{
		}

		public VisioException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected VisioException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
