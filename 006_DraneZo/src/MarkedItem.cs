/*
 * A node base holding a kind byte and writing a marker for it: the prefix, then a symbol or the
 * number.
 */
using System.Diagnostics.CodeAnalysis;

internal abstract class MarkedItem(byte kindValue, NodeKind10 nodeKind) : ResourceHolder4(nodeKind)
{
	internal byte GetKind2() { return kind; }
	internal void WriteMarker(OutputWriter writer, string prefix)
	{
		writer.Write(prefix);
		if (kind >= 16)
		{ // Append symbolic name.
			// Kind 16 writes '*'; every kind above 16 writes '-'.
			writer.WriteChar(kind == 16 ? '*' : '-');
		}
		else
		{ // Append numeric value.
			writer.WriteNumber(kind);
		}
	}
	private byte kind = kindValue;
} /* end class */
