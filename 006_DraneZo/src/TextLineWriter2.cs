/*
 * Writes one renderer per WriteTo call from an enumerator captured at construction. Each call
 * advances one step, so n calls write the first n renderers. Once the enumerator is exhausted, or
 * when it yields null, a call writes nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class TextLineWriter2 : TextSerializerBase, IDisposable
{
	private readonly IEnumerator<ValueRenderer> enumerator;

	public TextLineWriter2(ICollection<ValueRenderer> renderers)
	{
		enumerator = renderers.GetEnumerator();
	}

	public void Dispose()
	{
		enumerator.Dispose();
	}

	public override void WriteTo(TextWriter writer)
	{
		ValueRenderer renderer = null;
		if (enumerator.MoveNext())
		{
			renderer = enumerator.Current;
		}
		if (renderer != null)
		{
			writer.Write(renderer.RenderToString());
		}
	}
}
