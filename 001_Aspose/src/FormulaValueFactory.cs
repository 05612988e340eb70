/*
 * Wraps a value as a tagged data item: null gives an item carrying only the tag, an fqj value
 * becomes a big-integer body, and any other type throws a reader exception.
 */
using System;

internal sealed class FormulaValueFactory
{
	public DataItemHandle BuildFormulaValue(int tag, object value)
	{
		if (value == null)
		{
			return new DataItemHandle(new EncodableWrapper2(new PrimaryEncodable(tag), (SecondaryEncodable)null));
		}
		fqj source = value as fqj;
		if (source != null)
		{
			BodyBlock body;
			try
			{
				body = new BigIntegerValue(source.ayvb());
			}
			catch (Exception innerException)
			{
				// Conversion errors surface as a reader exception keeping the cause as inner
				// exception.
				throw new ReaderException(StringTable.xjd(-301833391), innerException);
			}
			SecondaryEncodable secondary = new SecondaryEncodable(ija.bniv, body);
			return new DataItemHandle(new EncodableWrapper2(new PrimaryEncodable(tag), secondary));
		}
		throw new ReaderException(StringTable.xjd(-301834050));
	}
}
