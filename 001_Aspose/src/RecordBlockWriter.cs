/// <summary>
/// Encodes one row of cells as a record with tag 90. The record starts with a 4-byte header (last
/// column byte, first column byte, row index as a ushort), followed by one slot per column from
/// first to last. Fixed values take 9-byte slots (a type byte plus payload), and strings take 4
/// bytes plus their encoded bytes. CalculateSize predicts the total, WriteRecords fills Data, and
/// Serialize writes the tag, size and Data and then each continuation block. A total above 8224
/// (4096 + 4128) is spread over 8224-byte buffers, with the overflow and any split strings going
/// into DataRecordWriter blocks that StartNextBlock appends. records must be non-empty and ordered
/// by bwab, because the first and last entries give the column span.
/// </summary>
internal sealed class RecordBlockWriter : TaggedBlock
{
	/// <summary>
	/// Created only when the row is split. While it is null, Serialize writes Data alone.
	/// </summary>
	private System.Collections.ArrayList ContinuationBlocks;

	/// <summary>
	/// Bytes still to place. It starts at CalculateSize's total, StartNextBlock reduces it by each
	/// closed block's used length, and it caps the size of the next buffer.
	/// </summary>
	private int RemainingSize;

	internal RecordBlockWriter()
	{
		this.SetTag(90);
	}

	/// <summary>
	/// Counts 9 bytes for every column from the first to the last record's bwab, gaps included. For
	/// each string it replaces those 9 with 4 plus one byte per character when StringCodec.acgz
	/// accepts the text, or two bytes per character otherwise, and then it adds 4 for the header.
	/// Example: columns 2 to 4 with one string "ab" that acgz accepts give 27 - 9 + 6 + 4 = 28.
	/// </summary>
	internal int CalculateSize(System.Collections.ArrayList records)
	{
		int firstColumn = ((CellRecord4)records[0]).bwab;
		int size = ((CellRecord4)records[records.Count - 1]).bwab - firstColumn + 1;
		size *= 9;
		for (int i = 0; i < records.Count; i++)
		{
			CellRecord4 record = (CellRecord4)records[i];
			if (record.bwad == ValueKind5.bwde)
			{
				size -= 9;
				string text = record.bwae.ToString();
				if (StringCodec.acgz(text))
				{
					size += 4 + text.Length;
				}
				else
				{
					size += 4 + text.Length * 2;
				}
			}
		}
		return size + 4;
	}

	/// <summary>
	/// Closes current at the bytes written so far, takes them off RemainingSize and resets the
	/// caller's offset to 0. It then appends a DataRecordWriter whose buffer is 8224 bytes, or only
	/// RemainingSize when less is left. Example: 9000 left gives 8224, and 500 left gives 500.
	/// </summary>
	private TaggedBlock StartNextBlock(TaggedBlock current, ref int offset)
	{
		current.SetSize((short)offset);
		this.RemainingSize -= offset;
		offset = 0;
		DataRecordWriter nextBlock = new DataRecordWriter();
		byte[] buffer = null;
		if (this.RemainingSize < 4096 + 4128)
		{
			buffer = new byte[this.RemainingSize];
		}
		else
		{
			buffer = new byte[4096 + 4128];
		}
		nextBlock.SetData(buffer);
		this.ContinuationBlocks.Add(nextBlock);
		return nextBlock;
	}

