/*
 * Holds four byte arrays as two pairs, primaryKey and secondaryKey, built either from one flat
 * array or from the separate parts. The flat-array constructor needs exactly four times the
 * format's descriptor size and splits the data into four consecutive equal slices. GetAllKeys
 * joins the parts back in that same order. The byte-array getters go through ArrayCopier, while
 * GetPrimary and GetSecondary return the stored pair objects themselves.
 */
using System;

using System.Linq;
using System.Text;


#nullable disable
internal sealed class EncryptionKeySet : ConfigurableBase
{
	internal readonly BytePair2 primaryKey;

	internal readonly ByteArrayPair secondaryKey;

	public EncryptionKeySet(FileFormatVersion fileFormat, byte[] data)
		: base(true, fileFormat)
	{
		int num = fileFormat.GetDescriptorSize();
		// With a descriptor size of 16, data must be 64 bytes long, and the slices start at
		// offsets 0, 16, 32 and 48. Any other length throws ArgumentException.
		if (data.Length != 4 * num)
		{
			throw new ArgumentException(StringTable.GetString(-301628624));
		}
		primaryKey = new BytePair2(ArrayCopier.CopyRange(data, 0, num), ArrayCopier.CopyRange(data, num, 2 * num));
		secondaryKey = new ByteArrayPair(ArrayCopier.CopyRange(data, 2 * num, 3 * num), ArrayCopier.CopyRange(data, 3 * num, 4 * num));
	}

	public EncryptionKeySet(FileFormatVersion fileFormat, byte[] rowStartIndexes, byte[] rowEndIndexes, byte[] colStartIndexes, byte[] colEndIndexes)
		: base(true, fileFormat)
	{
		primaryKey = new BytePair2(rowStartIndexes, rowEndIndexes);
		secondaryKey = new ByteArrayPair(colStartIndexes, colEndIndexes);
	}

	internal EncryptionKeySet(FileFormatVersion fileFormat, BytePair2 rows, ByteArrayPair columns)
		: base(true, fileFormat)
	{
		primaryKey = rows;
		secondaryKey = columns;
	}

	public byte[] GetAllKeys()
	{
		return ArrayCopier.Concat(new byte[][] { primaryKey.FirstBytes, primaryKey.SecondBytes, secondaryKey.Header, secondaryKey.Body });
	}

	public byte[] GetSecondaryKeys()
	{
		return ArrayCopier.Concat(new byte[][] { secondaryKey.Header, secondaryKey.Body });
	}

	public byte[] GetPrimarySecondPart()
	{
		return ArrayCopier.CopyOf(primaryKey.SecondBytes);
	}

	public byte[] GetSecondaryCombined()
	{
		return ArrayCopier.Merge(secondaryKey.Header, secondaryKey.Body);
	}

	public byte[] GetSecondaryFirst()
	{
		return ArrayCopier.CopyOf(secondaryKey.Header);
	}

	public byte[] GetSecondarySecond()
	{
		return ArrayCopier.CopyOf(secondaryKey.Body);
	}

	public byte[] GetPrimaryFirst()
	{
		return ArrayCopier.CopyOf(primaryKey.FirstBytes);
	}

	internal ByteArrayPair GetSecondary()
	{
		return secondaryKey;
	}

	internal BytePair2 GetPrimary()
	{
		return primaryKey;
	}
}
