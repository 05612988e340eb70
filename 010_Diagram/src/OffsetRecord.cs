/// <summary>
/// Reads two unsigned 32-bit values from the stream into long fields when constructed and keeps the
/// builder it was given.
/// </summary>
internal sealed class OffsetRecord:ShapeHandler{
private long x0;
private long x1;
private DrawingBuilder archive;

internal OffsetRecord(ExtendedBinaryReader2 dataStream,DrawingBuilder archive){
x0 = dataStream.ReadUInt32();
x1 = dataStream.ReadUInt32();
this.archive = archive;
}
internal override void Process(ColorEntry2[] moots) {
}
}
