/*
 * Configuration node named "CaptureSoftwareId"; CloneTyped returns a new PlainNode with no state
 * copied.
 */
namespace DraneZo
{
	internal sealed class PlainNode : ConfigNode2
	{
		internal override ConfigNode2 CloneTyped()
		{
			return new PlainNode();
		}

		internal static string DefaultName()
		{
			return "CaptureSoftwareId";
		}

		internal override string __n16eab3381e3b27ffdec9deab()
		{
			return PlainNode.DefaultName();
		}
	}
}
