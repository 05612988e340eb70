/*
 * Abstract base holding a cloned password, a salt and an iteration count, taken either directly or
 * from an encoded scheme; subclasses implement DeriveKey.
 */
using System;

internal abstract class NamedRangeSource : CipherParameters
{
	internal readonly char[] Password;

	internal readonly byte[] Salt;

	internal readonly int IterationCount;

	internal abstract ByteBuffer9 DeriveKey(string name);

	public NamedRangeSource(char[] cer,byte[] algOid,int noOfIterations)
    {
        Password = (char[])cer.Clone();
        Salt = ArrayCopier.acrp(algOid);
        IterationCount = noOfIterations;
    }

	public NamedRangeSource(char[] cer, FunctionWrapper encScheme)
	{
		// Rejects any scheme whose expression differs from ChartRecordKeys.min, naming the found
		// expression; salt and count then come from the parsed parameters.
		if (!encScheme.GetExpression().IsSameAs((BinaryObject)ChartRecordKeys.min))
		{
			throw new ArgumentException(StringTable.xjd(-301765663) + encScheme.GetExpression());
		}
		RangeReference3 anon = RangeReference3.awcg((object)encScheme.GetParent().Open());
		Password = (char[])cer.Clone();
		Salt = anon.awcg();
		IterationCount = SignerUtilities.auht(anon.awci());
	}

    /// <summary>
    /// The finalizer passes Password to ArrayCopier.acro when the object is collected.
    /// </summary>
    ~NamedRangeSource()
    {
		ArrayCopier.acro(Password);
    }

    public byte[] GetSalt()
    {
        return ArrayCopier.acrp(Salt);
    }

	public int GetIterationCount()
	{
		return IterationCount;
	}

	public string GetKeyAlgorithmName()
	{
		return StringTable.xjd(-301765828);
	}

	public string GetKeyFormatName()
	{
		return StringTable.xjd(-301765842);
	}

	public byte[] GetEncodedParameters()
	{
		return null;
	}
}
