/*
 * Base for stream writers that keep a DocumentLoader2 source and a stream, leaving Refresh to
 * subclasses.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.IO;

internal abstract class StreamSourceBase2 : IStreamWriter4, IRefreshable2
{
	protected internal DocumentLoader2 source;

	protected internal Stream stream;

	public abstract void Refresh();

	public StreamSourceBase2(ResourceBase3 resource)
	{
		// The cast throws InvalidCastException when the resource is not a DocumentLoader2.
		source = (DocumentLoader2)(object)resource;
	}

	[SpecialName]
	public virtual void SetStream(Stream value)
	{
		stream = value;
	}

	public virtual void SetSource(DocumentLoader2 value)
	{
		source = value;
	}
}
