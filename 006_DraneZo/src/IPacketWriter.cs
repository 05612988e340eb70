/// <summary>
/// Writes a value or a sequence item against document properties. Overloads add a point transformer
/// and a drawing, and WriteAll takes the same arguments as the widest Write.
/// </summary>
internal interface IPacketWriter
{
    void Write(IDocumentProperties2 properties, uint value);
    void Write(IDocumentProperties2 properties, uint value, PointTransformer transformer);
    void Write(IDocumentProperties2 properties, SequenceItem item);
    void Write(IDocumentProperties2 properties, SequenceItem item, PointTransformer transformer);
    void Write(IDocumentProperties2 properties, SequenceItem item, Drawing2 drawing, PointTransformer transformer);
    void WriteAll(IDocumentProperties2 properties, SequenceItem item, Drawing2 drawing, PointTransformer transformer);
}
