/*
 * Binary round-trip contract; Read must consume values in the exact order Write wrote them, since
 * the stream carries no names.
 */
using System.IO;

internal interface IBinarySerializable
{
	void Read(BinaryReader p0);

	void Write(BinaryWriter p0);
}
