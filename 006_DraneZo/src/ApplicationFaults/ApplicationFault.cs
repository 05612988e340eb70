/*
 * Exception type derived from BaseFault, built with or without a message.
 */
namespace ApplicationFaults
{
	internal class ApplicationFault : BaseFaults.BaseFault
	{
		public ApplicationFault()
		{
		}

		public ApplicationFault(string message)
			: base(message)
		{
		}
	}
}
