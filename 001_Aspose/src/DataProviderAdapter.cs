/*
 * Exposes a TaggedObjectWrapper as a data source, using its tag number as the count and passing
 * its inner value through EncryptedKey.bosu, both to check validity and, in Parse, to build a
 * FormulaExpression.
 */
using System;

internal sealed class DataProviderAdapter : DataSourceBase
{
	public static readonly int KindFirst = 0;
	public static readonly int KindSecond = 1;
	public static readonly int KindThird = 2;

	private readonly TaggedObjectWrapper source;

	public DataProviderAdapter(TaggedObjectWrapper obj)
	{
	  source = obj;
	}

	public ObjectIdentifier GetDefaultExpression()
	{
	  return FormulaFactory.awoi;
	}

	public WritableContent GetSource()
	{
	  return source;
	}

	public int GetCount()
	{
	  return source.GetTagNumber();
	}

	public bool IsValid()
	{
	  return CheckValue();
	}

	public bool CheckValue()
	{
	  return !EncryptedKey.bosu((object) source.GetInnerValue()).bosw();
	}

	public ResultWrapper Parse()
	{
	  try
	  {
		FormulaExpression expression = FormulaExpression.FromObject(EncryptedKey.bosu((object) source.GetInnerValue()).bosx());
		return new ResultWrapper(new SequenceWrapper3(Defaults.busl, expression));
	  }
	  catch (ProcessingException7 formatError)
	  {
		// Format errors keep their own message prefix; every other exception is also rewrapped, so
		// Parse only throws EncodingException.
		throw new EncodingException(">>>format error:" + formatError.Message, formatError);
	  }
	  catch (Exception error)
	  {
		throw new EncodingException(">>>exception" + error.Message, error);
	  }
	}
}
