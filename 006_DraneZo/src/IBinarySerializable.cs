/*
 * Reads and writes an object's state through a BinaryReader and BinaryWriter.
 */
using DraneZo;
using System.IO;

internal interface IBinarySerializable
{
	void ReadFrom(BinaryReader br);
	void WriteTo(BinaryWriter bw);
}
