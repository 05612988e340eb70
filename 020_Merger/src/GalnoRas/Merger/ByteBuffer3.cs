/*
 * Wraps a byte array in a private copy that outside code cannot change, built from a whole array
 * or from a checked slice of one. Reads return a fresh copy.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Serialization;

namespace GalnoRas.Merger
{
	internal sealed class ByteBuffer3 : ByteSequence
	{
		public ByteBuffer3(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException(ResourceStrings.GetString(-1934655917));
			}
			// The array is cloned here, so later writes to the caller's array do not reach this
			// buffer.
			this.bytes = (byte[])data.Clone();
		}

		public ByteBuffer3(byte[] data, int start, int length)
		{
			if (data == null)
			{
				throw new ArgumentNullException(ResourceStrings.GetString(-1934655906));
			}
			if (start < 0 || start > data.Length)
			{
				throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1934655931));
			}
			// A start equal to data.Length is allowed, but then only a length of 0 passes. For
			// data.Length 10 and start 8, a length of 2 is accepted and a length of 3 throws.
			if (length < 0 || start + length > data.Length)
			{
				throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-1934655888));
			}
			this.bytes = new byte[length];
			Array.Copy(data, start, this.bytes, 0, length);
		}

		public byte[] ToArray()
		{
			// A clone is returned so callers cannot change the stored bytes through the result.
			return (byte[])this.bytes.Clone();
		}

		private readonly byte[] bytes;
	}
}
