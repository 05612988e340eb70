/*
 * BaseFault subtype with the same three constructors as BaseFault, each forwarding its arguments
 * unchanged.
 */
namespace ResourceFaults
{
	internal class ResourceFault : BaseFaults.BaseFault
	{
		public ResourceFault()
		{
		}

		public ResourceFault(string message)
			: base(message)
		{
		}

		public ResourceFault(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
