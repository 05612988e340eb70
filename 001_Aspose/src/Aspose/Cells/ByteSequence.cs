/*
 * Holds a required primary byte array, a flag and two optional byte arrays, passing every array
 * through ArrayCopier.acrp both when storing and when returning it. Construction rejects a null
 * primary, stores a null or empty secondary as null and turns a null tertiary into an empty array.
 * The public constructor clears the flag, while CreateWithFlag sets it.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Aspose.Cells
{
	internal sealed class ByteSequence : ByteSequenceBase
	{
		private readonly byte[] primary;

		private readonly bool flag;

		private readonly byte[] secondary;

		private readonly byte[] tertiary;

		private ByteSequence(byte[] c, bool e, byte[] g, byte[] i)
		{
			if (c == null)
			{
				throw new ArgumentNullException(StringTable.xjd(-301848902));
			}
			primary = ArrayCopier.acrp(c);
			flag = e;
			if (g == null || g.Length == 0)
			{
				secondary = null;
			}
			else
			{
				secondary = ArrayCopier.acrp(g);
			}
			if (i == null)
			{
				tertiary = new byte[0];
				return;
			}
			tertiary = ArrayCopier.acrp(i);
		}

		public ByteSequence(byte[] c, byte[] e, byte[] g) : this(c, false, e, g)
		{
		}

		public static ByteSequence CreateWithFlag(byte[] c, byte[] e)
		{
			return new ByteSequence(c, true, null, e);
		}

		public static ByteSequence Create(byte[] c)
		{
			return new ByteSequence(c, false, null, null);
		}

		public byte[] GetPrimary()
		{
			return ArrayCopier.acrp(primary);
		}

		public bool GetFlag()
		{
			return flag;
		}

		public byte[] GetSecondary()
		{
			return ArrayCopier.acrp(secondary);
		}

		public byte[] GetTertiary()
		{
			return ArrayCopier.acrp(tertiary);
		}
	}
}
