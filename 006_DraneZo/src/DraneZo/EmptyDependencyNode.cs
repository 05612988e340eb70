/*
 * Configuration node named "CaptureMarkedContentName" with no dependencies; GetDependencies
 * returns an empty array rather than null, so callers can loop over it without a check.
 */
namespace DraneZo
{
	internal sealed class EmptyDependencyNode : BaseElement2
	{
		internal override ConfigNode2 CreateInstance()
		{
			return new EmptyDependencyNode();
		}

		internal static string DefaultName()
		{
			return "CaptureMarkedContentName";
		}

		internal override string __n16eab3381e3b27ffdec9deab()
		{
			return EmptyDependencyNode.DefaultName();
		}

		internal override string[] GetDependencies()
		{
			return new string[0];
		}
	}
}
