/*
 * BaseFault subtype built either empty or with a message and an inner exception.
 */
using System;

namespace BaseFaults
{
	internal class InnerBaseFault : BaseFault
	{
		public InnerBaseFault()
		{
		}

		public InnerBaseFault(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
