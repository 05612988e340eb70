/*
 * Collects the text chunks of a PNG stream in three passes, one per chunk type, each found through
 * gwa using a type name from StringLookup.goo. Each chunk's bytes are read by seeking to its
 * recorded position and length. They are then split into null-terminated fields, and deflated text
 * is inflated by DeflateHelper. Chunks that are truncated or fail to decompress are skipped rather
 * than reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;

internal sealed class PngTextChunkReader : ImageChunkReaderBase
{
	internal PngTextChunkReader(Stream a)
		: base(a)
	{
	}

	public PngTextChunk[] ReadTextChunks()
	{
		// The result is grouped by kind: plain chunks, then compressed, then international, so
		// kinds are never interleaved.
		List<PngTextChunk> list = new List<PngTextChunk>();
		this.ReadPlainChunks(list);
		this.ReadCompressedChunks(list);
		this.ReadInternationalChunks(list);
		return list.ToArray();
	}

	private void ReadPlainChunks(IList<PngTextChunk> a)
	{
		foreach (PngChunkInfo chunkInfo in this.gwa(StringLookup.goo(-510292334)))
		{
			byte[] array = this.ReadChunkData(chunkInfo);
			int num = 0;
			PngTextChunk pngTextChunk = new PngTextChunk(this.ReadNullTerminatedString(array, ref num));
			pngTextChunk.ixm(this.ReadNullTerminatedString(array, ref num));
			a.Add(pngTextChunk);
		}
	}

	private void ReadCompressedChunks(IList<PngTextChunk> a)
	{
		foreach (PngChunkInfo chunkInfo in this.gwa(StringLookup.goo(-510292321)))
		{
			byte[] array = this.ReadChunkData(chunkInfo);
			int num = 0;
			PngCompressedTextChunk pngCompressedTextChunk = new PngCompressedTextChunk(this.ReadNullTerminatedString(array, ref num));
			// If the keyword runs to the end of the data, no method byte is left and the chunk is
			// dropped.
			if (num >= array.Length)
			{
				continue;
			}
			pngCompressedTextChunk.ixa((PngCompressionMethod)array[num++]);
			try
			{
				pngCompressedTextChunk.ixm(this.DecompressString(array, num, this.textEncoding, pngCompressedTextChunk.CompressionMethod));
			}
			catch
			{
				// Any failure, including a method other than Deflate, drops only this chunk.
				continue;
			}
			a.Add(pngCompressedTextChunk);
		}
	}

	private void ReadInternationalChunks(IList<PngTextChunk> a)
	{
		foreach (PngChunkInfo chunkInfo in this.gwa(StringLookup.goo(-510292380)))
		{
			byte[] array = this.ReadChunkData(chunkInfo);
			int num = 0;
			PngInternationalTextChunk pngInternationalTextChunk = new PngInternationalTextChunk(this.ReadNullTerminatedString(array, ref num));
			// Two bytes, the compressed flag and the method, must follow the keyword, or the chunk
			// is dropped.
			if (num + 1 >= array.Length)
			{
				continue;
			}
			pngInternationalTextChunk.ixh(array[num++] == 1);
			pngInternationalTextChunk.ixa((PngCompressionMethod)array[num++]);
			pngInternationalTextChunk.ixh(this.ReadNullTerminatedString(array, ref num));
			pngInternationalTextChunk.ixi(this.ReadNullTerminatedString(array, ref num));
			if (pngInternationalTextChunk.IsCompressed)
			{
				try
				{
					// Compressed text is decoded as UTF-8, while uncompressed text in the else
					// branch uses textEncoding.
					pngInternationalTextChunk.ixm(this.DecompressString(array, num, Encoding.UTF8, pngInternationalTextChunk.CompressionMethod));
				}
				catch
				{
					continue;
				}
			}
			else
			{
				pngInternationalTextChunk.ixm(this.ReadNullTerminatedString(array, ref num));
			}
			a.Add(pngInternationalTextChunk);
		}
	}

	private byte[] ReadChunkData(PngChunkInfo a)
	{
		this.ActiveStream().Seek(a.emt(), SeekOrigin.Begin);
		return this.GetReader().heb(this.ActiveStream(), a.kxh());
	}

	private string ReadNullTerminatedString(byte[] a, ref int b)
	{
		int num = b;
		// If no zero byte exists, b stops at a.Length and then moves one past it, so later calls
		// on the same array return empty strings. For a 3-byte array with no zero, b goes from 0
		// to 4.
		while (b < a.Length && a[b] != 0)
		{
			b++;
		}
		int num2 = b - num;
		byte[] array = this.CopyBytes(a, num, num2);
		b++;
		return this.textEncoding.GetString(array);
	}

	private byte[] CopyBytes(byte[] a, int b, int l)
	{
		byte[] array = new byte[l];
		if (l > 0)
		{
			Array.Copy(a, b, array, 0, l);
		}
		return array;
	}

	private string DecompressString(byte[] a, int b, Encoding l, PngCompressionMethod x)
	{
		if (x != PngCompressionMethod.Deflate)
		{
			throw new InvalidFormatException(StringLookup.goo(-510292367));
		}
		// When no bytes follow the method byte, the text is empty and inflation is not attempted.
		if (a.Length <= b)
		{
			return string.Empty;
		}
		return l.GetString(DeflateHelper.gqz(this.CopyBytes(a, b, a.Length - b)));
	}

	private readonly Encoding textEncoding = Encoding.GetEncoding(StringLookup.goo(-510280815));
}
