/*
 * Base64-encodes a byte range once at construction and hands it out in slices of at most 76
 * characters; JoinChunks calls NextChunk until IsComplete and puts the separator only between
 * slices.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
	internal sealed class Base64Chunker
	{
		private readonly string encoded;
		private int position;
		
		public Base64Chunker(byte[] data, int offset, int count)
		{
			this.encoded = Convert.ToBase64String(data, offset, count);
		}
		
		
		public string NextChunk()
		{
			// The last slice may be shorter: a 100-character encoding yields 76, then 24.
			int num = Math.Min(76, this.encoded.Length - this.position);
			string result = this.encoded.Substring(this.position, num);
			this.position += num;
			return result;
		}
		
		
		public bool IsComplete()
		{
			return this.position >= this.encoded.Length;
		}
		
		public static string JoinChunks(byte[] data, string separator)
		{
			Base64Chunker chunker = new Base64Chunker(data, 0, data.Length);
			StringBuilder stringBuilder = new StringBuilder();
			while (true)
			{
				stringBuilder.Append(chunker.NextChunk());
				// This is checked after appending, so empty data returns an empty string with no
				// separator.
				if (chunker.IsComplete())
				{
					break;
				}
				stringBuilder.Append(separator);
			}
			return stringBuilder.ToString();
		}
	}
}
