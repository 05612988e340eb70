/*
 * Walks chunks, each a type byte plus a big-endian 16-bit length. Each chunk is passed to
 * state.EncodeRows and the counts are summed. Decoding stops at -1, at a type above 5, or when a
 * header would run past iLen.
 */
using System.IO;
using DraneZo.Text;

namespace DraneZo.Implicit
{
	internal sealed class ChunkDecoder
	{
		public static int DecodeChunks(IStreamState state, byte[] buffer, int iLen, BinaryWriterWrapper writer, bool forToUnicode)
		{
			int num = 0;
			if (buffer.Length < 3)
			{
				return 0;
			}
			if (iLen > buffer.Length)
			{
				iLen = buffer.Length;
			}
			ReaderAdapter reader = new ReaderAdapter((Stream)new MemoryStream(buffer));
			int i = 0;
			while (i < iLen && i + 1 < iLen)
			{
				int num2 = reader.ReadByte();
				if ((num2 > 3 && i + 3 > iLen) || num2 > 5)
				{
					break;
				}
				i++;
				if (num2 == 5)
				{
					num2 = 6;
				}
				int num3 = reader.ReadBigEndianInt16();
				i += 2;
				// Only types below 4 carry an inline payload. Its length is clamped to what
				// remains and skipped after encoding.
				if (num2 < 4 && i + num3 > iLen)
				{
					num3 = iLen - i;
				}
				int num4 = state.EncodeRows(buffer, i, num3, (CompressionKind)num2, forToUnicode);
				if (num4 == -1)
				{
					break;
				}
				num += num4;
				if (num2 < 4)
				{
					i += num3;
					reader.ReadBytes(num3);
				}
			}
			return num;
		}
	}
}
