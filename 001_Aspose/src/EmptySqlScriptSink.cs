/*
 * Stream sink that supplies no stream: Open returns null, SetStream discards its argument, and
 * Sink returns the identifier fixed at construction, which is Defaults.busj unless one is given; a
 * null identifier throws.
 */
using System;
using System.IO;

internal sealed class EmptySqlScriptSink : ContainerStream, IStreamConsumer, IStreamOpener
{
	private readonly ObjectIdentifier identifier;

	public EmptySqlScriptSink()
		: this(Defaults.busj)
	{
	}

	public EmptySqlScriptSink(ObjectIdentifier identifier)
	{
		this.identifier = identifier ?? throw new ArgumentNullException(StringTable.xjd(-301789099));
	}

	public Stream Open()
	{
		return null;
	}

	public void SetStream(Stream stream)
	{
	}

	public ObjectIdentifier Sink()
	{
		return identifier;
	}
}
