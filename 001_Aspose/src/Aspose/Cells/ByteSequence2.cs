/*
 * Holds a byte array and converts it to and from Base64 and encoded text, compares by content, and
 * writes it to a NumberCodec, a stream or another array. Wrap stores the caller's array itself,
 * while Copy, ToArray and Slice work on copies. Slice and CopyTo go through CopyRange, which picks
 * a plain loop or Buffer.BlockCopy by byte count.
 */
using System;
using System.Text;
using System.IO;

namespace Aspose.Cells
{
	internal sealed class ByteSequence2
	{
		private readonly byte[] data;

		private ByteSequence2(byte[] data)
		{
			this.data = data;
		}

		/// <summary>
		/// The array is stored without copying, so later changes to it show through this instance.
		/// </summary>
		internal static Aspose.Cells.ByteSequence2 Wrap(byte[] data)
		{
			return new Aspose.Cells.ByteSequence2(data);
		}

		/// <summary>
		/// One shared zero-length instance; GetEmpty and FromBase64 of an empty string both return
		/// it, so callers may get the same object.
		/// </summary>
		private static readonly Aspose.Cells.ByteSequence2 EmptyInstance = new Aspose.Cells.ByteSequence2(new byte[0]);

		public static Aspose.Cells.ByteSequence2 GetEmpty()
		{
			return EmptyInstance;
		}

		public int GetLength()
		{
			return this.data.Length;
		}

		public bool IsEmpty()
		{
			return this.GetLength() == 0;
		}

		public byte[] ToArray()
		{
			// Returns a clone so callers cannot change the stored bytes.
			return (byte[])this.data.Clone();
		}

		public string ToBase64()
		{
			return Convert.ToBase64String(this.data);
		}

		public static Aspose.Cells.ByteSequence2 FromBase64(string text)
		{
			if (text != string.Empty)
			{
				return new Aspose.Cells.ByteSequence2(Convert.FromBase64String(text));
			}
			return GetEmpty();
		}

		public static Aspose.Cells.ByteSequence2 Copy(byte[] data)
		{
			return new Aspose.Cells.ByteSequence2((byte[]) data.Clone());
		}

		public static void CopyRange(byte[] source, int sourceIndex, byte[] target, int targetIndex, int count)
		{
			// Counts of 12 or less are copied byte by byte in CopyLoop; larger counts use
			// Buffer.BlockCopy with the same arguments.
			if (count > 12)
			{
				System.Buffer.BlockCopy(source, sourceIndex, target, targetIndex, count);
				return;
			}
			CopyLoop(source, sourceIndex, target, targetIndex, count);
		}

		public static void CopyLoop(byte[] source, int sourceIndex, byte[] target, int targetIndex, int count)
		{
			for (int end = sourceIndex + count, index = sourceIndex; index < end; index++)
			{
				target[targetIndex++] = source[index];
			}
		}

		public static Aspose.Cells.ByteSequence2 Slice(byte[] source, int offset, int count)
		{
			byte[] slice = new byte[count];
			Aspose.Cells.ByteSequence2.CopyRange(source, offset, slice, 0, count);
			return new Aspose.Cells.ByteSequence2(slice);
		}

		public static Aspose.Cells.ByteSequence2 FromText(string text, System.Text.Encoding encoding)
		{
			return new Aspose.Cells.ByteSequence2(encoding.GetBytes(text));
		}

		public static Aspose.Cells.ByteSequence2 FromUtf8(string text)
		{
			return FromText(text, System.Text.Encoding.UTF8);
		}

		public byte this[int index]
		{
			get
			{
				return this.data[index];
			}
		}

		public string ToText(System.Text.Encoding encoding)
		{
			return encoding.GetString(this.data, 0, this.data.Length);
		}

		public string ToUtf8()
		{
			return this.ToText(System.Text.Encoding.UTF8);
		}

		public override bool Equals(object obj)
		{
			Aspose.Cells.ByteSequence2 other = obj as Aspose.Cells.ByteSequence2;
			if(other == null)
			{
				return false;
			}
			return this.ContentEquals(other);
		}

		/// <summary>
		/// Each byte is shifted into the low end of the hash, so sequences with equal contents,
		/// which Equals treats as equal, get equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 23;
			foreach (byte b in this.data)
			{
				hash = (hash << 8) | b;
			}
			return hash;
		}

		/// <summary>
		/// Compares lengths first, then each byte in order, stopping at the first difference.
		/// </summary>
		public bool ContentEquals(Aspose.Cells.ByteSequence2 other)
		{
			if (other.data.Length != this.data.Length)
			{
				return false;
			}
			for (int index = 0; index < this.data.Length; index++)
			{
				if (other.data[index] != this.data[index])
				{
					return false;
				}
			}
			return true;
		}

		internal void WriteToWriter(Aspose.Cells.NumberCodec writer)
		{
			writer.bgts(this.data, 0, this.data.Length);
		}

		public void CopyTo(byte[] target, int offset)
		{
			Aspose.Cells.ByteSequence2.CopyRange(this.data, 0, target, offset, this.data.Length);
		}

		public void WriteToStream(System.IO.Stream stream)
		{
			stream.Write(this.data, 0, this.data.Length);
		}
	}
}
