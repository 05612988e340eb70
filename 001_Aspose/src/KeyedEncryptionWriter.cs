/*
 * Turns a FlagOperand into a BinaryResource, either from SignatureHelper.Sign key info or from a
 * container built with the algorithm, password and a random key. The one-argument constructor
 * leaves the algorithm unset, which makes Build take the signing path. The other two constructors
 * reject a null operand or one whose GetFlag is false, and they default the buffer size to 2048.
 * The setters must be called before Build to take effect.
 */
using Aspose.Cells;
using System;
using System.IO;

internal sealed class KeyedEncryptionWriter : IBuilder
{
	private char[] password;

	private string algorithm;

	private int bufferSize;

	private FlagOperand operand;

	private RandomSource3 keyProvider;

	public static readonly ObjectIdentifier CipherSuite1 = ChartRecordKeys.ChartKey151;

	public static readonly ObjectIdentifier CipherSuite2 = ChartRecordKeys.ChartKey152;

	public static readonly ObjectIdentifier CipherSuite3 = ChartRecordKeys.ChartKey153;

	public static readonly ObjectIdentifier CipherSuite4 = ChartRecordKeys.ChartKey154;

	public static readonly ObjectIdentifier CipherSuite5 = ChartRecordKeys.ChartKey155;

	public static readonly ObjectIdentifier CipherSuite6 = ChartRecordKeys.ChartKey156;

	public static readonly string CipherSuiteName1 = ChartRecordKeys.ChartKey151.GetId();

	public static readonly string CipherSuiteName2 = ChartRecordKeys.ChartKey152.GetId();

	public static readonly string CipherSuiteName3 = ChartRecordKeys.ChartKey153.GetId();

	public static readonly string CipherSuiteName4 = ChartRecordKeys.ChartKey154.GetId();

	public static readonly string CipherSuiteName5 = ChartRecordKeys.ChartKey155.GetId();

	public static readonly string CipherSuiteName6 = ChartRecordKeys.ChartKey156.GetId();

	public KeyedEncryptionWriter(FlagOperand source)
	{
		operand = source;
	}

	/// <summary>
	/// Chains to the ObjectIdentifier overload, so the null and flag checks run first; the body
	/// then keeps the string id exactly as passed.
	/// </summary>
	public KeyedEncryptionWriter(FlagOperand source, string algorithmId)
		: this(source, new ObjectIdentifier(algorithmId))
	{
		operand = source;
		algorithm = algorithmId;
		bufferSize = 2048;
	}

	public KeyedEncryptionWriter(FlagOperand source, ObjectIdentifier algorithmId)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301827367));
		}
		if (!source.GetFlag())
		{
			throw new ArgumentException(StringTable.GetString(-301787796), StringTable.GetString(-301827370));
		}
		operand = source;
		algorithm = algorithmId.GetId();
		bufferSize = 2048;
	}

	public void SetKeyProvider(RandomSource3 provider)
	{
		keyProvider = provider;
	}

	public void SetPassword(char[] value)
	{
		password = value;
	}

	public void SetBufferSize(int value)
	{
		bufferSize = value;
	}

	public BinaryResource Build()
	{
		if (algorithm == null)
		{
			EncryptedKeyInfo keyInfo = SignatureHelper.Sign(operand);
			return new BinaryResource(StringTable.GetString(-301832395), keyInfo.ToBytes());
		}
		// keyProvider is overwritten with the factory result, so later Build calls pass that
		// result back in; 20 new random bytes are drawn on every call.
		keyProvider = QueryFactory.Create(keyProvider);
		byte[] key = RandomSource3.GenerateBytes(keyProvider, 20);
		try
		{
			CertificateContainer container = ReaderFactory3.CreateFromPath(algorithm, password, key, bufferSize, operand);
			return new BinaryResource(StringTable.GetString(-301832458), container.ToBytes());
		}
		catch (Exception inner)
		{
			// Any failure while building the container surfaces as ProcessingException with the
			// original as inner exception; the signing path is not wrapped.
			throw new ProcessingException(StringTable.GetString(-301827389), inner);
		}
	}
}
