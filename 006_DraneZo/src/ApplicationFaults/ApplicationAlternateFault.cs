/*
 * Exception type derived from BaseFault, built with or without a message.
 */
namespace ApplicationFaults
{
	internal class ApplicationAlternateFault : BaseFaults.BaseFault
	{
		public ApplicationAlternateFault()
		{
		}

		public ApplicationAlternateFault(string message)
			: base(message)
		{
		}
	}
}
