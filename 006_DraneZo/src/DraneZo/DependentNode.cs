/*
 * Configuration node under the fixed name "CaptureInlineImage" whose one dependency is the name
 * from DefaultFormatter.GetDefaultName; CreateInstance returns a fresh node carrying no state.
 */
namespace DraneZo
{
	internal sealed class DependentNode : BaseElement2
	{
		internal override ConfigNode2 CreateInstance()
		{
			return new DependentNode();
		}

		internal static string DefaultName()
		{
			return "CaptureInlineImage";
		}

		internal override string __n16eab3381e3b27ffdec9deab()
		{
			return DependentNode.DefaultName();
		}

		internal override string[] GetDependencies()
		{
			return new string[]
			{
				DefaultFormatter.GetDefaultName()
			};
		}
	}
}
