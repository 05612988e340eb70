/*
 * Owns an image source and disposes it once. Dispose clears the field, so later calls do nothing
 * and Owner then returns null.
 */
using System;

#nullable enable

internal sealed class StreamOwner : DisposableBase, IElementVisitor2, ComponentBase, IDisposable
{
	private IImageSource2 source;

	public StreamOwner(IImageSource2 imageSource)
	{
		source = imageSource;
	}

	public IImageSource2 Owner()
	{
		StreamOwner owner = this;
		
		IImageSource2 result = owner.source;
		return result;
	}

	public override void Dispose()
	{
		if (source != null)
		{
			source.Dispose();
			source = null;
		}
	}
}
