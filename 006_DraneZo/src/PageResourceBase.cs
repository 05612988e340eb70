using System.Runtime.CompilerServices;
using System.Security;

/// <summary>
/// Base for page-level containers. Subclasses supply the DraneZo.Resources the page draws from.
/// </summary>
internal abstract class PageResourceBase : MarkedContentContainer, ICollectionItem, INodeContainer, IMaskable

{

	/// <summary>
	/// SpecialName marks this method for tools and compilers as special.
	/// </summary>
	[SpecialName]
	public abstract DraneZo.Resources GetResources();
}
