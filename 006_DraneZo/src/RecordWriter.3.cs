/*
 * Each WriteTo call advances one enumerator taken at construction and writes that record's aogi
 * text. Once the enumerator is exhausted, WriteTo writes nothing. Dispose releases the enumerator.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RecordWriter : SerializableNode, IDisposable
{
	private readonly IEnumerator<bbq> enumerator;

	public RecordWriter(ICollection<bbq> c)
	{
		enumerator = c.GetEnumerator();
	}

	public void Dispose()
	{
		enumerator.Dispose();
	}

	public override void WriteTo(TextWriter t)
	{
		bbq record = null;
		if (enumerator.MoveNext())
		{
			record = enumerator.Current;
		}

		// A null element is skipped the same way as the end of the sequence.
		if (record != null)
		{
			t.Write(record.aogi());
		}
	}
}
