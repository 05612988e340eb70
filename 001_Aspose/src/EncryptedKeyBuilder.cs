/*
 * Turns a key, certificate or similar object into a BinaryResource holding a content type and
 * encoded bytes, optionally encrypting a private key under a password. Build picks the path: with
 * an algorithm name it goes through CreateEncryptedResource, otherwise through CreateResource,
 * which dispatches on the object's runtime type. Key objects are reduced to bytes by the Encode
 * overloads, which also report the content type through an out parameter. IOExceptions raised
 * while encoding leave Build as ProcessingException; other exceptions pass through unchanged.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

internal sealed class EncryptedKeyBuilder : IBuilder
{
	private readonly object source;

	private readonly string algorithm;

	private readonly char[] password;

	private readonly RandomSource3 random;

	public EncryptedKeyBuilder(object certificate)
		: this(certificate, null, null, null)
	{
	}

	/// <summary>
	/// A null encryptionOid selects the unencrypted path, where password and random are ignored;
	/// with an algorithm, a null password or random makes Build throw ArgumentNullException.
	/// </summary>
	public EncryptedKeyBuilder(object certificate, string encryptionOid, char[] password, RandomSource3 random)
	{
		source = certificate;
		algorithm = encryptionOid;
		this.password = password;
		this.random = random;
	}

	/// <summary>
	/// Type tests run in order and the first match wins, so an object that is both an IBuilder and
	/// a DataSource, say, is built rather than copied. Each later branch fixes a content type
	/// string; encoding failures from DataSource and CellReference2 are rethrown as IOException
	/// with the inner exception's text appended.
	/// </summary>
	private static BinaryResource CreateResource(object c)
	{
		if (c == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301833901));
		}
		if (c is OperandPair pair)
		{
			// OperandPair wrappers are peeled recursively, so nested pairs resolve to their
			// innermost right side.
			return CreateResource(pair.GetRight());
		}
		if (c is BinaryResource result)
		{
			return result;
		}
		if (c is IBuilder builder)
		{
			return builder.Build();
		}
		string contentType;
		byte[] encoded;
		if (c is DataSource dataSource)
		{
			contentType = StringTable.GetString(-301833912);
			try
			{
				encoded = dataSource.CopyCanonicalBytes();
			}
			catch (TextException ex)
			{
				throw new IOException(StringTable.GetString(-301832514) + ex.ToString());
			}
		}
		else if (c is CellReference2 reference)
		{
			contentType = StringTable.GetString(-301832551);
			try
			{
				encoded = reference.GetEncoded();
			}
			catch (KeyExportException ex2)
			{
				throw new IOException(StringTable.GetString(-301832514) + ex2.ToString());
			}
		}
		else if (c is FlagOperand operand)
		{
			// The flag picks private-key encoding when true and public-key encoding when false.
			if (operand.GetFlag())
			{
				encoded = EncodePrivateKey(operand, out contentType);
			}
			else
			{
				encoded = EncodePublicKey(operand, out contentType);
			}
		}
		else if (c is EncryptedKeyInfo keyInfo)
		{
			encoded = Encode(keyInfo, out contentType);
		}
		else if (c is ValueWrapper wrapper)
		{
			encoded = Encode(wrapper, out contentType);
		}
		else if (c is CertificateWrapper2 certificate)
		{
			contentType = StringTable.GetString(-301832566);
			encoded = certificate.GetEncoding();
		}
		else if (c is ContentEnvelope envelope)
		{
			contentType = StringTable.GetString(-301832458);
			encoded = envelope.GetEncodedBytes();
		}
		else if (c is ProtectedStreamBase stream)
		{
			contentType = StringTable.GetString(-301832494);
			encoded = stream.ToBytes();
		}
		else if (c is SequenceWrapper3 sequence)
		{
			// SequenceWrapper3 and ElementItem share one content type string.
			contentType = StringTable.GetString(-301848436);
			encoded = sequence.ToBytes();
		}
		else if (c is ElementItem item)
		{
			contentType = StringTable.GetString(-301848436);
			encoded = item.ToBytes();
		}
		else if (c is SourceAdapter2 adapter)
		{
			contentType = StringTable.GetString(-301832648);
			encoded = adapter.ToBytes();
		}
		else
		{
			// Any unsupported type fails here, with its type name in the message.
			throw new ProcessingException(StringTable.GetString(-301832660) + StringHelpers.GetTypeName(c));
		}
		return new BinaryResource(contentType, encoded);
	}

	/// <summary>
	/// Only a FlagOperand whose flag is set can be encrypted; any other object, after OperandPairs
	/// are unwrapped, ends in ProcessingException.
	/// </summary>
	private static BinaryResource CreateEncryptedResource(object c, string e, char[] g, RandomSource3 i)
	{
		if (c == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301832702));
		}
		if (e == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301832577));
		}
		if (g == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301832588));
		}
		if (i == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301832607));
		}
		if (c is OperandPair pair)
		{
			return CreateEncryptedResource(pair.GetRight(), e, g, i);
		}
		string text = null;
		byte[] encodedData = null;
		if (c is FlagOperand operand && operand.GetFlag())
		{
			encodedData = EncodePrivateKey(operand, out text);
		}
		if (text == null || encodedData == null)
		{
			throw new ProcessingException(StringTable.GetString(-301832660) + StringHelpers.GetTypeName(c));
		}
		// The algorithm name is matched case-insensitively by upper-casing it, and one specific
		// name is replaced by another before use.
		string text2 = e.ToUpperInvariant();
		if (text2 == StringTable.GetString(-301793109))
		{
			text2 = StringTable.GetString(-301832610);
		}
		// The random block is 16 bytes when the name starts with one given prefix and 8 otherwise,
		// and is filled from the supplied random source.
		byte[] array = new byte[StringHelpers.StartsWithText(text2, StringTable.GetString(-301832637)) ? 16 : 8];
		i.NextBytes(array);
		// The encoded private key is run through PbeEncryptor with the password, the upper-cased
		// name and the random bytes; the content type stays the one EncodePrivateKey reported.
		byte[] encodedData2 = PbeEncryptor.Crypt(true, encodedData, g, text2, array);
		List<StringPair2> list = new List<StringPair2>(2);
		list.Add(new StringPair2(StringTable.GetString(-301832264), StringTable.GetString(-301832280)));
		// The second header value is the algorithm name, a separator and the random bytes in hex,
		// so the bytes travel with the result.
		list.Add(new StringPair2(StringTable.GetString(-301832290), text2 + StringTable.GetString(-301353964) + ByteEncoder.EncodeHex(array, true)));
		return new BinaryResource(text, list, encodedData2);
	}

	public BinaryResource Build()
	{
		try
		{
			if (algorithm != null)
			{
				return CreateEncryptedResource(source, algorithm, password, random);
			}
			return CreateResource(source);
		}
		catch (IOException exception)
		{
			throw new ProcessingException(StringTable.GetString(-301832305), exception);
		}
	}

	/// <summary>
	/// Passes the result of SignatureHelper.Sign for the key to whichever Encode overload matches
	/// its type.
	/// </summary>
	private static byte[] EncodePrivateKey(FlagOperand c, out string f_contentType)
	{
		return Encode(SignatureHelper.Sign(c), out f_contentType);
	}

	/// <summary>
	/// Chooses the output by the key's algorithm identifier: two identifiers emit just the key
	/// body, the DSA identifiers emit a six-integer sequence, and anything else emits the whole
	/// info structure.
	/// </summary>
	private static byte[] Encode(EncryptedKeyInfo c, out string f_contentType)
	{
		FunctionWrapper keySource = c.GetSource();
		ObjectIdentifier identifier = keySource.GetExpression();
		if (identifier.IsSameAs(ChartRecordKeys.ChartKey002))
		{
			f_contentType = StringTable.GetString(-301832202);
			return c.GetBodyName().ToBytes();
		}
		if (identifier.IsSameAs(AttributeKeyProvider.EcAlgorithm))
		{
			f_contentType = StringTable.GetString(-301832232);
			return c.GetBodyName().ToBytes();
		}
		if (identifier.IsSameAs(AttributeKeyProvider.DsaAlgorithm) || identifier.IsSameAs(CoreMembers.DsaAlgorithm))
		{
			f_contentType = StringTable.GetString(-301832253);
			// The body holds only the private value x, so the public value y is recomputed as G^x
			// mod P; e.g. P = 23, G = 5, x = 6 gives y = 15625 mod 23 = 8. The sequence is 0, P,
			// Q, G, y, x.
			RsaPublicData parameters = RsaPublicData.GetInstance(keySource.GetParent());
			Org.BouncyCastle.Math.BigInteger x = Asn1Integer.GetInstance(c.GetBodyName()).GetValue();
			Org.BouncyCastle.Math.BigInteger y = parameters.GetG().ModPow(x, parameters.GetP());
			DerSequence sequence = new DerSequence(new WritableContent[6]
			{
				Asn1Integer.Zero,
				new Asn1Integer(parameters.GetP()),
				new Asn1Integer(parameters.GetQ()),
				new Asn1Integer(parameters.GetG()),
				new Asn1Integer(y),
				new Asn1Integer(x)
			});
			return sequence.ToBytes();
		}
		f_contentType = StringTable.GetString(-301832395);
		return c.ToBytes();
	}

	/// <summary>
	/// Passes the result of EcPointEncoder.CreateKeyInfo for the key to whichever Encode overload
	/// matches its type.
	/// </summary>
	private static byte[] EncodePublicKey(FlagOperand c, out string f_contentType)
	{
		return Encode(EcPointEncoder.CreateKeyInfo(c), out f_contentType);
	}

	private static byte[] Encode(ValueWrapper c, out string f_contentType)
	{
		f_contentType = StringTable.GetString(-301832421);
		return c.ToBytes();
	}
}
