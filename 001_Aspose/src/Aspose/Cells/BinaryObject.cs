/*
 * Abstract serializable value that writes itself by asking the writer for a template id, turning
 * that id into appendable content and appending it. Subclasses supply template resolution,
 * descriptor creation, equality and hashing. This base class turns those into stream writes, a
 * byte-array write with reserved margins, and equality and hash helpers. Reading goes through a
 * byte source that builds the object, and the in-memory path also rejects input with bytes left
 * over.
 */
using System;
using System.IO;

namespace Aspose.Cells
{
	internal abstract class BinaryObject : WritableContent
	{
		internal abstract IAppendable ResolveTemplate(int id);

		internal abstract IAppendable ResolveTemplateSpan(int id, int start, int count);

		internal abstract ComparableEntry CreateDescriptor();

		internal abstract ComparableEntry CreateDescriptorRange(int start, int count);

		protected abstract bool EqualsCore(BinaryObject other);

		protected abstract int GetHashCodeCore();

		protected BinaryObject()
		{
		}

		public override void WriteToStream(Stream stream)
		{
			// The template id comes from the writer, so the bytes produced depend on the format
			// the writer was created with.
			using (ArrayConverter writer = ArrayConverter.awmt(stream, StringTable.xjd(-301979463), true))
			{
				ResolveTemplate(writer.aifx()).Append(writer);
			}
		}

		public override void WriteToStreamAs(Stream stream, string format)
		{
			using (ArrayConverter writer = ArrayConverter.awmt(stream, format, true))
			{
				ResolveTemplate(writer.aifx()).Append(writer);
			}
		}

		internal override byte[] WriteRange(string format, int prefix, int suffix)
		{
			ArrayConverter writer;
			IAppendable content;
			int length;
			byte[] buffer;
			// The content length is measured before the buffer is allocated, so the writer can
			// target exactly the middle region.
			int id = ArrayConverter.awmt(format);
			content = ResolveTemplate(id);
			length = content.Length();
			// The prefix and suffix bytes are left zero for the caller to fill; for example,
			// prefix 4, length 10 and suffix 2 give a 16-byte array with content at indexes 4 to
			// 13.
			buffer = new byte[prefix + length + suffix];
			writer = ArrayConverter.awmt(buffer, prefix, length, format, false);
			try
			{
				content.Append(writer);
			}
			finally
			{
				if (writer != null)
				{
					((IDisposable)writer).Dispose();
				}
			}
			return buffer;
		}

		public bool IsSameAs(BinaryObject other)
		{
			// A reference-equal object short-circuits to true without calling the subclass
			// comparison.
			return (object)this == (object)other || EqualsCore(other);
		}

		public static BinaryObject FromBytes(byte[] data)
		{
			return ReadFromMemory(new MemoryStream(data, false));
		}

		internal static BinaryObject ReadFromMemory(MemoryStream stream)
		{
			ByteSource3 source = new ByteSource3((Stream)stream);
			try
			{
				BinaryObject result = source.bmfz();
				// Unlike ReadFrom, this path treats any bytes remaining after one object as an
				// error.
				if (source.Position != source.Length)
				{
					throw new IOException(StringTable.xjd(-301981627));
				}
				return result;
			}
			finally
			{
				((IDisposable)source).Dispose();
			}
		}

		public static BinaryObject ReadFrom(Stream stream)
		{
			ByteSource3 source = new ByteSource3(stream, true);
			try
			{
				return source.bmfz();
			}
			finally
			{
				((IDisposable)source).Dispose();
			}
		}

		public sealed override BinaryObject Open()
		{
			return this;
		}

		internal bool IsEqualTo(BinaryObject other)
		{
			return EqualsCore(other);
		}

		internal int HashValue()
		{
			return GetHashCodeCore();
		}
	}
}
