/*
 * Wraps a Stream behind the feature-flag interface: GetValue and OpenStream hand back the wrapped
 * stream, while GetName returns null because IsEnabled is fixed to false.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class StreamSource : IFeatureFlags
{
	private Stream stream;

	internal StreamSource(Stream stream)
	{
		this.stream = stream;
	}

	[SpecialName]
	public bool IsEnabled()
	{
		return false;
	}

	[SpecialName]
	public bool IsSupported()
	{
		return true;
	}

	[SpecialName]
	public bool IsReadOnly()
	{
		return false;
	}

	[SpecialName]
	public bool IsDefault()
	{
		return false;
	}

	[SpecialName]
	public object GetValue()
	{
		return stream;
	}

	public string GetName()
	{
		if (!IsEnabled())
		{
			return null;
		}

		return GetValue() as string;
	}

	public Stream OpenStream()
	{
		return GetValue() as Stream;
	}
}
