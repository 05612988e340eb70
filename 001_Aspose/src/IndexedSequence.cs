/*
 * Pairs an int array with an optional byte array, checking their sizes when constructed.
 */
using System;

	internal sealed class IndexedSequence
	{
		private readonly int[] indices;

		private readonly byte[] codes;

		public IndexedSequence(int[] adata, byte[] afmtidxs)
		{
			// The array is rejected when BinaryHelper3 reports it null or empty, or when it has
			// 0x8000 entries or more.
			if(BinaryHelper3.IsNullOrEmpty<int>(adata) || adata.Length >= 0x8000)
			{
				throw new ArgumentException("data is 1)null 3)length>=0x8000", StringTable.Get(-301660486));
			}
			// A null codes array becomes BinaryHelper3.EmptyBytes, while one longer than 255 bytes
			// is rejected.
			if (afmtidxs == null) 
			{
				afmtidxs = BinaryHelper3.EmptyBytes;
			}
			else if (afmtidxs.Length>0xff) 
			{
				throw new ArgumentException("afmtidxs.length>0xff", StringTable.Get(-301660535));
			}
			indices = adata;
			codes = afmtidxs;
		}

		public int[] GetIndices()
		{
			return indices;
		}

		public byte[] GetCodes()
		{
			return codes;
		}
	}
