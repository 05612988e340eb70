/*
 * A sealed diagram exception with the usual three constructors; the protected one rebuilds an
 * instance from serialization data.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
namespace Aspose.Diagram
{
	[Guid("ebc25cf6-9120-4283-b972-0e5520d00009")]
	internal sealed class ProcessingException2 : DiagramException4
	{
		public ProcessingException2()
		{
		}

		public ProcessingException2(string message) : base(message)
		{
		}

		protected ProcessingException2(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
