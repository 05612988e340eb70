/*
 * Abstract resource holder whose subclasses must supply a Resources object.
 */
using System.Runtime.CompilerServices;
using DraneZo;

internal abstract class ResourceHost : ResourceHostBase, IPdfResourcesHolder, IFormFieldCollection, IPageDescriptor
{
	[SpecialName]
	public abstract Resources GetResources();
}
