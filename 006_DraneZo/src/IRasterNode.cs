using DraneZo;

/// <summary>
/// Creates another raster node from two ints, a processor, an int and raw bytes.
/// </summary>
internal interface IRasterNode : IDocumentNode4
{
    IRasterNode Create(int p0, int p1, IDataProcessor p2, int p3, byte[] p4);
}
