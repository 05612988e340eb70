/*
 * Reads one entry out of an archive held in a stream, or rewrites that stream with one entry set
 * to new bytes. Reading opens an ArchiveReader over the stream, searches its entries by name and
 * copies the match into a new MemoryStream. Writing rebuilds the archive in memory and then
 * replaces the stream's content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Exceptions;

internal sealed class ArchiveEntryAccessor
{
	public MemoryStream ReadEntry(Stream a, string b, bool l)
	{
		return this.FindEntry(a, new string[] { b }, l);
	}

	/// <summary>
	/// Names in b are tried in order, and the first name that equals any entry's name wins,
	/// compared ordinal and case-insensitively. With no match, l decides between throwing and
	/// returning null.
	/// </summary>
	public MemoryStream FindEntry(Stream a, string[] b, bool l)
	{
		MemoryStream memoryStream;
		using (ArchiveReader reader = ArchiveReader.knm(a))
		{
			ArchiveEntry entry = null;
			ICollection<ArchiveEntry> collection = reader.kmj();
			foreach (string text in b)
			{
				bool flag = false;
				foreach (ArchiveEntry candidate in collection)
				{
					if (string.Equals(candidate.lks(), text, StringComparison.OrdinalIgnoreCase))
					{
						entry = candidate;
						flag = true;
						break;
					}
				}
				if (flag)
				{
					break;
				}
			}
			if (entry == null)
			{
				if (l)
				{
					throw new GalnoRasMetadataException(StringLookup.goo(-510354302));
				}
				memoryStream = null;
			}
			else
			{
				MemoryStream memoryStream2 = new MemoryStream();
				entry.hhi(memoryStream2);
				memoryStream = memoryStream2;
			}
		}
		return memoryStream;
	}

	public void WriteEntry(Stream a, string b, byte[] l)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (ArchiveReader reader = ArchiveReader.knm(a))
			{
				reader.chy(b, l);
				reader.chy(memoryStream);
			}
			// The rebuilt archive is already complete in memoryStream and the reader has been
			// disposed before a is emptied, so nothing still reads the old content.
			a.SetLength(0L);
			BinaryStreamReader.heb(memoryStream, a);
		}
	}
}
