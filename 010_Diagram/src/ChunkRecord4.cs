/// <summary>
/// Builds named ContentEventArgs records through static factories, each tagging the record with its
/// own Document2 value: 3 for a name only, 4 when a length is stored through SetIndex, 5 when a
/// ContentSource is set as well, 7 when a source plus start and end offsets are set, and 6 from
/// CreateBare. The parameterless internal constructor relies on the base's parameterless
/// constructor instead.
/// </summary>
internal sealed class ChunkRecord4 : ContentEventArgs {
    internal ChunkRecord4() {
    }

    private ChunkRecord4(string name, Document2 type)
      : base(name, type) {
    }

    internal static ChunkRecord4 Create(string name, int length) {
      ChunkRecord4 vbaStringRecord = new ChunkRecord4(name, (Document2)4);
      vbaStringRecord.SetIndex(length);

      return vbaStringRecord;
    }

    internal static ChunkRecord4 Create(string name, ContentSource offset, int length) {
      ChunkRecord4 vbaStringRecord = new ChunkRecord4(name, (Document2)5);
      vbaStringRecord.SetIndex(length);
      vbaStringRecord.SetSource(offset);

      return vbaStringRecord;
    }

    internal static ChunkRecord4 Create(string name) {
      ChunkRecord4 vbaStringRecord = new ChunkRecord4(name, (Document2)3);

      return vbaStringRecord;
    }

    internal static ChunkRecord4 Create(string name, ContentSource offset, long sourceFileOffset, long streamLength) {
      ChunkRecord4 vbaStringRecord = new ChunkRecord4(name, (Document2)7);
      vbaStringRecord.SetSource(offset);
      vbaStringRecord.SetStartOffset(sourceFileOffset);
      vbaStringRecord.SetEndOffset(streamLength);

      return vbaStringRecord;
    }

    internal static ChunkRecord4 CreateBare(string name) {
      ChunkRecord4 vbaStringRecord = new ChunkRecord4(name, (Document2)6);

      return vbaStringRecord;
    }
}
