/*
 * Mutable holder of one IPropertyBag3; GetPage returns whatever the constructor or the latest
 * SetOwner stored, null included.
 */
using System.Runtime.CompilerServices;

internal sealed class OwnerHolder : IPageProvider
{
	private IPropertyBag3 _clipElement;
	public OwnerHolder(IPropertyBag3 clipElement)
	{
		_clipElement = clipElement;
	}
	[SpecialName]
	public IPropertyBag3 GetPage() => _clipElement;
	public void SetOwner(IPropertyBag3 value)
	{
		_clipElement = value;
	}
}
