/*
 * Binary record made of a header followed by blocks. Reading fills the header and then reads
 * blocks until the stream ends, and writing emits the header and blocks in that same order.
 */
using System;
using System.Collections.Generic;
using System.IO;

sealed class VersionHeader : BinaryRecord10
{
	FileRecord header;
	List<BlockReader> blocks;
	
	public VersionHeader()
	{
		header = new FileRecord();
		blocks = new List<BlockReader>();
	}
	
	public FileRecord GetHeader()
	{
		return header;
	}
	
	public List<BlockReader> GetBlocks()
	{
		return blocks;
	}
	
	protected override void ReadContent(BinaryReader reader)
	{
		GetHeader().ReadFrom(reader);
		// Reads Position and Length, so the stream must support seeking.
		while (reader.BaseStream.Position < reader.BaseStream.Length)
		{
			try
			{
				BlockReader block = new BlockReader();
				block.ReadFrom(reader);
				GetBlocks().Add(block);
			}
			catch (Exception)
			{
				// Any failure inside a block stops reading; blocks read so far are kept and the
				// partial one is dropped.
				break;
			}
		}
	}
	
	protected override void WriteContent(BinaryWriter writer)
	{
		GetHeader().__nc8fb41e595cffe61f801d7f9(writer);
		foreach (BlockReader block in GetBlocks())
		{
			block.__nc8fb41e595cffe61f801d7f9(writer);
		}
	}
}
