/*
 * InnerBaseFault subtype offering only the empty and the message-plus-inner-exception
 * constructors.
 */
using System;

namespace BaseFaults
{
	internal class WrappedBaseFault : InnerBaseFault
	{
		public WrappedBaseFault()
		{
		}

		public WrappedBaseFault(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
