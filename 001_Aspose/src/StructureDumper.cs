/*
 * Turns a tree of binary objects into indented text. DumpNode writes the current prefix, then
 * tests the node's runtime type in a fixed order. It appends a line built from StringTable strings
 * and the node's values. For container types it recurses into each child, with the prefix extended
 * by one more copy of the same table string. Nodes that carry bytes can be followed by a hex dump
 * when withData is set. DumpStream reads objects from a stream one after another and writes a dump
 * of each, while the Dump overloads open a single content and start from an empty prefix.
 */
using System;
using System.Text;
using System.IO;

internal static class StructureDumper
{
	/// <summary>
	/// A null node matches none of the type tests and falls to the last branch, where appending
	/// null adds nothing, so it yields just the prefix and a line break.
	/// </summary>
	private static void DumpNode(string prefix, bool withData, BinaryObject node, StringBuilder sb)
	{
		sb.Append(prefix);

		if (node is JvfSource)
		{
			sb.AppendLine(StringTable.xjd(-301250606));
			return;
		}


		if (node is Asn1Collection)
		{
			Asn1Collection tmpRec = (Asn1Collection)node;
			// Within each container family the subtype tests come first and the last else gives
			// the fallback label; children are reached through Open() on each entry.
			if (tmpRec is CompositeComponent)
				sb.AppendLine(StringTable.xjd(-301729108));
			else if (tmpRec is ArraySequence)
				sb.AppendLine(StringTable.xjd(-301729146));
			else sb.AppendLine(StringTable.xjd(-301729135));

			for (int k = 0; k < tmpRec.Count; k++)
			{
				DumpNode(prefix + StringTable.xjd(-301354186), withData, tmpRec[k].Open(), sb);
			}
			return;
		}

		if (node is Chain)
		{
			Chain tmpRec = (Chain)node;
			if (tmpRec is Converter2)
				sb.AppendLine(StringTable.xjd(-301729033));
			else if (tmpRec is PointSeries)
				sb.AppendLine(StringTable.xjd(-301729069));
			else sb.AppendLine(StringTable.xjd(-301729055));

			for (int k = 0; k < tmpRec.Count; k++)
			{
				DumpNode(prefix + StringTable.xjd(-301354186), withData, tmpRec[k].Open(), sb);
			}
			return;
		}

		if (node is CellRangeExpression)
		{
			CellRangeExpression tmpRec = (CellRangeExpression)node;
			if (tmpRec is ExpressionFactory)
				sb.Append(StringTable.xjd(-301729079));
			else if (tmpRec is exi)
				sb.Append(StringTable.xjd(-301729235));
			else sb.Append(StringTable.xjd(-301729217));
			sb.Append(Helper.axdw(tmpRec));
			// The extra marker is appended only when IsSingleValue() is false; the source is then
			// dumped one level deeper.
			if (!tmpRec.IsSingleValue())
			{
				sb.Append(StringTable.xjd(-301729249));
			}
			sb.AppendLine();
			DumpNode(prefix + StringTable.xjd(-301354186), withData, tmpRec.GetSource().Open(), sb);
			return;
		}

		if (node is ObjectIdentifier)
		{
			ObjectIdentifier tmpRec = (ObjectIdentifier)node;
			sb.AppendLine(StringTable.xjd(-301729265) + tmpRec.aush() + StringTable.xjd(-301355198));
			return;
		}

		if (node is inv)
		{
			inv tmpRec = (inv)node;
			sb.AppendLine(StringTable.xjd(-301729161) + tmpRec.boqu() + StringTable.xjd(-301355198));
			return;
		}

		if (node is amz)
		{
			amz tmpRec = (amz)node;
			sb.AppendLine(StringTable.xjd(-301729180) + tmpRec.upk().ToString() +
			             StringTable.xjd(-301355198));
			return;
		}

		if (node is Asn1Integer)
		{
			Asn1Integer tmpRec = (Asn1Integer)node;
			// axfv() may be null, in which case the value part is empty and only the two table
			// strings remain.
			sb.AppendLine(StringTable.xjd(-301729195) + tmpRec.axfv()?.ToString() + StringTable.xjd(-301355198));
			return;
		}

		if (node is BodyBlock)
		{
			BodyBlock tmpRec = (BodyBlock)node;
			if (node is Bytes)
				sb.Append(StringTable.xjd(-301729210));
			else sb.Append(StringTable.xjd(-301728850));
			sb.AppendLine(tmpRec.anni().ToString() + StringTable.xjd(-301353972));
			// Hex bytes appear only when withData is true, so Dump(content) without the flag
			// prints just the header line.
			if (withData)
				AppendHexDump(sb, prefix, tmpRec.annh());
		}
		else if (node is ByteBuffer4)
		{
			ByteBuffer4 tmpRec = (ByteBuffer4)node;
			if (node is DecodedPayload)
				sb.Append(StringTable.xjd(-301728874));
			else if (node is ByteChartData)
				sb.Append(StringTable.xjd(-301728776));
			else sb.Append(StringTable.xjd(-301728797));
			sb.AppendLine(tmpRec.atmr().ToString() + StringTable.xjd(-301355181) + tmpRec.aqvs().ToString() +
			             StringTable.xjd(-301353972));
			if (withData)
				AppendHexDump(sb, prefix, tmpRec.atmq());
		}
		else if (node is GroupInfo)
		{
			GroupInfo tmpRec = (GroupInfo)node;
			sb.AppendLine(StringTable.xjd(-301728811) + tmpRec.lba() + StringTable.xjd(-301355198));
		}
		else if (node is ByteString)
		{
			ByteString tmpRec = (ByteString)node;
			sb.AppendLine(StringTable.xjd(-301728828) + tmpRec.ToStringValue() + StringTable.xjd(-301355198));
		}
		else if (node is BinaryValue)
		{
			BinaryValue tmpRec = (BinaryValue)node;
			sb.AppendLine(StringTable.xjd(-301728982) + tmpRec.ToStringValue() + StringTable.xjd(-301355198));
		}
		else if (node is cqq)
		{
			cqq tmpRec = (cqq)node;
			sb.AppendLine(StringTable.xjd(-301729005) + tmpRec.lba() + StringTable.xjd(-301355198));
		}
		else if (node is jkt)
		{
			jkt tmpRec = (jkt)node;
			sb.AppendLine(StringTable.xjd(-301729018) + tmpRec.lba() + StringTable.xjd(-301355198));
		}
		else if (node is btu)
		{
			btu tmpRec = (btu)node;
			sb.AppendLine(StringTable.xjd(-301728907) + tmpRec.lba() + StringTable.xjd(-301355198));
		}
		else if (node is kkf)
		{
			kkf tmpRec = (kkf)node;
			sb.AppendLine(StringTable.xjd(-301728924) + tmpRec.lba() + StringTable.xjd(-301355198));
		}
		else if (node is fze)
		{
			fze tmpRec = (fze)node;
			sb.AppendLine(StringTable.xjd(-301728945) + tmpRec.lba() + StringTable.xjd(-301355198));
		}
		else if (node is Asn1UtcTime)
		{
			Asn1UtcTime tmpRec = (Asn1UtcTime)node;
			sb.AppendLine(StringTable.xjd(-301729615) + tmpRec.aofw() + StringTable.xjd(-301355198));
		}
		else if (node is ArgsContext)
		{
			ArgsContext tmpRec = (ArgsContext)node;
			sb.AppendLine(StringTable.xjd(-301729630) + tmpRec.qjm() + StringTable.xjd(-301355198));
		}
		else if (node is IndexedValue)
		{
			IndexedValue tmpRec = (IndexedValue)node;
			sb.AppendLine(StringTable.xjd(-301729653) + tmpRec.bgzg()?.ToString() +
			             StringTable.xjd(-301355198));
		}
		else if (node is iy)
		{
			iy tmpRec = (iy)node;
			sb.AppendLine(StringTable.xjd(-301729539));
			string childPrefix = prefix + StringTable.xjd(-301354186);

			// The ncg and nci lines and the ncf subtree are each optional, but the ncd line and
			// the nch subtree are written every time.
			if (tmpRec.ncg() != null)
			{
				sb.Append(childPrefix);
				sb.AppendLine(StringTable.xjd(-301729555) + tmpRec.ncg().aush());
			}
			if (tmpRec.nci() != null)
			{
				sb.Append(childPrefix);
				sb.AppendLine(StringTable.xjd(-301729580) + tmpRec.nci().ToString());
			}

			if (tmpRec.ncf() != null)
			{
				DumpNode(childPrefix, withData, (BinaryObject)tmpRec.ncf(), sb);
			}

			sb.Append(childPrefix);
			sb.AppendLine(StringTable.xjd(-301729743) + tmpRec.ncd().ToString());

			DumpNode(childPrefix, withData, tmpRec.nch(), sb);
		}
		else
		{
			// Any other type is printed through its ToString, followed by a line break.
			sb.Append(node);
			sb.AppendLine();
		}
	}


