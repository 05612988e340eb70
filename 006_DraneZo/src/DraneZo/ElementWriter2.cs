/*
 * Abstract base for writers that send elements to a stream through an ITextWriter2. Open creates a
 * cmm over the stream unless SetWriter supplied one first, and Finish flushes the writer, then the
 * stream. The dispatch method passes ypx items to WriteElement and collects elements from uhf
 * items into a lazily created list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo;

internal abstract class ElementWriter2 : yof
{
	protected ITextWriter2 writer;

	protected Stream stream;

	protected List<ITextNamer> elements;

	protected void ThrowError(aabd error)
	{
		throw new Exception(error.Message);
	}

	public override void Open(Stream output)
	{
		if (writer == null)
		{
			writer = new cmm(output);
			stream = output;
		}
		try
		{
			writer.WriteLine();
		}
		catch (aabd error)
		{
			ThrowError(error);
		}
	}

	public override void Finish()
	{
		try
		{
			writer.Flush();
		}
		catch (aabd error)
		{
			ThrowError(error);
		}
		if (stream != null)
		{
			stream.Flush();
		}
	}

	public override void __nbee47d89ca29151d7bf46184(IHasLabel item)
	{
		if (item is ypx)
		{
			WriteElement((ypx)item);
		}
		else if (item is uhf)
		{
			ITextNamer element = ((uhf)item).fjeo();
			if (elements == null)
			{
				elements = new List<ITextNamer>();
			}
			elements.Add(element);
		}
	}

	public void SetWriter(ITextWriter2 textWriter)
	{
		writer = textWriter;
	}

	protected abstract void WriteElements(List<ITextNamer> items);

	protected abstract void WriteElement(ypx element);
}
