/// <summary>
/// Wraps an output stream in a ChunkedStreamWriter and writes the matching parameter entries, both
/// driven by a compression kind and a ShapeBounds. Encode picks the encoder from the kind and
/// passes the bounds' vertical scale and width. WriteParameters writes a fixed sequence of entries
/// that holds the kind code, the width and the height.
/// </summary>
internal sealed class EncodingStreamFilter : StreamFilter {
    private readonly CompressionKind kind;
    private readonly ShapeBounds bounds;
    internal EncodingStreamFilter(CompressionKind kind, ShapeBounds bounds) {
        this.kind = kind;
        this.bounds = bounds;
    }
    internal override System.IO.Stream Encode(System.IO.Stream stream) {
        // Kind 7 selects encoder value 3; every other kind selects 4.
        ChunkEncoder encoder = (ChunkEncoder)(kind == (CompressionKind)7 ? 3 : 4);
        return new ChunkedStreamWriter(stream, encoder, (float)bounds.GetScaleY(), bounds.GetWidth());
    }
    internal override void WriteParameters(StringTableWriter writer) {
        writer.WriteEntry(StringTable.GetString2(-231354581), StringTable.GetString2(-231355526));
        writer.WriteEntry(StringTable.GetString2(-231355584));
        writer.WriteNumber(StringTable.GetString2(-231355602), GetKindCode());
        writer.WriteNumber(StringTable.GetString2(-231355609), bounds.GetWidth());
        writer.WriteNumber(StringTable.GetString2(-231355594), bounds.GetHeight());
        writer.WriteEntry(StringTable.GetString2(-231355638));
    }
    /// <summary>
    /// Only kinds 7 and 8 have a code. Any other kind makes WriteParameters throw
    /// InvalidOperationException, although Encode accepts it.
    /// </summary>
    private int GetKindCode() {
        switch (kind) {
        case (CompressionKind)7:
            return 0;
        case (CompressionKind)8:
            return -1;
        default:
            throw new System.InvalidOperationException(StringTable.GetString2(-231355645));
        }
    }
}
