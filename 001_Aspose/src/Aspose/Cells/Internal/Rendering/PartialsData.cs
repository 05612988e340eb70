using System;
using System.IO;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// This class which encapsulates logic required for working
	/// with partial data (i.e. for support of ContinueObjectRecords)
	/// </summary>
	internal class PartialsData
    {
		private readonly byte[] buffer;
		private int index;

		/// <summary>
		/// A size of zero makes IsFilled true before any part is read.
		/// </summary>
		public PartialsData( int size )
		{
			this.buffer = new byte[size];
			this.index = 0;
		}

        #region read prtial data

		/// <summary>
		/// Buffer data.
		/// </summary>
		public byte[] Buffer
		{
			get
			{
				return buffer;
			}
		}

		/// <summary>
		/// Sign whether object is filled or not.
		/// </summary>
		public bool IsFilled
		{
			get
			{
				return this.index == this.buffer.Length;
			}
		}

		/// <summary>
		/// Read a part of buffer data.
		/// </summary>
		public bool Read(int partialSize, BinaryReader reader )
		{
			// Rejecting negative or oversized parts keeps index within the buffer, so IsFilled
			// means exactly full.
			if (partialSize < 0 || partialSize > this.buffer.Length - this.index)
			{
				throw new ArgumentOutOfRangeException("partialSize");
			}
			int total = 0;
			while (total < partialSize)
			{
				int count = reader.Read( this.buffer, this.index + total, partialSize - total );
				if (count <= 0)
				{
					break;
				}
				total += count;
			}
			this.index += total;

			return index == this.buffer.Length;
		}

		/// <summary>
		/// Read a part of buffer data.
		/// </summary>
		public bool Read(byte[] partial)
		{
			int partialSize = partial.Length;
			// A zero-length part is accepted and leaves index unchanged.
			if (partialSize > this.buffer.Length - this.index)
			{
				throw new ArgumentOutOfRangeException("partial");
			}
			Array.Copy( partial, 0, buffer, this.index, partial.Length ); 
			this.index += partialSize;
			return index == this.buffer.Length;
		}

        #endregion
    }
}
