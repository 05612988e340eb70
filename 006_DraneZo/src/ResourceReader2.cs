/*
 * Reads a big-endian binary stream of commands and node trees through a ReaderAdapter, turning
 * type-tag bytes into objects. ReadObject dispatches on a NodeKind13 byte and recurses through
 * ReadElement for children. ReadCommand reads three header bytes, builds the matching command and
 * stores it at the given index in jwp through ddgj. Bad counts or out-of-range values throw edz.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ResourceReader2 : IDisposable
{
	internal ResourceReader2(Stream stream, OutputWriter output)
	{
		this.reader = new ReaderAdapter(stream);
		this.output = output;
	}

	internal byte[] ReadBytes(int count)
	{
		return this.reader.ReadBytes(count);
	}

	/// <summary>
	/// Writes a prefixed message through output.cgvq and then always throws edz, so no caller
	/// continues past it.
	/// </summary>
	private void ReportError(string message)
	{
		this.output.cgvq(StringDecoder2.GetString(1579592697) + message);
		throw new edz();
	}

	internal ushort ReadUInt16()
	{
		return this.reader.ReadBigEndianUInt16();
	}

	internal byte ReadByte()
	{
		return this.reader.ReadByte();
	}

	internal int ReadInt32()
	{
		return this.reader.ReadBigEndianInt32();
	}

	internal uint ReadUInt32()
	{
		return this.reader.ReadBigEndianUInt32();
	}

	/// <summary>
	/// Same read as ReadUInt16.
	/// </summary>
	internal ushort ReadUInt16Value()
	{
		return this.reader.ReadBigEndianUInt16();
	}

	/// <summary>
	/// Both bounds are inclusive: with min 0 and max 10, 10 is accepted and 11 throws edz.
	/// </summary>
	internal int ReadIntInRange(int min, int max)
	{
		int num = this.ReadInt32();
		bool flag = num < min || num > max;
		if (flag)
		{
			throw new edz();
		}
		return num;
	}

	/// <summary>
	/// A value below min throws at once; a value above max first reports name through ReportError,
	/// which also throws.
	/// </summary>
	internal int ReadNamedIntInRange(int min, int max, string name)
	{
		int num = this.ReadInt32();
		bool flag = num < min;
		if (flag)
		{
			throw new edz();
		}
		bool flag2 = num > max;
		if (flag2)
		{
			this.ReportError(name);
		}
		return num;
	}

	internal string ReadAsciiString(int length)
	{
		return Encoding.ASCII.GetString(this.reader.ReadBytes(length));
	}

	internal string ReadUtf8String()
	{
		int count = this.ReadCount(1);
		return Encoding.UTF8.GetString(this.reader.ReadBytes(count));
	}

	/// <summary>
	/// Rejects negative counts and, on seekable streams, counts whose bytes (count times itemSize,
	/// multiplied as long so it cannot overflow int) exceed what remains; for example, 100 items of
	/// 8 bytes need 800 remaining bytes.
	/// </summary>
	private int ReadCount(int itemSize)
	{
		int num = this.ReadInt32();
		if (num < 0)
		{
			throw new edz();
		}
		Stream stream = this.reader.GetBaseStream();
		if (stream.CanSeek && (long)num * itemSize > stream.Length - stream.Position)
		{
			throw new edz();
		}
		return num;
	}

	internal TextPlacement ReadDescriptor()
	{
		byte b = this.ReadByte();
		// A leading byte of 4 means no descriptor; otherwise that byte is the first BorderSpec,
		// followed by a second one and three Int32 values.
		bool flag = b == 4;
		TextPlacement result;
		if (flag)
		{
			result = null;
		}
		else
		{
			BorderSpec first = (BorderSpec)b;
			BorderSpec second = (BorderSpec)this.ReadByte();
			int num = this.ReadInt32();
			int num2 = this.ReadInt32();
			int num3 = this.ReadInt32();
			// All zeros with both borders None reuse the shared TextPlacement.Plain instead of a
			// new instance.
			bool flag2 = num == 0 && num2 == 0 && first == BorderSpec.None && num3 == 0 && second == BorderSpec.None;
			if (flag2)
			{
				result = TextPlacement.Plain;
			}
			else
			{
				result = new TextPlacement(num, num2, first, num3, second);
			}
		}
		return result;
	}

	private NodeSequence ReadNodeSequence()
	{
		// Each entry is two Int32 values, hence item size 8; a count of zero returns null instead
		// of an empty sequence.
		int num = this.ReadCount(8);
		bool flag = num == 0;
		NodeSequence result;
		if (flag)
		{
			result = null;
		}
		else
		{
			NodeSequence sequence = new NodeSequence(num);
			for (int i = 0; i < num; i++)
			{
				// The first value read goes to the second list and the second value read goes to
				// the first list.
				sequence.GetSecondValues().Add(this.ReadInt32());
				sequence.GetFirstValues().Add(this.ReadInt32());
			}
			result = sequence;
		}
		return result;
	}

	private List<int> ReadIntList()
	{
		List<int> list = new List<int>();
		// The count is not checked by ReadCount; a negative count gives an empty list, and each
		// item is a UInt16 widened to int.
		int num = this.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			list.Add((int)this.ReadUInt16());
		}
		return list;
	}

	/// <summary>
	/// The byte order is modifiers, target, kind, then a payload that depends on the kind; an
	/// unknown kind stores null and reads no payload.
	/// </summary>
	internal void ReadCommand(int index, jwp commands)
	{
		byte modifiers = this.ReadByte();
		TokenKind3 target = (TokenKind3)this.ReadByte();
		ComponentKind kind = (ComponentKind)this.ReadByte();
		switch (kind)
		{
		case ComponentKind.LinkedRequest:
			commands.ddgj(index, new LinkedRequest(target, this.ReadDescriptor(), modifiers));
			return;
		case ComponentKind.TargetedOperand:
			commands.ddgj(index, new TargetedOperand(target, modifiers, this.ReadNodeSequence()));
			return;
		case ComponentKind.IdentifierSet:
			commands.ddgj(index, new IdentifierSet(target, modifiers, this.ReadIntList()));
			return;
		case ComponentKind.ResourceReference:
			// Ignores the target byte and uses TokenKind3.Msg; the cast throws if ReadObject
			// returns a node that is not a StyledElement2.
			commands.ddgj(index, new ResourceReference(TokenKind3.Msg, (StyledElement2)this.ReadObject(), modifiers));
			return;
		case ComponentKind.IntegerValue:
			commands.ddgj(index, new IntegerValue9(target, this.ReadInt32(), modifiers));
			return;
		case ComponentKind.IndexedReference:
		{
			int num2 = this.ReadInt32();
			// -1 with no modifiers maps to the shared IndexedReference.aurg; any other value gets
			// a new instance, registered through both ddgj and ddgk.
			bool flag = num2 == -1 && modifiers == 0;
			if (flag)
			{
				commands.ddgj(index, IndexedReference.aurg);
				return;
			}
			IndexedReference reference = new IndexedReference(target, modifiers, num2);
			commands.ddgj(index, reference);
			commands.ddgk(index, reference);
			return;
		}
		case ComponentKind.IntList:
		{
			IntListValue list = new IntListValue(target);
			list.SetFlags(modifiers);
			list.SetItems(this.ReadIntList());
			commands.ddgj(index, list);
			return;
		}
		}
		commands.ddgj(index, null);
	}

	private CharCodeNode ReadCharCode()
	{
		int code = (int)this.ReadByte();
		CharCodeNode result = new CharCodeNode(code, (char)this.ReadUInt16());
		return result;
	}

	private StyledElement2 ReadElement(NodeKind13 kind)
	{
		StyledElement2 element;
		// Keyword nodes become KeywordOperator and every other kind becomes TagWriterElement; the
		// fields are read in this fixed order.
		if (kind != NodeKind13.Keyword)
		{
			element = new TagWriterElement();
		}
		else
		{
			element = new KeywordOperator();
		}
		element.alka = this.ReadInt32();
		element.Start = this.ReadInt32();
		element.Length = this.ReadInt32();
		element.Spacing = this.ReadInt32();
		element.Border = (BorderSpec)this.ReadByte();
		element.Style = (LineStyle4)this.ReadByte();
		element.Size = this.ReadInt32();
		int num = this.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			// Children are read recursively, and an unknown child kind adds null to the list.
			element.GetChildren().Add(this.ReadObject());
		}
		return element;
	}

	private RangeOperand ReadRange()
	{
		return new RangeOperand
		{
			alka = this.ReadInt32(),
			Start = this.ReadInt32(),
			Length = this.ReadInt32()
		};
	}

	internal ResourceBase2 ReadObject()
	{
		NodeKind13 kind = (NodeKind13)this.ReadByte();
		switch (kind)
		{
		case NodeKind13.Keyword:
		case NodeKind13.Tag:
			return this.ReadElement(kind);
		case NodeKind13.Range:
			return this.ReadRange();
		case NodeKind13.CharCode:
			return this.ReadCharCode();
		}
		// An unknown kind returns null without reading any further bytes.
		return null;
	}

	public void Dispose()
	{
		this.reader.GetBaseStream().Dispose();
	}

	private readonly ReaderAdapter reader;

	private readonly OutputWriter output;
}
