/*
 * Chooses the cipher provider passed to the base class from the runtime type of the parameters
 * object, and for some types also from the codec's numeric code. The type checks run in a fixed
 * order and the first match wins. A parameter type with no match, or with no provider for the
 * given code, raises ArgumentException naming the problem.
 */
using System;

internal class OperandBinder : iwf
{
	public OperandBinder(ViewAdapter adapter, CryptoFactory2 factory, FlagOperand parameters, EncryptionOptions options, Codec codec)
		: base(adapter, CreateCipher(factory, parameters, options, codec), options, codec)
	{
	}

	/// <summary>
	/// Static because it runs inside the base constructor call, where instance members cannot be
	/// used. Without a codec, prime group and EC parameters fall back to fmn and gmv.
	/// </summary>
	private static ICipherProvider CreateCipher(CryptoFactory2 factory, FlagOperand parameters, EncryptionOptions options, Codec codec)
	{
		if (parameters is PrimeGroupParameters primeGroup)
		{
			if (codec != null)
			{
				int num = CodecHelper.GetCode(codec);
				if (CodecHelper.IsStyleCode(num))
				{
					return new hfv(factory, primeGroup, num);
				}
			}
			return new fmn(factory, primeGroup);
		}
		if (parameters is BigIntegerKey3 key)
		{
			return new keg(factory, key);
		}
		if (parameters is EcDomain domain)
		{
			if (codec != null)
			{
				int num2 = CodecHelper.GetCode(codec);
				// Code 1800 is checked before the data-code test, so it always gets
				// WrappedKeyCipherSpec.
				if (1800 == num2)
				{
					return new WrappedKeyCipherSpec(factory, domain, num2);
				}
				if (CodecHelper.IsDataCode(num2))
				{
					return new DeflateFilter(factory, domain, num2);
				}
			}
			return new gmv(factory, domain);
		}
		if (parameters is CryptoKeyBlock keyBlock)
		{
			return new ShapeFillBuilder(factory, keyBlock);
		}
		if (parameters is ClientOptions clientOptions)
		{
			return new RecordWrapperFactory(factory, clientOptions);
		}
		if (parameters is EncodingTables2 tables)
		{
			// These last two parameter types have no fallback: a missing codec or a null provider
			// ends in ArgumentException.
			if (codec != null)
			{
				int num3 = CodecHelper.GetCode(codec);
				ICipherProvider provider = IndexedResource.Create(factory, tables, num3);
				if (provider != null)
				{
					return provider;
				}
			}
			throw new ArgumentException(StringTable.xjd(-301606977));
		}
		if (parameters is WriteStream writeStream)
		{
			if (codec != null)
			{
				int num4 = CodecHelper.GetCode(codec);
				ICipherProvider provider2 = acx.rxd(factory, writeStream, num4);
				if (provider2 != null)
				{
					return provider2;
				}
			}
			throw new ArgumentException(StringTable.xjd(-301606920));
		}
		throw new ArgumentException(StringTable.xjd(-301607394) + parameters.GetType().FullName);
	}
}
