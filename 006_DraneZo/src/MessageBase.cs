/*
 * Base for records read from a BinaryStreamReader at an absolute position. Read takes a fixed
 * header in order: a code, a FlagWord, a list of UInt16 values, and an index that is present only
 * for archived headers. It then passes the list to the subclass's ReadBody. ReadItem refuses
 * zero-length items before reading their body.
 */
using System;
using System.Collections.Generic;

internal abstract class MessageBase
{
	protected uint Id;

	private ushort code;

	private FlagWord header;

	private ushort index;

	private List<SizedElementBase> children;

	public uint GetId()
	{
		return this.Id;
	}

	public ushort GetCode()
	{
		return this.code;
	}

	protected void SetCode(ushort value)
	{
		this.code = value;
	}

	public FlagWord GetHeader()
	{
		return this.header;
	}

	protected void SetHeader(FlagWord value)
	{
		this.header = value;
	}

	public ushort GetIndex()
	{
		return this.index;
	}

	protected void SetIndex(ushort value)
	{
		this.index = value;
	}

	public List<SizedElementBase> GetChildren()
	{
		return this.children;
	}

	protected void SetChildren(List<SizedElementBase> value)
	{
		this.children = value;
	}

	protected MessageBase()
	{
		// Starts with an empty list, so GetChildren is not null unless a subclass sets null.
		this.SetChildren(new List<SizedElementBase>());
	}

	internal void Read(long position, BinaryStreamReader reader)
	{
		// The position is cast to uint, so offsets above uint.MaxValue wrap, and the seek uses the
		// same wrapped value.
		this.Id = (uint)position;
		reader.SeekTo(this.Id);
		this.SetCode(reader.ReadUInt16());
		this.SetHeader(new FlagWord(reader.ReadUInt16()));
		List<ushort> values = RecordBase.ReadUInt16List(reader);
		// Non-archived records store no index field; ushort.MaxValue marks that no index was read.
		this.SetIndex(this.GetHeader().IsArchived() ? reader.ReadUInt16() : ushort.MaxValue);
		this.ReadBody(values, reader);
	}

	internal static T ReadItem<T>(T item, BinaryStreamReader reader) where T : SizedElementBase
	{
		// A zero length throws InvalidOperationException before any bytes are consumed.
		if (item.GetLength() == 0)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580478752));
		}
		((RecordBase)(object)item).__n4deed728285d7e8fddd012cd(reader);
		return item;
	}

	internal abstract void ReadBody(List<ushort> values, BinaryStreamReader reader);
}
