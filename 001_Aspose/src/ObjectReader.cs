/*
 * Reads one named resource at a time from a text reader and turns it into a typed object chosen by
 * the resource's name. ReadObject returns null when ReadResource yields nothing. Names ending with
 * one suffix go to private-key reading, and the rest are matched against fixed names; an unknown
 * name throws an IOException that includes the name. The data source, cell reference, protected
 * stream and sequence readers rethrow any failure as ParseException3. The other readers let
 * exceptions pass through unchanged.
 */
using System;
using System.IO;

internal sealed partial class ObjectReader : TextReaderBase
{
	private readonly ICharSource mFact;

	static ObjectReader()
	{
	}

	public ObjectReader(TextReader reader)
		: this(reader, null)
	{
	}

	public ObjectReader(TextReader reader, ICharSource factory)
		: base(reader)
	{
		mFact = factory;
	}

	public object ReadObject()
	{
		BinaryResource resource = ReadResource();
		if (resource == null)
		{
			return null;
		}
		// The suffix test runs before the exact-name tests, so a name with that suffix never
		// reaches them.
		if (StringHelpers.EndsWithText(resource.GetName(), StringTable.Get(-301832395)))
		{
			return ReadPrivateKey(resource);
		}
		string name = resource.GetName();
		if (name == StringTable.Get(-301832421))
		{
			return ReadPublicKey(resource);
		}
		if (name == StringTable.Get(-301832438))
		{
			return ReadRsaPublicKey(resource);
		}
		// The protected stream, data source and sequence readers each accept two names.
		if (name == StringTable.Get(-301832494) || name == StringTable.Get(-301832323))
		{
			return ReadProtectedStream(resource);
		}
		if (name == StringTable.Get(-301833912) || name == StringTable.Get(-301832353))
		{
			return ReadDataSource(resource);
		}
		if (name == StringTable.Get(-301848436) || name == StringTable.Get(-301832384))
		{
			return ReadSequence(resource);
		}
		if (name == StringTable.Get(-301832551))
		{
			return ReadCellReference(resource);
		}
		if (name == StringTable.Get(-301832566))
		{
			return ReadCertificate(resource);
		}
		if (name == StringTable.Get(-301832648))
		{
			return ReadSourceAdapter(resource);
		}
		throw new IOException(StringTable.Get(-301833026) + resource.GetName());
	}

	private static FlagOperand ReadRsaPublicKey(BinaryResource resource)
	{
		RsaPublicKey key = RsaPublicKey.FromObject(resource.GetData());
		// The parsed RSA key's modulus and exponent are passed on, with false as the first
		// argument.
		return new PrimeGroupParameters(false, key.GetModulus(), key.GetExponent());
	}

	private static FlagOperand ReadPublicKey(BinaryResource resource)
	{
		return KeyParser.Parse(resource.GetData());
	}

	private static DataSource ReadDataSource(BinaryResource resource)
	{
		try
		{
			return new DataSource(resource.GetData());
		}
		catch (Exception ex)
		{
			// The message appends ex.ToString(), so the inner exception's type, message and stack
			// trace end up in the text.
			throw new ParseException3(StringTable.Get(-301833062) + ex.ToString());
		}
	}

	private static CellReference2 ReadCellReference(BinaryResource resource)
	{
		try
		{
			return new CellReference2(resource.GetData());
		}
		catch (Exception ex)
		{
			throw new ParseException3(StringTable.Get(-301833062) + ex.ToString());
		}
	}

	private static ProtectedStreamBase ReadProtectedStream(BinaryResource resource)
	{
		try
		{
			return new ProtectedStreamBase(resource.GetData());
		}
		catch (Exception ex)
		{
			throw new ParseException3(StringTable.Get(-301833062) + ex.ToString());
		}
	}

	private static CertificateWrapper2 ReadCertificate(BinaryResource resource)
	{
		return new CertificateWrapper2(resource.GetData());
	}

	private static SourceAdapter2 ReadSourceAdapter(BinaryResource resource)
	{
		return SourceAdapter2.FromObject(resource.GetData());
	}

	private static SequenceWrapper3 ReadSequence(BinaryResource resource)
	{
		try
		{
			return SequenceWrapper3.Wrap(resource.GetData());
		}
		catch (Exception ex)
		{
			// Sequence failures use a different message prefix from the other wrapped readers.
			throw new ParseException3(StringTable.Get(-301833083) + ex.ToString());
		}
	}
}
