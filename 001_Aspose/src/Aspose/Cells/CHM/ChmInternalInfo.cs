/*
 * Parses three CHM metadata records from byte arrays by reading consecutive integers through
 * ChmUtil with i as a cursor passed by reference. ChmFile uses the PMGL header to walk the
 * directory listing, the reset table to locate compressed blocks and the control data to size the
 * LZX window and reset interval.
 */
using System;
using System.Text;

namespace Aspose.Cells.CHM
{
	//
	// This is the LZXC control data structure. Found in ::DataSpace/Storage/
	// MSCompressed/ControlData
	//
	// If version == 2, the reset interval and the window size are given in
	// 32768-byte units and are converted to bytes here.
	//
	internal class ChmLzxcControlData
	{
		public const int CHM_LZXC_MIN_LEN = 24;
		public const int CHM_LZXC_V2_LEN = 28;

		internal uint size;
		internal uint version;
		internal uint resetInterval;
		internal uint windowSize;
		internal uint windowsPerReset;
		internal uint unknown_18;

		public ChmLzxcControlData(byte[] pData)
		{
			// Data shorter than 24 bytes leaves every field zero instead of throwing.
			if (pData.Length < CHM_LZXC_MIN_LEN)
				return;

			int i = 0, j = pData.Length;
			ChmUtil.ToUInt32(pData, ref i, ref j, ref this.size);

			// After the size field the 4-byte LZXC signature must follow.
			if (Encoding.ASCII.GetString(pData, i, 4) != "LZXC")
				throw new CellsException(ExceptionType.FileFormat, "Failed to parse LZXC control data");
			i += 4;
			ChmUtil.ToUInt32(pData, ref i, ref j, ref this.version);
			ChmUtil.ToUInt32(pData, ref i, ref j, ref this.resetInterval);
			ChmUtil.ToUInt32(pData, ref i, ref j, ref this.windowSize);
			ChmUtil.ToUInt32(pData, ref i, ref j, ref this.windowsPerReset);

			if (pData.Length >= CHM_LZXC_V2_LEN)
			{
				// Copies keep the optional read from moving the main cursor.
				int i2 = i, j2 = j;
				ChmUtil.ToUInt32(pData, ref i2, ref j2, ref this.unknown_18);
			}
			else
			{
				this.unknown_18 = 0;
			}

			if(this.version == 2)
			{
				this.resetInterval *= 0x8000;
				this.windowSize *= 0x8000;
			}
		}
	}

	//
	// This is the LZXC reset table. Found in ::DataSpace/Storage/
	//  MSCompressed/Transform/{7FC28940-9D31-11D0-9B27-00A0C91E9C7C}/
	//  InstanceData/ResetTable.
	//
	internal class ChmLzxcResetTable
	{
		public const int CHM_LZXC_RESETTABLE_V1_LEN = 40;

		internal uint version;
		internal uint blockCount;
		internal uint tableOffset;
		internal long uncompressedLen;
		internal long compressedLen;
		internal long blockLen;
		internal uint unknown;

		public ChmLzxcResetTable(byte[] data)
		{
			// Fields are read in stream order, which puts unknown before tableOffset; any
			// exception from the reads becomes a CellsException.
			int i = 0, j = CHM_LZXC_RESETTABLE_V1_LEN;
			try
			{
				ChmUtil.ToUInt32(data, ref i, ref j, ref this.version);
				ChmUtil.ToUInt32(data, ref i, ref j, ref this.blockCount);
				ChmUtil.ToUInt32(data, ref i, ref j, ref this.unknown);
				ChmUtil.ToUInt32(data, ref i, ref j, ref this.tableOffset);
				ChmUtil.ToUInt64(data, ref i, ref j, ref this.uncompressedLen);
				ChmUtil.ToUInt64(data, ref i, ref j, ref this.compressedLen);
				ChmUtil.ToUInt64(data, ref i, ref j, ref this.blockLen);
			}
			catch (Exception)
			{
				throw new CellsException(ExceptionType.FileFormat, "Failed to parse LZXC Reset Table");
			}
		}
	}

	internal class ChmPmglHeader
	{
		public const String CHM_PMGL_MARKER = "PMGL";
		public const int CHM_PMGL_LEN = 20;

		public int freeSpace;
		public int unknown_0008;
		public int block_prev;
		public int blockNext;

		public ChmPmglHeader(byte[] data)
		{
			// Blocks must open with PMGL; the four integers after it fill bytes 4 to 19 of the
			// 20-byte header, and ChmFile parses entries from byte 20 on.
			String mkr = Encoding.ASCII.GetString(data, 0, 4);
			if (mkr != CHM_PMGL_MARKER)
			{
				throw new CellsException(ExceptionType.FileFormat, "Unexpected PMGL header signature.");
			}

			int i = 4, j = CHM_PMGL_LEN;
			ChmUtil.ToInt32(data, ref i, ref j, ref this.freeSpace);
			ChmUtil.ToInt32(data, ref i, ref j, ref this.unknown_0008);
			ChmUtil.ToInt32(data, ref i, ref j, ref this.block_prev);
			ChmUtil.ToInt32(data, ref i, ref j, ref this.blockNext);
		}
	}
}
