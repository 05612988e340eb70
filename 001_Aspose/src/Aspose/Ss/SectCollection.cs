using System.IO;
using System.Collections;
using System.Text;

namespace Aspose.Ss
{
	/// <summary>
	/// A helper sect for reading and writing Propertysets.
	/// </summary>
	internal class SectCollection
	{
		readonly System.Collections.ArrayList mItems = new System.Collections.ArrayList();

		internal SectCollection() { }

		/// <summary>
		/// Rewinds and reads the whole stream; trailing bytes that do not fill a four-byte entry
		/// are ignored.
		/// </summary>
		internal SectCollection(System.IO.Stream stream)
		{
			stream.Position = 0;
			//Each Sect consists of 32-bit value
			Read(stream, (int)stream.Length / 4);
		}

		internal void Read(System.IO.Stream stream, int entries)
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream, Encoding.Unicode);
			for (int i = 0; i < entries; i++) mItems.Add(reader.ReadUInt32());
		}

		/// <summary>
		/// Copies the Sects to a new memory stream.
		/// </summary>
		internal System.IO.MemoryStream ToMemoryStream()
		{
			// The returned stream is left positioned at its end, so callers must rewind before
			// reading it.
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream, Encoding.Unicode);
			for (uint i = 0; i < mItems.Count; i++) writer.Write(this[i]);
			return stream;
		}

		internal void Add(uint value)
		{
			mItems.Add(value);
		}

		internal uint this[uint index]
		{
			// Every stored item must be a boxed uint, or this unboxing cast throws.
			get { return (uint)mItems[(int)index]; }
			set { mItems[(int)index] = value; }
		}

		internal int Count
		{
			get { return mItems.Count; }
		}
	}
}
