/// <summary>
/// A 16-bit tag of 64 yields a LengthValue2 from GetSingle; any other tag goes to the base parser,
/// and the result is null if that throws.
/// </summary>
internal class ExceptionSafeResolver : KeywordParser3
{
	public override CssValue3 ComputeValue(IMeasurement bin, StyleEngine inspectorsHub)
	{
		if (bin.GetInt16() == 64)
		{
			return new LengthValue2(bin.GetSingle());
		}
		try
		{
			return base.ComputeValue(bin, inspectorsHub);
		}
		catch
		{
			return null;
		}
	}
}
