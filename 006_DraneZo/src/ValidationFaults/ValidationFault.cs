/*
 * Validation fault derived from BaseFault, not ValidationBaseFault, and built with or without a
 * message.
 */
namespace ValidationFaults
{
	internal class ValidationFault : BaseFaults.BaseFault
	{
		public ValidationFault()
		{
		}

		public ValidationFault(string message)
			: base(message)
		{
		}
	}
}
