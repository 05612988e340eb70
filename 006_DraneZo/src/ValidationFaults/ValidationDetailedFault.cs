/*
 * ValidationBaseFault subtype with matching empty, message and message-plus-inner-exception
 * constructors, each forwarding to the base.
 */
using System;

namespace ValidationFaults
{
	internal class ValidationDetailedFault : ValidationBaseFault
	{
		public ValidationDetailedFault()
		{
		}

		public ValidationDetailedFault(string message)
			: base(message)
		{
		}

		public ValidationDetailedFault(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
