/*
 * Validation fault derived directly from ApplicationException rather than BaseFault; each
 * constructor forwards its arguments to the base.
 */
using System;

namespace ValidationFaults
{
	internal class ValidationBaseFault : ApplicationException
	{
		public ValidationBaseFault()
		{
		}

		public ValidationBaseFault(string message)
			: base(message)
		{
		}

		public ValidationBaseFault(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
