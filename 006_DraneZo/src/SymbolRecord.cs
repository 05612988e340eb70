/*
 * Describes a record whose header filter accepts the format values 1346 and 1347, with an int of
 * 61468 and a second short of 0; ReadHeader throws FormatException when the stream does not match.
 * Only format 1347 can be decoded, 1347 is reported when both secondary buffers exist, and the
 * unnamed override returns 50 for 1346 and 66 for any other value.
 */
using System;
using System.IO;

internal sealed class SymbolRecord : OpenTypeSubtable
{
	protected override bool CanDecode()
	{
		int result;
		if (this.GetHeader().furx() == 1347)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	protected override short GetFormat()
	{
		int result;
		// Both buffers must be non-null to report 1347; if either is missing, the result is 1346.
		if (this.GetSecondBuffer() != null && this.GetThirdBuffer() != null)
		{
			result = 1347;
		}
		else
		{
			result = 1346;
		}
		return (short)result;
	}

	protected override int __n8ce9457f10452410decc689f()
	{
		int result;
		if (this.GetHeader().furx() == 1346)
		{
			result = 50;
		}
		else
		{
			result = 66;
		}
		return result;
	}

	protected override RecordFilter CreateHeader()
	{
		return SymbolRecord.CreateDefault();
	}

	protected override void ReadHeader(BinaryReader reader)
	{
		// A new default filter is built for each check.
		if (!RecordFilter.Matches(this.CreateHeader(), reader))
		{
			throw new FormatException(StringDecoder2.GetString(1579469312));
		}
	}

	public static RecordFilter CreateDefault()
	{
		RecordFilter filter = new RecordFilter();
		filter.SetSecondShort(0);
		filter.AddFirstShort(1346);
		filter.AddFirstShort(1347);
		filter.SetInt(61468);
		return filter;
	}
}
