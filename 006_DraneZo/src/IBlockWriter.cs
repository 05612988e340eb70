/// <summary>
/// Writes a block to a byte writer, blocking or async, and returns a long. It also reads a block
/// back into a node passed by reference.
/// </summary>
internal interface IBlockWriter
{
System.Threading.Tasks.Task<long> WriteBlockAsync(IByteWriter document, INode3 options);
long WriteBlock(IByteWriter document, INode3 options);
/// <summary>
/// Because catalog is passed by ref, an implementation may replace the caller's node instead of
/// only filling it.
/// </summary>
void ReadBlock(IStreamReader subject, ref INode3 catalog);
} // END interface
