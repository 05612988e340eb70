/*
 * Turns a Node3 into text, either as a returned string or by writing to a TextWriter. Both
 * families take the same options: none, an IPositionSource, a bool, both of those, or a
 * ConversionState.
 */
using System.IO;

internal interface ISerializer
{
	string Serialize(Node3 p0);

	string Serialize(Node3 p0, IPositionSource p1);

	string Serialize(Node3 p0, bool p1);

	string Serialize(Node3 p0, IPositionSource p1, bool p2);

	string Serialize(Node3 p0, ConversionState p1);

	void Write(Node3 p0, TextWriter p1);

	void Write(Node3 p0, TextWriter p1, IPositionSource p2);

	void Write(Node3 p0, TextWriter p1, bool p2);

	void Write(Node3 p0, TextWriter p1, IPositionSource p2, bool p3);

	void Write(Node3 p0, TextWriter p1, ConversionState p2);
}
