/*
 * Root fault type derived from ApplicationException; each constructor passes its message and inner
 * exception unchanged to the base.
 */
using System;

namespace BaseFaults
{
	internal class BaseFault : ApplicationException
	{
		public BaseFault()
		{
		}

		public BaseFault(string message)
			: base(message)
		{
		}

		public BaseFault(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