	public static void DumpStream(Stream stream, TextWriter output)
	{
		ByteSource3 source = new ByteSource3(stream, true);
		try
		{
			BinaryObject item;
			// Reading stops at the first null from bmfz. Each item is cast to WritableContent, and
			// the source is disposed even if a dump throws.
			while ((item = source.bmfz()) != null)
			{
				output.Write(Dump((WritableContent)item));
			}
		}
		finally
		{
			((IDisposable) source).Dispose();
		}
	}

	public static string Dump(WritableContent content)
	{
		return Dump(content, false);
	}

	/// <summary>
	/// Starts at an empty prefix, so top-level lines have no indentation.
	/// </summary>
	public static string Dump(WritableContent content, bool withData)
	{
		StringBuilder sb = new StringBuilder();
		DumpNode(string.Empty, withData, content.Open(), sb);
		return sb.ToString();
	}

	private static void AppendHexDump(StringBuilder sb, string indent, byte[] data)
	{
		// Empty data writes nothing; data must not be null, since Length is read first.
		if (data.Length < 1)
		{
			return;
		}


		indent = indent + StringTable.xjd(-301354186);

		int offset = 0;
		while (offset < data.Length)
		{
			// Rows hold 32 bytes. With 70 bytes the rows hold 32, 32 and 6, and the last row gets
			// the pad string 26 times before the printable column.
			int count = Math.Min(data.Length - offset, 32);
			sb.Append(indent);
			sb.Append(ByteEncoder.aunf(data, offset, count));
			for (int f = count; f < 32; f++)
			{
				sb.Append(StringTable.xjd(-301394045));
			}
			sb.Append(StringTable.xjd(-301354186));
			AppendPrintable(sb, data, offset, count);
			sb.AppendLine();
			offset = offset + 32;
		}
	}


	private static void AppendPrintable(StringBuilder sb, byte[] data, int start, int count)
	{
		for (int o = start; o != start + count; o = o + 1)
		{
			// Only bytes 0x20 to 0x7E are kept; the rest are skipped rather than replaced, so
			// bytes 41 0A 42 print as AB.
			char v = (char)data[o];
			if (v >= ' ' && v <= '~')
			{
				sb.Append(v);
			}
		}
	}
}