	internal void WriteRecords(int rowIndex, System.Collections.ArrayList records)
	{
		this.RemainingSize = this.CalculateSize(records);
		// A total of exactly 8224 still takes the single-block path.
		if (this.RemainingSize > 4096 + 4128)
		{
			byte[] buffer = this.Data = new byte[4096 + 4128];
			TaggedBlock block = this;
			this.ContinuationBlocks = new System.Collections.ArrayList();
			int offset = 4;
			// Both column bytes are truncated to a byte, and rowIndex is written through
			// BitConverter in the platform's byte order.
			this.Data[0] = (byte)((CellRecord4)records[records.Count - 1]).bwab;
			this.Data[1] = (byte)((CellRecord4)records[0]).bwab;
			System.Array.Copy(System.BitConverter.GetBytes((ushort)rowIndex), 0, this.Data, 2, 2);
			for (int j = 0; j < records.Count; j++)
			{
				CellRecord4 record = (CellRecord4)records[j];
				if (record.bwad == ValueKind5.bwde)
				{
					string text = record.bwae.ToString();
					byte[] bytes = StringCodec.acha(text);
					int byteCount = (bytes == null) ? 0 : bytes.Length;
					// A string moves to a new block when its 4-byte header and bytes don't fit, so
					// the header is never split across blocks.
					if (offset + 4 + byteCount > buffer.Length)
					{
						block = this.StartNextBlock(block, ref offset);
						buffer = block.GetData();
					}
					// String slot: type byte 2, then the ushort character count, then a flag byte
					// at offset + 3. offset stops on that flag byte so it can be written together
					// with the bytes. When acha returns null the slot stays 4 bytes with flag 0.
					buffer[offset] = 2;
					System.Array.Copy(System.BitConverter.GetBytes((ushort)text.Length), 0, buffer, offset + 1, 2);
					buffer[offset + 3] = 0;
					if (bytes == null)
					{
						offset += 4;
						continue;
					}
					offset += 3;
					int copied = 0;
					int space = buffer.Length - offset;
					// needed counts the bytes plus the flag byte. The flag is 0 when the byte
					// count equals the character count and 1 otherwise.
					int needed = bytes.Length - copied + 1;
					bool isCompressed = bytes.Length == text.Length;
					if (space >= needed)
					{
						buffer[offset] = (byte)(isCompressed ? 0 : 1);
						offset++;
						System.Array.Copy(bytes, 0, buffer, offset, bytes.Length);
						offset += bytes.Length;
						continue;
					}
					bool isFirstChunk = true;
					// Only the first chunk carries the flag. For flag-1 text an odd space is cut
					// by one so that each chunk ends between 2-byte characters. Example: with 10
					// bytes left and 20 bytes of flag-1 text, the flag takes 1, space drops from 9
					// to 8, and 8 bytes are copied. The next block then gets the remaining 12, and
					// needed no longer includes the flag.
					while (true)
					{
						if (space < needed)
						{
							if (isFirstChunk)
							{
								buffer[offset] = (byte)(isCompressed ? 0 : 1);
								offset++;
								space--;
								if (!isCompressed && space % 2 != 0)
								{
									space--;
								}
								isFirstChunk = false;
							}
							System.Array.Copy(bytes, copied, buffer, offset, space);
							copied += space;
							offset += space;
						}
						else
						{
							System.Array.Copy(bytes, copied, buffer, offset, needed);
							copied += needed;
							offset += needed;
							break;
						}
						block = this.StartNextBlock(block, ref offset);
						buffer = block.GetData();
						offset = 0;
						space = buffer.Length - offset;
						needed = bytes.Length - copied;
					}
					continue;
				}
				else if (offset + 9 > buffer.Length)
				{
					block = this.StartNextBlock(block, ref offset);
					buffer = block.GetData();
				}
				// A null value leaves its 9 bytes zero. Otherwise the first byte gives the type:
				// 16 plus the value byte for bwds, 16 plus 15 for bwdz, 1 plus an 8-byte double
				// for bwdf (an int widened to double) and for bwdh, and 4 plus 1 or 0 for bwdg.
				// bwdd stays zero.
				if (record.bwae == null)
				{
					offset += 9;
				}
				else
				{
					ValueKind5 kind = record.bwad;
					switch (kind)
					{
					case ValueKind5.bwdd:
						offset += 9;
						break;
					case ValueKind5.bwds:
						buffer[offset] = 16;
						buffer[offset + 1] = (byte)record.bwae;
						offset += 9;
						break;
					case ValueKind5.bwdz:
						buffer[offset] = 16;
						buffer[offset + 1] = 15;
						offset += 9;
						break;
					default:
						switch (kind)
						{
						case ValueKind5.bwdf:
						{
							buffer[offset] = 1;
							double number = (int)record.bwae;
							ValueConverter.WriteDouble(buffer, offset + 1, number);
							offset += 9;
							break;
						}
						case ValueKind5.bwde:
							break;
						default:
							if (kind != ValueKind5.bwdg)
							{
								if (kind == ValueKind5.bwdh)
								{
									buffer[offset] = 1;
									ValueConverter.WriteDouble(buffer, offset + 1, (double)record.bwae);
									offset += 9;
								}
							}
							else
							{
								buffer[offset] = 4;
								if ((bool)record.bwae)
								{
									buffer[offset + 1] = 1;
								}
								offset += 9;
							}
							break;
						}
						break;
					}
				}
			}
		}
		else
		{
			// In the single-block case, the size and the buffer are exactly CalculateSize's total,
			// so every offset below has to stay inside it.
			this.SetSize((short)this.RemainingSize);
			this.Data = new byte[this.RemainingSize];
			int offset = 4;
			this.Data[0] = (byte)((CellRecord4)records[records.Count - 1]).bwab;
			this.Data[1] = (byte)((CellRecord4)records[0]).bwab;
			// previousColumn starts one before the first column, so the first record adds no gap.
			// Each missing column skips 9 zero bytes, which matches the slots CalculateSize
			// counted. Example: columns 3 then 6 leave 18 empty bytes.
			int previousColumn = (int)(this.Data[1] - 1);
			System.Array.Copy(System.BitConverter.GetBytes((ushort)rowIndex), 0, this.Data, 2, 2);
			for (int k = 0; k < records.Count; k++)
			{
				CellRecord4 record = (CellRecord4)records[k];
				if (previousColumn + 1 != record.bwab)
				{
					offset += (record.bwab - previousColumn - 1) * 9;
				}
				previousColumn = record.bwab;
				if (record.bwae == null)
				{
					offset += 9;
				}
				else
				{
					// Uses the same slot encoding as the split path.
					ValueKind5 kind = record.bwad;
					switch (kind)
					{
					case ValueKind5.bwdd:
						offset += 9;
						break;
					case ValueKind5.bwds:
						this.Data[offset] = 16;
						this.Data[offset + 1] = (byte)record.bwae;
						offset += 9;
						break;
					case ValueKind5.bwdz:
						this.Data[offset] = 16;
						this.Data[offset + 1] = 15;
						offset += 9;
						break;
					default:
						switch (kind)
						{
						case ValueKind5.bwdf:
						{
							this.Data[offset] = 1;
							double number = (int)record.bwae;
							ValueConverter.WriteDouble(this.Data, offset + 1, number);
							offset += 9;
							break;
						}
						case ValueKind5.bwdh:
							this.Data[offset] = 1;
							ValueConverter.WriteDouble(this.Data, offset + 1, (double)record.bwae);
							offset += 9;
							break;
						case ValueKind5.bwdg:
							this.Data[offset] = 4;
							if ((bool)record.bwae)
							{
								this.Data[offset + 1] = 1;
							}
							offset += 9;
							break;
						case ValueKind5.bwde:
						{
							string text = record.bwae.ToString();
							this.Data[offset] = 2;
							byte[] bytes = StringCodec.acha(text);
							if (bytes == null)
							{
								this.Data[offset + 3] = 0;
								offset += 4;
							}
							else
							{
								// The flag byte is 0 when acha gives one byte per character and 1
								// otherwise, and the slot takes 4 plus the encoded length.
								if (bytes.Length == text.Length)
								{
									System.Array.Copy(System.BitConverter.GetBytes((ushort)text.Length), 0, this.Data, offset + 1, 2);
									this.Data[offset + 3] = 0;
									System.Array.Copy(bytes, 0, this.Data, offset + 4, bytes.Length);
								}
								else
								{
									System.Array.Copy(System.BitConverter.GetBytes((ushort)text.Length), 0, this.Data, offset + 1, 2);
									this.Data[offset + 3] = 1;
									System.Array.Copy(bytes, 0, this.Data, offset + 4, bytes.Length);
								}
								offset += 4 + bytes.Length;
							}
							break;
						}
						}
						break;
					}
				}
			}
		}
	}

	internal override void Serialize(BinaryStreamWriter writer)
	{
		writer.WriteShort(this.GetTag());
		writer.WriteShort(this.GetSize());
		writer.WriteBytesRange(this.Data, 0, (int)this.GetSize());
		// Continuation blocks follow this record in the order StartNextBlock appended them.
		if (this.ContinuationBlocks != null)
		{
			for (int i = 0; i < this.ContinuationBlocks.Count; i++)
			{
				((DataRecordWriter)this.ContinuationBlocks[i]).Serialize(writer);
			}
		}
	}
}
/// <summary>
/// Holds an identifier, a length and a byte array exactly as passed in; nothing ties Length to
/// Bytes.Length.
/// </summary>
internal sealed class ChunkInfo
{
	internal ulong Identifier;

	internal uint Length;

	internal byte[] Bytes;

	internal ChunkInfo(ulong identifier, uint length, byte[] bytes)
	{
		this.Identifier = identifier;
		this.Length = length;
		this.Bytes = bytes;
	}
}
