/*
 * Reads into an IByteWriter, either synchronously or asynchronously, returning a long, and Load
 * takes its node by reference.
 */
using wink= System.Threading.Tasks;
internal interface IPacketReader{wink.Task<long>ReadAsync(IByteWriter writer,IDomNode node);long Read(IByteWriter writer,IDomNode node);void Load(IByteReader reader,ref IDomNode node);}
