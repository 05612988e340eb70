/*
 * Writes the closing part of a ZIP archive. Each FileEntry whose bav() is true writes its record
 * into a memory buffer, and the buffer goes to the stream as one block whose start and length
 * become the central directory's offset and size. From those values and the entry count it decides
 * whether ZIP64 records are needed and, if so, writes the ZIP64 end record and locator. It then
 * writes the classic end record with an optional comment, patching disk numbers when a split
 * stream is past its first segment, and returns whether ZIP64 was used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;


	internal static class ZipArchiveWriter
	{
		public static bool WriteArchive(System.IO.Stream stream, ICollection<FileEntry> fils, uint flags, WriterOption useZip64, string zipEntryPath, StreamDecoder provider)
		{
			int l0;

			// On a split stream, splitting is turned on here and turned off again just before
			// returning.
			SplitFileStream xstrm = stream as SplitFileStream;
			if (xstrm != null)
				xstrm.SetSplitAllowed(true);

			long size;
			long lhSize;
			size = 0;

			MemoryStream mStream = new MemoryStream();
			try {
				byte[] buf = new byte[4096];
				foreach (FileEntry fil in fils)
				{
					if (fil.bav())
						fil.bao(mStream, buf);
				}
				mStream.Flush();
				// GetBuffer can be longer than the data, so only Length bytes are written.
				stream.Write(mStream.GetBuffer(), 0, (int)mStream.Length);
				size = (int)mStream.Length;
			}
			finally {
				mStream.Dispose();
			}

			// Cent dir info
			CountingStream policy = stream as CountingStream;
			// A counting stream reports an absolute position across segments; any other stream
			// uses its own Position.
			long offset = (policy != null) ? policy.GetAbsolutePosition() : stream.Position;

			// Calculate Sizes
			lhSize = offset - size;
			uint segment = (xstrm != null) ? (uint)xstrm.GetSegmentIndex() : 0u;
			long cenSize = offset - lhSize;

			int cntFils = CountEntries(fils);
			// ZIP64 is used when it is forced, when there are 65535 or more counted entries, or
			// when the size or the start exceeds 0xffffffff.
			bool zip64 = useZip64 == WriterOption.Always || cntFils >= 65535 || cenSize > 0xffffffff || lhSize > 0xffffffff;

			byte[] endRecord = null;

			// Write zip64 end of central directory record and locator
			if (zip64)
			{
				// When ZIP64 is needed but forbidden, the exception message depends on whether the
				// direct caller's declaring type is ClientSettings.
				if (useZip64 == WriterOption.Never)
				{
					StackFrame sf = new StackFrame(1);
					if (sf.GetMethod().DeclaringType == typeof(ClientSettings))
						throw new ReportProcessingException(StringTable2.fmp(1901458657));
					else
						throw new ReportProcessingException(StringTable2.fmp(1901458545));
				}

				byte[] zip64Record = BuildZip64EndRecord(lhSize, offset, cntFils, flags);

				endRecord = BuildEndOfCentralDirectory(lhSize, offset, useZip64, cntFils, zipEntryPath, provider);
				if (segment != 0)
				{
					// GetIndexFor receives the number of bytes still to be written, and its result
					// overwrites the disk-number fields at offsets 16 and 20 of the ZIP64 record
					// and at offsets 60 and 72 of the locator.
					uint sign = xstrm.GetIndexFor(zip64Record.Length + endRecord.Length);

					int ii = 16;
					Array.Copy(BitConverter.GetBytes(sign), 0, zip64Record, ii, 4);

					ii += 4;
					Array.Copy(BitConverter.GetBytes(sign), 0, zip64Record, ii, 4);

					ii = 60;
					Array.Copy(BitConverter.GetBytes(sign), 0, zip64Record, ii, 4);

					ii += 4;
					ii += 8;
					Array.Copy(BitConverter.GetBytes(sign), 0, zip64Record, ii, 4);
				}
				stream.Write(zip64Record, 0, zip64Record.Length);
			}
			else
			{
				endRecord = BuildEndOfCentralDirectory(lhSize, offset, useZip64, cntFils, zipEntryPath, provider);
			}

			// Write end of central directory record

			if (segment != 0)
			{
				// The same is done for the classic record: its two 16-bit disk fields at offsets 4
				// and 6 receive the index truncated to ushort.
				ushort sign = (ushort)xstrm.GetIndexFor(endRecord.Length);
				l0 = 4;
				Array.Copy(BitConverter.GetBytes(sign), 0, endRecord, l0, 2);
				l0 += 2;
				Array.Copy(BitConverter.GetBytes(sign), 0, endRecord, l0, 2);
				l0 += 2;
			}

			stream.Write(endRecord, 0, endRecord.Length);

			if (xstrm != null)
				xstrm.SetSplitAllowed(false);


			return zip64;
		}

		private static System.Text.Encoding SelectEncoding(StreamDecoder provider, string comment)
		{
			// Always and Never each pick a fixed encoding, while AsNecessary keeps nib()'s
			// encoding when the comment survives a round trip through it and switches to nhx()'s
			// otherwise.
			switch (provider.nhy())
			{
				case EncodingSelection.Always:
					return provider.nhx();
				case EncodingSelection.Never:
					return provider.nib();
				case EncodingSelection.AsNecessary:
				default:
					System.Text.Encoding encoding = provider.nib();
					if (comment == null)
						return encoding;

					byte[] bytes = encoding.GetBytes(comment);
					string roundTrip = encoding.GetString(bytes, 0, bytes.Length);

					if (roundTrip.Equals(comment))
						return encoding;

					return provider.nhx();
			}
		}

		private static byte[] BuildEndOfCentralDirectory(long cenSize, long offset, WriterOption useZip64, int cntFils, string zipEntryPath, StreamDecoder provider)
		{
			int l0 = 0;

			System.Text.Encoding encoding = SelectEncoding(provider, zipEntryPath);
			int i = 0;
			// 22 bytes of fixed fields plus the encoded comment.
			int recordSize = 22;
			byte[] comBytes = null;

			short zipCommentLength = 0;
			if (zipEntryPath != null && zipEntryPath.Length > 0)
			{
				comBytes = encoding.GetBytes(zipEntryPath);
				zipCommentLength = (short)comBytes.Length;
			}

			recordSize += zipCommentLength;

			byte[] record = new byte[recordSize];

			// A four-byte record signature, followed by two 16-bit disk numbers left at zero.
			ValueConverter2.WriteInt32(record, l0, 101010256);
			l0 += 4;

			//number of this disk
			record[l0++] = 0;
			record[l0++] = 0;

			//number of the disk with the start of the central directory
			record[l0++] = 0;
			record[l0++] = 0;

			//total # of entries on this disk
			if (cntFils >= 65535 || useZip64 == WriterOption.Always)
			{
				for (i = 0; i < 4; i++)
				{
					record[l0++] = 255;
				}
			}
			else
			{
				// A little-endian two-byte count written twice, once for this disk and once for
				// the whole directory; 300 entries give 0x2C 0x01.
				record[l0++] = (byte)cntFils;
				record[l0++] = (byte)((cntFils & 0xFF00) >> 8);
				record[l0++] = (byte)(cntFils);
				record[l0++] = (byte)((cntFils & 0xFF00) >> 8);
			}

			//size of the central directory
			long lhSize = offset - cenSize;
			// If either value reaches 0xffffffff, both four-byte fields are filled with 0xFF.
			if (lhSize >= 0xffffffff || cenSize >= 0xffffffff)
			{
				for (i = 0; i < 8; i++)
				{
					record[l0++] = 255;
				}
			}
			else
			{
				record[l0++] = (byte)lhSize;
				record[l0++] = (byte)((lhSize & (long)0x0000ff00) >> 8);
				record[l0++] = (byte)((lhSize & (long)0x00ff0000) >> 16);
				record[l0++] = (byte)((lhSize & (long)0xff000000) >> 24);

				//offset of central directory
				record[l0++] = (byte)cenSize;
				record[l0++] = (byte)((cenSize & (long)0x0000ff00) >> 8);
				record[l0++] = (byte)((cenSize & (long)0x00ff0000) >> 16);
				record[l0++] = (byte)((cenSize & (long)0xff000000) >> 24);
			}

			//zip file comment length
			if (zipEntryPath == null || zipEntryPath.Length == 0)
			{
				record[l0++] = 0;
				record[l0++] = 0;
			}
			else
			{
				if (zipCommentLength + l0 + 2 > record.Length)
					zipCommentLength = (short)(record.Length - l0 - 2);
				record[l0++] = (byte)zipCommentLength;
				record[l0++] = (byte)((zipCommentLength & 0xFF00) >> 8);
				//zip file comment
				if (zipCommentLength != 0)
				{
					for (i = 0; i < zipCommentLength && l0 + i < record.Length; i++)
					{
						record[l0 + i] = comBytes[i];
					}
					l0 += i;
				}
			}
			return record;
		}

		private static byte[] BuildZip64EndRecord(long cenSize, long offset, int cntFils, uint flags)
		{
			int l0 = 0;

			// A 56-byte ZIP64 end record followed by the 20-byte locator, with multi-byte fields
			// taken from BitConverter in the host's byte order.
			byte[] record = new byte[76];

			// zip64 end of central directory record

			// signature
			byte[] bts = BitConverter.GetBytes(0x06064b50);
			Array.Copy(bts, 0, record, l0, 4);
			l0 += 4;

			//sizeOfZip64EndOfCentralDirectoryRecord
			long recordSize = 44;
			Array.Copy(BitConverter.GetBytes(recordSize), 0, record, l0, 8);
			l0 += 8;

			//version made by
			record[l0++] = 45;
			record[l0++] = 0;

			//version needed to extract
			record[l0++] = 45;
			record[l0++] = 0;

			//number of this disk
			for (int i = 0; i < 8; i++)
				record[l0++] = 0;

			// total number of entries on this disk
			long entries = (long)cntFils;
			Array.Copy(BitConverter.GetBytes(entries), 0, record, l0, 8);
			l0 += 8;

			// total number of entries in the central directory
			Array.Copy(BitConverter.GetBytes(entries), 0, record, l0, 8);
			l0 += 8;

			// size of the central directory
			long dirSize = offset - cenSize;
			Array.Copy(BitConverter.GetBytes(dirSize), 0, record, l0, 8);
			l0 += 8;

			// offset of start of central directory with respect to the starting disk number
			Array.Copy(BitConverter.GetBytes(cenSize), 0, record, l0, 8);
			l0 += 8;


			// zip64 end of central dir locator
			// signature
			bts = BitConverter.GetBytes(0x07064b50);
			Array.Copy(bts, 0, record, l0, 4);
			l0 += 4;

			// number of the disk with the start of the zip64 end of central directory
			uint from = flags == 0 ? 0 : flags - 1;

			Array.Copy(BitConverter.GetBytes(from), 0, record, l0, 4);
			l0 += 4;

			// relative offset of the zip64 end of central directory record
			Array.Copy(BitConverter.GetBytes(offset), 0, record, l0, 8);
			l0 += 8;

			//total number of disks
			Array.Copy(BitConverter.GetBytes(flags), 0, record, l0, 4);
			l0 += 4;

			return record;
		}

		/// <summary>
		/// Counts only entries whose bav() is true, the same entries written to the buffer above.
		/// </summary>
		private static int CountEntries(ICollection<FileEntry> fileSources)
		{
			int cnt = 0;
			foreach (FileEntry fileSource in fileSources)
			{
				if (fileSource.bav())
					cnt++;
			}
			return cnt;
		}
	}
