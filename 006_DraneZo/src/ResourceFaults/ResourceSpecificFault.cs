/*
 * ResourceFault subtype with only a parameterless constructor, so it carries no custom message.
 */
namespace ResourceFaults
{
	internal class ResourceSpecificFault : ResourceFault
	{
		public ResourceSpecificFault()
		{
		}
	}
}
