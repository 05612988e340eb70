/*
 * Pairs one value with a FileTarget that gives its kind name, index and flags, and writes the
 * value through a NumberCodec. WriteTo compares the descriptor's FileName with a chain of fixed
 * names from aze.xjd. It casts amsn to the type that name calls for and passes it with the
 * descriptor's Index to the matching writer overload, so amsn must already hold exactly that boxed
 * type or the cast throws. GetStorageCode passes the mapped FileName, Index, amsn, IsEnabled and
 * HasExtension to NumberCodec.bgts.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class CellValueNode : CellValueBase
{
	internal FileTarget Descriptor;

	/// <summary>
	/// This constructor and the next start amsm as ParseToken(0, 0) and leave amsn null. This one
	/// also leaves Descriptor null, which WriteTo and GetStorageCode both dereference.
	/// </summary>
	internal CellValueNode()
	{
		this.amsm = new ParseToken(0, 0);
	}

	internal CellValueNode(FileTarget descriptor)
	{
		this.amsm = new ParseToken(0, 0);
		this.Descriptor = descriptor;
	}

	internal CellValueNode(FileTarget descriptor, ParseToken token, object value)
	{
		this.Descriptor = descriptor;
		this.amsm = token;
		this.amsn = value;
	}

	internal override int GetStorageCode()
	{
		return NumberCodec.bgts(TypeMapper.bsgj(this.Descriptor.FileName), this.Descriptor.Index, this.amsn, this.Descriptor.IsEnabled, this.Descriptor.HasExtension());
	}

	internal override void WriteTo(NumberCodec writer)
	{
		string typeName = this.Descriptor.FileName;
		if (typeName == aze.xjd(-301283519))
		{
			// For the first name, IsEnabled selects the list form: amsn must then be an ArrayList
			// written with cpl.UInt32; otherwise it is a single uint.
			if (this.Descriptor.IsEnabled)
			{
				ArrayList value = (ArrayList)this.amsn;
				writer.bgts(cpl.UInt32, this.Descriptor.Index, null, value);
				return;
			}
			writer.trp(this.Descriptor.Index, null, (uint)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301284164))
		{
			writer.trq(this.Descriptor.Index, null, (int)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301283493))
		{
			writer.trp(this.Descriptor.Index, null, (long)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301283498))
		{
			writer.trs(this.Descriptor.Index, null, (long)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301365089))
		{
			writer.tro(this.Descriptor.Index, null, (double)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301353596))
		{
			writer.tro(this.Descriptor.Index, null, (string)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301284221))
		{
			byte[] bytes = (byte[])this.amsn;
			writer.trp(this.Descriptor.Index, null, ByteSequence2.Wrap(bytes));
			return;
		}
		if (typeName == aze.xjd(-301406199))
		{
			writer.tro(this.Descriptor.Index, null, (float)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301284197))
		{
			writer.tro(this.Descriptor.Index, null, (int)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301284119))
		{
			writer.tro(this.Descriptor.Index, null, (uint)this.amsn);
			return;
		}
		if (typeName == aze.xjd(-301284133))
		{
			writer.tro(this.Descriptor.Index, null, (bool)this.amsn);
			return;
		}
		// A name outside the fixed set is still written, as an int with an extra null argument,
		// when the descriptor has an extension; otherwise the data-type CellsException below is
		// thrown.
		if (this.Descriptor.HasExtension())
		{
			writer.tro(this.Descriptor.Index, null, (int)this.amsn, null);
			return;
		}
		throw new CellsException(ExceptionType.DataType, aze.xjd(-301319279));
	}
}
