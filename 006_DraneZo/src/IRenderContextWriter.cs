/*
 * Serializes render data to an IStreamWriter2. It writes single, array and dictionary dash
 * segments and glyph sequences together with a node, plus primitives and null, and reads a segment
 * back.
 */
using System;
using System.Collections.Generic;

internal interface IRenderContextWriter
{
    void WriteValue(IStreamWriter2 writer, DashSegment value, INodeBase node);
    void WriteValues(IStreamWriter2 writer, DashSegment[] values, INodeBase node);
    void WriteBool(IStreamWriter2 writer, bool value);
    void WriteDictionary(IStreamWriter2 writer, Dictionary<string, DashSegment> values, INodeBase node);
    void WriteInt(IStreamWriter2 writer, int value);
    void WriteString(IStreamWriter2 writer, string value);
    void WriteNull(IStreamWriter2 writer);
    void WriteDouble(IStreamWriter2 writer, double value);
    void WriteObject(IStreamWriter2 writer, GlyphSequence value, INodeBase node);
    /// <summary>
    /// The result is Nullable&lt;DashSegment&gt;, which requires DashSegment to be a value type, so
    /// a null result can signal that no segment was read.
    /// </summary>
    Nullable<DashSegment> ReadValue(ITextStreamReader reader);
}
