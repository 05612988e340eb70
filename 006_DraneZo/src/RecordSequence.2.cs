/*
 * Walks the labeled values of a message stream obtained from a compression factory, exposing the
 * current entry's label and contents. Callers must call MoveNext and get true before reading the
 * current entry.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;

internal sealed class RecordSequence
{
    private readonly IMessageStream messages;
    private readonly IEnumerator<ILabeledValue> enumerator;

    public RecordSequence(ICompressionFactory factory, Stream stream)
    {
        messages = factory.GetCompressor(stream);
        enumerator = messages.GetEnumerator();
    }

    internal string GetCurrentLabel()
    {
        return GetCurrent().GetLabel();
    }

    private ILabeledValue GetCurrent()
    {
        return enumerator.Current;
    }

    public bool MoveNext()
    {
        return enumerator.MoveNext();
    }

    public MemoryStream GetCurrentStream()
    {
        var result = new MemoryStream();
        WriteCurrent(result);
        // The copy is rewound to position 0 so the caller can read it from the start.
        result.Position = 0;
        return result;
    }

    public void WriteCurrent(Stream stream)
    {
        GetCurrent().WriteTo(stream);
    }
}
